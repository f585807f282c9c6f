/*
 * Result board for story mode, shown only when the game record reports a level change. Play fills
 * in the level, the experience bar and the skill labels from the character's upgrade table. It
 * loads the portrait in the background and starts every tween along with a LEVELUP effect. When
 * all tweens finish, the board waits and then hands off to the next playable board.
 */
using UnityEngine;

namespace RALNEZO {
	public class LevelupBoard : IResultBoard {
		public UILabel level;
		public UITexture potrait;
		public GameObject specialAbilityRoot;
		public UILabel skill1;
		public UILabel skill2;
		public UILabel exp;
		public UISlider levelSlider;

		/// <summary>
		/// A single request object is reused for the portrait load.
		/// </summary>
		AssetRequest assetRequest = AssetRequest.Create();
		
		void Awake()
		{
			Evaluation.ASSERT(null != level);
			Evaluation.ASSERT(potrait);
			Evaluation.ASSERT(skill1);
			Evaluation.ASSERT(skill2);
			Evaluation.ASSERT(exp);
			Evaluation.ASSERT(levelSlider);
			Evaluation.ASSERT(specialAbilityRoot);
		
			// Starts hidden; Play activates it.
			gameObject.SetActive(false);
		}

		void OnDestroy()
		{
			if( null != level ) {
				level = null;
			}
			if( null != potrait ) {
				potrait = null;
			}
			if( null != skill1 ) {
				skill1 = null;
			}
			if( null != skill2 ) {
				skill2 = null;
			}
			if( null != exp ) {
				exp = null;
			}
			if( null != levelSlider ) {
				levelSlider = null;
			}
			if( null != specialAbilityRoot ) {
				specialAbilityRoot = null;
			}
			if( null != assetRequest ) {
				assetRequest = null;
			}
		}
		
		public override bool IsPlayable()
		{
			// Playable only in story mode with a positive changedLevel. A value of zero or below
			// means no level was gained.
			if(IngameAttb.INST.Type != Define.IngameType.StoryMode) {
				return false;
			}
			
			if( 0 >= Singleton<GameRecord>.Inst.changedLevel ) {
				return false;
			}
			return true;
		}
		
		public override void Play() 
		{
			// When not playable, the board moves straight on to the next playable board.
			if( false == IsPlayable() ) {
				PlayNextBoard();
				return;
			}

			RALNEZO.Content.Flyweight.Character image = null;

			RALNEZO.Content.Instance.MyAccount account = RALNEZO.Content.Instance.MyAccount.Inst;
			if( null != account && null != account.character ) {
				int level = account.character.stock.level;
				this.level.text = "Lv." + level.ToString();
				
				image = account.character.stock.flyweight;
				
				OnAbility(account.character);
			}

			if( null != image && null != Loader.Inst ) {
				// The portrait stays hidden while loading. If the load returns no asset, it stays
				// hidden.
				potrait.gameObject.SetActive(false);
				// For example, an Image of "abc" gives the path "Texture/CharacterM/abc.png".
				string path = "Texture/CharacterM/" + image.Image + ".png";
				assetRequest.AsyncLoadAsset("CharacterM", path, OnCharacterTextureLoaded);
			}

			gameObject.SetActive(true);
			{
				TweenPlayAll tweenPlayAll = gameObject.AddComponent<TweenPlayAll>();
				// Tween completion runs OnAllTweenFinished, which starts the wait for the next
				// board.
				tweenPlayAll.onFinished = OnAllTweenFinished;
				tweenPlayAll.resetToBegin = true;
			}

			PlaySound();
		}

		void OnAbility(RALNEZO.Content.Instance.Character charInst)
		{
			// Shows progress within the current level, clamped to 0..1. For example, a localExp of
			// 30 with a localExpCap of 120 gives 0.25, shown as "25%".
			levelSlider.value = Mathf.Clamp01((float)charInst.stock.localExp / charInst.stock.localExpCap);
			// The int cast truncates, so a value of 0.999 shows "99%".
			exp.text = string.Format("{0}%", (int)(levelSlider.value * 100.0f));
			
			int level = charInst.stock.level;
			RALNEZO.Content.Flyweight.CharacterUpgrade.Level upgradeLevel = charInst.stock.flyweight.UpgradeFly.Get(level);
			skill1.text = upgradeLevel.skill1.ToString();

			// The second skill and its root appear only at level 50 and above.
			if (49 < level) {
				specialAbilityRoot.SetActive(true);
				skill2.text = upgradeLevel.skill2.ToString(); 
			}
		}

		void OnCharacterTextureLoaded(ref AssetRequest request)
		{
			// A missing asset is logged and leaves the portrait hidden.
			if( null == request.Asset ) {
				Dev.Log.Error("[DC] failed to character full texture.");
				return;
			}

			potrait.mainTexture = request.Asset as Texture;
			potrait.gameObject.SetActive(true);
		}

		public void OnAllTweenFinished()
		{
			Dev.Log.Warning(gameObject.name + " OnAllTweenFinished ");

			WaitAndPlayNextBoard();
		}

		private Effect eft = null;
		void PlaySound()
		{
			// The effect is kept in eft so StopSound can stop it and release it to FXManager.
			eft = MonoSingleton<FXManager>.Inst.Create(Define.EffectType.LEVELUP);
			EffectInput input = new EffectInput();
			input.Init();
			input.owner.Target = PlayerGeometryFXHolder.Inst.transform;
			input.location = Define.Attachement.Coordinate;
			input.managed = true; 
			input.followOwner = true;
			// The effect follows the PlayerGeometryFXHolder transform and starts at this board's
			// position, rotated to face up.
			input.pos = transform.position;
			input.rot = Quaternion.LookRotation(Vector3.up);
			eft.Open(input);
			eft.Play();
		}

		void StopSound()
		{
			if( null != eft ) 
			{
				eft.Stop();
				MonoSingleton<FXManager>.Inst.Release(eft);
			}
		}
	}
}
