using UnityEngine;
using System.Collections.Generic;

// 전체 드리프트 지역을 표현
// Zone의 집합으로 구성됨
// 이때, 커브 신호는 단순히 생성 명령이면 커브가 섞인 Casket/Cell들의 배치 결과를 예상할수 없다.
// 따라서, 배치 직후 Zone을 생성하는 이벤트를 받아서 Zone을 생성해야 한다.

namespace RALNEZO
{

/// <summary>
/// Owns every drift zone in creation order. It builds zones from cell placement events, because
/// only then are the curve positions known.
/// </summary>
public class DriftPath : MonoSingleton<DriftPath>, EventManager.IHandler
{
	private bool prevCellIsCurve = false;
	public GameObject cpPrefab;
	private LinkedList<Zone> driftZones = new LinkedList<Zone>();
	private System.WeakReference playerZoneRef = new System.WeakReference(null);
	
	void Awake()
	{
		cpPrefab = MonoSingletonUndying<Loader>.Inst.GetLoadedResource<GameObject>("Resource", "Prefab/System/CatmulCP.prefab");
	}
	void OnEnable()
	{
		PostCellAllocation.Register(this);
	}
	void OnDisable()
	{
		PostCellAllocation.Unregister(this);
	}

	public void OnEvent(IEvent iEvent) {
		// The exact type is compared, so a subclass of PostCellAllocation would fall into the
		// assert branch.
		if ((typeof(PostCellAllocation)) == iEvent.GetType())
		{
			// Real data
			PostCellAllocation postCellAllocation = iEvent as PostCellAllocation;
			OnPostCellDeploy(postCellAllocation.cell);
		}
		else
		{
			Evaluation.ASSERT(false);
		}
	}

	void OnDestroy()
	{
		if (null != cpPrefab)
		{
		}
		driftZones = null;
		playerZoneRef = null;
	}
	
	public void OnPostCellDeploy(Cell cell)
	{
		// cell과 prev가 모두 null일리는 없으나 null이면 함수 종료

		if (null == cell || null == cell.prev)
			return;

		// Existing zones are updated first, so their points that still lack a cell can find it in
		// the newly placed one.
		var zoneNode = driftZones.First;
		while (null != zoneNode)
		{
			Zone zone = zoneNode.Value;
			zone.OnCellAllocated(cell);
			zoneNode = zoneNode.Next;
		}


		if (Utility.IsDriftable(cell.track.type) == false)
		{
			// Resetting the flag makes the next driftable cell open a new zone instead of
			// extending the old one.
			prevCellIsCurve = false;
			return;
		}

		// 자신이 커브인데 prev 커브가 아니면 새로운 Zone을 만들어야 한다.
		if (prevCellIsCurve == false)
			CreateNewZone(cell);
		else
		{
			// prev가 Zone 이므로 last zone에 추가해 주면 된다.
			Zone zone = driftZones.Last.Value;
			zone.Register(cell);
		}

		prevCellIsCurve = true;
	}

	// 가장 가까운 드리프트 Zone 탐침
	public float GetNextDistance(out bool toRight, out Vector3 startingPos)
	{
		toRight = false;
		startingPos = Vector3.zero;

		Cell playerCell = PlayerStock.Inst.cell;
		Vector3 playerPos = Player.Inst.transform.position;

		Cell nextDrfitCell = null;
		var node = driftZones.First;
		while (null != node)
		{
			Zone zone = node.Value;
			node = node.Next;

			// 드리프트 존 하나씩 가면서 Player가 진입하지 않은 드리프트 존 중 가장 가까운 쪽을 반환한다.
			// zone이 player에 의해서 지워지지 않는다는 보장때문에 걱정하지 않아도 된다.
			if (zone.GetNextDistance(out toRight, out startingPos, out nextDrfitCell))
				break;
		}

		// 다음 드리프트가 없으면 거리는 없다.
		if (null == nextDrfitCell)
			return 0;

		Vector3 forward = Player.Inst.transform.forward;
		Vector3 dir = startingPos - playerPos;
		dir.Normalize();
		
		float dot = Vector3.Dot(forward, dir);
		// 정면 0'에서 90' 사이가 아니면 더 전진할 필요가 없으니 거리는 0이다.
		if (dot < 0)
			return 0;

		float distance = Utility.Distance(playerCell, playerPos, nextDrfitCell, startingPos);

		return distance;
	}

	// Zone은 PlayerStock에서 조회한다.
	public void OnPlayerEnterZone(Zone zone, ControlPoint cp) {
		EnterDriftZone.EXECUTE();
		playerZoneRef.Target = zone;
	}
	public void OnPlayerPassZone(Zone zone, ControlPoint cp) {
		playerZoneRef.Target = zone;

		// 코너가 위치해 있는 Zone을 나누려면 State가 변한다.
		if (MonoSingletonUndying<Pref>.Inst.drift.buildTime.splitDriftZoneWithDirection)
		{
			var evt = PlayerPassDriftCP.Instance();
			evt.zone = zone.index;
			evt.cp = cp.index;
			evt.isNewConer = cp.isNewConer;

			evt.Execute();
		}
	}
	public void OnPlayerLeaveZone(Zone leaveZone) {
		LeaveDriftZone.EXECUTE();
		playerZoneRef.Target = null;

		// The match is by index. OnRemove destroys the zone's points before the node is dropped.
		for (var node = driftZones.First; null != node; node = node.Next)
		{
			var zone = node.Value;
			if (zone.index == leaveZone.index)
			{
				zone.OnRemove();
				driftZones.Remove(node);
				Zone.Factory.Destroy(ref zone);
				break;
			}
		}
	}
//--- private ---
	private void CreateNewZone(Cell cell)
	{
		Zone zone = Zone.Factory.Create();
		zone.Register(cell);

		driftZones.AddLast(zone);
	}
	private bool IsSameDirection(Zone zone, Cell cell)
	{
		if (null == zone || null == cell)
			return false;

		// NOTE can use flag operation
		// Zone은 track의 속성상 Left/Right가 포함되므로 트랙에 해당한 Left/Right 정보만 뽑아낸다.
		if (null == zone.triggeredCell)
			return false;

		Define.Track zoneTrack	= zone.triggeredCell.track.type & (Define.Track.Right | Define.Track.Left);
		Define.Track cellTrack	= cell.track.type & (Define.Track.Right | Define.Track.Left);

		if (zoneTrack == cellTrack)
			return true;

		return false;
	}
	
	private Zone FindZone(uint cellIndex)
	{
		var node = driftZones.First;
		while (null != node)
		{
			var zone = node.Value;
			node = node.Next;

			// Both bounds are inclusive.
			if (zone.startCellIndex <= cellIndex && cellIndex <= zone.lastCellIndex)
				return zone;
		}
		return null;
	}
}

}
