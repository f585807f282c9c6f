/*
 * Data types for building placement: BuildingPrefab describes a placeable model, whose bounds x
 * size is the width allocators lay along a track, and BuildingMemento records one pending
 * placement.
 */
using UnityEngine;

namespace RALNEZO
{
    public class BuildingPrefab
    {
        public int id;
        public Bounds bounds;
        public Bounds geomBounds;
        public GameObject prefab;
        public int layer;

        public void Clear()
        {
            id = 0;
            layer = 0;

            bounds = new Bounds();
            geomBounds = new Bounds();
            prefab = null;
        }
    }

    public struct BuildingMemento
    {
        public BuildingPrefab prefabInfo;
        public Cell cell;
        public Vector3 pos;
        public Quaternion rot;

        public void Clear()
        {
            prefabInfo = null;
            cell = null;
        }
    }
}
