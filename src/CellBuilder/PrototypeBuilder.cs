/*
 * Builds a prototype cell for one Define.Track shape: a flat hexagon whose edge midpoints lie
 * cellRadius from the centre, gates, the track curve, a collider, drift tracks and the ground and
 * line meshes. The cell is entered through its back edge, and the shape flags pick the exit edge
 * and arc centre. The finished object is parented and left inactive, and its track length is
 * folded into the caller's running minimum and maximum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO.CellBuilder
{
	public class PrototypeBuilder
	{
		public PrototypeBuilder(){}

		const int vertexCount = 6;

		public GameObject Execute(Define.Track track, Transform parent, ref float minTrackLen, ref float maxTrackLen)
		{
			var b = MonoSingletonUndying<Pref>.Inst.cellCreation.buildtime;

			var vertice = new Vector3[vertexCount];
			var uvs = new Vector2[vertexCount];
			// cellRadius / cos(30°) is the corner distance. Starting 30° left of forward puts
			// corners 0 and 1 either side of the front edge, 2 on the right, 3 and 4 at the back
			// and 5 on the left.
			var right = Vector3.forward * (b.cellRadius / Mathf.Cos(Mathf.PI / vertexCount));
			right = Quaternion.AngleAxis(-30, Vector3.up) * right;
			for (int i=0; i<vertexCount; ++i) {
				var rot = Quaternion.AngleAxis(60 * i, Vector3.up);
				vertice[i] = rot * right;
				var u = vertice[i].x / b.cellRadius * 0.5f + 0.5f;
				var v = vertice[i].z / b.cellRadius * 0.5f + 0.5f;
				uvs[i] = new Vector2(u, v);
			}

			var mesh = MeshHelper.Get(CellFactory.Inst.dummyCellPrefab.GetComponent<MeshFilter>());
			mesh.vertices = vertice;
			vertice = null;

			mesh.uv = uvs;
			uvs = null;
			mesh.triangles = new int[] {
				0,1,5,  1,4,5,
				1,2,4,  2,3,4
			};
			mesh.RecalculateBounds();
			mesh.RecalculateNormals();
			mesh.Optimize();
			var dummy = UnityEngine.Object.Instantiate(CellFactory.Inst.dummyCellPrefab, Vector3.zero, Quaternion.identity) as GameObject;

			CreateContent(dummy, track, parent, ref minTrackLen, ref maxTrackLen);
			return dummy;
		}

		void CreateContent(GameObject cellObj, Define.Track type, Transform parent, ref float minTrackLen, ref float maxTrackLen)
		{
			var mesh = MeshHelper.Get(cellObj.GetComponent<MeshFilter>());
			// Summing an exit edge's corners gives twice its midpoint, which is the neighbouring
			// hexagon's centre. With cellRadius 10, a straight cell gets enter (0,0,-10), exit
			// (0,0,10) and next (0,0,20).
			var enter = (mesh.vertices[3] + mesh.vertices[4]) * 0.5f;
			var exit = Vector3.zero;
			var next = Vector3.zero;
			var center = Vector3.zero;
			var curve_point = 200;
			
			var cell = cellObj.GetComponent<Cell> ();

			// Flags are tested in order and the first matching pair wins. Short turns pivot on a
			// corner of the back edge; long turns use the centre of the hexagon beyond the side
			// edge next to the entry. With LineArc, GetLineArcCenter recomputes that centre.
			float arc_depth = MonoSingletonUndying<Pref>.Inst.track.buildtime.lineArcDepth;
			var flat_arc = Define.Track.LineArc;
			// 라인(right, left)을 포함하는 좌표를 지정한다.
			if (0 != (type & Define.Track.Right) && 0 != (type & Define.Track.Short)) {
				next = mesh.vertices[2] + mesh.vertices[3];
				exit = next * 0.5f;
				center = mesh.vertices[3];
				if (0 != (type & flat_arc)) {
					curve_point /= 2;
					center = mesh.vertices [3];
					center = Utility.GetLineArcCenter (enter, center, arc_depth, true);
				}
			}
			else if (0 != (type & Define.Track.Short) && 0 != (type & Define.Track.Left)) {
				next = mesh.vertices[4] + mesh.vertices[5];
				exit = next * 0.5f;
				center = mesh.vertices[4];
				if (0 != (type & flat_arc)) {
					curve_point /= 2;
					center = mesh.vertices [4];
					center = Utility.GetLineArcCenter (enter, center, arc_depth, false);
				}
			}
			else if (0 != (type & Define.Track.Long) && 0 != (type & Define.Track.Right)){
				next = mesh.vertices[1] + mesh.vertices[2];
				exit = next * 0.5f;
				center = mesh.vertices[2] + mesh.vertices[3];
				curve_point *= 2;
				if (0 != (type & flat_arc)) {
					center = mesh.vertices [2] + mesh.vertices [3];
					center = Utility.GetLineArcCenter (enter, center, arc_depth, true);
				}
			}
			else if (0 != (type & Define.Track.Long) && 0 != (type & Define.Track.Left)){
				next = mesh.vertices[0] + mesh.vertices[5];
				exit = next * 0.5f;
				center = mesh.vertices[4] + mesh.vertices[5];
				curve_point *= 2;
				if (0 != (type & flat_arc)) {
					center = mesh.vertices [4] + mesh.vertices [5];
					center = Utility.GetLineArcCenter (enter, center, arc_depth, false);
				}
			}
			else {
				curve_point = 1;
				next = mesh.vertices[0] + mesh.vertices[1];
				exit = next * 0.5f;
			}

			CreateGate(cellObj.transform, enter, exit, next);

			cell.track = ITrack.Create(type, enter, exit, center);
			cell.localPosOfNextCell = next;

			minTrackLen = Mathf.Min(minTrackLen, cell.track.lengthAbs);
			maxTrackLen = Mathf.Max(maxTrackLen, cell.track.lengthAbs);

			cellObj.name = string.Format("cell_{0}", type);
			GameObjectEx.SetParent(cellObj, parent);
			// Cell.OnDeployed is what switches a cell on.
			Utility.SetActiveRecursive(cellObj, false);

			// collider
			var col = cellObj.AddComponent<BoxCollider>();
			var size = col.size;
			size.y = 2;
			col.size = size;
			var center2 = col.center;
			center2.y -= size.y * 0.5f;
			col.center = center2;
			
			float offset = MonoSingletonUndying<Pref>.Inst.track.buildtime.trackHalfWidth - MonoSingletonUndying<Pref>.Inst.drift.driftLineOffset;
			cell.CreateDriftTracks(offset);

			CreateTrackGeometries(cell);
		}

		void CreateTrackGeometries(Cell cell)
		{
			var trackInfo = MonoSingletonUndying<Pref>.Inst.track.buildtime;
			// An odd row count is raised by one, and the remainder is spread so the rows fill the
			// length exactly. Length 21 with rectHeight 4 gives 5, raised to 6, so each row is
			// 3.5.
			int rectCount = Mathf.FloorToInt(cell.track.lengthAbs / trackInfo.rectHeight);
			// 짝수로 홀수를 한개 트랙의 끝단을 만든다.
			if (0 != (rectCount % 2)) {
				rectCount += 1;
			}
			var remainedHeight = cell.track.lengthAbs - rectCount * trackInfo.rectHeight;
			var adjustHeight = remainedHeight / rectCount;
			var areaHeight = trackInfo.rectHeight + adjustHeight;
			
			var baseLines = new List<Vector3>();
			var start = cell.track.start;
			start.y = 0.0f;

			// Make centerBaseLineNeedEnd
			start.z += 0.001f;
			var f = (rectCount + 1) * 2;
			if (0 != (cell.track.type & Define.Track.Arc)) {
				// The unit axis toward the arc centre lies across the road. Each pair sits one
				// unit either side of the point, and clockWise sets its order.
				var a = cell.track as Arc;
				float arcDir = -1;
				if (a.clockWise) {
					arcDir = 1;
				}
				for (int i=0; i<f; i+=2) {
					var axis = (a.center - start);
					axis.Normalize();
					var line = start + arcDir * axis;
					var line2 = start - arcDir * axis;
					baseLines.Add(line);
					baseLines.Add(line2);
					start = cell.ParallelMove(start, areaHeight);
					start.y = 0.0f;
				}
			}
			else {
				// Direction is the step from the previous point, or forward on the first row where
				// that step is zero.
				var prev = start;
				for (int i=0; i<f; i+=2) {
					var current = start;
					var axis = (current - prev);
					axis.Normalize();
					if (axis == Vector3.zero) {
						axis = Vector3.forward;
					}
					var rot = Quaternion.LookRotation(axis);
					var line = current + rot * Vector3.right;
					var line2 = current + rot * Vector3.left;
					baseLines.Add(line);
					baseLines.Add(line2);
					prev = current;
					start = cell.ParallelMove(start, areaHeight);
					start.y = 0.0f;
				}
			}

			GroundBuilder.Execute(cell, baseLines, rectCount);
			Linebuilder.Execute(cell, baseLines, rectCount);
			baseLines.Clear();
		}
	
		void CreateGate(Transform parent, Vector3 enter, Vector3 exit, Vector3 next)
		{
			var b = MonoSingletonUndying<Pref>.Inst.track.buildtime;
			// The exit gate faces next; both gates take the entry gate's scale, widened to 1.5
			// times the full track width.
			var gate = (UnityEngine.Object.Instantiate(CellFactory.Inst.enterGatePrefab, enter, Quaternion.identity) as GameObject);

			next.Normalize();

			var rotation = Quaternion.FromToRotation(Vector3.forward, next);
			var gate2 = (UnityEngine.Object.Instantiate(CellFactory.Inst.exitGatePrefab, exit, rotation) as GameObject);
			var s = gate.transform.localScale;

			s.x *= b.trackHalfWidth * 2f * 1.5f;
			gate.transform.localScale = s;
			gate2.transform.localScale = s;

			GameObjectEx.SetParent(gate, parent);
			GameObjectEx.SetParent(gate2, parent);
		}
	}
}
