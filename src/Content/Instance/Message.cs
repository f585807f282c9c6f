/*
 * Turns a server mailbox entry into a client message: its fields are copied into a Stock value,
 * and then the display text is rewritten. Mail from another user (non-zero sender number) is only
 * changed when its type is 0. System mail is matched by its sender string and gets a localized
 * template, some filled from numbers parsed out of the JSON-like body. The reward is built from
 * the item parameter, and parsing errors are logged and swallowed so that construction always
 * completes.
 */
using System;
using UnityEngine;
using RALNEZO.Content.Flyweight;

namespace RALNEZO.Content.Instance
{
    //************************************************************ Message

    public class Message : IInstance
    {
        private Stock mStock;

        public Message(ListMessageboxRes.Msg message)
        {
            mStock.GID = message.gid;
            mStock.senderGID = message.senderuserno;
            mStock.senderName = message.sendername;
            mStock.senderChar = message.senderchar;
            mStock.receivedTime = message.cdate;
            mStock.msgType = message.msgtype;
            mStock.msgText = message.msgtext;
            mStock.msgState = message.msgstate;

            // Parsing runs inside this try, so a malformed body or item parameter is only logged.
            // Fields set before the failure stay as they are, and a failure in the body parse also
            // skips the gift.
            try
            {
                // User mail of type 0 gets a fixed localized text. Other user mail keeps its
                // server text, because ParseSenderAndMessage returns at once for a non-zero
                // sender.
                if (0 != mStock.senderGID && 0 == mStock.msgType)
                {
                    Localize localize = Localize.POOL.Create("friend_sent_you_a_ruby");
                    mStock.msgText = localize.ToString();
                }
                ParseSenderAndMessage(message.sendername, message.msgtext);
                ParseItemParam(message.itemparam);
            }
            catch (System.Exception e)
            {
                Dev.Log.Error(e.ToString());
            }
            

            Dirty();
        }

        public Stock stock
        {
            get { return mStock; }
            set
            {
                mStock = value;
                Dirty();
            }
        }

        private void ParseSenderAndMessage(string sender, string msg)
        {
            if (0 != mStock.senderGID) return;

            // System mail without a sender name is shown as System.
            if (string.IsNullOrEmpty(mStock.senderName))
            {
                mStock.senderName = "System";
            }

            // Quotes, spaces and braces are removed so the body splits into alternating keys and
            // values.
            msg = msg.Replace("\"", string.Empty);
            msg = msg.Replace(" ", string.Empty);
            msg = msg.Replace("{", string.Empty);
            msg = msg.Replace("}", string.Empty);

            // Example: {"seasonid":1,"type":0,"rank":1} yields seasonid, 1, type, 0, rank, 1, so
            // index 3 holds the type and index 5 the rank. A shorter token list or a non-numeric
            // value throws into the constructor's handler.
            var tokens = msg.Split(new string[] { ",", ":" }, StringSplitOptions.RemoveEmptyEntries);

            if ("ranking" == sender)
            {
                //{"seasonid":1,"type":0,"rank":1}

                System.Int64 rankType = System.Int64.Parse(tokens[3]);
                System.Int64 rank = System.Int64.Parse(tokens[5]);

                // Type 5 picks the score template and 6 the PvP template; every other value, such
                // as 0 in the example, picks the crew template. The rank is formatted by Thousand
                // and placed into <Etc>.
                if (5 == rankType)
                {
                    Localize locale = Localize.POOL.Create("score_ranking");

                    locale.Set("<Etc>", rank.Thousand());
                    mStock.msgText = locale.ToString();
                }
                else if (6 == rankType)
                {
                    Localize locale = Localize.POOL.Create("pvp_ranking");

                    locale.Set("<Etc>", rank.Thousand());
                    mStock.msgText = locale.ToString();
                }
                else
                {
                    Localize locale = Localize.POOL.Create("crew_ranking");

                    locale.Set("<Etc>", rank.Thousand());
                    mStock.msgText = locale.ToString();
                }
            }
            else if ("dailymission" == sender)
            {
                // "{"dayid":1,"missionid_daily_2":30}"

                string id = tokens[3];
                // The key is the value of the second pair (30 in the daily sample). The text
                // changes only when the daily mission pool contains that key.
                Flyweight.Mission fly = null;
                DailyMissionPool.Inst.Get(id, out fly);

                Localize locale = Localize.POOL.Create("daily_mission");
                if (null != fly)
                {
                    mStock.msgText = locale.ToString();
                }
            }
            else if ("tutorialreward" == sender)
            {
                {
                    Localize locale = Localize.POOL.Create("tutorial_reward");
                    // The tutorial text replaces the server text only when that text is non-empty.
                    if (false == string.IsNullOrEmpty(mStock.msgText))
                    {
                        mStock.msgText = locale.ToString();
                    }
                }
            }
            else if ("VIP-LEVELUP" == sender)
            {
                Localize locale = Localize.POOL.Create("VIP_Levelup_Gift_Message");
                locale.Set("<Etc>", mStock.msgText.ToString());
                mStock.msgText = locale.ToString();
                mStock.senderName = "VIP";
            }
            else if ("VIP" == sender || "VIP".ToLower() == sender)
            {
                // Matches VIP or vip and fills the daily template with the local account's VIP
                // level, not with message data.
                Localize locale = Localize.POOL.Create("VIP_Daily_Gift_Message");
                locale.Set("<Etc>", MyAccount.Inst.stock.viplevel.ToString());
                mStock.msgText = locale.ToString();
            }
            else if ("VIP-DAILY" == sender || "VIP-DAILY".ToLower() == sender)
            {
                // These daily-named senders use the same template but fill it with the server text
                // and show VIP as the sender.
                Localize locale = Localize.POOL.Create("VIP_Daily_Gift_Message");
                locale.Set("<Etc>", mStock.msgText.ToString());
                mStock.msgText = locale.ToString();
                mStock.senderName = "VIP";
            }
            else if ("GM" == sender
                || "Lucky 100" == sender)
            {
            }
            else if (false == string.IsNullOrEmpty(sender))
            {
                // GM and Lucky 100 mail keeps its text; any other non-empty unknown sender only
                // logs a warning.
                Dev.Log.Warning("[RALNEZO] Unknown message sender type : " + sender);
            }

            // Runs for every system message after the sender checks and compares the stripped
            // body, so it can overwrite text set above.
            if ("attendancestreak" == msg)
            {
                Localize locale = Localize.POOL.Create("Attendance_streak");
                mStock.msgText = locale.ToString();
            }

            if ("thank_you_for_rating" == msg)
            {
                Localize locale = Localize.POOL.Create("thank_you_for_rating");
                mStock.msgText = locale.ToString();
            }
        }

        private void ParseItemParam(string itemParam)
        {
            mStock.gift = Gift.Create(itemParam);
        }

        public struct Stock
        {
            public long GID; // DB번호
            public string senderName; // 발신자 닉네임
            public string senderChar; // 발신자 대표 캐릭터
            public long senderGID; // 발신자 DB번호
            public long receivedTime;
            public long msgType; // 메세지 타입
            public long msgState;

            public string msgText; // 메세지
            public Gift gift; // 우편물 보상 내용

            public class Source
            {
            }

            /// <summary>
            /// 랭킹으로부터 받는 메시지
            /// </summary>
            public class Ranking : Source
            {
                public int seasonID;
                public int type;
                public int rank;
            }

            /// <summary>
            /// 일간미션으로부터 받는 메시지
            /// </summary>
            public class DailyMission : Source
            {
                public int dayID;
                public Flyweight.Mission missionFly;
            }
        }
    }
}
