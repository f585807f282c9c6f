using UnityEngine;

namespace RALNEZO {
    /// <summary>
    /// ScrollView slot for social information
    /// </summary>
    public class ScrollViewSlot : MonoBehaviour {}
}
