/*
 * Logs an error when it wakes and otherwise does nothing.
 */
namespace RALNEZO
{
    using System.Runtime;
    using UnityEngine;

    public class Mito : MonoBehaviour
    {
        private TweenNumber tweenNumber;

        private void Awake()
        {
            Dev.Log.Error(" ??????????");
        }
    }
}
