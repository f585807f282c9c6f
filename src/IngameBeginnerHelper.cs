/*
 * Shows one-time tutorial dialogs on a single story stage. Awake checks the stage and game mode
 * and, unless they match, destroys the helper before it listens to anything. Otherwise the drift
 * and approaching-HUV events each open a pooled tutorial dialog once and then stop listening.
 */
namespace RALNEZO
{
    using RALNEZO.Content.Flyweight;
    using RALNEZO.Content.Helper;
    using System;
    using System.Runtime;
    using UnityEngine;

    public class IngameBeginnerHelper : MonoBehaviour, EventManager.IHandler
    {
        private bool isDestroy;

        private void Awake()
        {
            this.Load();
            // isDestroy is set by Load, so a rejected helper never registers.
            if (!this.isDestroy)
            {
                YouCanDrift.Register(this);
                HUVApproaching.Register(this);
            }
        }

        private void OnDestroy()
        {
            YouCanDrift.Unregister(this);
            HUVApproaching.Unregister(this);
        }

        private void Load()
        {
            bool flag = "mi_kr_seoul_01" == StageHelper.ID(MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst);
            bool flag2 = Define.IngameType.StoryMode == MonoSingletonUndyingPassive<IngameAttb>.INST.Type;
            bool flag3 = StageHelper.State(MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst) == Define.StageState.Cleared;
            // Keeps the helper only on stage mi_kr_seoul_01 in story mode while that stage is not
            // yet cleared; in any other case it is deactivated and destroyed.
            if (!flag || !flag2 || flag3)
            {
                this.isDestroy = true;
                base.gameObject.SetActive(false);
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }

        private void OnFindHUV(HUVApproaching evt)
        {
            RALNEZO.Content.Flyweight.Tutorial flyweight = null;
            if (RALNEZO.Content.Flyweight.Tutorial.POOL.Get("tutorial_huv", out flyweight))
            {
                NPCDialog.Inst.Open(flyweight.npc, flyweight.content);
                // Unregistered only after a successful lookup, so a missing tutorial entry is
                // retried on the next event.
                HUVApproaching.Unregister(this);
            }
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is YouCanDrift)
            {
                this.OnDriftSign(iEvent as YouCanDrift);
            }
            else if (iEvent is HUVApproaching)
            {
                this.OnFindHUV(iEvent as HUVApproaching);
            }
        }

        private void OnDriftSign(YouCanDrift evt)
        {
            RALNEZO.Content.Flyweight.Tutorial flyweight = null;
            if (RALNEZO.Content.Flyweight.Tutorial.POOL.Get("tutorial_drift", out flyweight))
            {
                NPCDialog.Inst.Open(flyweight.npc, flyweight.content);
                // Same once-only rule as the HUV dialog: the drift event stops arriving only after
                // its dialog has opened.
                YouCanDrift.Unregister(this);
            }
        }

        private void Save()
        {
            PlayerPrefs.SetInt("BeginngerHelp", 1);
        }
    }
}
