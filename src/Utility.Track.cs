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
    

        /// <summary>
        /// The center of a lane picked at random, level with pos. The road has laneCount lanes on
        /// each side of its center line; pos is kept when it is off the cell.
        /// </summary>
        public static Vector3 CalcRandomLaneCenter(Cell cell, Vector3 pos)
        {
            Vector3 center, dir;
            if (null == cell || false == cell.SnapToCenter(pos, out center, out dir))
            {
                return pos;
            }
            TrackPref.BuildTime trackInfo = MonoSingletonUndying<Pref>.Inst.track.buildtime;
            int lane = Random.Range(-trackInfo.laneCount, trackInfo.laneCount);
            return center + Vector3.Cross(Vector3.up, dir).normalized * ((lane + 0.5f) * trackInfo.laneWidth);
        }

        /// <summary>
        /// The start of the car at startingOrder on the grid around the player: the lanes are
        /// filled from the left, one row of cars a lane's width behind the other.
        /// </summary>
        public static Vector3 CalcVehicleStartingPos(int startingOrder)
        {
            PlayerStock player = PlayerStock.Inst;
            TrackPref.BuildTime trackInfo = MonoSingletonUndying<Pref>.Inst.track.buildtime;
            int lanes = Mathf.Max(1, trackInfo.laneCount * 2);
            int lane = Mathf.Max(0, startingOrder) % lanes;
            int row = Mathf.Max(0, startingOrder) / lanes;

            Vector3 pos = player.transform.position;
            Cell cell = player.cell;
            if (null == cell)
            {
                return pos;
            }
            if (0 < row)
            {
                pos = cell.ParallelMoveInverse(pos, row * trackInfo.laneWidth * 2f, out cell);
            }

            Vector3 center, dir;
            if (null == cell || false == cell.SnapToCenter(pos, out center, out dir))
            {
                return pos;
            }
            return center + Vector3.Cross(Vector3.up, dir).normalized * ((lane - trackInfo.laneCount + 0.5f) * trackInfo.laneWidth);
        }

        /// <summary>
        /// A strip of the road's full width from start (world) back along the track for length (the
        /// drift entrance's areas lie before their corner, its gates met from "0" to "3"), made of
        /// rects rectHeight long, in cell's space when transformToLocal, else in world space.
        /// pos and endCell tell where the strip ends.
        /// </summary>
        public static Mesh CreateMeshFromCell(Cell cell, Vector3 start, float length, float rectHeight, bool transformToLocal, out Vector3 pos, out Cell endCell)
        {
            float halfWidth = MonoSingletonUndying<Pref>.Inst.track.buildtime.trackHalfWidth;
            int rects = Mathf.Max(1, Mathf.CeilToInt(length / Mathf.Max(rectHeight, 0.01f)));
            var vertices = new Vector3[(rects + 1) * 2];
            var uv = new Vector2[vertices.Length];
            var triangles = new int[rects * 6];

            pos = start;
            endCell = cell;
            for (int i = 0; i <= rects; i++)
            {
                if (0 < i && null != endCell)
                {
                    Cell next;
                    pos = endCell.ParallelMoveInverse(pos, length / rects, out next);
                    if (null != next)
                    {
                        endCell = next;
                    }
                }
                Vector3 center = pos, dir = Vector3.forward;
                if (null != endCell)
                {
                    endCell.SnapToCenter(pos, out center, out dir);
                }
                Vector3 right = Vector3.Cross(Vector3.up, dir).normalized * halfWidth;
                Vector3 left = pos - right, rightSide = pos + right;
                if (transformToLocal)
                {
                    left = cell.transform.InverseTransformPoint(left);
                    rightSide = cell.transform.InverseTransformPoint(rightSide);
                }
                vertices[i * 2] = left;
                vertices[i * 2 + 1] = rightSide;
                uv[i * 2] = new Vector2(0f, (float)i / rects);
                uv[i * 2 + 1] = new Vector2(1f, (float)i / rects);
                if (i < rects)
                {
                    int v = i * 2, t = i * 6;
                    triangles[t] = v; triangles[t + 1] = v + 2; triangles[t + 2] = v + 1;
                    triangles[t + 3] = v + 1; triangles[t + 4] = v + 2; triangles[t + 5] = v + 3;
                }
            }

            return NewMesh(vertices, uv, triangles);
        }

        /// <summary>A mesh of these vertices, texture coordinates and triangles, its normals and bounds worked out.</summary>
        static Mesh NewMesh(Vector3[] vertices, Vector2[] uv, int[] triangles)
        {
            Mesh mesh = new Mesh();
            mesh.vertices = vertices;
            mesh.uv = uv;
            mesh.triangles = triangles;
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            return mesh;
        }

        /// <summary>
        /// A dome over the scene seen from inside: a half ellipsoid radius wide and height high,
        /// its texture repeated texRepeat times around; mf gets the mesh (a MeshFilter is added when
        /// there is none).
        /// </summary>
        public static void CreateSkyDome(float radius, float height, int texRepeat, ref MeshFilter mf)
        {
            const int segments = 24, rings = 8;
            var vertices = new Vector3[(segments + 1) * (rings + 1)];
            var uv = new Vector2[vertices.Length];
            var triangles = new int[segments * rings * 6];
            for (int r = 0; r <= rings; r++)
            {
                float pitch = Mathf.PI * 0.5f * r / rings;
                for (int s = 0; s <= segments; s++)
                {
                    float yaw = Mathf.PI * 2f * s / segments;
                    int v = r * (segments + 1) + s;
                    vertices[v] = new Vector3(Mathf.Cos(pitch) * Mathf.Sin(yaw) * radius, Mathf.Sin(pitch) * height, Mathf.Cos(pitch) * Mathf.Cos(yaw) * radius);
                    uv[v] = new Vector2((float)texRepeat * s / segments, (float)r / rings);
                }
            }
            int t = 0;
            for (int r = 0; r < rings; r++)
            {
                for (int s = 0; s < segments; s++)
                {
                    // Wound to face inward.
                    int v = r * (segments + 1) + s, up = v + segments + 1;
                    triangles[t++] = v; triangles[t++] = up; triangles[t++] = v + 1;
                    triangles[t++] = v + 1; triangles[t++] = up; triangles[t++] = up + 1;
                }
            }

            Mesh mesh = NewMesh(vertices, uv, triangles);
            if (null == mf)
            {
                mf = new GameObject("SkyDome").AddComponent<MeshFilter>();
            }
            MeshHelper.Set(mf, mesh);
        }

        /// <summary>
        /// The quad the booster's screen effect is drawn on, size wide and high, facing the camera
        /// (-Z), its texture repeated texRepeat times; go gets a MeshFilter holding it.
        /// </summary>
        public static void CreateBoosterScreenGeom(GameObject go, float size, int texRepeat)
        {
            float h = size * 0.5f;
            Mesh mesh = NewMesh(new Vector3[] { new Vector3(-h, -h, 0f), new Vector3(h, -h, 0f), new Vector3(-h, h, 0f), new Vector3(h, h, 0f) },
                new Vector2[] { new Vector2(0f, 0f), new Vector2(texRepeat, 0f), new Vector2(0f, texRepeat), new Vector2(texRepeat, texRepeat) },
                new int[] { 0, 2, 1, 1, 2, 3 });

            MeshFilter mf = go.GetComponent<MeshFilter>();
            if (null == mf)
            {
                mf = go.AddComponent<MeshFilter>();
            }
            MeshHelper.Set(mf, mesh);
        }

        /// <summary>
        /// Copies the meshes of objs and their children into one mesh per material, under a new
        /// child "Merge" of holder (in holder's space), so the cell keeps its buildings as a few
        /// meshes once the objects go back to their pool.
        /// </summary>
        public static void Merge(System.Collections.Generic.List<GameObject> objs, Transform holder)
        {
            var merged = new GameObject("Merge");
            merged.SetParent(holder);

            var byMaterial = new System.Collections.Generic.Dictionary<Material, Mesh>();
            foreach (GameObject obj in objs)
            {
                foreach (MeshFilter filter in obj.GetComponentsInChildren<MeshFilter>())
                {
                    Renderer renderer = filter.GetComponent<Renderer>();
                    Mesh source = filter.sharedMesh;
                    if (null == renderer || null == source || null == renderer.sharedMaterial)
                    {
                        continue;
                    }

                    Mesh target;
                    if (false == byMaterial.TryGetValue(renderer.sharedMaterial, out target))
                    {
                        var part = new GameObject(renderer.sharedMaterial.name);
                        part.SetParent(merged.transform);
                        part.AddComponent<MeshRenderer>().sharedMaterial = renderer.sharedMaterial;
                        target = new Mesh();
                        MeshHelper.Set(part.AddComponent<MeshFilter>(), target);
                        byMaterial.Add(renderer.sharedMaterial, target);
                    }

                    int baseIndex = target.vertices.Length;
                    var vertices = new System.Collections.Generic.List<Vector3>(target.vertices);
                    foreach (Vector3 v in source.vertices)
                    {
                        vertices.Add(holder.InverseTransformPoint(filter.transform.TransformPoint(v)));
                    }
                    var uv = new System.Collections.Generic.List<Vector2>(target.uv);
                    uv.AddRange(source.uv);
                    var triangles = new System.Collections.Generic.List<int>(target.triangles);
                    foreach (int index in source.triangles)
                    {
                        triangles.Add(baseIndex + index);
                    }
                    target.vertices = vertices.ToArray();
                    target.uv = uv.ToArray();
                    target.triangles = triangles.ToArray();
                    target.RecalculateBounds();
                }
            }
        }
    }
}
