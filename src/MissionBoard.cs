/*
 * Shows a story-mode quest result as either the success or the failure object, then hands control
 * to the next result board. Play checks IsPlayable and, if it fails, goes straight to
 * PlayNextBoard. Otherwise Play enables this board and adds a TweenPlayAll to the chosen object,
 * whose onFinished calls OnAllTweenFinished.
 */
using System;
using UnityEngine;

using RALNEZO;

namespace RALNEZO {
    public class MissionBoard : IResultBoard {
        public GameObject succeed;
        public GameObject failed;

        void Awake() {
            // Starts hidden, so the board appears only when Play enables it.
            this.gameObject.SetActive(false);
        }

        void OnEnable() {
            // Both objects are hidden on every enable, so only the one Play picks is shown.
            succeed.SetActive (false);
            failed.SetActive (false);
        }

        void Start() {
        }

        void OnEanble() {
        }

        void OnDisable() {
        }

        public override bool IsPlayable() {
            IngameAttb attb = MonoSingletonUndyingPassive<IngameAttb>.INST;
            if (attb.Type != Define.IngameType.StoryMode)
                return false;

            bool alreadyCleared = Singleton<GameRecord> .Inst.alreadyCleared;
            bool notEventStage = !attb.IStageInst.isEventStage;
            // The board is skipped only when a normal stage is cleared again; a cleared event
            // stage still plays it.
            bool playMissionBoard = !(alreadyCleared && notEventStage);
            return playMissionBoard;
        }

        public override void Play() {
            if( IsPlayable() == false ) {
                PlayNextBoard();
                return;
            }

            this.gameObject.SetActive(true);
            if( Singleton<GameRecord> .Inst.questsuccess ) {
                ShowSuccess();
            }
            else {
                ShowFail();
            }
        }

        public void OnAllTweenFinished() {
            WaitAndPlayNextBoard();
        }

        void ShowSuccess() {
            succeed.SetActive(true);
            TweenPlayAll tweenwAll = succeed.AddComponent<TweenPlayAll>();
            tweenwAll.onFinished = this.OnAllTweenFinished;
            tweenwAll.resetToBegin = true;
        }

        void ShowFail() {
            failed.SetActive(true);
            TweenPlayAll tweenAll = failed.AddComponent<TweenPlayAll>();
            tweenAll.onFinished = this.OnAllTweenFinished;
            tweenAll.resetToBegin = true;
        }
    }
}
