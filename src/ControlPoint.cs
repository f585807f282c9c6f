/*
 * A scene object marking one piece of a drift path. It holds a single track segment, sits on a
 * cell, and is chained to its neighbours through weak prev and next references, which Zone builds
 * with Link and splits with Unlink. Setting cell snaps the object onto the cell's centre line and
 * sets its x scale to the track half-width. When a player-layer collider enters its trigger, it
 * forwards to its zone's OnPlayerPass. Factory instantiates the prefab and numbers each instance,
 * and destroying the object unlinks it and destroys the input areas registered on it.
 */
using UnityEngine;
using System.Collections.Generic;


namespace RALNEZO
{
public class ControlPoint : MonoBehaviour {
	public Zone zone;
	public int index;

	public ITrack track; // 자신이 표현하는 트랙 정보
	/// <summary>
	/// Neighbour links are weak references, and Link and Unlink keep both directions of each pair
	/// in step.
	/// </summary>
	public System.WeakReference prev = new System.WeakReference(null);
	public System.WeakReference next = new System.WeakReference(null);

	public bool isNewConer; // 드리프트 시작이 가능한 코너(튀어나온 벽) 시작 여부
	/// <summary>
	/// Created by the cell setter the first time a cell is assigned.
	/// </summary>
	private Reference<Cell> cellRef; // 이 Control Point가 놓여있는 cell
	public Cell cell {
		get { return cellRef.Get(); }
		set {
			if (cellRef == null)
				cellRef = new Reference<Cell>();

			cellRef.Set(value);
			// Re-snapping uses the current position, so the object must already stand at the track
			// start, which is where Factory instantiates it before assigning cell.
			TrasnformCollider();
		}
	}
	// 이 CP가 드리프트 존 진입 조건을 표현하는 객체들
	List<GameObject> inputAreas = new List<GameObject>();



	void Start () {
	}

	// 드리프트 Zone이 제거되면 함께 제거
	void OnDestroy() {
		// Unlinking first joins the neighbours around this point before its input areas are
		// destroyed.
		Unlink();

		foreach (GameObject it in inputAreas)
		{
			if (null != it)
				Destroy(it);
		}
		inputAreas.Clear();

		if (null != gameObject)
			gameObject.name = "delTest";
	}

	/// <summary>
	/// Sets this point's links and points the given neighbours back at it, but leaves their other
	/// old links alone. Zone always passes null as newNext, so this appends at the tail: Link(z, A,
	/// null) gives A.next = this and this.prev = A.
	/// </summary>
	public void Link(Zone newZone, ControlPoint newPrev, ControlPoint newNext) {
		zone = newZone;
		prev.Target = newPrev;
		next.Target = newNext;

		if (null != newPrev)
			newPrev.next.Target = this;

		if (null != newNext)
			newNext.prev.Target = this;
	}
	/// <summary>
	/// Splices this point out of the chain. With A, B, C linked, B.Unlink() leaves A.next = C and
	/// C.prev = A, and clears B's zone and both of its links.
	/// </summary>
	public void Unlink() {
		zone = null;

		var prevCP = prev.Target as ControlPoint;
		var nextCP = next.Target as ControlPoint;

		prev.Target = null;
		next.Target = null;

		if (null != prevCP)
			prevCP.next.Target = nextCP;
		if (null != nextCP)
			nextCP.prev.Target = prevCP;
	}

	public void RegisterInputArea(GameObject go) { inputAreas.Add(go); }

	public void OnTriggerEnter(Collider other)
	{
		// 플레이어만 받도록 한다.
		if (other.gameObject.layer != MonoSingletonUndying<Layers>.Inst.playerLayer)
			return;

		// A point that has been unlinked has no zone and ignores the player.
		if (null == zone)
			return;

		zone.OnPlayerPass(this);
	}

	/// <summary>
	/// Builds a debug line for the track, green for Left, red for Right and white for anything
	/// else.
	/// </summary>
	public void CreateLine() {
		Color color = Color.white;
		if (track.Is(Define.Track.Left))
			color = Color.green;
		else if (track.Is(Define.Track.Right))
			color = Color.red;

		float width = 0.5f;
		LineRenderer lineRenderer = gameObject.AddComponent<LineRenderer>();
		lineRenderer.useWorldSpace = true;
		lineRenderer.sharedMaterial = new Material( Shader.Find("Particles/Additive") );
		lineRenderer.SetColors(color, color);
		lineRenderer.SetWidth(width, width);
		
		// Only the plain Line type is drawn straight, and every other type is drawn as an arc
		// around center.
		if (track.type == Define.Track.Line) 
		{
			lineRenderer.SetVertexCount(2);
			lineRenderer.SetPosition(0, track.start);
			lineRenderer.SetPosition(1, track.end);
		}
		else
		{
			// Arc
			int segment = 100;
			lineRenderer.SetVertexCount(segment +1);
			Vector3 v1 = track.start - track.center;
			Vector3 v2 = track.end - track.center;
			// Vector3.Angle gives 0 to 180 degrees, and the sign set from clockWise picks the
			// turning direction about the up axis. A 90 degree sweep over 100 segments rotates the
			// offset 0.9 degrees per step, applied cumulatively.
			float anlge = Vector3.Angle(v1, v2);
			if (track.clockWise == false)
				anlge *= -1;
			
			Vector3 rotStep = track.start - track.center;
			float angleStep = anlge / segment;
			Quaternion rotQuat = Quaternion.AngleAxis(angleStep, Vector3.up);
			lineRenderer.SetPosition(0, track.start);
			for(int i = 1; i <= segment; ++i) {
				rotStep = rotQuat * rotStep;
				Vector3 next = track.center + rotStep;
				// Every arc vertex after the first is set to height 0.1, while vertex 0 keeps
				// track.start's height.
				next.y = 0.1f;
				lineRenderer.SetPosition(i, next);
			}
		}
	}

	// track이 존재하지만 cell 위에서의 길이가 track의 길이보다 짧을 수 있음
	private void StickToTrack() {
		Cell cell = cellRef.Get();
		if (null == cell)
			return;

		float halfWidth = MonoSingletonUndying<Pref>.Inst.track.buildtime.trackHalfWidth;
		Vector3 scale = transform.localScale;
		scale.x = halfWidth;

		if (false == cell.IsOnSurface(transform.position, true))
			return;

		Vector3 pos;
		Vector3 normal;
		cell.SnapToCenter(transform.position, out pos, out normal);

		transform.localScale = scale;
		transform.rotation = Quaternion.LookRotation(-normal);
		transform.position = pos;
	}

	/// <summary>
	/// Snaps onto the cell's centre with SnapToCenter, faces along the returned normal and scales x
	/// to the half-width. It does nothing while no cell is set.
	/// </summary>
	public void TrasnformCollider() {
		Cell cell = this.cell;
		if (null == cell)
			return;
		
		float halfWidth = MonoSingletonUndying<Pref>.Inst.track.buildtime.trackHalfWidth;

		Transform t = gameObject.transform;
		Vector3 scale = t.localScale;
		scale.x = halfWidth;
		
		Vector3 pos;
		Vector3 normal;
		cell.SnapToCenter(t.position, out pos, out normal);

		t.localScale = scale;
		t.rotation = Quaternion.LookRotation(normal);
		t.position = pos;

		var name = gameObject.name;
		// Each call appends the scale to the current name, so repeated calls stack suffixes.
		gameObject.name = string.Format("{0}_s({1})", name, scale);
	}

	public static class Factory
	{
		/// <summary>
		/// A single static counter for all control points, so indices start at 1 and are unique
		/// across zones. Zone.OnPlayerPass compares points by these indices.
		/// </summary>
		private static int count = 0;
		public static GameObject Create(ITrack track, Cell cell) {
			GameObject go = GameObject.Instantiate(MonoSingleton<DriftPath>.Inst.cpPrefab, track.start, Quaternion.identity) as GameObject;

			var parent = GameObject.FindWithTag("SYS_DriftCPHolder");
			
			Evaluation.ASSERT(go);
			Evaluation.ASSERT(parent);
			
			if (null != parent)
				go.transform.parent = parent.transform;
			
			ControlPoint cp = go.GetComponent<ControlPoint>();
			cp.index = ++Factory.count;
			// The cell is assigned before the track, and this is safe because the snap in the
			// setter reads only the position.
			cp.cell = cell;
			cp.track = track;
			go.name = string.Format("{0}_{1}", go.name, cp.index);

			// 드리프트 게이트 표시 옵션이 꺼져 있으면 Render component를 끈다.
			if (MonoSingletonUndying<Pref>.Inst.debug.drawDriftGate == false)
			{
				// Expects the prefab to have a child named Cube carrying a MeshRenderer.
				Transform trans = go.transform.Find("Cube");
				MeshRenderer renderer = trans.GetComponent<MeshRenderer>();
				renderer.enabled = false;
			}
			
			return go;
		}
		/// <summary>
		/// Clears the caller's reference. Unity removes the GameObject at the end of the frame and
		/// then runs OnDestroy.
		/// </summary>
		public static void Destroy(ref ControlPoint cp)
		{
			GameObject.Destroy(cp.gameObject);
			cp = null;
		}
		public static void Destroy(ref GameObject cpObj)
		{
			GameObject.Destroy(cpObj);
			cpObj = null;
		}
	}
}

}
