/*
 * Drives the checkpoint progress slider in one of two ways depending on the in-game mode. In story
 * and crew battle modes it listens for player movement and checkpoint passes, filling the slider
 * toward the next checkpoint and playing a scale pulse on each pass. In PvP mode Update fills the
 * slider and a countdown label from the leaderboard's next drop time instead, and game over hides
 * the widget. Awake keeps only the mark sprite for the current mode and destroys the other.
 */
using UnityEngine;

namespace RALNEZO
{
	public class CheckPointInfo : MonoBehaviour, EventManager.IHandler 
	{
        UISlider slider;
        TweenScale tween;

        UISprite normalMark;
        UISprite pvpMark;
        UILabel pvpTimer;

        void Awake()
        {
            Transform trNormalMark = TransformEx.FindDownward(transform, "UI.NormalMark");
            Evaluation.ASSERT(trNormalMark);
            normalMark = trNormalMark.gameObject.GetComponent<UISprite>();
            Evaluation.ASSERT(normalMark);

            Transform trPvpMark = TransformEx.FindDownward(transform, "UI.PVPMark");
            Evaluation.ASSERT(trPvpMark);
            pvpMark = trPvpMark.gameObject.GetComponent<UISprite>();
            Evaluation.ASSERT(pvpMark);

            // Only the PvP branch looks up the timer label; UpdateUIPVP returns early in every
            // other mode, so the unset label is never read there.
            if (IngameAttb.INST.Type == Define.IngameType.PvpMode)
            {
                Destroy(normalMark.gameObject);

                Transform trPvpTimer = TransformEx.FindDownward(transform, "UI.PVP20SecTimer");
                Evaluation.ASSERT(trPvpTimer);
                pvpTimer = trPvpTimer.gameObject.GetComponent<UILabel>();
                Evaluation.ASSERT(pvpTimer);
            }
            else
            {
                Destroy(pvpMark.gameObject);
            }

        }

		void Start()
		{
            slider = gameObject.GetComponent< UISlider >();
            tween = GetComponent<TweenScale>();
            
            Evaluation.ASSERT(slider);
            Evaluation.ASSERT(tween);

            slider.value = 0.0f;
		}

        void Update()
        {
            UpdateUIPVP();
        }
		
		void OnDestroy()
		{
            slider = null;
		}

        void OnEnable()
        {
            // Story and crew battle track movement and checkpoint passes, every other mode listens
            // only for game over, and OnDisable must mirror the same choice.
            if (IngameAttb.INST.Type == Define.IngameType.StoryMode || IngameAttb.INST.Type == Define.IngameType.CrewBattleMode)
            {
                PlayerMoved.Register(this);
                PlayerPassCheckPoint.Register(this);
            }
            else
            {
                GameOver.Register(this);
            }
        }

        void OnDisable()
        {
            if (IngameAttb.INST.Type == Define.IngameType.StoryMode || IngameAttb.INST.Type == Define.IngameType.CrewBattleMode)
            {
                PlayerMoved.Unregister(this);
                PlayerPassCheckPoint.Unregister(this);
            }
            else
            {
                GameOver.Unregister(this);
            }
        }
		
		public void OnEvent(IEvent iEvent)
		{
			System.Type eType = iEvent.GetType();
        
			if( typeof( PlayerMoved ) == eType )
			{
				PlayerMoved moved	= iEvent as PlayerMoved;

				float checkPointInterval	= moved.checkPointInterval;
				// With interval 100, the next checkpoint at 250 and 180 moved, 70 remains, 30 is
				// covered and the slider shows 0.3.
				float gaugeInterval			= (float)(moved.nextCheckPointPos - moved.totalMoved);

				float moveAmount			= checkPointInterval - gaugeInterval;

				slider.value				= Mathf.Clamp01( moveAmount / checkPointInterval );
			}
			else if( typeof( PlayerPassCheckPoint ) == eType )
			{
                tween.ResetToBeginning();
                tween.PlayForward();
			}
            else if (iEvent is GameOver)
            {
                if (IngameAttb.INST.Type == Define.IngameType.PvpMode)
                {
                    gameObject.SetActive(false);
                }
            }
		}

        void UpdateUIPVP()
        {
            if (IngameAttb.INST.Type != Define.IngameType.PvpMode) return;

            float nextDropAt = LeaderBoard.INST.NextDropAt;
            float remainedTime = Mathf.Max(0f, nextDropAt - Time.time);
            // Whole seconds and hundredths are split out: 3.456 s left gives 3 and 345 - 300 = 45,
            // shown as 03:45; a next drop time of float.MaxValue is shown as 00:00.
            int msec = Mathf.FloorToInt(remainedTime);
            int msecd2 = Mathf.FloorToInt(remainedTime * 100f);
            msecd2 = Mathf.Max(0, msecd2 - msec * 100);
            pvpTimer.text = (nextDropAt == float.MaxValue ? "00:00" : string.Format("{0:D2}:{1:D2}", msec, msecd2));

            float interval = LeaderBoard.INST.DropInterval;
            // The slider fills as the drop nears: an interval of 20 with 5 s left gives 0.75.
            slider.value = Mathf.Clamp01(1.0f - (remainedTime / interval));

            // Both parts are zero once less than a hundredth of a second remains, so the pulse
            // restarts on every frame until the next drop time moves forward.
            if (msec == 0 && msecd2 == 0)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }
        }
	}
}
