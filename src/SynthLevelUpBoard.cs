/*
 * Shows a hidden level-up board when a successful upgrade result does not land on a class-advance
 * level. This complements the class-up board. A failed result plays only the fail effect. It
 * reacts to vehicle content changes whose trigger packet is an UpgradeCarRes.
 */
using UnityEngine;
using static RALNEZO.Define;
using RALNEZO.Content;
using RALNEZO.Content.Instance;
using RALNEZO.Content.Flyweight;
using Bag = RALNEZO.Content.Instance.Bag;

namespace RALNEZO
{
    public class SynthLevelUpBoard : MonoBehaviour, EventManager.IHandler
    {
        public void Awake()
        {
            // Registered while still inactive, so it can show itself when a result arrives.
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

                // On failure the fail effect plays but the board stays hidden.
                if (res.success == 0)
                {
                    PlaySynthSound(false);
                    return;
                }

                var newCar = Bag.Vehicle.Inst.Get(res.gid);
                // Level 42 gives 42 % 20 = 2, so this board plays. Level 41 gives 1 and is handled
                // by the class-up board.
                bool isAdvance = 1 == (newCar.stock.level % 20);
                if (!isAdvance)
                {
                    Play();
                }
            }
        }

        private void Play()
        {
            PlaySynthSound(true);

            gameObject.SetActive(true);
            TweenPlayAll evt = gameObject.AddComponent<TweenPlayAll>();
            evt.onFinished = OnAllTweenFinished;
            evt.resetToBegin = true;
        }

        /// <summary>
        /// The effect has no owner target, sits at the root attachment, and is created unmanaged
        /// and not following an owner.
        /// </summary>
        private void PlaySynthSound(bool isSuccess)
        {
            EffectType effectType = EffectType.SYNTH_UPGRADE_SUCCESS;
            if (!isSuccess)
                effectType = EffectType.SYNTH_UPGRADE_FAIL;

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

        /// <summary>
        /// Called through the TweenPlayAll added in Play, hiding the board once all tweens finish.
        /// </summary>
        private void OnAllTweenFinished()
        {
            gameObject.SetActive(false);
        }
    }
}
