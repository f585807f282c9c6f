/*
 * Shows mission progress text and a completion check mark during non-PvP matches. Start builds the
 * label: in story mode one line per stage quest, each starting at zero of its target, and in other
 * modes a single localized line for the current mission type. OnEnable subscribes to nine gameplay
 * events. OnEvent maps each event to a quest type and reads the running total from GameRecord,
 * then SetValueLabel rewrites the label text. In story mode the check mark follows
 * GameRecord.IsSuccess after every tracked update.
 */
namespace RALNEZO
{
    using RALNEZO.Content.Flyweight;
    using RALNEZO.Content.Helper;
    using System;
    using System.Collections.Generic;
    using System.Runtime;
    using UnityEngine;

    public class MissionState : MonoBehaviour, EventManager.IHandler
    {
        public GameObject checker;
        public UILabel lbTitle;
        public UILabel lbValue;
        private string missionTypeString = string.Empty;
        /// <summary>
        /// Story-mode quests keyed by type, each carrying its target and the label line last built
        /// for it.
        /// </summary>
        private Dictionary<Define.Quest, QuestInfo> questFlys = new Dictionary<Define.Quest, QuestInfo>();

        private void Awake()
        {
            if (MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.PvpMode)
            {
                // PvP has no mission panel, so the object removes itself.
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }

        private void OnDisable()
        {
            PlayerTouchCoinBox.Unregister(this);
            DriftInput.Unregister(this);
            HUVDestroyed.Unregister(this);
            PlayerMoved.Unregister(this);
            ComboSuccess.Unregister(this);
            ComboFailed.Unregister(this);
            IngameScoreAdded.Unregister(this);
            ComboOnDangerousDrive.Unregister(this);
            PlayerCollision.Unregister(this);
        }

        private void OnEnable()
        {
            PlayerTouchCoinBox.Register(this);
            DriftInput.Register(this);
            HUVDestroyed.Register(this);
            PlayerMoved.Register(this);
            ComboSuccess.Register(this);
            ComboFailed.Register(this);
            IngameScoreAdded.Register(this);
            ComboOnDangerousDrive.Register(this);
            PlayerCollision.Register(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is HUVDestroyed)
            {
                // Totals come from GameRecord rather than from the event, so each branch just
                // redraws the current count.
                this.SetValueLabel(Define.Quest.KillHUV, (long) Singleton<GameRecord>.Inst.huvkillcnt);
            }
            else if (iEvent is PlayerMoved)
            {
                this.SetValueLabel(Define.Quest.Distance, (long) Singleton<GameRecord>.Inst.distance);
            }
            else if (iEvent is ComboSuccess)
            {
                ComboSuccess success = iEvent as ComboSuccess;
                // Shows the larger of the running combo and the best so far, e.g. current 7
                // against best 5 shows 7.
                int num = (success.cur < Singleton<GameRecord>.Inst.bestComboCount) ? Singleton<GameRecord>.Inst.bestComboCount : success.cur;
                this.SetValueLabel(Define.Quest.Combo, (long) num);
            }
            else if (iEvent is ComboFailed)
            {
                this.SetValueLabel(Define.Quest.Combo, (long) Singleton<GameRecord>.Inst.bestComboCount);
            }
            else if (iEvent is IngameScoreAdded)
            {
                this.SetValueLabel(Define.Quest.Score, (long) Singleton<GameRecord>.Inst.score);
            }
            else if (iEvent is DriftInput)
            {
                DriftInput input = iEvent as DriftInput;
                // Bad drifts are not counted; the good and perfect drift counts are summed.
                if ((input.input == Define.UserInput.NormalDrift) || (input.input == Define.UserInput.PerfectDrift))
                {
                    int num2 = Singleton<GameRecord>.Inst.driftcntperfect + Singleton<GameRecord>.Inst.driftcntgood;
                    this.SetValueLabel(Define.Quest.Drift, (long) num2);
                }
            }
            else if (iEvent is PlayerTouchCoinBox)
            {
                this.SetValueLabel(Define.Quest.Coin, (long) Singleton<GameRecord>.Inst.coin);
            }
            else if (iEvent is ComboOnDangerousDrive)
            {
                this.SetValueLabel(Define.Quest.Dodge, (long) Singleton<GameRecord>.Inst.dodgeCount);
            }
            else if (iEvent is PlayerCollision)
            {
                PlayerCollision collision = iEvent as PlayerCollision;
                // Only the first contact counts. A traffic hit also needs the collision flag,
                // while guard-rail and rival layers count on any enter.
                if (collision.colState == Define.ColState.Enter)
                {
                    int layer = collision.col.layer;
                    bool flag = collision.collision && (MonoSingletonUndying<Layers>.Inst.trafficLayer == layer);
                    bool flag2 = MonoSingletonUndying<Layers>.Inst.guardRailLayer == layer;
                    bool flag3 = MonoSingletonUndying<Layers>.Inst.rivalLayer == layer;
                    if ((flag || flag2) || flag3)
                    {
                        this.SetValueLabel(Define.Quest.Collisions, (long) Singleton<GameRecord>.Inst.crashcnt);
                    }
                }
            }
        }

        private string SetValueToString(RALNEZO.Content.Flyweight.Quest quest, long curValue)
        {
            Evaluation.ASSERT(quest);
            // Builds "<quest type>    current/target", with both numbers formatted by Thousand.
            return string.Format(quest.TypeString + "    {0}/{1}", curValue.Thousand(), quest.Value.Thousand());
        }

        private void SetValueLabel(Define.Quest type, long curValue)
        {
            QuestInfo info = null;
            // Story mode with a tracked quest type updates that quest's line; any other type falls
            // through to the single mission-line check.
            if (this.questFlys.TryGetValue(type, out info) && (MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.StoryMode))
            {
                long num = info.questFly.Value;
                // Progress is clamped to the target, e.g. target 1000 and current 1500 show
                // 1000/1000.
                info.labelText = this.SetValueToString(info.questFly, Utility.Min(curValue, num));
                if (num <= curValue)
                {
                    info.labelText = this.SetValueToString(info.questFly, num);
                }
                // The check mark reflects GameRecord's overall success, not just this quest.
                this.checker.SetActive(Singleton<GameRecord>.Inst.IsSuccess());
                this.lbTitle.text = string.Empty;
                // The whole label is rebuilt from every quest line, one per line, in dictionary
                // enumeration order.
                foreach (KeyValuePair<Define.Quest, QuestInfo> pair in this.questFlys)
                {
                    UILabel local1 = this.lbTitle;
                    local1.text = local1.text + pair.Value.labelText + "\n";
                }
            }
            else if (MonoSingletonUndyingPassive<IngameAttb>.INST.CurrentMode.MissionMode == type)
            {
                // Reached for any type not tracked as a story quest; only the current mission type
                // changes the label, shown as the localized type name and the raw value.
                this.lbTitle.text = string.Format(this.missionTypeString + "    {0}", curValue.Thousand());
            }
        }

        private void Start()
        {
            Evaluation.ASSERT(this.checker);
            Evaluation.ASSERT(this.lbTitle);
            Evaluation.ASSERT(this.lbValue);
            this.lbTitle.text = string.Empty;
            if (MonoSingletonUndyingPassive<IngameAttb>.INST.Type == Define.IngameType.StoryMode)
            {
                // Dictionary.Add throws if two quests share a type, so each stage's quest types
                // must be distinct.
                foreach (RALNEZO.Content.Flyweight.Quest quest in StageHelper.QuestFlys(MonoSingletonUndyingPassive<IngameAttb>.INST.IStageInst))
                {
                    QuestInfo info = new QuestInfo {
                        questFly = quest,
                        labelText = this.SetValueToString(quest, 0L)
                    };
                    this.questFlys.Add(quest.Type, info);
                    UILabel local1 = this.lbTitle;
                    local1.text = local1.text + info.labelText + "\n";
                }
            }
            else
            {
                Define.Quest missionMode = MonoSingletonUndyingPassive<IngameAttb>.INST.CurrentMode.MissionMode;
                // The mission type's enum name is the localization key.
                RALNEZO.Content.Instance.Localize localize = RALNEZO.Content.Flyweight.Localize.POOL.Create(missionMode.ToString());
                this.missionTypeString = localize.ToString();
                this.lbTitle.text = string.Format(this.missionTypeString + "    {0}", 0);
            }
            // Hidden until a story-mode update reports success.
            this.checker.SetActive(false);
        }

        private class QuestInfo
        {
            public RALNEZO.Content.Flyweight.Quest questFly;
            public bool isClear;
            public string labelText = string.Empty;
        }
    }
}
