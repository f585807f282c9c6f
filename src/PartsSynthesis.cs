/*
 * Sub-panel that switches on its processing board and synthesis effect objects when it awakes, and
 * drops both references on destroy.
 */
using RALNEZO.Content.Flyweight;
using RALNEZO.Content.Instance;
using UnityEngine;

namespace RALNEZO
{
	public class PartsSynthesis : SubPanel
	{
		public PartsProcessingBoard board;    // 개조 제작 효과 보드
		public PartsSynthesisEffect effect;   // 개조 제작 합성 효과

		protected override void _Awake()
		{ 
            board.gameObject.SetActive(true);
            effect.gameObject.SetActive(true);
        }

		protected override void _OnDestroy()
		{
			board = null;
			effect = null;
		}
	}
}
