using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Background music put into a scene by hand, to try tracks out. While one is in the scene, the
    /// in-game UI root does not load the "BGM" prefab.
    /// </summary>
    public class BGMTest : MonoBehaviour
    {
        public static BGMTest Inst = null;

        void Awake()
        {
            Inst = this;
        }

        void OnDestroy()
        {
            Inst = null;
        }
    }
}
