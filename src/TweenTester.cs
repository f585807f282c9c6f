using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Tries out a tweened effect in a running game: when it is in the scene, Pop puts a copy of
    /// the effect at a world point (a traffic crash) and removes it once its tweens have played.
    /// </summary>
    public class TweenTester : MonoBehaviour
    {
        public static TweenTester Inst = null;

        public GameObject prefab;

        void Awake()
        {
            Inst = this;
            Evaluation.ASSERT(prefab);
        }

        void OnDestroy()
        {
            Inst = null;
        }

        public void Pop(Vector3 point)
        {
            GameObject go = Instantiate(prefab, point, Quaternion.identity) as GameObject;
            TweenPlayAll tween = go.AddComponent<TweenPlayAll>();
            tween.resetToBegin = true;
            tween.onFinished = () => { Destroy(go); };
        }
    }
}
