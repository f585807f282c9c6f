/*
 * Retrofit panel controls. Awake fills the event text with a boost ratio from GM settings. The
 * synthesis button checks the chosen base and material parts and stops at the first failure with a
 * message box: missing base, missing material, different part types, a base already at upgrade 10,
 * or an enchant cost above the account's mito. When every check passes it asks for confirmation,
 * and confirming plays the processing board.
 */
using UnityEngine;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
	public class PartsRetrofitSlot : PartsBase
	{
		public PartsProcessingBoard board;    // 개조 제작 효과 보드
		public UILabel eventDesc;			  // 이벤트 설명

		private void Awake()
		{
			Evaluation.ASSERT( board );

			// 개조 이벤트 텍스트 설정.
			GMSettingListener.GMValues set = null;
			
			// Used when the event_itemupgrade_boost_ratio setting is absent, so the text then
			// shows 20.
			float ratio = 20f;
			if( MonoSingletonUndyingPassive<GMSettingListener>.INST.Get("event_itemupgrade_boost_ratio", out set) )
			{
				ratio = set.FloatValue;
			}

			var desc = Localize.POOL.Create("EVENT_ITEMUPGRADE_BOOST_DESC");
			// Replaces the <Etc> marker in the localized description with the ratio.
			desc.Set("<Etc>", ratio.ToString());

			eventDesc.text = desc.ToString();
		}

		private void OnDestroy()
		{
			board = null;
		}
		
		/// <summary>
		/// 합성 버튼 눌렀을 경우
		/// </summary>
		public void OnClickSynthesisButton()
		{
			var title = Localize.POOL.Create( "DC_Mobile" );
			string content = string.Empty;

			if( null == BaseParts )
			{
				content = Localize.POOL.Create( "Choose_the_base_part" ).ToString();
				MessageBox.Open( title.ToString(), content, MessageBox.Type.Message );

				return;
			}

			if( null == MatParts )
			{
				content = Localize.POOL.Create( "Choose_the_material_part" ).ToString();
				MessageBox.Open( title.ToString(), content, MessageBox.Type.Message );
				
				return;
			}

			if( BaseParts.stock.flyweight.type != MatParts.stock.flyweight.type )
			{
				content = Localize.POOL.Create( "Only_same_part_types_can_be_used_for_retrofition" ).ToString();
				MessageBox.Open( title.ToString(), content, MessageBox.Type.Message );
				
				return;
			}

			// Upgrade 10 is the ceiling, so a base at +10 is rejected before any cost lookup.
			if( 10 == BaseParts.stock.upgrade )
			{
				content = Localize.POOL.Create( "This_grade_of_this_part_is_already_MAX" ).ToString();
				MessageBox.Open( title.ToString(), content.ToString(), MessageBox.Type.Message );
				
				return;
			}

			// The cost depends only on the base part's flyweight ID and its current upgrade; the
			// material part does not enter into it.
			int enchantCost = PartsUpgradeStat.POOL.GetEnchantCost( BaseParts.stock.flyweight.ID, BaseParts.stock.upgrade );

			if( enchantCost > RALNEZO.Content.Instance.MyAccount.Inst.stock.mito )
			{
				content = Localize.POOL.Create("not_enough_mito").ToString();
				MessageBox.Open( title.ToString(), content, MessageBox.Type.Message );
				
				return;
			}

			// 합성 하시겠습니까?
			content = Localize.POOL.Create( "do_you_want_to_synthesize" ).ToString();
			
			// Execute runs only when the player confirms; the empty delegate makes cancel do
			// nothing.
			MessageBox.Open( title.ToString(), content.ToString(), Execute, delegate{}, MessageBox.Type.Message );
		}

		/// <summary>
		/// 합성 실행
		/// </summary>
		private void Execute()
		{
			board.Play();
		}
	}
}
