/*
 * Holds a label for a notice button, asserted present on start.
 */
using UnityEngine;

namespace RALNEZO
{
    public class NoticeButtonChild : MonoBehaviour {

        public UILabel label;

        private void Start()
        {
            Evaluation.ASSERT(label);
        }
    }
}
// End of File
