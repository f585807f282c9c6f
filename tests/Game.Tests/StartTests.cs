using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RALNEZO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The start as `bash stubs/start.sh` runs it: the Player's first scene and the frame loop against
    /// the CDN stand-in (stubs/cdn served by python3 on a free loopback port), up to the licence answer.
    /// </summary>
    [Collection("Engine")]
    public class StartTests
    {
        internal static string CdnFolder()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "stubs", "cdn"))) return Path.Combine(d.FullName, "stubs", "cdn");
            throw new DirectoryNotFoundException("stubs/cdn");
        }

        [Fact]
        public void StartEndsAtTheNotLicensedBox()
        {
            using (var cdn = new SettingsTests.Cdn(CdnFolder()))
            {
                {
                    Environment.SetEnvironmentVariable("UNITY_WWW_HOSTMAP", "cdn.game.example=127.0.0.1:" + cdn.port);
                    EngineLoop.Reset();
                    BinaryProperty.isReady = false;
                    BinaryProperty.debugVars.Clear();
                    int boxes = MessageBox.Count;

                    global::Player.Scenes.PutUp("Launcher");
                    Assert.True(EngineLoop.RunUntil(() => MessageBox.Count > boxes, 300));
                    // The program waits there: no state opens behind the box.
                    EngineLoop.Step(30);

                    Assert.True(BinaryProperty.isReady);
                    Assert.Equal("127.0.0.1:9101", BinaryProperty.gameServer);
                    Assert.False(GoogleLicenseChecker.Inst.licensed);
                    Assert.NotSame(RALNEZO.FSM.LoadABScene.Inst, IFSM.current);
                    var box = (MessageBox)Object.FindObjectOfType(typeof(MessageBox));
                    Assert.Equal("You_have_no_License_Please_download_from_Google_Play_Store", box.lblContent.text);
                    Assert.Equal("Store", box.leftBtnText.text);
                    Assert.Equal(boxes + 1, MessageBox.Count);
                }
            }
        }
    }
}
