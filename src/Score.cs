/*
 * Shows the running score with a number tween and shakes on larger gains, outside PvP only. Start
 * fetches both tweens from the same object and sets the number to zero. Each IngameScoreAdded then
 * animates the number toward GameRecord's total.
 */
namespace RALNEZO
{
    using System;
    using System.Runtime;
    using UnityEngine;

    public class Score : MonoBehaviour, EventManager.IHandler
    {
        private TweenNumber tweenNumber;
        private TweenScale tweenScale;

        private void Awake()
        {
            if (MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.PvpMode)
            {
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }

        private void OnDisable()
        {
            IngameScoreAdded.Unregister(this);
        }

        private void OnEnable()
        {
            PerfectDrift.Register(this);
            IngameScoreAdded.Register(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is IngameScoreAdded)
            {
                IngameScoreAdded added = iEvent as IngameScoreAdded;
                this.Refresh();
                // A shake needs a gain above 5, e.g. 5 refreshes without shaking while 6 shakes.
                if (5 < added.add)
                {
                    this.Shake();
                }
            }
        }

        private void Refresh()
        {
            // Reads the total from GameRecord rather than summing event amounts, so the display
            // matches the record even if events were missed.
            this.tweenNumber.Play(Singleton<GameRecord>.Inst.score, 1f);
        }

        private void Shake()
        {
            this.tweenScale.ResetToBeginning();
            this.tweenScale.PlayForward();
        }

        private void Start()
        {
            this.tweenScale = base.GetComponent<TweenScale>();
            this.tweenNumber = base.GetComponent<TweenNumber>();
            Evaluation.ASSERT(this.tweenScale);
            Evaluation.ASSERT(this.tweenNumber);
            // Starts the displayed number at zero before any score event arrives.
            this.tweenNumber.Init(0L, string.Empty, string.Empty, false, false);
        }
    }
}
