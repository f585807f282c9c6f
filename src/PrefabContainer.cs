using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// The building prefabs of one ObjectPositionLayer, loaded from every BuildingGroup row's folder
    /// (Prefab/Building/&lt;group&gt;/&lt;layer&gt;). Each gets an id of its own, which BuildingPool
    /// uses to keep and reuse its copies, and the bounds of its renderers, whose x size is the width
    /// the allocators lay along the track.
    /// </summary>
    public class PrefabContainer
    {
        private static int nextId = 1;

        private List<BuildingPrefab> prefabs = new List<BuildingPrefab>();

        public PrefabContainer(Define.ObjectPositionLayer layer)
        {
            foreach (var group in Content.Flyweight.BuildingGroup.POOL.GetValueList())
            {
                var loaded = Loader.Inst.ResourceAll<GameObject>("Building", "Prefab/Building/" + group.ID + "/" + layer);
                foreach (var go in loaded)
                {
                    if (null == go)
                        continue;

                    var building = new BuildingPrefab();
                    building.id = nextId++;
                    building.prefab = go;
                    building.layer = go.layer;
                    building.geomBounds = CalcBounds(go);
                    building.bounds = building.geomBounds;
                    prefabs.Add(building);
                }
            }
        }

        private static Bounds CalcBounds(GameObject go)
        {
            Renderer[] renderers = go.GetComponentsInChildren<Renderer>(true);
            if (0 == renderers.Length)
                return new Bounds(go.transform.position, Vector3.zero);

            Bounds bounds = renderers[0].bounds;
            for (int i = 1; i < renderers.Length; i++)
            {
                bounds.Encapsulate(renderers[i].bounds);
            }
            return bounds;
        }

        /// <summary>Any building of the layer, picked at random; null when the layer has none.</summary>
        public BuildingPrefab Peek()
        {
            if (0 == prefabs.Count)
                return null;

            return prefabs[Random.Range(0, prefabs.Count)];
        }

        /// <summary>The widest building that still fits a hole of holeSize; null when none fits.</summary>
        public BuildingPrefab Peek(int holeSize)
        {
            BuildingPrefab best = null;
            foreach (var building in prefabs)
            {
                float width = building.bounds.size.x;
                if (width <= holeSize && (null == best || best.bounds.size.x < width))
                    best = building;
            }
            return best;
        }

        public void Dispose()
        {
            foreach (var building in prefabs)
            {
                building.Clear();
            }
            prefabs.Clear();
        }
    }
}
