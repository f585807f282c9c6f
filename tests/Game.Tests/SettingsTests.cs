/*
 * Serves a folder over HTTP from python3's http.server on a free loopback port, and runs the
 * program's BinaryProperty settings step against it by stepping the engine loop. Cdn picks the
 * port, starts the server process and waits until it accepts connections. RunSettingsStep routes
 * the WWW host cdn.game.example to that port, clears the static settings state, creates and starts
 * the singleton, then steps frames until the step finishes or throws. The facts check the settings
 * read from a served file, and the error box and unready state that a bad head line leaves.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RALNEZO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The settings step of the start (BinaryProperty downloading and parsing its file through WWW)
    /// against a CDN stand-in on 127.0.0.1 that serves a folder.
    /// </summary>
    [Collection("Engine")]
    public class SettingsTests
    {
        /// <summary>The CDN stand-in as the start serves it: python3's http.server on a free loopback port, until disposed.</summary>
        internal sealed class Cdn : IDisposable
        {
            readonly Process server;
            public readonly int port;

            public Cdn(string root)
            {
                // Port 0 lets the OS choose a free port; the listener is stopped at once so the
                // server can bind that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                server = Process.Start(new ProcessStartInfo("python3", "-m http.server --bind 127.0.0.1 " + port + " --directory " + root)
                {
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                });
                // Up to 100 tries 50 ms apart, about 5 s; the first accepted connection returns
                // from the constructor, and the client is disposed.
                for (int i = 0; i < 100; i++)
                {
                    try { using (new TcpClient("127.0.0.1", port)) return; }
                    catch (SocketException) { Thread.Sleep(50); }
                }
                throw new TimeoutException("CDN stand-in did not start");
            }

            /// <summary>
            /// WaitForExit after Kill so the server is gone before the next test starts one.
            /// </summary>
            public void Dispose() { server.Kill(); server.WaitForExit(); server.Dispose(); }
        }

        /// <summary>Runs the program's own settings step, stepping frames until it is ready or has failed.</summary>
        internal static void RunSettingsStep(int port)
        {
            Environment.SetEnvironmentVariable("UNITY_WWW_HOSTMAP", "cdn.game.example=127.0.0.1:" + port);
            EngineLoop.Reset();
            // These statics outlive a test; without the reset, a previous run's ready flag would
            // end the loop below at once.
            BinaryProperty.isReady = false;
            BinaryProperty.gameServer = string.Empty;
            BinaryProperty.gameServerRelease = string.Empty;
            BinaryProperty.debugVars.Clear();
            GameStartingInfo.useAssetBundle = true;

            // CREATE must come first: INST is only read after it.
            MonoSingletonUndyingPassive<BinaryProperty>.CREATE();
            MonoSingletonUndyingPassive<BinaryProperty>.INST.Initialize();
            MonoSingletonUndyingPassive<BinaryProperty>.INST.DownloadBinaryProperty();

            // The loop ends at readiness, the first exception or 2000 frames; the 5 ms sleep gives
            // the download real time, about 10 s at most.
            for (int i = 0; i < 2000 && !BinaryProperty.isReady && EngineLoop.Exceptions.Count == 0; i++)
            {
                EngineLoop.Step();
                Thread.Sleep(5);
            }
        }

        [Fact]
        public void SettingsFileFromTheCdnSetsTheGameServer()
        {
            using (var cdn = new Cdn(StartTests.CdnFolder()))
            {
                RunSettingsStep(cdn.port);

                Assert.Empty(EngineLoop.Exceptions);
                Assert.True(BinaryProperty.isReady);
                Assert.Equal(BinaryProperty.ServerType.Release, BinaryProperty.currentServer);
                Assert.Equal("127.0.0.1:9101", BinaryProperty.gameServer);
                Assert.Equal("1", BinaryProperty.assetBundleVersion);
            }
        }

        [Fact]
        public void SettingsFileWithAWrongHeadLineStopsTheStart()
        {
            string root = Path.Combine(Path.GetTempPath(), "cdn-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(root, "Binary", "1.0.0", "Android", "BinaryProperty.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Encrypted as the program expects, so that only the head line is wrong.
            File.WriteAllText(file, Cryptography.AESEncrypt256("HEAD:SOMETHINGELSE\nGameServer.Release 127.0.0.1:1\n"));
            try
            {
                using (var cdn = new Cdn(root))
                {
                    RunSettingsStep(cdn.port);

                    // Parse opened its error box (Quit only) and threw; the settings never became ready.
                    Assert.Contains(EngineLoop.Exceptions, e => e.Message == "[DC] BinaryProperty. invalid head");
                    // Single also fails unless exactly one MessageBox exists.
                    var box = (MessageBox)UnityEngine.Object.FindObjectsOfType(typeof(MessageBox)).Single();
                    Assert.Equal("SYS_ERR", box.lblTitle.text);
                    Assert.StartsWith("Invalid binary property format. (02)", box.lblContent.text);
                    Assert.False(BinaryProperty.isReady);
                    Assert.Equal(string.Empty, BinaryProperty.gameServer);
                }
            }
            finally { Directory.Delete(root, true); }
        }
    }
}
