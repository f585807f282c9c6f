/*
 * Shows the game-over banner when GameOver is raised, then ends the match after a delay. Awake
 * finds the two banner objects by name, and Start hides them and registers for the event. OnEvent
 * picks the PvP winner banner only when the local player won a PvP match, and the normal banner
 * otherwise. Play restarts the banner's tweens, starts a sound effect and arms a four-second
 * timer. The timer's Exit callback stops the effect, hides the banner and runs EndGame.
 */
namespace RALNEZO
{
    using System;
    using System.Runtime;
    using UnityEngine;

    public class GameOverWidget : MonoBehaviour, EventManager.IHandler
    {
        private GameObject normal;
        private GameObject pvpWinner;
        private GameObject exitUI;
        private Effect eft;
        private int timerID;

        private void Awake()
        {
            Transform transform = base.transform.FindDownward("GameOver");
            Evaluation.ASSERT(transform.gameObject);
            this.normal = transform.gameObject;
            transform = base.transform.FindDownward("PVPOverWinner");
            Evaluation.ASSERT(transform.gameObject);
            this.pvpWinner = transform.gameObject;
            // Story and crew-battle matches never use the PvP banner, so it is destroyed here, and
            // Start's null check covers its absence.
            if ((MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.StoryMode) || (MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.CrewBattleMode))
            {
                UnityEngine.Object.Destroy(this.pvpWinner);
            }
        }

        private void OnDestroy()
        {
            GameOver.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is GameOver)
            {
                if ((MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.PvpMode) && (MonoSingletonUndyingPassive<LeaderBoard>.INST.Winner != null))
                {
                    string name = MonoSingletonUndyingPassive<LeaderBoard>.INST.Winner.stock.name;
                    // Removes every "Rival:" marker before comparing, e.g. "Rival:Player" becomes
                    // "Player" and counts as the player's win.
                    name = name.Replace("Rival:", string.Empty);
                    if (name.CompareTo("Player") == 0)
                    {
                        this.Play(this.pvpWinner);
                        return;
                    }
                }
                this.Play(this.normal);
            }
        }

        private void Play(GameObject go)
        {
            go.SetActive(true);
            UITweener[] componentsInChildren = go.GetComponentsInChildren<UITweener>();
            // Each tweener is rewound before playing so the banner animates from its start.
            foreach (UITweener tweener in componentsInChildren)
            {
                tweener.ResetToBeginning();
                tweener.PlayForward();
            }
            // Remembered so Exit can hide whichever banner was shown.
            this.exitUI = go;
            this.PlaySound();
            this.ReadyToExit();
        }

        private void PlaySound()
        {
            // Kept in eft so StopSound can stop it and hand it back to FXManager when Exit runs.
            this.eft = FXManager.Inst.Create(Define.EffectType.GAMEOVER);
            EffectInput input = new EffectInput();
            input.Init();
            input.owner.Target = PlayerGeometryFXHolder.Inst.transform;
            input.location = Define.Attachement.Coordinate;
            input.managed = true;
            input.followOwner = true;
            input.pos = base.transform.position;
            input.rot = Quaternion.LookRotation(Vector3.up);
            this.eft.Open(input);
            this.eft.Play();
        }

        public void ReadyToExit()
        {
            // Exit runs four seconds later; the returned id is what Exit passes to
            // Timer.Unregister.
            this.timerID = Timer.Register(4f, new Action(this.Exit), true);
        }

        private void Start()
        {
            GameOver.Register(this);
            this.normal.SetActive(false);
            if (null != this.pvpWinner)
            {
                this.pvpWinner.SetActive(false);
            }
        }

        private void StopSound()
        {
            if (null != this.eft)
            {
                this.eft.Stop();
                FXManager.Inst.Release(this.eft);
            }
        }

        private void Exit()
        {
            // Order: cancel the timer, stop the sound, hide the banner, and only then run EndGame.
            Timer.Unregister(this.timerID);
            this.timerID = 0;
            this.StopSound();
            if (null != this.exitUI)
            {
                this.exitUI.SetActive(false);
            }
            EndGame.EXECUTE();
        }
    }
}
