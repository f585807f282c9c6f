/*
 * Tutorial step that is finished once the player has bought a character and selected it. Owned or
 * newly bought character IDs are stored in TutorialProcess under the tutorial's ID. A
 * SelectCharacterRes is compared with the first ID stored under compareID, and a match calls
 * Execute. Exception chooses between skipping ahead, ending the tutorial, or activating it.
 */
using UnityEngine;
using System;
using Dev;
using WWUtils.Audio;
using RALNEZO;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;

namespace RALNEZO.Tutorial.Actions{
	public class BuyFirstCharacter : TutorialActionBase{
		public BuyFirstCharacter(Content.Flyweight.Tutorial fly, UIPanel tutorialPanel, Transform rootHolder, UIArrow arrow){
			tutorial = fly;
			panel = tutorialPanel;
			holder = rootHolder;
			uiArrow = arrow;
		}
		
		/// <summary>
		/// Returns true when the step is already satisfied or cannot run: isNullOrEmpty sets
		/// isCritical, and owning any character records the main character's ID, or the first bag
		/// character's when none is main. False means the bag is empty.
		/// </summary>
		bool Check(){
			Evaluation.ASSERT(panel);
			Evaluation.ASSERT(holder);
			Evaluation.ASSERT(uiArrow);
			
			if(isNullOrEmpty()){
				isCritical = true;
				return true;
			}

			if(Bag.Character.Inst.Count == 0)
				return false;

			string charID = string.Empty;
			if(MyAccount.Inst.character == null){
				foreach(Character character in Bag.Character.Inst){ 
					Character.Stock stock = character.stock;
					charID = stock.ID;
					break;
				}
			}
			else{
				charID = MyAccount.Inst.character.stock.ID;
			}

			Singleton<TutorialProcess>.Inst.Add(tutorial.ID, charID, true);
			return true;
		}
		
		public override void OnEvent(IEvent iEvent){

			if(iEvent is ContentChanged){
				ContentChanged cc = iEvent as ContentChanged;
				if(cc.contents == Define.Contents.CharacterList){
					if(cc.triggerPacket is BuyCharacterRes){
						BuyCharacterRes bcr = cc.triggerPacket as BuyCharacterRes;
						Singleton<TutorialProcess>.Inst.Add(tutorial.ID, bcr.id, true);
					}
				}
				else if(cc.contents == Define.Contents.MainCharacter){
					// Only a character selected by SelectCharacterRes counts; another packet's change
					// (the main frame's stamina refresh, UserInfoRes) is not this step's.
					SelectCharacterRes scr = cc.triggerPacket as SelectCharacterRes;
					if(null == scr)
						return;
					
					System.Collections.Generic.List<string> listID = null;
					// If nothing is stored under compareID, the tutorial is ended instead of
					// waiting for a match.
					if(Singleton<TutorialProcess>.Inst.Get (tutorial.compareID, out listID) == false){
						TerminateTutorial terminateTutorial = TerminateTutorial.Instance();
						terminateTutorial.ID = tutorial.ID;
						terminateTutorial.type = tutorial.type;
						terminateTutorial.exceptionPos = "BuyFirstCharacter";
						terminateTutorial.Execute();
						return;
					}
					
					// CompareTo returns 0 only for equal strings, for example a stored "char_01"
					// and a selected "char_01". Any other ID leaves the step waiting.
					if(listID[0].CompareTo (scr.id) == 0){
						Execute();
					}
				}
			}
		}
		
		/// <summary>
		/// A satisfied check shows an NPC dialog, a critical one ends the tutorial, and an empty
		/// bag activates the tutorial so the player is guided to buy.
		/// </summary>
		public override void Exception (){
			if(Check()){
				if(!isCritical){
					string text = "You has a Character. Start next step...";
					NPCDialog.Inst.Open(tutorial.ID, string.Empty, text, panel.depth, holder);
				}
				else{
					TerminateTutorial terminateTutorial = TerminateTutorial.Instance();
					terminateTutorial.ID = tutorial == null ? string.Empty : tutorial.ID;
					terminateTutorial.exceptionPos = "BuyFirstCharacter";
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
