/*
 * Shows the player's recorded distance with thousands formatting, refreshed on PlayerMoved events;
 * the whole object is removed in PvP mode.
 */
using UnityEngine;

namespace RALNEZO
{
	public class Distance : MonoBehaviour, EventManager.IHandler 
	{
        UILabel label;

        long curDistance;
		
		void Awake()
		{
            if (IngameAttb.INST.Type == Define.IngameType.PvpMode)
                Destroy(gameObject);
		}

		void Start()
		{
			label = GetComponent< UILabel >();
			Evaluation.ASSERT( label );
			
			label.text = "0";
		}

        void OnEnable()
        {
            PlayerMoved.Register(this);
        }

        void OnDisable()
        {
            PlayerMoved.Unregister(this);
        }

		public void OnEvent(IEvent iEvent)
		{
            if (iEvent is PlayerMoved)
            {
                // The value comes from the game record rather than from the event, and the label
                // text is rebuilt only when the value changes.
                long distance = Singleton<GameRecord>.Inst.distance;

                if (curDistance != distance)
                {
                    curDistance = distance;
                    label.text = longEx.Thousand(curDistance);
                }
            }
		}
	}
}
