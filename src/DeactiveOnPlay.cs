/*
 * Deactivates its own GameObject once play starts, so it appears only while editing.
 */
namespace RALNEZO
{
    using UnityEngine;

    public class DeactiveOnPlay : MonoBehaviour {
        private void Start() {
            base.gameObject.SetActive(false);
        }
    }
}
