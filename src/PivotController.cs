/*
 * Turns a car pivot's trigger contacts with gate-layer colliders into PassingCell commands that
 * carry the car's CarStock, the gate object and a cell. Start picks one handler by carType. The
 * player reports every entry and exit with the gate's own cell. Traffic reports only exits and
 * works out the cell it is moving into. All other kinds report only entries through an
 * EntranceGate that has a cell.
 */
using UnityEngine;

namespace RALNEZO
{
	public class PivotController : MonoBehaviour
	{
		const string entranceGate = "EntranceGate";
		const string exitGate = "ExitGate";

		private delegate void TriggerHandler(GameObject gateObj, bool isEntering);
		TriggerHandler triggerHandler = null;
		CarStock stock;


		public Define.Car carType;
		
		void Start()
		{
			Evaluation.ASSERT(Define.Car.None != carType);
			
			if (carType == Define.Car.Player)
			{
				triggerHandler = ProcessPlayerGateAction;
			}
			else if (carType == Define.Car.Traffic)
			{
				triggerHandler = ProcessTrafficGateAction;
			}
			else if (carType == Define.Car.HUV)
			{
				triggerHandler = ProcessCommonGateAction;
			}
			else if (carType == Define.Car.RIVAL)
			{
				triggerHandler = ProcessCommonGateAction;
			}
			else
			{
				triggerHandler = ProcessCommonGateAction;
			}
			
			// The CarStock must sit on the pivot's parent.
			stock = this.transform.parent.GetComponent<CarStock>();
			Evaluation.ASSERT(stock);
		}

		void OnTriggerEnter(Collider other)
		{
			// Covers trigger callbacks that arrive before Start has chosen a handler.
			if (null == triggerHandler)
			{
				return;
			}

			triggerHandler.Invoke(other.gameObject, true);
		}

		void OnTriggerExit(Collider other)
		{
			if (null == triggerHandler)
			{
				return;
			}

			triggerHandler.Invoke(other.gameObject, false);
		}

		void ProcessTrafficGateAction(GameObject gateObj, bool isEntering)
		{
			//gate가 아닌 경우 리턴
			if (gateObj.layer != MonoSingletonUndying<Layers>.Inst.gateLayer)
			{
				return;
			}

			if (isEntering)
			{
				return;
			}
			else
			{
				//진입하지 않는 경우
				Cell eGate = gateObj.GetComponent<ICellGate>().cell;

				Cell enterCell = null;
				// Driving forward, leaving an entrance gate means being inside its cell, and
				// leaving an exit gate means being in the next one; when reversed the tags swap
				// and prev is used. A gate with neither tag leaves enterCell null, and the command
				// still runs.
				if (false == stock.reverseDrive)
				{
					if (entranceGate == gateObj.tag)
					{
						enterCell = eGate;
					}
					else if (exitGate == gateObj.tag)
					{
						enterCell = eGate.next;
					}
				}
				else
				{
					if (exitGate == gateObj.tag)
					{
						enterCell = eGate;
					}
					else if (entranceGate == gateObj.tag)
					{
						enterCell = eGate.prev;
					}
				}

				PassingCell passingCell = PassingCell.Instance();
				passingCell.stock = stock;
				passingCell.gateGo = gateObj;
				passingCell.cell = enterCell;
				passingCell.Execute();
			}
		}

		void ProcessPlayerGateAction(GameObject gateObj, bool isEntering)
		{
			//gate가 아닌 경우 리턴
			if (gateObj.layer != MonoSingletonUndying<Layers>.Inst.gateLayer)
			{
				return;
			}

			Cell eGate = gateObj.GetComponent<ICellGate>().cell;
			
			PassingCell passingCell = PassingCell.Instance();
			passingCell.cell = eGate;
			passingCell.stock = stock;
			passingCell.gateGo = gateObj;
			passingCell.isEnter = isEntering;
			passingCell.Execute();
		}

		void ProcessCommonGateAction(GameObject gateObj, bool isEntering)
		{
			//gate가 아닌 경우 리턴
			if (gateObj.layer != MonoSingletonUndying<Layers>.Inst.gateLayer)
			{
				return;
			}

			if (false == isEntering)
			{
				return;
			}

			// Exit gates are ignored for these cars.
			if (entranceGate != gateObj.tag)
			{
				return;
			}

			Cell eGate = gateObj.GetComponent<ICellGate>().cell;

			if (null != eGate)
			{
				PassingCell passingCell = PassingCell.Instance();
				passingCell.stock = stock;
				passingCell.gateGo = gateObj;
				passingCell.cell = eGate;
				passingCell.Execute();
			}
		}
	}
}
