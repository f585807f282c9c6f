/*
 * Picks the fuel mark for the game mode once in Awake. Story and crew battle show the normal mark;
 * every other mode, PvP included, shows the PvP mark.
 */
using UnityEngine;
using RALNEZO;

namespace RALNEZO 
{
	public class UIVehicleInfo : MonoBehaviour
	{
		public GameObject  normalFuelMark;
		public GameObject  pvpFuelMark;

		private void Awake()
		{
			Evaluation.ASSERT(normalFuelMark); 
			Evaluation.ASSERT(pvpFuelMark);

			if( Define.IngameType.StoryMode == MonoSingletonUndyingPassive<IngameAttb>.INST.Type ||
			   Define.IngameType.CrewBattleMode == MonoSingletonUndyingPassive<IngameAttb>.INST.Type)
			{
				normalFuelMark.SetActive(true);
				pvpFuelMark.SetActive(false);
			}
			else
			{
				normalFuelMark.SetActive(false);
				pvpFuelMark.SetActive(true);
			}
		}
	}
}
