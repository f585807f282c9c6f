/*
 * Streams track cells ahead of the player and recycles them behind it. DcStart lays the background
 * cells and one straight cell, then calls Deploy every 0.3 seconds. Each call adds one cell, or
 * the whole debug schedule, while fewer than preCombineCount cells are held, choosing the type
 * from run-length limits on straights and curves. A new cell is placed at the previous cell's exit
 * and skipped if too close to an existing cell. Otherwise it is linked prev/next, indexed and
 * passed to PostCellAllocation. When the player leaves an entrance gate, WithDraw drops the cells
 * behind, holds the last one in delayedDestroy and refills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RALNEZO;
using Pref = RALNEZO.Pref;
using Loader = RALNEZO.Loader;
using Define = RALNEZO.Define;
using RALNEZO.CellBuilder;
using CellAllocationPref = RALNEZO.CellAllocationPref;
using Loading = RALNEZO.Loading;
using Evaluation = RALNEZO.Evaluation;
using BinaryProperty = RALNEZO.BinaryProperty;

namespace RALNEZO
{
public class CellManager : DCIngameMonoFast, EventManager.IHandler
{
	static public CellManager Inst;

	/// <summary>
	/// Number of warm-up cells; cellIndex starts at minus this, so with 1, OnDeployed receives -1
	/// for the background cell and 0 for the first straight.
	/// </summary>
	public static long backgroundCellCnt = 1;

	long cellIndex = 0 - backgroundCellCnt;
	/// <summary>
	/// Length of the current run of straight or curved cells, counting the newest cell.
	/// </summary>
	int continuous = 0;

	LinkedList<GameObject> cells = new LinkedList<GameObject>();
	CellFactory factory;
	/// <summary>
	/// The most recently removed cell, kept alive until the next WithDraw pass so that GetCell can
	/// still find it.
	/// </summary>
	GameObject delayedDestroy;
	bool lastIsStraight = true;

	//
	// MONO
	//
	void Awake()
	{
		Evaluation.ASSERT(null == Inst);

		Inst = this;
	}

	void OnEnable()
	{
		PassingCell.Register(this);
	}

	void OnDisable()
	{
		PassingCell.Unregister(this);

		/// "Deploy" called on event from GameObject which has this script.
		/// In this case, GameObject was inactivated.
		CancelInvoke("Deploy");
	}

	/// <see cref="DCIngameMonoFast.DcStart"/>
	protected override void DcStart()
	{
		var go = GameObject.FindWithTag("SYS_CellFactory");
		factory = go.GetComponent<CellFactory>();
		Evaluation.ASSERT(factory);

		for (int i = 0; i < backgroundCellCnt; ++i)
		{
			// Background cells always use the LongRight shape.
			Deploy(Define.Track.LongRight);
		}

		Deploy(Define.Track.Line);
		// Timed refill; Deploy() returns early while the chain already holds preCombineCount
		// cells.
		InvokeRepeating("Deploy", 0f, 0.3f);
	}

	void OnDestroy()
	{
		Inst = null;
	}

#region CURVE_INFO
	void UpdateCellType(Define.Track newType)
	{
		// Any type sharing a bit with Line counts as straight.
		bool isStraight = ((newType & Define.Track.Line) != 0);
		if (!Utility.IsDriftable(newType)) isStraight = true;				// maybe dangerous

		// Example: after three straights, a curve resets the count to 1, and another curve makes
		// it 2.
		if (lastIsStraight != isStraight) continuous = 1;
		else ++continuous;

		lastIsStraight = isStraight;
	}
#endregion CURVE_INFO

#region DEPOLY_FLOW
	bool WillBeDeployStraightTrack()
	{
		CellAllocationPref pref = Pref.Inst.cellCombine;

		// -1 means no limit applies yet; 0 asks for a straight and 1 for a curve, and with no
		// limit Random.Range(0, 2) gives even odds.
		int result = -1;
		if (lastIsStraight)
		{
			// Example with minStraightCount 2 and maxStraightCount 4: a run of 1 forces another
			// straight, a run of 4 forces a curve, and 2 or 3 is a coin toss.
			if (continuous < pref.minStraightCount) result = 0;
			else if (pref.maxStraightCount <= continuous) result = 1;
		}
		else
		{
			if (continuous < pref.minCurveCount) result = 1;
			else if (pref.maxCurveCount <= continuous) result = 0;
		}

		if (result == -1)
		{
			result = UnityEngine.Random.Range(0, 2);
		}

		return (result == 0);
	}

	Define.Track GetCellType()
	{
		bool straight = WillBeDeployStraightTrack();
		Define.Track type = Define.Track.Line;

		if (straight)
		{
			if (Pref.Inst.debug.disableLongDrift)
			{
				// Without disableLongDrift, a straight pick is always Line. With it, a straight
				// after a curve is Line, and after a straight Line has a 2 in 4 chance and each
				// long curve 1 in 4.
				if (lastIsStraight == false) return type;

				int _sel = UnityEngine.Random.Range(0, 4);
				switch (_sel)
				{
					case 0:
					case 1:
						type = Define.Track.Line;
						break;
					case 2:
						type = Define.Track.LongRight;
						break;
					case 3:
						type = Define.Track.LongLeft;
						break;
				}
			}
		}
		else
		{
			// The int overload of Range excludes the upper bound, so sel runs from 1 to 8, one
			// case per curved shape.
			int sel = UnityEngine.Random.Range(1, 9);
			switch (sel)
			{
				case 1:
					type = Define.Track.ShortLeft;
					break;
				case 2:
					type = Define.Track.ShortRight;
					break;
				case 3:
					type = Define.Track.LongLeft;
					break;
				case 4:
					type = Define.Track.LongRight;
					break;
				case 5:
					type = Define.Track.LineShortLeft;
					break;
				case 6:
					type = Define.Track.LineShortRight;
					break;
				case 7:
					type = Define.Track.LineLongLeft;
					break;
				case 8:
					type = Define.Track.LineLongRight;
					break;
			}

			if (Pref.Inst.debug.disableLongDrift)
			{
				// Clears the Long bit and sets Short, turning long variants into short ones while
				// short ones stay as they are.
				type &= ~(Define.Track.Long);
				type |= Define.Track.Short;
			}
		}

		return type;
	}

	public void Deploy()
	{
		// Example: preCombineCount 10 with 7 cells held leaves 3 free, but only one cell, or the
		// schedule, is added per call.
		int emptiedSpace = Pref.Inst.cellCombine.preCombineCount - cells.Count;
		if (emptiedSpace <= 0) return;

		bool scheduledCell = Pref.Inst.debug.scheduledCell;
		Define.Track[] trackSchedule = Pref.Inst.debug.trackList;
		if (null != trackSchedule && trackSchedule.Length > 0 && scheduledCell)
		{
			// The entire schedule is laid each time the chain has room, and Validate can still
			// reject each entry.
			foreach (var next in trackSchedule)
			{
				Deploy(next);
			}
		}
		else
		{
			Define.Track type = GetCellType();
			Deploy(type);
		}
	}

	bool Deploy(Define.Track type)
	{
		Vector3 pos, exitDirection;
		GetTransformInfo(out pos, out exitDirection);

		Quaternion transformDirection;
		// For exactly opposite vectors the axis of FromToRotation is undetermined, so a backwards
		// exit gets an explicit 180 degree turn about up.
		if (Vector3.Dot(exitDirection, Vector3.forward) == -1)
		{
			transformDirection = Quaternion.AngleAxis(180, Vector3.up);
		}
		else
		{
			transformDirection = Quaternion.FromToRotation(Vector3.forward, exitDirection);
		}

		{
			Vector3 localPosOfNextCell = factory.GetLocalPosNextCell(type);
			// Rejects the cell when the point where the following cell would start lies within 10
			// units of any existing cell; nothing is captured then.
			if (false == Validate(pos, transformDirection, localPosOfNextCell)) return false;
		}

		GameObject instance = factory.Capture(type);
		Cell cell = instance.GetComponent<Cell>();

		Transform tx = instance.transform;
		tx.position = pos;
		tx.rotation = transformDirection;
		tx.parent = transform;

		// All LineRenderers in the cell, inactive ones included, are hidden unless drawCellGate is
		// set.
		if (!Pref.Inst.debug.drawCellGate)
		{
			try
			{
				LineRenderer[] lineRenderers = instance.GetComponentsInChildren<LineRenderer>(true);
				foreach (var lineRenderer in lineRenderers)
				{
					lineRenderer.enabled = false;
				}
			}
			catch (Exception)
			{
				Dev.Log.Error("[RALNEZO] something wrong");
			}
		}

		Deploy(instance);
		var postAllocation = PostCellAllocation.Instance();
		postAllocation.cell = cell;
		postAllocation.Execute();
		return true;
	}

	void Deploy(GameObject cellObj)
	{
		Cell newCell = cellObj.GetComponent<Cell>();

		if (null != cells.Last)
		{
			var frontCell = cells.Last.Value;

			Cell _frontCell = frontCell.GetComponent<Cell>();
			_frontCell.next = newCell;
			newCell.prev = _frontCell;
		}

		cells.AddLast(cellObj);
		UpdateCellType(newCell.track.type);

		int deployCellCntFromBackToChallenger = Pref.Inst.building.buildtime.deployDistFromPlayerCell;
		// Cells close to the start get buildings right away; farther ones get them from
		// OnPlayerNewCell as the player approaches.
		if (newCell.index <= deployCellCntFromBackToChallenger)
		{
			newCell.BuildingAllocate();
		}

		// initialize payload
		{
			// Post-increment: this cell receives the current counter, and the next cell the value
			// after it.
			newCell.OnDeployed(cellIndex++);
		}

		// connect card
		if (PlayerStock.Inst.cellIndex == newCell.index)
		{
			PlayerStock.Inst.cell = newCell;
		}
	}
#endregion DEPOLY_FLOW

#region WITHDRAW_FLOW
	void WithDraw(long cellIndex)
	{
		while (null != cells.First)
		{
			// Each pass first unlinks and releases the cell held from the previous pass, then
			// holds the current first cell; on the first pass delayedDestroy may be null, and
			// Release ignores null.
			if (null != delayedDestroy)
			{
				var delayedDestroyCell = delayedDestroy.GetComponent<Cell>();
				var preDeallocation = PreCellDeallocation.Instance();
				preDeallocation.cell = delayedDestroyCell;
				preDeallocation.Execute();

				if (null != delayedDestroyCell.next)
				{
					delayedDestroyCell.next.prev = null;
				}
				delayedDestroyCell.next = null;

				if (null != delayedDestroyCell.prev)
				{
					delayedDestroyCell.prev.next = null;
				}
				delayedDestroyCell.prev = null;
			}

			factory.Release(delayedDestroy);

			var first = cells.First.Value;
			delayedDestroy = first;

			Cell cell = first.GetComponent<Cell>();
			cells.RemoveFirst();

			// The loop stops after holding the cell whose index matches, so that cell stays alive
			// in delayedDestroy.
			if (cell.index == cellIndex)
			{
				break;
			}
		}

		// Refills the freed space at once, without waiting for the timer.
		Deploy();
	}
#endregion WITHDRAW_FLOW

#region POSITION_EVALUATION
	//
	// cell's position and direction
	//
	void GetTransformInfo(out Vector3 pos, out Vector3 exitDir)
	{
		pos = Vector3.zero;
		// With no cells yet, the first one sits two cell radii behind the origin, facing 60
		// degrees to the left of forward.
		pos.z -= (Pref.Inst.cellCreation.buildtime.cellRadius * 2);
		exitDir = Quaternion.AngleAxis(-60, Vector3.up) * Vector3.forward;

		if (cells.Count == 0) return;

		var frontCell = cells.Last.Value;
		Cell Cell = frontCell.GetComponent<Cell>();

		Vector3 basePos = frontCell.transform.position;
		Quaternion baseRot = frontCell.transform.rotation;

		pos = (baseRot * (Cell.localPosOfNextCell));
		pos += basePos;
		// The exit direction runs from the previous cell's position to the new cell's position; it
		// is not taken from the previous cell's rotation.
		exitDir = pos - basePos;
		exitDir.Normalize();
	}

	bool Validate(Vector3 pos, Quaternion rot, Vector3 localPosOfNextCell)
	{
		Vector3 basePos = (rot * localPosOfNextCell);
		basePos += pos;

		foreach (var next in cells)
		{
			Vector3 p = next.transform.position;
			var dist = Vector3.Distance(p, basePos);
			// 10 units is the fixed minimum spacing between a new cell's far end and any existing
			// cell's position.
			if (dist < 10.0f)
			{
				return false;
			}
		}

		return true;
	}
#endregion POSITION_EVALUATION

#region EVENT
	public void OnEvent(IEvent iEvent)
	{
		if (iEvent is PassingCell)
		{
			var pfc = iEvent as PassingCell;
			if (pfc.stock.type != Define.Car.Player) return;		// enemy

			var gateTag = pfc.gateGo.tag;
			ICellGate.GateAction passAction;

			if (pfc.isEnter)
			{
				if ("EntranceGate" == gateTag)
				{
					// The player's cell switches as soon as the player enters an entrance gate.
					PlayerStock.Inst.cell = pfc.cell;
					passAction = ICellGate.GateAction.EnterToEntrance;
				}
				else
				{
					passAction = ICellGate.GateAction.EnterToExit;
				}
			}
			else
			{
				if ("EntranceGate" == gateTag)
				{
					passAction = ICellGate.GateAction.LeaveFromEntrance;
				}
				else
				{
					passAction = ICellGate.GateAction.LeaveFromExit;
				}
			}

			OnPassGate(pfc.cell, passAction);
		}
	}

	void OnPassGate(Cell cell, ICellGate.GateAction action)
	{
		switch (action)
		{
			case ICellGate.GateAction.EnterToEntrance:
				{
					OnPlayerNewCell(cell);
				}
				break;
			case ICellGate.GateAction.LeaveFromEntrance:
				{
					// Leaving the entrance of cell n withdraws cells up to n - 1, the cell behind
					// the player.
					WithDraw(cell.index - 1);
				}
				break;
			case ICellGate.GateAction.EnterToExit:
				{
				}
				break;
			case ICellGate.GateAction.LeaveFromExit:
				{
				}
				break;
		}
	}

	void OnPlayerNewCell(Cell cell)
	{
		// Allocation reaches deployDistFromPlayerCell - 1 cells past the player's cell. Example: 5
		// allocates on the next 4, stopping early at the end of the chain.
		int playerApproachDist = Pref.Inst.building.buildtime.deployDistFromPlayerCell - 1;
		Cell newCell = cell;
		for (int i = 0; i < playerApproachDist; ++i)
		{
			newCell = newCell.next;
			if (null == newCell) break;

			newCell.BuildingAllocate();
		}
	}
#endregion EVENT HANDLE

	public Cell GetCell(long cellIndex)
	{
		// The held cell is no longer in cells, so it is checked separately first.
		if (null != delayedDestroy)
		{
			var frontCell = delayedDestroy.GetComponent<Cell>();
			if (frontCell.index == cellIndex)
			{
				return frontCell;
			}
		}

		foreach (var next in cells)
		{
			Cell cell = next.GetComponent<Cell>();
			if (cell.index == cellIndex)
			{
				return cell;
			}
		}

		return null;
	}

	public LinkedList<GameObject> GetCellContainer()
	{
		// Returns the live list rather than a copy, so changes made by callers change the chain.
		return cells;
	}
}
}
