/*
 * Builds a cell's road marking meshes from baseLine, a list of point pairs across the road with
 * one pair per row (rectCount + 1 rows). Each pair supplies only a midpoint and two opposite unit
 * directions; lane width, lane count and line width from the build preferences place the markings.
 * The yellow pass writes continuous strips into the Line child and the white pass writes dashed
 * strips into InnerLine. Nothing is built when line geometry is switched off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO.CellBuilder
{
	public static class Linebuilder
	{
		public static void Execute(Cell cell, List<Vector3> baseLine, int rectCount)
		{
			if (false == MonoSingletonUndying<Pref>.Inst.track.buildtime.useLineGeometry) {
				return;
			}
			// Yellow center line
			CreateYellowLine(cell, baseLine, rectCount);

			// White inner line
			CreateWhiteLine(cell, baseLine, rectCount);
		}

		private static void CreateYellowLine(Cell cell, List<Vector3> baseLine, int rectCount)
		{
			var go = cell.transform.FindChild("Line").gameObject;
			var mesh = MeshHelper.Get(go.GetComponent <MeshFilter>());
		
			var b = MonoSingletonUndying<Pref>.Inst.track.buildtime;
			float areaWidth = b.laneWidth * b.laneCount;
			float lineWidth = b.lineWidth;

			// Strip j owns a block of baseLine.Count vertices starting at baseLine.Count*j, with
			// two vertices per row.
			int k = 3;
			var triangleCount = rectCount * 2 * 3 * k;
			triangleCount += 2 * 3 * k;

			var vertices = new Vector3[baseLine.Count * k];
			var uvs = new Vector2[baseLine.Count * k];
			var triangles = new int[triangleCount];

			int index = 0;
			for (int i = 0; i < baseLine.Count; i += 2)	{
				var l = baseLine[i];
				var r = baseLine[i + 1];

				var middle = (l + r) / 2.0f;
				var l_dir = (l - middle);
				l_dir.Normalize();
				var r_dir = (r - middle);
				r_dir.Normalize();

				for (int j=0; j<k; ++j) {
					var n = i;
					n = i + baseLine.Count * j;

					// Strip j is centred areaWidth - lineWidth - areaWidth*j toward the left. With
					// areaWidth 6 and lineWidth 0.1, that gives 5.9 left, 0.1 right and 6.1 right.
					// Each strip is 2*lineWidth wide.
					var line = middle + l_dir * (areaWidth - lineWidth);
					line += r_dir * (areaWidth * j);
					vertices[n + 0] = line + l_dir * lineWidth;
					vertices[n + 1] = line + r_dir * lineWidth;
					uvs[n + 0] = new Vector2(1, index * b.roadTexture_V);
					uvs[n + 1] = new Vector2(0, index * b.roadTexture_V);
				}
			}

			// lastIndex works out to 6*((rectCount+1)*j + rectCount - 1), giving rectCount quads
			// that join row q to row q+1. With rectCount 4 and j 1, i runs 30 to 48 and baseIndex
			// runs 10 to 16, inside the block that starts at 10.
			var triangleIndex = 1;
			var nn = 0;
			for (int j=0; j<k; ++j) {
				var lenOffset = (rectCount + 1) * 2 * 3 * j;
				var lastIndex = (rectCount - 1) * 2 * 3 * triangleIndex + 2 * 3 * nn;
				for (int i=lenOffset; i<=lastIndex; i+=2*3) {
					var baseIndex = (i / (2 * 3)) * 2;
					triangles[i+0] = baseIndex + 0;
					triangles[i+1] = baseIndex + 1;
					triangles[i+2] = baseIndex + 2;
					triangles[i+3] = baseIndex + 3;
					triangles[i+4] = baseIndex + 2;
					triangles[i+5] = baseIndex + 1;
				}
				triangleIndex += 1;
				nn += 2;
			}

			mesh.vertices = vertices;
			mesh.uv = uvs;
			mesh.triangles = triangles;
			mesh.RecalculateBounds();
			mesh.RecalculateNormals();
			mesh.Optimize();
			go.name = cell.track.type + "_CenterOutLines";
		}

		private static void CreateWhiteLine(Cell cell, List<Vector3> baseLine, int rectCount)
		{
            Evaluation.ASSERT(0 == (rectCount % 2));
			// Dropping the last pair leaves exactly rectCount rows, so with the asserted even
			// rectCount each block holds a whole number of four-vertex dashes.
			var baseLineWithoutLast = new List<Vector3>(baseLine);
			baseLineWithoutLast.RemoveAt(baseLineWithoutLast.Count - 1);
			baseLineWithoutLast.RemoveAt(baseLineWithoutLast.Count - 1);
			baseLine = null;

			var go = cell.transform.FindChild("InnerLine").gameObject;
			var mesh = MeshHelper.Get(go.GetComponent <MeshFilter>());

			var b = MonoSingletonUndying<Pref>.Inst.track.buildtime;
			float lineWidth = b.lineWidth;

			// This gives one line fewer than the lane count on each side. With a single lane
			// nothing is built and InnerLine keeps its old mesh.
			int laneCount = b.laneCount - 1;
			if (0 == laneCount) {
				baseLineWithoutLast.Clear();
				return;
			}
			
			var triangleCount = rectCount * 2 * 2 * 3 * ( laneCount);
			triangleCount += 2 * 3 * ( laneCount * 2);

			var vertexCount = baseLineWithoutLast.Count * ( laneCount * 2);

			var vertices = new Vector3[vertexCount];
			var uvs = new Vector2[vertexCount];
			var triangles = new int[triangleCount];

			int index = 0;
			for (int i = 0; i < baseLineWithoutLast.Count; i += 2) {
				var l = baseLineWithoutLast[i];
				var r = baseLineWithoutLast[i + 1];

				var middle = (l + r) * 0.5f;
				var l_dir = (l - middle);
				l_dir.Normalize();
				var r_dir = (r - middle);
				r_dir.Normalize();

				// left
				for (int j=0; j<laneCount; ++j) {
					var n = i;
					n = i + baseLineWithoutLast.Count * j;

					// Left lines start laneWidth*laneCount - lineWidth out and step laneWidth
					// toward the right; laneCount here is already reduced by one.
					var line = middle + l_dir * (b.laneWidth * laneCount - lineWidth);
					line += r_dir * (b.laneWidth * j);
					vertices[n + 0] = line + l_dir * lineWidth;
					vertices[n + 1] = line + r_dir * lineWidth;
					uvs[n + 0] = new Vector2(1, index * b.roadTexture_V);
					uvs[n + 1] = new Vector2(0, index * b.roadTexture_V);
				}

				// right
				var horizontalVertexIndex = 0;
				for (int j=laneCount; j < laneCount * 2; ++j) {
					var n = i;
					n = i + baseLineWithoutLast.Count * j;
					
					var line = middle + r_dir * (b.laneWidth * laneCount + lineWidth);
					line += l_dir * (b.laneWidth * horizontalVertexIndex);
					vertices[n + 0] = line + l_dir * lineWidth;
					vertices[n + 1] = line + r_dir * lineWidth;
					uvs[n + 0] = new Vector2(1, index * b.roadTexture_V);
					uvs[n + 1] = new Vector2(0, index * b.roadTexture_V);
					horizontalVertexIndex += 1;
				}
			}

			// Each quad uses four consecutive vertices (two rows), and the next quad starts four
			// later, so rows 0-1, 2-3, ... are filled and the gaps form dashes. With rectCount 4,
			// each line gets two dashes and its 8 vertices.
			int vc = (rectCount + 1) / 2;
			vc *= laneCount * 2;
			int ti = 0;
			for (int i=0; i<vc; ++i) {
				var baseIndex = i * 4;
				triangles[ti++] = baseIndex + 0;
				triangles[ti++] = baseIndex + 1;
				triangles[ti++] = baseIndex + 2;
				triangles[ti++] = baseIndex + 2;
				triangles[ti++] = baseIndex + 1;
				triangles[ti++] = baseIndex + 3;
			}

			mesh.vertices = vertices;
			mesh.uv = uvs;
			mesh.triangles = triangles;
			mesh.RecalculateBounds();
			mesh.RecalculateNormals();
			mesh.Optimize();
			go.name = cell.track.type + "_InnerLines";

			baseLineWithoutLast.Clear();
		}
	}
}
