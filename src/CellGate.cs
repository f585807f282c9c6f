/*
 * Gate markers on a cell: each gate finds the Cell component on its grandparent at Start and drops
 * that reference when destroyed.
 */
using UnityEngine;

namespace RALNEZO
{
public class CellGateEntrance : ICellGate
{
}

public class CellGateExit : ICellGate
{
}

public class ICellGate : MonoBehaviour
{
	public enum GateAction
	{
		None,
		EnterToEntrance,
		LeaveFromEntrance,
		EnterToExit,
		LeaveFromExit,
	}

	public Cell cell;

	void Start()
	{
		Transform tx = transform.parent.parent;
		cell = tx.GetComponent<Cell>();
	}

	void OnDestroy()
	{
		cell = null;
	}
}
}
