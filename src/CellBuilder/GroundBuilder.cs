/*
 * Builds flat strip meshes for a track cell from baseLine, a list of points taken in left/right
 * pairs along the track. Execute first fills the mesh of the cell's "Road" child with one strip
 * that reaches laneWidth * laneCount to each side of each pair's midpoint. It then fills the
 * "SideRoad" child with two strips that run from the road edges a further sideWidth outward. Both
 * builders read the same Pref.Inst.track.buildtime settings and stitch rectCount quads between
 * consecutive pairs, so baseLine needs rectCount + 1 pairs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALNEZO.CellBuilder
{
    public static class GroundBuilder
    {
        public static void Execute(Cell cell, List<Vector3> baseLine, int rectCount)
        {
            CreateTrackGround(cell, baseLine, rectCount);
            CreateOutsideGround(cell, baseLine, rectCount);
        }
        
        /// <summary>
        /// Each pair i, i+1 becomes two vertices at the same indices. Quad q joins vertices
        /// 2q..2q+3 as triangles (2q, 2q+1, 2q+2) and (2q+3, 2q+2, 2q+1); with rectCount 2 and six
        /// points the indices are 0,1,2,3,2,1 then 2,3,4,5,4,3.
        /// </summary>
        private static void CreateTrackGround(Cell cell, List<Vector3> baseLine, int rectCount)
        {
            GameObject road = cell.transform.FindChild("Road").gameObject;
            Evaluation.ASSERT(road);
            
            Mesh mesh = MeshHelper.Get(road.GetComponent<MeshFilter>());
            TrackPref.BuildTime buildtime = Pref.Inst.track.buildtime;
            
            float offset = buildtime.laneWidth * buildtime.laneCount;
            // Holds the triangle index count, six per quad, not a vertex count; the vertex arrays
            // are sized by baseLine.Count.
            int vertexCount = rectCount * 6;
            Vector3[] baseVertices = new Vector3[baseLine.Count];
            Vector4[] baseTangent = new Vector4[baseLine.Count];
            Vector2[] baseUV = new Vector2[baseLine.Count];
            int[] baseTriangle = new int[vertexCount];
            
            int j = 0;
            // Steps by two, so baseLine must have an even count for baseLine[i + 1] to exist.
            for (int i = 0; i < baseLine.Count; i += 2)
            {
                Vector3 l = baseLine[i];
                Vector3 r = baseLine[i + 1];
                // Only the midpoint and the directions toward each point are used, so the pair's
                // spacing sets direction but not width.
                Vector3 line = (l + r) / 2f;
                
                Vector3 ldir = (l - line);
                // If both points of a pair coincide, the direction is zero and Unity's Normalize
                // leaves it zero, so both vertices collapse onto the midpoint.
                ldir.Normalize();
                Vector3 rdir = (r - line);
                rdir.Normalize();
                
                baseVertices[i + 0] = line + ldir * offset;
                baseVertices[i + 1] = line + rdir * offset;

                baseTangent[i + 0] = new Vector4(1, 0, 0, 1);
                baseTangent[i + 1] = new Vector4(1, 0, 0, 1);

                // U runs from 1 on the left edge to 0 on the right; V grows by roadTexture_V per
                // pair, so the texture repeats along the track.
                baseUV[i + 0] = new Vector2(1f, j * buildtime.roadTexture_V);
                baseUV[i + 1] = new Vector2(0f, j * buildtime.roadTexture_V);
                j++;
            }
            
            for (int i = 0; i < vertexCount; i += 6)
            {
                baseTriangle[i + 0] = ((i / 6) * 2) + 0;
                baseTriangle[i + 1] = ((i / 6) * 2) + 1;
                baseTriangle[i + 2] = ((i / 6) * 2) + 2;
                baseTriangle[i + 3] = ((i / 6) * 2) + 3;
                baseTriangle[i + 4] = ((i / 6) * 2) + 2;
                baseTriangle[i + 5] = ((i / 6) * 2) + 1;
            }
            
            // Vertices are set before triangles so every index already refers to an existing
            // vertex, and normals are recalculated only after the triangles exist because they are
            // derived from them.
            mesh.vertices = baseVertices;
            mesh.uv = baseUV;
            mesh.triangles = baseTriangle;
            mesh.tangents = baseTangent;
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();
            mesh.Optimize();
            
            if (buildtime.useLineGeometry)
            {
                // sharedMaterial is the asset shared by every renderer that uses it, so the
                // swapped texture shows on all of them.
                Material mat = road.GetComponent<MeshRenderer>().sharedMaterial;
                Texture2D projectedLineTex = Loader.Inst.GetLoadedResource<Texture2D>("System", "System/Common/Track/asphalt.bmp");

                mat.mainTexture = projectedLineTex;
                Evaluation.ASSERT(projectedLineTex);
            }
        }
        
        /// <summary>
        /// The vertex array is twice baseLine's size: the first half holds the left strip (outer,
        /// then inner vertex per pair), and the second half, starting at baseLine.Count, holds the
        /// right strip (inner, then outer). Both halves run left to right across the track like the
        /// road, so the road's triangle pattern gives the same facing, and the inner vertices sit
        /// on the road edges. U is 1 at the road edge and 0 outside on both sides.
        /// </summary>
        private static void CreateOutsideGround(Cell cell, List<Vector3> baseLine, int rectCount)
        {
            GameObject side = cell.transform.FindChild("SideRoad").gameObject;
            Evaluation.ASSERT(side);
            
            Mesh mesh = MeshHelper.Get(side.GetComponent<MeshFilter>());
            TrackPref.BuildTime buildtime = Pref.Inst.track.buildtime;
            
            float offsetB = buildtime.laneWidth * buildtime.laneCount;
            float offsetA = buildtime.sideWidth;
            // Two strips of six indices per quad, plus six entries that stay 0 and form two
            // zero-area triangles, so index block q always maps to vertex 2q. With rectCount 2 and
            // six points, the right loop starts at i = 18, which is vertex 6, equal to
            // baseLine.Count.
            int vertexCount = rectCount * 6 * 2;
            vertexCount += 6;
            Vector3[] baseVertices = new Vector3[baseLine.Count * 2];
            Vector2[] baseUV = new Vector2[baseLine.Count * 2];
            int[] baseTriangle = new int[vertexCount];
            
            int j = 0;
            int k = 0;
            int l2 = baseLine.Count;
            while (k < baseLine.Count)
            {
                Vector3 l = baseLine[k + 0];
                Vector3 r = baseLine[k + 1];
                Vector3 line = (l + r) / 2f;
                
                Vector3 ldir = (l - line);
                ldir.Normalize();
                Vector3 rdir = (r - line);
                rdir.Normalize();
                
                baseVertices[k + 0] = line + ldir * (offsetB + offsetA);
                baseVertices[k + 1] = line + ldir * offsetB;
                baseUV[k + 0] = new Vector2(0f, j * buildtime.roadTexture_V);
                baseUV[k + 1] = new Vector2(1f, j * buildtime.roadTexture_V);
                
                baseVertices[l2 + 0] = line + rdir * offsetB;
                baseVertices[l2 + 1] = line + rdir * (offsetB + offsetA);
                baseUV[l2 + 0] = new Vector2(1f, j * buildtime.roadTexture_V);
                baseUV[l2 + 1] = new Vector2(0f, j * buildtime.roadTexture_V);

                j++;
                k += 2;
                l2 += 2;
            }
            
            // left side
            for (int i = 0; i < rectCount * 6; i += 6)
            {
                baseTriangle[i + 0] = ((i / 6) * 2) + 0;
                baseTriangle[i + 1] = ((i / 6) * 2) + 1;
                baseTriangle[i + 2] = ((i / 6) * 2) + 2;
                baseTriangle[i + 3] = ((i / 6) * 2) + 3;
                baseTriangle[i + 4] = ((i / 6) * 2) + 2;
                baseTriangle[i + 5] = ((i / 6) * 2) + 1;
            }
            
            // right side
            for (int i = (rectCount + 1) * 6; i < vertexCount; i += 6)
            {
                baseTriangle[i + 0] = ((i / 6) * 2) + 0;
                baseTriangle[i + 1] = ((i / 6) * 2) + 1;
                baseTriangle[i + 2] = ((i / 6) * 2) + 2;
                baseTriangle[i + 3] = ((i / 6) * 2) + 3;
                baseTriangle[i + 4] = ((i / 6) * 2) + 2;
                baseTriangle[i + 5] = ((i / 6) * 2) + 1;
            }
            
            mesh.vertices = baseVertices;
            mesh.uv = baseUV;
            mesh.triangles = baseTriangle;
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();
            mesh.Optimize();
            
            side.name = cell.track.type + "_SideRoad";
        }
    }
}
