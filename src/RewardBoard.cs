/*
 * Result board with three face-down covers. Clicking one reveals the first reward in GameRecord
 * under that cover. The other two covers are filled with random draws from random boxes. Crew
 * battles use the crew battle box. A successful quest uses the stage's reward2 box. Otherwise a
 * score-based fallback is used. After the reveal, the board waits and plays the next board. Event
 * stages show only slot 0.
 */
using UnityEngine;

namespace RALNEZO {
	public class RewardBoard : IResultBoard {
		/// <summary>
		/// Parallel arrays indexed by cover number 0 to 2. Start and OnDestroy access covers 0, 1
		/// and 2 directly.
		/// </summary>
		public GameObject[] cover;
		public GameObject[] effect;
		public GameObject[] selected;
		public GameObject[] slot;

		public GameObject[] vehicleRoot;
		public UITexture[]  vehicleIcon;
		public UILabel[]    vehicleName;
		public UISprite[]   grade;

		public GameObject[] itemRoot;
		public UISprite[] itemIcon;
		public UILabel[] itemName;

		GameRecord.Reward recordReward;
		bool isEventStage;

		static System.Collections.Generic.Dictionary<string, int> aho;
		
		// API ---------------
		void Start()
		{
			// Bounded by cover.Length, so every other array must be at least that long.
			for( int i = 0 ; i < cover.Length ; ++i ) {
				vehicleRoot[i].SetActive(false);
				itemRoot[i].SetActive(false);
				cover[i].SetActive(true);
				effect[i].SetActive(false);
			}
			gameObject.SetActive(false);

			UIEventListener.Get(cover[0]).onClick += OnClick1;
			UIEventListener.Get(cover[1]).onClick += OnClick2;
			UIEventListener.Get(cover[2]).onClick += OnClick3;
		}

		void OnDestroy()
		{	
			UIEventListener.Get(cover[0]).onClick -= OnClick1;
			UIEventListener.Get(cover[1]).onClick -= OnClick2;
			UIEventListener.Get(cover[2]).onClick -= OnClick3;

			if( null != cover ) {
				cover = null;
			}
			if( null != effect ) {
				effect = null;
			}
			if( null != selected ) {
				selected = null;
			}
			if( null != slot ) {
				slot = null;
			}
			if( null != vehicleRoot ) {
				vehicleRoot = null;
			}
			if( null != vehicleIcon ) {
				vehicleIcon = null;
			}
			if( null != vehicleName ) {
				vehicleName = null;
			}
			if( null != grade ) {
				grade = null;
			}
			if( null != itemRoot ) {
				itemRoot = null;
			}
			if( null != itemIcon ) {
				itemIcon = null;
			}
			if( null != itemName ) {
				itemName = null;
			}
		}

		// API -------
		public override bool IsPlayable()
		{
			// Playable when at least one reward was recorded. Only rewards[0] is shown.
			return 0 < Singleton<GameRecord>.Inst.rewards.Count;
		}
		
		public override void Play() 
		{
			if( false == IsPlayable() ) {
				PlayNextBoard();
				return;
			}
			
			Play(Singleton<GameRecord>.Inst.rewards[0]);
		}

		void Play(GameRecord.Reward reward)
		{
			var mode = IngameAttb.INST.IStageInst;
			var stageID = RALNEZO.Content.Helper.StageHelper.ID(mode); 

			RALNEZO.Content.Flyweight.EventStage evtStage =  null;
			isEventStage = RALNEZO.Content.Flyweight.EventStage.POOL.Get(stageID, out evtStage);

			// On event stages only slot 0 stays visible.
			slot[1].SetActive( isEventStage == false );
			slot[2].SetActive( isEventStage == false );

			gameObject.SetActive(true);

			// Stored for OnClickCover, which reveals it under the clicked cover.
			recordReward = reward;
		}

		void OnClick1(GameObject go)
		{
			// Arguments are the clicked cover first, then the other two. For example, clicking
			// cover 2 gives OnCover(2, 0, 1).
			OnCover(0, 1, 2);
		}

		void OnClick2(GameObject go)
		{
			OnCover(1, 0, 2);
		}

		void OnClick3(GameObject go)
		{
			OnCover(2, 0, 1);
		}

		void OnCover(int mainCover, int cover1, int cover2)
		{
			// The real reward is set first; its WaitAndPlayNextBoard timer delays the hand-off
			// while the other two covers are filled.
			OnClickCover(mainCover);

			RestCover1(cover1);
			RestCover2(cover2);
		}

		void RestCover1(int coverNum)
		{
			// Crew battles ignore quest success and draw from the crew battle box.
			if( IngameAttb.INST.Type == Define.IngameType.CrewBattleMode ) {
				BattleItem (coverNum);
				return;
			}

			if( Singleton<GameRecord>.Inst.questsuccess == true ) {
				var mode = IngameAttb.INST.IStageInst;
				var stageID = RALNEZO.Content.Helper.StageHelper.ID(mode); 

				RALNEZO.Content.Flyweight.NormalStage stageFlyweight = null;
				if( true == RALNEZO.Content.Flyweight.NormalStage.POOL.Get(stageID, out stageFlyweight) ) { 
					var rewardItem = stageFlyweight.RewardItem;
					
					var reward = RALNEZO.Content.Flyweight.RandomBox.POOL.Get (rewardItem.reward2);
					
					// Random.Range with int bounds excludes the maximum, so it returns 1 or 2. The
					// index is therefore one of the last two items; with 5 items it is 4 or 3.
					int randomNum = reward.Items.Count - UnityEngine.Random.Range(1, 3);
					// This targetID is used by SetDefaultItem as another random box id, which is
					// drawn from again.
					string id = reward.Items[randomNum].targetID;

					SetDefaultItem (id, coverNum);
				}
			}
			else {
				OnBadItem(coverNum);
			}
		}

		void RestCover2(int coverNum)
		{
			if( IngameAttb.INST.Type == Define.IngameType.CrewBattleMode ) {
				BattleItem (coverNum);
				return;
			}

			if( Singleton<GameRecord>.Inst.questsuccess == true ) {
				var mode = IngameAttb.INST.IStageInst;
				var stageID = RALNEZO.Content.Helper.StageHelper.ID(mode); 

				RALNEZO.Content.Flyweight.NormalStage stageFlyweight = null;
				if( true == RALNEZO.Content.Flyweight.NormalStage.POOL.Get(stageID, out stageFlyweight) ) { 
					var rewardItem = stageFlyweight.RewardItem;
					
					var reward = RALNEZO.Content.Flyweight.RandomBox.POOL.Get(rewardItem.reward2);
					// Picks any item of the reward2 box and dispatches it by its type.
					int randomNum = UnityEngine.Random.Range(0, reward.Items.Count);
					
					string type = reward.Items[randomNum].type;
					string id = reward.Items[randomNum].targetID;
					// prop_etc is truncated to an int and used as a level only when the type is
					// "car".
					int level = (int)reward.Items[randomNum].prop_etc;
					int num = reward.Items[randomNum].count;

					SetType (type, id, coverNum, level, num);
				}
			}
			else {
				OnBadItem(coverNum);
			}
		}

		void OnBadItem(int coverNum)
		{ 
			// A score of 15000 or more draws from the default item box. Lower scores pick a box id
			// from the bad-play box, and SetMito draws that box's count.
			if( Singleton<GameRecord>.Inst.score >= 15000 ) {
				SetDefaultItem("rb_stage_default_itembox1", coverNum);
			}
			else {
				
				var reward = RALNEZO.Content.Flyweight.RandomBox.POOL.Get("rb_stage_badplay_itembox");
				int randomNum = UnityEngine.Random.Range(0, reward.Items.Count);
				
				string id = reward.Items[randomNum].targetID;
				SetMito (id, coverNum);
			}	
		}

		void BattleItem(int coverNum)
		{
			var reward = RALNEZO.Content.Flyweight.RandomBox.POOL.Get("rb_crew_battle_itembox");
			int randomNum = UnityEngine.Random.Range(0, reward.Items.Count);
			
			string type = reward.Items[randomNum].type;
			string id = reward.Items[randomNum].targetID;
			int level = (int)reward.Items[randomNum].prop_etc;
			int num = reward.Items[randomNum].count;

			SetType (type, id, coverNum, level, num);
		}

		void SetType(string type, string id, int coverNum, int level, int count)
		{
			// Any type other than the four listed changes nothing, leaving that cover's slot as it
			// was.
			switch (type) {
			case "car":
				SetCar (id, coverNum, level);
				break;
			case "item":
				SetItem (id, coverNum);
				break;
			case "mito":
				SetMito (coverNum, count);
				break;
			case "random":
				// "random" names another box, so SetDefaultItem draws again. Chained "random"
				// entries keep drawing until another type is reached.
				SetDefaultItem(id, coverNum);
				break;
			}
		}

		void SetDefaultItem(string id, int coverNum)
		{
			var reward = RALNEZO.Content.Flyweight.RandomBox.POOL.Get(id);
			int randomNum = UnityEngine.Random.Range(0, reward.Items.Count);
			
			string rwId = reward.Items[randomNum].targetID;
			string type = reward.Items[randomNum].type;
			int level = (int)reward.Items[randomNum].prop_etc;
			int num = reward.Items[randomNum].count;

			SetType (type, rwId, coverNum, level, num);
		}

		void SetItem(string id, int coverNum)
		{
			RALNEZO.Content.Flyweight.Item item = null;
			// An unknown id returns without touching the slot.
			if (!RALNEZO.Content.Flyweight.Item.POOL.Get(id, out item))
				return;

			vehicleRoot[coverNum].SetActive(false);
			itemRoot[coverNum].SetActive(true);
			itemName[coverNum].text = item.Name;
			itemIcon[coverNum].spriteName = item.ID;
		}


		void SetCar(string id, int coverNum, int level)
		{
			RALNEZO.Content.Flyweight.Vehicle car = null;
			if (!RALNEZO.Content.Flyweight.Vehicle.POOL.Get (id, out car))
				return;
			
			itemRoot[coverNum].SetActive(false);
			vehicleRoot[coverNum].SetActive(true);
			vehicleName[coverNum].text = car.Name;
			// The icon is loaded asynchronously, and the grade icon comes from the level.
			Utility.VehicleIconAssetLoadAsync(car.ID, vehicleIcon[coverNum], Color.white, null);
			grade[coverNum].spriteName = RALNEZO.Content.Helper.VehicleHelper.GetGradeIconName(level, true);
		}

		void SetMito(string id, int coverNum)
		{
			var reward = RALNEZO.Content.Flyweight.RandomBox.POOL.Get(id);
			int randomNum = UnityEngine.Random.Range(0, reward.Items.Count);

			// Draws a random item from box id and shows only its count, formatted by Thousand.
			string str = reward.Items [randomNum].count.Thousand();
			
			vehicleRoot[coverNum].SetActive(false);
			itemRoot[coverNum].SetActive(true);
			itemName[coverNum].text = str;
			itemIcon[coverNum].spriteName = "02BigIcon_Mito";
		}

		void SetMito(int coverNum, int count)
		{
			string str = count.Thousand();
			
			vehicleRoot[coverNum].SetActive(false);
			itemRoot[coverNum].SetActive(true);
			itemName[coverNum].text = str;
			itemIcon[coverNum].spriteName = "02BigIcon_Mito";
		}

		void OnClickCover(int coverNum)
		{
			// Every cover is hidden on the first click, so only one can ever be chosen.
			for( int i = 0 ; i < cover.Length ; ++i ) {
				cover[i].SetActive(false);
			}

			selected[coverNum].SetActive(true);
			effect[coverNum].SetActive(true);
			vehicleRoot[coverNum].SetActive(false);
			// The item view is the default. SetCar switches to the vehicle view when the reward is
			// a vehicle.
			itemRoot[coverNum].SetActive(true);

			switch (recordReward.content)
			{
			case Define.Contents.Vehicle:
				SetCar(recordReward.id, coverNum, recordReward.level);
				break;
			case Define.Contents.Item:
				SetItem(recordReward.id, coverNum);
				break;
			case Define.Contents.Stamina:
				itemName[coverNum].text = recordReward.count.Thousand();
				itemIcon[coverNum].spriteName = "03BigIcon_Life";
				break;
			case Define.Contents.Cash:
				itemName[coverNum].text = recordReward.count.Thousand(); 
				itemIcon[coverNum].spriteName = "01BigIcon_Cash";
				break;
			case Define.Contents.Mito:
				itemName[coverNum].text = recordReward.count.Thousand();
				itemIcon[coverNum].spriteName = "02BigIcon_Mito";
				break;
			default:
				// Unknown content shows the raw id with no icon.
				itemName[coverNum].text = recordReward.id;
				itemIcon[coverNum].spriteName = string.Empty;
				break;
			}
			
			WaitAndPlayNextBoard();
		}

	}
}
