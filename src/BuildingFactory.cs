/*
 * Holds one PrefabContainer per building position layer and hands out building descriptions from
 * them, while object creation and recycling are forwarded to BuildingPool. Count is raised and
 * lowered inside BuildingPool as well as in Release here.
 */
using UnityEngine;

namespace RALNEZO
{
    public class BuildingFactory : MonoBehaviour
    {
        public static BuildingFactory Inst = null;

        private PrefabContainer[] containers;
        public static int Count = 0;

        void Awake()
        {
            Evaluation.ASSERT(null == Inst, "null != BuildingFactory.Inst");
            Inst = this;
        }

        void Start()
        {
            // Peek indexes this array by (int)layer, so each slot must hold the container for the
            // layer whose value equals that index; the containers exist only after Start.
            containers = new PrefabContainer[System.Enum.GetValues(typeof(Define.ObjectPositionLayer)).Length];
            containers[0] = (new PrefabContainer(Define.ObjectPositionLayer.OnFather));
            containers[1] = (new PrefabContainer(Define.ObjectPositionLayer.OnFar));
            containers[2] = (new PrefabContainer(Define.ObjectPositionLayer.OnNear));
            containers[3] = (new PrefabContainer(Define.ObjectPositionLayer.OnEdge));
            containers[4] = (new PrefabContainer(Define.ObjectPositionLayer.OnInside));
            containers[5] = (new PrefabContainer(Define.ObjectPositionLayer.OnCross));
        }

        void OnDestroy()
        {
            if (null != containers)
            {
                foreach (var v in containers)
                {
                    v.Dispose();
                }
            }
            containers = null;

            Inst = null;
        }

        public BuildingPrefab Peek(Define.ObjectPositionLayer layer)
        {
            // Undefined layer values are rejected before they can index the array.
            if (false == System.Enum.IsDefined(typeof(Define.ObjectPositionLayer), layer))
            {
                Evaluation.ASSERT(false, "BuildingFactory : Unknown building layer : "+layer);
                return null;
            }

            return containers[(int)layer].Peek();
        }

        public BuildingPrefab Peek(Define.ObjectPositionLayer layer, ref int holeSize)
        {
            if (false == System.Enum.IsDefined(typeof(Define.ObjectPositionLayer), layer))
            {
                Evaluation.ASSERT(false, "BuildingFactory : Unknown building layer : " + layer);
                return null;
            }
            // holeSize is passed to the container by value, so the caller's variable is never
            // changed here.
            return containers[(int)layer].Peek(holeSize);
        }

        public GameObject Capture(BuildingPrefab build)
        {
            return BuildingPool.Inst.Capture(build);
        }

        public void Release(ref GameObject deleteObj)
        {
            BuildingPool.Inst.Release(ref deleteObj);

            Count--;

            // Clamped so Count never stays below zero.
            if( 0 > Count )
            {
                Count = 0;
            }
        }
    }
}
