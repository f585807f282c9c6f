/*
 * Writes the build version into the attached label at start as "v", the binary version, ".c" and
 * the build number, and destroys its own object when no label is set.
 */
using UnityEngine;

namespace RALNEZO
{
    public class ShowBuildVersion : MonoBehaviour
    {
        public UILabel label;

        // Use this for initialization
        private void Start()
        {
            Evaluation.ASSERT(label);
            if (null == label)
            {
                Destroy(gameObject);
                return;
            }

            label.text = "v" + BinaryProperty.binaryVersion + ".c" + BinaryProperty.buildNumber;
        }
    }
}
