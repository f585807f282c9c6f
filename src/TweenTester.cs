using UnityEngine;
using System.Collections;

namespace RALNEZO
{
    /// <summary>
    /// A debug marker put in the scene by hand: when it is there, a traffic car's crash moves it
    /// to the point of contact and punches it, so the contact can be seen.
    /// </summary>
    public class TweenTester : MonoBehaviour
    {
        public static TweenTester Inst = null;

        void Awake()
        {
            Inst = this;
        }

        void OnDestroy()
        {
            Inst = null;
        }

        public void Pop(Vector3 point)
        {
            transform.position = point;
            iTween.PunchPosition(gameObject, new Hashtable { { "amount", Vector3.up }, { "time", 0.5f } });
        }
    }
}
