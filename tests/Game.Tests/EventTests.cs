/*
 * Checks that executing a pooled StartStageReq delivers it to a registered handler, then resets it
 * for reuse by the next Instance(), and that unregistering stops delivery. Catcher keeps the last
 * request and records each one's fields as a single string.
 */
using System.Collections.Generic;
using RALNEZO;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class EventTests
    {
        class Catcher : EventManager.IHandler
        {
            public readonly List<string> seen = new List<string>();
            public StartStageReq last;

            public void OnEvent(IEvent iEvent)
            {
                var req = (StartStageReq)iEvent;
                last = req;
                // Items are comma-joined, so type 213, id "S_01_01", friendhelp 7 and item
                // ["I_cs_01"] give "213:S_01_01:7:I_cs_01".
                seen.Add(req.type + ":" + req.id + ":" + req.friendhelp + ":" + string.Join(",", req.item));
            }
        }

        [Fact]
        public void PacketReachesItsHandlerAndReturnsToThePoolReset()
        {
            var catcher = new Catcher();
            StartStageReq.Register(catcher);
            // Unregistering in finally keeps the handler from outliving a failed assertion.
            try
            {
                var req = StartStageReq.Instance();
                req.id = "S_01_01";
                req.friendhelp = 7;
                req.item.Add("I_cs_01");
                req.Execute();

                Assert.Equal(new[] { "213:S_01_01:7:I_cs_01" }, catcher.seen);
                // The pooled instance was reset after the handlers ran, and the next Instance() reuses it.
                Assert.Equal("", catcher.last.id);
                Assert.Empty(catcher.last.item);
                Assert.Same(catcher.last, StartStageReq.Instance());
            }
            finally
            {
                StartStageReq.Unregister(catcher);
            }

            // Run after Unregister: the count staying at one proves delivery stopped.
            StartStageReq.Instance().Execute();
            Assert.Single(catcher.seen);
        }
    }
}
