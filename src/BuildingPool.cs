/*
 * Recycles building objects keyed by prefab id. Capture takes the oldest inactive object with the
 * same id and reactivates it. Otherwise it instantiates a new one, sets its layer recursively and
 * adds LODControl and a BuildingPrefabID carrying the id. Release deactivates an object, moves it
 * under holder and appends it to its id's list, creating the list on first use.
 */
using UnityEngine;

namespace RALNEZO
{
    public class BuildingPool : MonoBehaviour
    {
        public static BuildingPool Inst = null;

        public Transform holder;

        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.LinkedList<GameObject>> recycleBin = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.LinkedList<GameObject>>();

        void Awake()
        {
            Evaluation.ASSERT(null != holder, "null == BuildingPool.holder");
            Evaluation.ASSERT(null == Inst, "null != BuildingPool.Inst");
            Inst = this;

            // Trace first runs five seconds after Awake and then every five seconds, totalling the
            // objects held in all lists.
            InvokeRepeating("Trace", 5, 5);
        }

        void Trace()
        {
            var count = 0;
            if (null != recycleBin)
            {
                foreach (var v in recycleBin)
                {
                    var count2 = v.Value;
                    count += count2.Count;
                }
            }
        }

        void OnDestroy()
        {
            if (null != recycleBin)
            {
                foreach (var v in recycleBin)
                {
                    v.Value.Clear();
                }
                recycleBin.Clear();
                recycleBin = null;
            }

            holder = null;
            Inst = null;
        }

        public GameObject Capture(BuildingPrefab prefab)
        {
            // Incremented for every capture, whether the object is reused or new.
            BuildingFactory.Count++;

            System.Collections.Generic.LinkedList<GameObject> buildings;

            if( recycleBin.TryGetValue( prefab.id, out buildings ))
            {
                if( 0 != buildings.Count )
                {
                    // Reused objects are returned as they were released, so position and rotation
                    // are left to the caller.
                    var obj = buildings.First.Value;
                    obj.SetActive(true);
                    buildings.RemoveFirst();
                    return obj;
                }
            }
            else
            {

            }

            var go = Instantiate(prefab.prefab) as GameObject;

            Utility.SetLayerRecursive(go, prefab.layer);
            go.AddComponent<LODControl>();
            var pid = go.AddComponent<BuildingPrefabID>();
            pid.id = prefab.id;

            return go;
        }

        public void Release(ref GameObject obj)
        {
            BuildingFactory.Count--;

            var p = obj.GetComponent<BuildingPrefabID>();
            // Objects not created by Capture have no BuildingPrefabID, and the lookup below needs
            // its id.
            Evaluation.ASSERT( null != p, "buildingPrefabID == null of gameObject : "+obj.name);
            obj.SetActive(false);
            obj.SetParent(holder);

            System.Collections.Generic.LinkedList<GameObject> buildings;

            if (recycleBin.TryGetValue(p.id, out buildings))
            {
            }
            else
            {
                buildings = new System.Collections.Generic.LinkedList<GameObject>();
                recycleBin.Add(p.id, buildings);
            }
            buildings.AddLast(obj);
        }
    }
}
