/*
 * Carries a chat action with its channel, nickname, text and two string lists through the shared
 * EventManager, using pooled instances. The sender fills the fields after Instance and calls
 * Execute. Execute notifies handlers for this type, resets everything and releases the object to
 * its SimplePool.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RALNEZO
{
    public class LobbyChattingEvent : IEvent
    {
        public Define.ChatAction action;
        public int chatType;
        public string channel;
        public string nickname;
        public string chatText;

        public List<string> textList;
        public List<string> crewTextList;

        public LobbyChattingEvent() { }

        public override void Init()
        {
            action = Define.ChatAction.None;
            chatType = 0;
            channel = string.Empty;
            nickname = string.Empty;
            chatText = string.Empty;

            // Init assigns new lists rather than clearing the old ones, so a handler that kept
            // textList or crewTextList after Notify still holds the strings it was given; each
            // reset allocates two lists.
            textList = new List<string>();
            crewTextList = new List<string>();
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<LobbyChattingEvent>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static LobbyChattingEvent Instance()
        {
            var instance = Singleton<SimplePool<LobbyChattingEvent>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(LobbyChattingEvent), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(LobbyChattingEvent), handler);
        }
    }
}
