/*
 * Tutorial step that is finished once the player has bought a car and made it the main vehicle.
 * Owned or newly bought vehicle GIDs are stored in TutorialProcess under the tutorial's ID. When a
 * SelectCarRes makes a vehicle main, the step compares it with the first ID stored under compareID
 * and calls Execute on a match. Exception chooses between skipping ahead, ending the tutorial, or
 * activating it.
 */
using UnityEngine;
using System;
using Dev;
using WWUtils.Audio;
using RALNEZO;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;

namespace RALNEZO.Tutorial.Actions{
	public class BuyFirstCar : TutorialActionBase{
		public BuyFirstCar(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow){
			tutorial = fly;
			panel = tutorialPanel;
			holder = rootHolder;
			uiArrow = arrow;
		}

		/// <summary>
		/// Returns true when the step is already satisfied or cannot run: isNullOrEmpty sets
		/// isCritical, and owning any vehicle records the main vehicle's GID, or the first bag
		/// vehicle's when none is main. False means the bag is empty.
		/// </summary>
		bool Check(){
			Evaluation.ASSERT(panel);
			Evaluation.ASSERT(holder);
			Evaluation.ASSERT(uiArrow);

			if(isNullOrEmpty()){
				isCritical = true;
				return true;
			}

			if(Bag.Vehicle.Inst.Count == 0)
				return false;

			string gid = string.Empty;
			if(MyAccount.Inst.vehicle == null){ 
				foreach(Vehicle vehicle in Bag.Vehicle.Inst){
					Vehicle.Stock stock = vehicle.stock;
					gid = stock.GID.ToString();
					break;
				}
			}
			else{
				Vehicle.Stock stock = MyAccount.Inst.vehicle.stock;
				gid = stock.GID.ToString();
			}

			Singleton<TutorialProcess>.Inst.Add(tutorial.ID, gid, true);
			return true;
		}

		public override void OnEvent(IEvent iEvent){
			if(iEvent is ContentChanged){
				ContentChanged cc = iEvent as ContentChanged;

				if(cc.contents == Define.Contents.VehicleList){
					BuyCarRes bcr = cc.triggerPacket as BuyCarRes;
					Singleton<TutorialProcess>.Inst.Add(tutorial.ID, bcr.gid.ToString(), true);
				}
				else if(cc.contents == Define.Contents.MainVehicle){
					if( cc.triggerPacket is SelectCarRes){
						SelectCarRes scr = cc.triggerPacket as SelectCarRes;
						
						System.Collections.Generic.List<string> listID = null;
						// If nothing is stored under compareID, the tutorial is ended instead of
						// waiting.
						if(Singleton<TutorialProcess>.Inst.Get (tutorial.compareID, out listID) == false){
							TerminateTutorial terminateTutorial = TerminateTutorial.Instance();
							terminateTutorial.ID = tutorial.ID;
							terminateTutorial.type = tutorial.type;
							terminateTutorial.exceptionPos = "BuyFristCar";
							terminateTutorial.Execute();
							return;
						}
						
						// listID[0] must parse as a long. For example, a stored "1001" matches a
						// SelectCarRes with gid 1001, and the step completes.
						if(long.Parse (listID[0]) == scr.gid){
							Execute();
						}
	
					}
				}
			}
		}

		/// <summary>
		/// A satisfied check shows an NPC dialog, a critical one ends the tutorial, and an empty
		/// bag activates the tutorial.
		/// </summary>
		public override void Exception (){
			if(Check()){
				if(!isCritical){
					string text = "You has a Vehicle. Start next step...";
					NPCDialog.Inst.Open(tutorial.ID, string.Empty, text, panel.depth, holder);
				}
				else{
					TerminateTutorial terminateTutorial = TerminateTutorial.Instance();
					terminateTutorial.ID = tutorial == null ? string.Empty : tutorial.ID;
					terminateTutorial.exceptionPos = "BuyFirstCar";
					terminateTutorial.Execute();
				}
			}
			else{
				ActivateTutorial actTutorial = ActivateTutorial.Instance();
				actTutorial.ID = tutorial.ID;
				actTutorial.type = tutorial.type;
				actTutorial.Execute();
			}
		}
	}
}
