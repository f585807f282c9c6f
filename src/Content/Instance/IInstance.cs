using UnityEngine;

namespace RALNEZO.Content.Instance
{
    //************************************************************ IInstance

    /// <summary>
    /// Live state built from server answers. Each instance keeps its values in a Stock that is
    /// read, changed as a copy and written back through the stock setter, which calls Dirty.
    /// </summary>
    public abstract class IInstance : IContent
    {
        private static long lastDummyGid = 0;

        /// <summary>
        /// Time.time of the last change; an instance never changed counts as changed long ago.
        /// </summary>
        public float dirtyAt = float.MinValue;

        /// <summary>
        /// A fresh negative GID for instances that the server sends without one (a PvP rival's
        /// car), so that parts can still be linked to them. Server GIDs are positive.
        /// </summary>
        public static long DummyGid { get { return --lastDummyGid; } }

        public void Dirty()
        {
            dirtyAt = Time.time;
        }
    }
}
