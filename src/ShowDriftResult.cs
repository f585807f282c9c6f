/*
 * Flashes a bad, good or perfect drift badge with a matching sound after each DriftInput event.
 * Awake registers for the event and hides the whole object. Show clears all badges, turns on the
 * one for the input, reactivates the object and restarts its scale tween. OnFinished hides
 * everything again.
 */
namespace RALNEZO
{
    using System.Runtime;
    using UnityEngine;

    public class ShowDriftResult : MonoBehaviour, EventManager.IHandler
    {
        public GameObject badGo;
        public GameObject goodGo;
        public GameObject perfectGo;
        private TweenScale tween;

        private void Awake()
        {
            this.tween = base.GetComponent<TweenScale>();
            Evaluation.ASSERT(this.tween);
            Evaluation.ASSERT(this.badGo);
            Evaluation.ASSERT(this.goodGo);
            Evaluation.ASSERT(this.perfectGo);
            // Registered in Awake and removed only in OnDestroy, so events still arrive while the
            // object is hidden.
            DriftInput.Register(this);
            this.Hide();
        }

        private void Hide()
        {
            base.gameObject.SetActive(false);
            this.badGo.SetActive(false);
            this.goodGo.SetActive(false);
            this.perfectGo.SetActive(false);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent.GetType() == typeof(DriftInput))
            {
                DriftInput input = iEvent as DriftInput;
                this.Show(input.input);
            }
        }

        /// <summary>
        /// Nothing in this class calls it; it hides the object and every badge.
        /// </summary>
        public void OnFinished()
        {
            this.Hide();
        }

        private void OnDestroy()
        {
            DriftInput.Unregister(this);
        }

        private void PlaySound(Define.EffectType type)
        {
            Effect effect = FXManager.Inst.Create(type);
            EffectInput input = new EffectInput();
            input.Init();
            input.owner.Target = PlayerGeometryFXHolder.Inst.transform;
            input.location = Define.Attachement.Coordinate;
            // No reference to the effect is kept after Play.
            input.managed = false;
            input.followOwner = true;
            input.pos = base.transform.position;
            input.rot = Quaternion.LookRotation(Vector3.up);
            effect.Open(input);
            effect.Play();
        }

        private void Show(Define.UserInput input)
        {
            this.Hide();
            // The debug auto-drift setting forces the perfect badge whatever the input was.
            if (MonoSingletonUndying<Pref>.Inst.debug.autoDrift)
            {
                this.perfectGo.SetActive(true);
                this.PlaySound(Define.EffectType.DRIFT_PERFECT);
            }
            else if (input == Define.UserInput.BadDrift)
            {
                this.badGo.SetActive(true);
                this.PlaySound(Define.EffectType.DRIFT_FAIL);
            }
            else if (input == Define.UserInput.NormalDrift)
            {
                this.goodGo.SetActive(true);
                this.PlaySound(Define.EffectType.DRIFT_GOOD);
            }
            else if (input == Define.UserInput.PerfectDrift)
            {
                this.perfectGo.SetActive(true);
                this.PlaySound(Define.EffectType.DRIFT_PERFECT);
            }
            // Any other input leaves all badges off but still shows the object and plays the
            // tween.
            base.gameObject.SetActive(true);
            this.tween.ResetToBeginning();
            this.tween.PlayForward();
        }
    }
}
