/*
 * Shows one quest's goal in a lobby panel. Open ignores any content that is not a Quest and passes
 * quests to Show. Show hides all four mission rows (kill, distance, score, combo), makes the row
 * for the quest's type visible with its value run through longEx.Thousand, then sets the
 * description text and the clear mark. Awake checks that every serialized reference is set and
 * starts with all rows and the mark hidden.
 */
using RALNEZO;
using RALNEZO.Content.Flyweight;
using UnityEngine;

namespace RALNEZO.UI.Lobby.Stage.Equipment
{
    public class MissionDescWidget : MonoBehaviour
    {
        // mission match
        public GameObject distanceMission = null;
        public UILabel distanceLabel = null;

        public GameObject killHUVMission = null;
        public UILabel killHUVLabel = null;

        public GameObject scoreMission = null;
        public UILabel scoreLabel = null;

        public GameObject comboMission = null;
        public UILabel comboLabel = null;

        public UILabel missionDescription = null;

        public GameObject clearMark = null;

        void Awake()
        {
            Evaluation.ASSERT(distanceMission);
            Evaluation.ASSERT(distanceLabel);

            Evaluation.ASSERT(killHUVMission);
            Evaluation.ASSERT(killHUVLabel);

            Evaluation.ASSERT(missionDescription);

            Evaluation.ASSERT(scoreMission);
            Evaluation.ASSERT(scoreLabel);

            Evaluation.ASSERT(comboMission);
            Evaluation.ASSERT(comboLabel);

            Evaluation.ASSERT(clearMark);

            // Rows and the clear mark stay hidden until Open supplies a quest.
            distanceMission.SetActive(false);
            killHUVMission.SetActive(false);
            scoreMission.SetActive(false);
            comboMission.SetActive(false);
            clearMark.SetActive(false);
        }

        void OnDestroy()
        {
            distanceMission = null;
            distanceLabel = null;

            killHUVMission = null;
            killHUVLabel = null;

            scoreMission = null;
            scoreLabel = null;

            comboMission = null;
            comboLabel = null;

            missionDescription = null;

            clearMark = null;
        }

        public void Open(IContent iContent, bool isClear)
        {
            // Null or non-quest content returns here, leaving whatever a previous call displayed.
            Quest quest = iContent as Quest;
            if(null == quest)
                return;

            Show(quest, isClear);
        }

        private void Show(Quest quest, bool isClear)
        {
            // All rows are hidden first, so a widget reused for a quest of another type does not
            // keep the old row visible.
            killHUVMission.SetActive(false);
            distanceMission.SetActive(false);
            scoreMission.SetActive(false);
            comboMission.SetActive(false);

            switch(quest.Type)
            {
                case Define.Quest.KillHUV:
                    killHUVMission.SetActive(true);
                    killHUVLabel.text = longEx.Thousand(quest.Value);
                    break;

                case Define.Quest.Distance:
                    distanceMission.SetActive(true);
                    // Only the distance row gets a unit suffix; the other rows show the formatted
                    // number alone.
                    distanceLabel.text = longEx.Thousand(quest.Value) + " m";
                    break;
                case Define.Quest.Score:
                    scoreMission.SetActive(true);
                    scoreLabel.text = longEx.Thousand(quest.Value);
                    break;

                case Define.Quest.Combo:
                    comboMission.SetActive(true);
                    comboLabel.text = longEx.Thousand(quest.Value);
                    break;

                // For an unknown type, an error is logged and every row stays hidden, but the
                // description and clear mark below are still set.
                default:
                    Dev.Log.Error("[RALNEZO] Unknown quest type : " + quest.Type);
                    break;
            }

            missionDescription.text = quest.Desc;
            clearMark.SetActive(isClear);
        }
    }
}
