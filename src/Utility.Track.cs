using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// The track geometry helpers of Utility: directions on the XZ plane (headings in degrees from +Z
    /// toward +X), nearest points, chords and crossings used by the cell builders and the cars.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>The foot of point on the line through origin along heading (a unit vector).</summary>
        public static Vector3 Nearest(Vector3 point, Vector3 origin, Vector3 heading)
        {
            return origin + heading * Vector3.Dot(point - origin, heading);
        }

        /// <summary>
        /// The point of the circle (center, radius) on the XZ plane nearest to point, and the rotation
        /// that faces along the circle there in the direction of travel.
        /// </summary>
        public static Vector3 Nearest(Vector3 point, Vector3 center, float radius, bool clockWise, out Quaternion rotation)
        {
            Vector3 radial = point - center;
            radial.y = 0f;
            radial = radial == Vector3.zero ? Vector3.right : radial.normalized;
            Vector3 tangent = clockWise ? Vector3.Cross(Vector3.up, radial) : Vector3.Cross(radial, Vector3.up);
            rotation = DirToQuaternion(tangent);
            return center + radial * radius;
        }

        /// <summary>
        /// Projects point on the segment a-b: distance is how far point lies from the segment's line,
        /// param where its foot falls (0 at a, 1 at b, outside 0..1 beyond the ends).
        /// </summary>
        public static void LinePointIntersect(Vector3 a, Vector3 b, Vector3 point, out float distance, out float param)
        {
            Vector3 ab = b - a;
            float len2 = ab.sqrMagnitude;
            param = 0f < len2 ? Vector3.Dot(point - a, ab) / len2 : 0f;
            distance = Vector3.Distance(point, a + ab * param);
        }

        /// <summary>
        /// The arc centre of a LineArc cell: the corner of the curve moved one straight's depth forward
        /// and one depth against the turn, so that the arc meets both straights.
        /// </summary>
        public static Vector3 GetLineArcCenter(Vector3 enter, Vector3 center, float depth, bool toRight)
        {
            return center + Vector3.forward * depth + (toRight ? Vector3.left : Vector3.right) * depth;
        }

        /// <summary>The point of the arc's circle that lies chord away from from, in the arc's direction of travel.</summary>
        public static Vector3 CalcChordEnd(Arc arc, Vector3 from, float chord)
        {
            float radius = arc.radius;
            float angle = 2f * Mathf.Asin(Mathf.Clamp(chord / (2f * radius), -1f, 1f)) * Mathf.Rad2Deg;
            Vector3 radial = from - arc.center;
            return arc.center + Quaternion.AngleAxis(arc.clockWise ? angle : -angle, Vector3.up) * radial;
        }

        /// <summary>True when the segments a1-a2 and b1-b2 cross on the XZ plane.</summary>
        public static bool IsIntersectCounterClockWise(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2)
        {
            return Ccw(a1, a2, b1) * Ccw(a1, a2, b2) <= 0 && Ccw(b1, b2, a1) * Ccw(b1, b2, a2) <= 0;
        }

        /// <summary>+1 when a, b, c turn counterclockwise seen from above, -1 clockwise, 0 in a line.</summary>
        private static int Ccw(Vector3 a, Vector3 b, Vector3 c)
        {
            float cross = (b.x - a.x) * (c.z - a.z) - (b.z - a.z) * (c.x - a.x);
            return cross > 0f ? 1 : (cross < 0f ? -1 : 0);
        }

        /// <summary>The distance along the road from one point (in its cell) to another (in its cell).</summary>
        public static float Distance(Cell fromCell, Vector3 fromPos, Cell toCell, Vector3 toPos)
        {
            if (fromCell == toCell)
            {
                return fromCell.RemainedAbs(fromPos) - toCell.RemainedAbs(toPos);
            }
            float distance = fromCell.RemainedAbs(fromPos);
            for (Cell cell = fromCell.next; null != cell && cell != toCell; cell = cell.next)
            {
                distance += cell.track.lengthAbs;
            }
            return distance + toCell.track.lengthAbs - toCell.RemainedAbs(toPos);
        }
    }
}
