/*
 * Requests named setting values from a server and keeps the parsed result for each tag in a
 * dictionary. Each Req method sends one comma-separated tag list. The GetGMSettingRes response,
 * received through the handler registered in Awake, creates or reuses a GMValues per tag and
 * parses its text into typed fields. Callers read them with Get, which returns false for any tag
 * no response has delivered yet.
 */
using RALNEZO.Content.Instance;
using System;
using System.Collections.Generic;
using RALNEZO.Network;

namespace RALNEZO
{
    /// <summary>
    /// GM 서버로 부터 설정 데이터를 받아 설정으로 사용 할 수 있게 해주는 클래스.
    /// </summary>
    public class GMSettingListener : MonoSingletonUndyingPassive<GMSettingListener>, EventManager.IHandler
    {
        /// <summary>
        /// Parsed values for one tag; fields keep the defaults from Empty until SetValue finds a
        /// matching key.
        /// </summary>
        public class GMValues
        {
            public GMValues(string tag)
            {
                this.Tag = tag;
                Empty();
            }
            public string Tag { get; private set; }
            public string ID { get; private set; }
            public long Type { get; private set; }
            public int Stack { get; private set; }
            public int Level { get; private set; }
            public int IntValue { get; private set; }
            public float FloatValue { get; private set; }
            public bool BoolValue { get; private set; }
            public string StrValue { get; private set; }

            public void Empty()
            {
                ID = string.Empty;
                Type = -1;
                Stack = 0;
                Level = 0;
                StrValue = string.Empty;
                FloatValue = 0.0f;
                IntValue = 0;
                BoolValue = false;
            }

            public void SetValue(string strValue)
            {
                // Null or empty text is logged and leaves the fields unchanged.
                if (string.IsNullOrEmpty(strValue))
                {
                    Dev.Log.Error("Value is null : " + Tag);
                    return;
                }
                // SetValue never calls Empty, so a field missing from a later value keeps its
                // earlier result. Example: [{"rewardtype":1,"id":"a","stack":5}] loses its quotes
                // and outer brackets, becoming rewardtype:1,id:a,stack:5, which sets Type 1, ID
                // "a" and Stack 5.
                string tempString = strValue;
                tempString = tempString.Replace("\"", string.Empty);
                tempString = tempString.Replace("\\", string.Empty);
                tempString = tempString.Trim(new char[] { '[', '{', ']', '}', ' '});

                string[] values = tempString.Split(new char[] { ',' });
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = values[i].Trim();
                    // Each comma piece is split at ':'; the named keys read the part after the
                    // colon, and numbers go through Parse, which throws on text that isn't a
                    // number.
                    string[] value = values[i].Split(new char[] { ':' });
                    if ("rewardtype" == value[0])
                    {
                        Type = long.Parse(value[1]);
                    }
                    else if ("id" == value[0])
                    {
                        ID = value[1];
                    }
                    else if ("stack" == value[0])
                    {
                        Stack = int.Parse(value[1]);
                    }
                    else if ("level" == value[0])
                    {
                        Level = int.Parse(value[1]);
                    }
                    // !menu contnet 처럼 Reward.Kinds.type 을 쓰지 않는 경우의 파싱 방법
                    else if ("mito" == value[0] || "cash" == value[0] || "stamina" == value[0])
                    {
                        // The key itself becomes the ID and its number the Stack: "cash:300" gives
                        // ID "cash" and Stack 300.
                        ID = value[0];
                        Stack = int.Parse(value[1]);
                    }
                    // 이벤트 경험치
                    else if ("event_exp_boost" == Tag ||
                        "event_mito_boost" == Tag ||
                        "event_itemupgrade_boost" == Tag ||
                        "event_carupgrade_boost" == Tag ||
                        "event_gacha_boost" == Tag)
                    {
                        // For these tags the whole piece is read as a flag: "0" is false, anything
                        // else is true.
                        BoolValue = value[0].Equals("0") ? false : true;
                    }
                    else if ("event_exp_boost_ratio" == Tag ||
                        "event_mito_boost_ratio" == Tag ||
                        "event_itemupgrade_boost_ratio" == Tag ||
                        "event_carupgrade_boost_ratio" == Tag)
                    {
                        // Ratio tags read the whole piece as a number, so "1.5" gives FloatValue
                        // 1.5.
                        FloatValue = float.Parse(value[0]);
                    }
                    else if ("event_gacha_boost_ratio" == Tag)
                    {
                        IntValue = int.Parse(value[0]);
                    }
                    else
                    {
                        // Any other piece stores the original, untrimmed text, so StrValue holds
                        // the raw value.
                        StrValue = strValue;
                    }
                }
            }

        }
        /// <summary>
        /// Keyed by tag; entries are created on the first response for a tag and never removed.
        /// </summary>
        private Dictionary<string, GMValues> settings = new Dictionary<string, GMValues>();

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is GetGMSettingRes)
            {
                GetGMSettingRes evt = (iEvent as GetGMSettingRes);
                GMValues gmValues = null;
                for (int i = 0; i < evt.valuelist.Count; i++)
                {
                    // Existing entries are reused, so a repeated tag updates the same GMValues
                    // object callers may already hold.
                    if (settings.TryGetValue(evt.valuelist[i].tag2, out gmValues) == false)
                    {
                        gmValues = new GMValues(evt.valuelist[i].tag2);
                        settings.Add(evt.valuelist[i].tag2, gmValues);
                    }
                    gmValues.SetValue(evt.valuelist[i].value2);
                }
            }
        }

        public void ReqRankReward()
        {
            GetGMSettingReq req = GetGMSettingReq.Instance();
            // All tags go out as one comma-joined string; the response fills one entry per
            // returned tag.
            req.tag = "rank_reward_fix_1,rank_reward_fix_2,rank_reward_fix_3,rank_reward_ratio_under_5,rank_reward_ratio_under_10,rank_reward_ratio_under_20,rank_reward_ratio_under_30,rank_reward_ratio_under_40,rank_reward_ratio_under_50";
            Proxy.Send(req, false);
        }

        public void ReqCrewRankReward()
        {
            GetGMSettingReq req = GetGMSettingReq.Instance();
            req.tag = "rank_reward_guildbattle_fix_1,rank_reward_guildbattle_fix_2,rank_reward_guildbattle_fix_3,rank_reward_guildbattle_ratio_under_5,rank_reward_guildbattle_ratio_under_10,rank_reward_guildbattle_ratio_under_20,rank_reward_guildbattle_ratio_under_30,rank_reward_guildbattle_ratio_under_40,rank_reward_guildbattle_ratio_under_50,rank_reward_guildbattle_ratio_over_50";
            Proxy.Send(req, false);
        }

        public void ReqAttendRewardList()
        {
            GetGMSettingReq req = GetGMSettingReq.Instance();
            req.tag = "attendance_streak_1_reward,attendance_streak_2_reward,attendance_streak_3_reward,attendance_streak_4_reward,attendance_streak_5_reward,attendance_streak_6_reward,attendance_streak_7_reward";
            Proxy.Send(req, false);
        }
        public void ReqEventExpBoost()
        {
            GetGMSettingReq req = GetGMSettingReq.Instance();
            req.tag = "event_exp_boost,event_exp_boost_ratio,event_mito_boost,event_mito_boost_ratio";
            Proxy.Send(req, false);
        }
        public void ReqEventUpgradeAndGacha()
        {
            GetGMSettingReq req = GetGMSettingReq.Instance();
            req.tag = "event_itemupgrade_boost,event_itemupgrade_boost_ratio,event_carupgrade_boost,event_carupgrade_boost_ratio,event_gacha_boost,event_gacha_boost_ratio";
            Proxy.Send(req, false);
        }

        public bool Get(string tag, out GMValues value)
        {
            // False until a response has delivered this tag.
            return settings.TryGetValue(tag, out value);
        }

        void Awake()
        {
            // Registered once for the singleton's life and unregistered in OnDestroy.
            GetGMSettingRes.Register(this);
        }

        void OnDestroy()
        {
            GetGMSettingRes.Unregister(this);
        }
    }
}
