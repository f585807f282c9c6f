/*
 * Fills a gauge sprite from BoostChanged events and shows a message sprite only while the current
 * charge equals the maximum; Start empties the gauge and hides the message before subscribing.
 */
using UnityEngine;

namespace RALNEZO
{
	public class BoosterGuage : MonoBehaviour, EventManager.IHandler 
	{
        public UISprite msg;

        UISprite gauage;

		void Start()
		{
            gauage = GetComponent<UISprite>();
			Evaluation.ASSERT(gauage);
            Evaluation.ASSERT(msg);
			
			gauage.fillAmount = 0;
            msg.gameObject.SetActive(false);

			BoostChanged.Register( this );
		}
		
		void OnDestroy()
		{
			BoostChanged.Unregister( this );
		}
		
		public void OnEvent(IEvent iEvent)
		{
			System.Type eType = typeof( BoostChanged );
			if( iEvent.GetType() == eType )
			{
                var evt = iEvent as BoostChanged;

                float ratio  = evt.ratio;
                // Any part of the percentage above a multiple of 4 is subtracted from cur, so with
                // cur 37 and max 100 the ratio 0.37 leaves remainder 1 and the fill becomes 36 /
                // 100 = 0.36.
                float cratio = evt.ratio * 100.0f;
                cratio %= 4.0f;
                if(0.0f < cratio)
                {
                    ratio = (evt.cur - cratio) / (evt.max * 1.0f);
                }

                gauage.fillAmount = ratio;

                if (evt.cur != evt.max)
                {
                    msg.gameObject.SetActive(false);
                }
                else
                {
                    msg.gameObject.SetActive(true);
                }
			}
		}
	}
}
