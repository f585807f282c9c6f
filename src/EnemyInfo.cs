/*
 * Shows a timer and health-bar panel for one tracked NPC vehicle, switching between a HUV bar and
 * a boss bar. A spawn event stores the vehicle in a weak reference and opens the panel. Hit-point
 * events for that same vehicle move the bar, and destroy or escape events close it. Each frame,
 * Update reads the vehicle's HUVStock.fleeAt to redraw the countdown; once the deadline passes it
 * fires HUVTimeOver and closes. Opening and closing play the panel's TweenTransform forward or in
 * reverse, so Start must fetch that tween before any event arrives.
 */
namespace RALNEZO
{
    using System;
    using System.Runtime;
    using UnityEngine;

    public class EnemyInfo : MonoBehaviour, EventManager.IHandler
    {
        /// <summary>
        /// Tracks the spawned vehicle without keeping it alive; every read goes through Target with
        /// a null check, and Open, Update and the hit-point filter all depend on it.
        /// </summary>
        private WeakReference huvRef = new WeakReference(null);
        public UILabel timeLabel;
        public TweenScale tweener;
        public GameObject huvUI;
        public UISlider huvHP;
        public GameObject bossUI;
        public UISlider bossHP;
        private TweenTransform tweenTransform;
        /// <summary>
        /// Whole seconds left at the last countdown redraw. int.MaxValue means none yet, so the
        /// first redraw at or under 15 seconds always restarts the pulse.
        /// </summary>
        private int lastSec = 0x7fffffff;

        private void Close()
        {
            this.Show(false, false);
        }

        private void OnDestroy()
        {
            // All four event types are registered in Start, so each is unregistered here.
            NPCVehicleSpawned.Unregister(this);
            HUVHitpointChanged.Unregister(this);
            HUVDestroyed.Unregister(this);
            HUVEscaped.Unregister(this);
            this.timeLabel = null;
            this.tweener = null;
            this.tweenTransform = null;
            this.huvHP = null;
            this.bossHP = null;
            this.huvHP = null;
            this.bossUI = null;
        }

        private void OnDisable()
        {
        }

        private void OnEnable()
        {
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is NPCVehicleSpawned)
            {
                NPCVehicleSpawned spawned = iEvent as NPCVehicleSpawned;
                // A spawn with no object is ignored, leaving any current target and panel
                // untouched.
                if (null != spawned.go)
                {
                    this.huvRef.Target = spawned.go;
                    this.Open(spawned.isHUV);
                }
                return;
            }
            if (iEvent is HUVHitpointChanged)
            {
                HUVHitpointChanged changed = iEvent as HUVHitpointChanged;
                // Hit points of any other vehicle are ignored; once the tracked object is
                // collected, Target is null and the comparison fails.
                if ((null != changed.huvObj) && (changed.huvObj == (this.huvRef.Target as GameObject)))
                {
                    this.UpdateHP(changed.curHP, changed.maxHP);
                }
                return;
            }
            // Destroy and escape close the panel whichever vehicle they name.
            if (iEvent is HUVDestroyed)
            {
                this.Close();
                return;
            }
            if (iEvent is HUVEscaped)
            {
                this.Close();
            }
        }

        private void Open(bool isHUV)
        {
            if (this.huvRef.Target == null)
            {
                this.Close();
            }
            else
            {
                this.Show(true, isHUV);
                // Reset so the first countdown redraw after opening can start the pulse tween,
                // even if its seconds value matches the last one seen for the previous vehicle.
                this.lastSec = 0x7fffffff;
                GameObject target = this.huvRef.Target as GameObject;
                HUVStock component = target.GetComponent<HUVStock>();
                this.UpdateTime(component.fleeAt);
                this.UpdateHP(component.curHitPoint, component.maxHitPoint);
            }
        }

        private void Show(bool show, bool isHUV)
        {
            bool activeInHierarchy = true;
            if (show)
            {
                // The HUV bar is shown only when isHUV is true and the boss bar only when it is
                // false; closing leaves both as they are and only reverses the tween.
                this.huvUI.SetActive(show && (activeInHierarchy == isHUV));
                this.bossUI.SetActive(show && !isHUV);
            }
            if (show)
            {
                this.tweenTransform.PlayForward();
            }
            else
            {
                this.tweenTransform.PlayReverse();
            }
        }

        private void Start()
        {
            Evaluation.ASSERT(this.timeLabel);
            Evaluation.ASSERT(this.tweener);
            Evaluation.ASSERT(this.huvHP);
            Evaluation.ASSERT(this.bossHP);
            Evaluation.ASSERT(this.huvHP);
            Evaluation.ASSERT(this.bossUI);
            this.tweenTransform = base.gameObject.GetComponent<TweenTransform>();
            Evaluation.ASSERT(this.tweenTransform);
            this.Show(false, false);
            HUVHitpointChanged.Register(this);
            HUVDestroyed.Register(this);
            HUVEscaped.Register(this);
            NPCVehicleSpawned.Register(this);
        }

        private void Update()
        {
            // The cast plus Unity's null test also treats a GameObject that was destroyed but not
            // yet collected as gone.
            if ((this.huvRef.Target as GameObject) != null)
            {
                GameObject target = this.huvRef.Target as GameObject;
                HUVStock component = target.GetComponent<HUVStock>();
                this.UpdateTime(component.fleeAt);
            }
            else
            {
                this.Close();
            }
        }

        private void UpdateHP(int cur, int max)
        {
            if (this.huvUI.activeInHierarchy)
            {
                // Fraction of full health, e.g. 30 of 120 gives 0.25; only the bar whose root is
                // active in the hierarchy is set.
                this.huvHP.value = ((float) cur) / ((float) max);
            }
            else if (this.bossUI.activeInHierarchy)
            {
                this.bossHP.value = ((float) cur) / ((float) max);
            }
            // Zero hit points closes the panel directly, whatever else happens to the vehicle.
            if (0 == cur)
            {
                this.Close();
            }
        }

        private void UpdateTime(float endAt)
        {
            if (endAt <= Time.time)
            {
                // Deadline reached: the timeout is announced for the tracked vehicle, then the
                // panel closes.
                HUVTimeOver over = HUVTimeOver.Instance();
                over.huvObj = this.huvRef.Target as GameObject;
                over.Execute();
                this.Close();
            }
            else
            {
                float num = endAt - Time.time;
                int num2 = (int) num;
                // Pulses the label once per whole-second change during the final 15 seconds.
                if ((num2 != this.lastSec) && (num2 <= 15))
                {
                    this.tweener.ResetToBeginning();
                    this.tweener.PlayForward();
                }
                this.lastSec = num2;
                // Splits the remainder into minutes, seconds and hundredths, e.g. 75.456 gives 1,
                // 15 and 45, shown as 01:15:45.
                float num3 = num / 60f;
                int num4 = Mathf.FloorToInt(num3);
                num -= num4 * 60;
                int num5 = Mathf.FloorToInt(num);
                num -= num5;
                int num6 = Mathf.FloorToInt(num * 100f);
                this.timeLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", num4, num5, num6);
            }
        }
    }
}
