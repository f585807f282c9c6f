/*
 * Disables its own GameObject on Awake unless the debug variables contain a "Crew" key.
 */
using UnityEngine;

namespace RALNEZO
{
    public class CrewBinary : MonoBehaviour
    {
        void Awake()
        {
            if (!BinaryProperty.debugVars.ContainsKey("Crew"))
                gameObject.SetActive(false);
        }
    }
}
