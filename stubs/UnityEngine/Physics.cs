// Part of the stand-in for the Unity engine: rigidbodies and colliders; overlaps of collider bounds give the trigger and collision messages once a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyInterpolation { None }
    public enum CollisionDetectionMode { Discrete, ContinuousDynamic }
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionY = 4,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeAll = 126
    }

    public partial class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public float mass = 1, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;
        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>
        /// Unlike Unity, where a kinematic rigidbody moves to this position during the next physics
        /// step, this stub sets the transform at once.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }
        /// <summary>
        /// This stub's body is empty, so unlike Unity no force is applied and no rigidbody moves.
        /// </summary>
        public void AddExplosionForce(float force, Vector3 position, float radius) { }
    }

    public partial class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
        /// <summary>World-space bounds; a collider with no shape has none.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        internal virtual bool HasShape { get { return false; } }
        protected Bounds Box(Vector3 center, Vector3 size)
        {
            var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
            return b;
        }
        public Vector3 ClosestPointOnBounds(Vector3 p) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
    }
    public partial class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds { get { return Box(center, size); } }
        internal override bool HasShape { get { return true; } }
    }
    public partial class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2 * WorldRadius)); } }
        internal override bool HasShape { get { return true; } }
    }

    public partial struct ContactPoint
    {
        public Vector3 point;
    }
    public partial class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static partial class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject g in EngineLoop.objects.ToArray())
                if (g.live) foreach (Component c in g.components) if (c is Collider col && col.enabled && !col.destroyed && col.HasShape) list.Add(col);
            return list;
        }
        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return Vector3.Distance(sa.bounds.center, sb.bounds.center) <= sa.WorldRadius + sb.WorldRadius;
            // Any pair other than two spheres is tested by its axis-aligned world bounds, so a
            // rotated box overlaps more space than Unity's exact shape test would give.
            return a.bounds.Intersects(b.bounds);
        }

        /// <summary>Once a frame: sends the Enter/Stay/Exit messages for pairs of colliders whose bounds overlap and of which one has a rigidbody.</summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // This stub ignores isKinematic, while Unity sends collision messages only
                    // when at least one of the two colliders has a non-kinematic rigidbody.
                    if ((ra == null && rb == null) || ra == rb || !Overlap(a, b)) continue;
                    now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            foreach (var p in now) Send(p, touching.Contains(p) ? "Stay" : "Enter");
            foreach (var p in touching) if (!now.Contains(p)) Send(p, "Exit");
            touching = now;
        }
        static void Send((Collider, Collider) p, string phase)
        {
            Collider a = p.Item1, b = p.Item2;
            if (a.destroyed || b.destroyed) return;
            bool trigger = a.isTrigger || b.isTrigger;
            Tell(a, b, trigger, phase);
            Tell(b, a, trigger, phase);
        }
        static void Tell(Collider self, Collider other, bool trigger, string phase)
        {
            object arg = other;
            if (!trigger)
            {
                // Unlike Unity, which reports points on the touching surfaces, the single contact
                // here is the midpoint between the two bounds centres.
                Vector3 point = (self.bounds.center + other.bounds.center) * 0.5f;
                arg = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point } } };
            }
            self.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, arg, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// This stub always returns an empty array, so unlike Unity no cast ever hits anything.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance, int layerMask) { return new RaycastHit[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            // The distance is measured to the closest point of the collider's axis-aligned bounds,
            // not to its real shape as in Unity.
            return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(c.ClosestPointOnBounds(position), position) <= radius).ToArray();
        }
    }
}
