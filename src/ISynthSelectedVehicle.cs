/*
 * Provides the shared behaviour of a synthesis slot that holds one selected vehicle in target.
 * Awake registers for three events and OnDestroy unregisters them, and subclasses hook in through
 * the _Awake, _Start, _OnDestroy and OnVehicleSelected virtuals. A selection arrives as a
 * GarageButtonEvent, and UpdateUI toggles the car display, publishes the ability bar, and
 * optionally requests model creation. When a CarModelCompleted event for the target arrives, the
 * rendered car is drawn into uiTexture. Enabling or disabling the component clears target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static RALNEZO.Define;
using RALNEZO.Content;
using RALNEZO.Content.Instance;
using Bag = RALNEZO.Content.Instance.Bag;

namespace RALNEZO
{
    public class ISynthSelectedVehicle : MonoBehaviour, EventManager.IHandler
    {
        public Vehicle target; // selected one
        public UITexture uiTexture;
        public GameObject carDisplay;
        public GameObject questionMark;
        protected Define.AbilityPage myPage;

        protected virtual void _Awake()
        {
        }

        protected virtual void _Start()
        {
        }

        protected virtual void _OnDestroy()
        {
        }

        protected virtual void OnVehicleSelected(Vehicle vechicleInst, bool isBase)
        {
        }

        /// <summary>
        /// Adds a new TweenPlayAll component on every call that has a target. Nothing is played
        /// when target is null.
        /// </summary>
        protected void PlayTween()
        {
            if (target == null)
                return;

            TweenPlayAll tweenPlayAll = this.gameObject.AddComponent<TweenPlayAll>();
            tweenPlayAll.resetToBegin = true;
        }

        private void Awake()
        {
            GarageButtonEvent.Register(this);
            ContentChanged.Register(this);
            CarModelCompleted.Register(this);
            _Awake();
        }

        private void Start()
        {
            _Start();
        }

        /// <summary>
        /// Since target was just cleared, UpdateUI shows the question mark and does not request a
        /// model.
        /// </summary>
        private void OnEnable()
        {
            target = null;
            UpdateUI(true);
        }

        private void OnDisable()
        {
            target = null;
        }

        private void OnDestroy()
        {
            GarageButtonEvent.Unregister(this);
            ContentChanged.Unregister(this);
            CarModelCompleted.Unregister(this);
            _OnDestroy();
        }

        /// <summary>
        /// After resuming, the UI is refreshed one frame later through the coroutine started by
        /// name.
        /// </summary>
        private void OnApplicationPause(bool paused)
        {
            if (paused)
                return;

            this.StartCoroutine("CoroutineUpdateUI");
        }

        private IEnumerator CoroutineUpdateUI()
        {
            yield return null;
            UpdateUI(true);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is GarageButtonEvent)
            {
                GarageButtonEvent garage = iEvent as GarageButtonEvent;

                if (garage.action != GarageAction.VehicleSelected)
                    return;

                // Inactive slots ignore selections, so only the slots on the visible panel react.
                if (this.gameObject.activeInHierarchy == false)
                    return;

                // A negative extraData marks a base selection, as in the -1 that
                // CarSynthesis.QuickButton sends.
                bool isBase = garage.extraData < 0;
                Vehicle vehicle = garage.iConent as Vehicle;
                if (vehicle == null)
                    return;

                OnVehicleSelected(vehicle, isBase);
            }
            else if (iEvent is ContentChanged)
            {
                ContentChanged content = iEvent as ContentChanged;
                {
                    if (content.contents == Contents.Vehicle ||
                        content.contents == Contents.VehicleList)
                    {
                        OnContentChanged();
                    }
                }
            }
            else if (iEvent is CarModelCompleted)
            {
                CarModelCompleted delegateModel = iEvent as CarModelCompleted;
                if (target != null)
                {
                    // Only the completed model of this slot's own target triggers drawing and the
                    // passive UIPlaySound components.
                    if (delegateModel.vehicle == target)
                    {
                        this.StartCoroutine(Display());
                        UIPlaySound[] uiplaySounds = gameObject.GetComponents<UIPlaySound>();
                        foreach (UIPlaySound uiplaySound in uiplaySounds)
                        {
                            if (uiplaySound.trigger == UIPlaySound.Trigger.Passive)
                            {
                                uiplaySound.Play();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Waits one frame before drawing. The runtime type name is used as the draw key, so each
        /// subclass passes a different key.
        /// </summary>
        private IEnumerator Display()
        {
            yield return null;
            RTCamera.Inst.Draw(uiTexture, this.GetType().ToString());
            uiTexture.enabled = true;
        }

        public void UpdateUI(bool withModel)
        {
            if (target == null)
            {
                carDisplay.SetActive(false);
                questionMark.gameObject.SetActive(true);
            }
            else
            {
                carDisplay.SetActive(true);
                questionMark.gameObject.SetActive(false);
            }

            UpdateAbilityBar evt = UpdateAbilityBar.Instance();
            evt.contents = Contents.Vehicle;
            evt.page = myPage;
            evt.iContent = target;
            evt.Execute();

            if (withModel && (target != null))
            {
                // Stopping all coroutines cancels any earlier WaitAndCreate (and also a pending
                // Display or refresh), so only the latest target's creation is requested.
                this.StopAllCoroutines();
                this.StartCoroutine(WaitAndCreate());
            }
        }

        /// <summary>
        /// Waits until the viewer is idle and uiTexture is enabled, then one more frame. The
        /// request always names the ManufactureBaseVehicle page, whatever myPage holds.
        /// </summary>
        private IEnumerator WaitAndCreate()
        {
            while (!ViewCar.Inst.waiting.IsIdle())
            {
                yield return null;
            }

            while (!uiTexture.enabled)
                yield return null;

            yield return null;

            GarageInfoEvent evt2 = GarageInfoEvent.Instance();
            evt2.page = Define.AbilityPage.ManufactureBaseVehicle;
            evt2.action = Define.GarageInfoEvent.CreateVehicle;
            evt2.content = target;
            evt2.Execute();
        }

        /// <summary>
        /// If the target's GID is no longer in the vehicle bag, the selection is dropped. In that
        /// case UpdateUI(true) only shows the question mark.
        /// </summary>
        private void OnContentChanged()
        {
            if (target == null)
                return;

            if (Bag.Vehicle.Inst == null)
                return;

            if (Bag.Vehicle.Inst.Get(target.stock.GID) == null)
                target = null;

            UpdateUI(true);
        }
    }
}
