/*
 * Shows a hidden class-up board with a success effect when a successful upgrade result leaves the
 * vehicle at a class-advance level. It listens for vehicle content changes whose trigger packet is
 * an UpgradeCarRes and ignores failed results.
 */
using UnityEngine;
using static RALNEZO.Define;
using RALNEZO.Content;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;
using Bag = RALNEZO.Content.Instance.Bag;

namespace RALNEZO
{
    public class SynthClassUpBoard : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Starts hidden, but because registration happens here it still receives events while
        /// inactive.
        /// </summary>
        public void Awake()
        {
            ContentChanged.Register(this);
            gameObject.SetActive(false);
        }

        public void OnDestroy()
        {
            ContentChanged.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is ContentChanged)
            {
                ContentChanged content = iEvent as ContentChanged;

                if (content.contents != Contents.Vehicle &&
                    content.contents != Contents.VehicleList)
                {
                    return;
                }

                UpgradeCarRes res = (content.triggerPacket as UpgradeCarRes);
                if (res == null)
                    return;

                if (res.success == 0)
                    return;

                var newCar = Bag.Vehicle.Inst.Get(res.gid);
                // A new level with remainder 1 modulo 20 counts as a class advance. For example,
                // 41 plays this board, while 42 is left to the level-up board.
                bool isAdvance = 1 == (newCar.stock.level % 20);
                if (isAdvance)
                {
                    Play();
                }
            }
        }

        /// <summary>
        /// Each play adds a new TweenPlayAll, and OnAllTweenFinished hides the board again.
        /// </summary>
        private void Play()
        {
            PlaySynthSound();

            gameObject.SetActive(true);
            TweenPlayAll evt = gameObject.AddComponent<TweenPlayAll>();
            evt.onFinished = OnAllTweenFinished;
            evt.resetToBegin = true;
        }

        private void PlaySynthSound()
        {
            EffectType effectType = EffectType.SYNTH_UPGRADE_SUCCESS;
            Effect effect = MonoSingleton<FXManager>.Inst.Create(effectType);
            EffectInput input = new EffectInput();
            input.Init();
            input.owner.Target = null;
            input.location = Attachement.Root;
            input.managed = false;
            input.followOwner = false;
            effect.Open(input);
            effect.Play();
        }

        private void OnAllTweenFinished()
        {
            gameObject.SetActive(false);
        }
    }
}
