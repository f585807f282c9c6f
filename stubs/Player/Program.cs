// Stand-in for the Unity player: it does the player's part and no more. It puts up the root objects
// of each scene that the game's code expects and no code creates, then steps frames until
// Application.Quit or the frame limit given on the command line. Scenes themselves are not written.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
    public static class Scenes
    {
        /// <summary>Scene name → its root objects: the object's name, then the components on it (full type names).</summary>
        public static readonly Dictionary<string, string[][]> Roots = new Dictionary<string, string[][]>
        {
            ["Launcher"] = new[]
            {
                new[] { "Launcher", "RALNEZO.Launcher" },
                new[] { "GoogleLicenseChecker", "RALNEZO.GoogleLicenseChecker" },
                new[] { "PacketSchemaParser", "RALNEZO.Network.PacketSchema.Parser" },
                new[] { "FSM", "RALNEZO.FSM.LoadABScene", "RALNEZO.FSM.TableLoad", "RALNEZO.FSM.StartNet",
                    "RALNEZO.FSM.UCB.GetUCBSession", "RALNEZO.FSM.UCB.ConnectToServer", "RALNEZO.FSM.UCB.SendUCBLoginPacket",
                    "RALNEZO.FSM.UCB.OpenLoginUI", "RALNEZO.FSM.UCB.WaitNickname", "RALNEZO.FSM.UCB.SendUCBNicknamePacket",
                    "RALNEZO.FSM.SendUserInfoPacket", "RALNEZO.FSM.BeginnerSetting", "RALNEZO.FSM.OpenFirstGameScene",
                    "RALNEZO.FSM.IdleState", "RALNEZO.FSM.Disconnected" },
            },
            // LoadABScene's scene: LoadABScene waits for BundleDownloader.INST and AssetManager.INST.
            ["Patch"] = new[]
            {
                new[] { "BundleDownloader", "RALNEZO.BundleDownloader" },
                new[] { "AssetManager", "RALNEZO.AssetManager" },
            },
            // LoadingCon's in-between scene (ReadyNewScene): its one root DestroyAB reloads the asset
            // bundles, and LoadingCon waits for AssetManager.IsAllLoaded before it adds the next scene.
            ["ABDestroyer"] = new[]
            {
                new[] { "DestroyAB", "RALNEZO.DestroyAB" },
            },
            // Added on ABDestroyer by LoadingCon.LoadLogin:
            // its UI root loads the login panel and raises SceneLoadCompleted, which OpenLoginUI waits for.
            ["Login"] = new[]
            {
                new[] { "DCLoginUIRoot", "RALNEZO.DCLoginUIRoot" },
            },
            // Added by LoadingCon.LoadLobby: the lobby's UI root (LobbyUIRoot.Inst, under which the
            // popups open) and Lobby, the scene's one Lobby.
            ["Lobby"] = new[]
            {
                new[] { "LobbyUIRoot", "RALNEZO.LobbyUIRoot" },
                new[] { "Lobby", "RALNEZO.Lobby" },
                new[] { "FXManager", "RALNEZO.FXManager" },     // the garage's synthesis and the gacha popup's sounds
                new[] { "UserInterface", "RALNEZO.UserInterface" },     // the back key (read in its OnGUI), which closes the lobby's overlays and panels
            },
            // Added by LoadingCon.LoadIngame: the effects and sounds every race call asks for.
            ["Ingame"] = new[]
            {
                new[] { "FXManager", "RALNEZO.FXManager" },
                // the intro camera, whose end starts the countdown
                new[] { "CinematicManager", "RALNEZO.CinematicManager" },
                // the HUV chase's spawner
                new[] { "HUVManager", "RALNEZO.HUVManager" },
            },
        };

        /// <summary>
        /// Scene name → its objects whose fields the scene wires, as views (src/Resources/Scenes/...):
        /// the patch screen answers BundleDownloader's question through its download button; the race's
        /// roots that carry tags, layers or children.
        /// </summary>
        public static readonly Dictionary<string, string[]> Views = new Dictionary<string, string[]>
        {
            ["Patch"] = new[] { "Scenes/Patch/AssetBundleProgress" },
            // The lobby's car on show (ViewCar, its GarageCamera drawing into the garage's textures).
            ["Lobby"] = new[] { "Scenes/Lobby/ViewCar" },
            // Added by LoadingCon.LoadIngame: the race's roots, with the tags, layers and children the
            // code finds them by (the track builder, the drift path, its buildings, the player's car, the race camera, the in-game UI
            // root, the deployer of the random and coin boxes, the race buddy's car, the PvP rivals' spawner), in the order their Awake needs.
            ["Ingame"] = new[] { "Scenes/Ingame/Layers", "Scenes/Ingame/DriftPath", "Scenes/Ingame/CellFactory",
                "Scenes/Ingame/CellManager", "Scenes/Ingame/BuildingAllocator", "Scenes/Ingame/Player",
                "Scenes/Ingame/MainCamera", "Scenes/Ingame/IngameUIRoot",
                "Scenes/Ingame/RandomBoxManager", "Scenes/Ingame/Friend",
                "Scenes/Ingame/CarVisualSetting", "Scenes/Ingame/RivalSpawner",
                "Scenes/Ingame/FXFactory",       // the particle effects (a HUV hit's)
                "Scenes/Ingame/WeatherControl",     // the weather (one picked at random), its light, sky, landmarks, rain and snow
                "Scenes/Ingame/TrafficManager" },   // the traffic, its car and head light prefabs
        };

        /// <summary>
        /// Roots that the scene keeps across scene loads. The FSM states are read after the Patch,
        /// ABDestroyer and Login loads (LoadABScene waits on its own coroutine across the Patch load,
        /// Proxy opens Disconnected at any time, IdleState has an UndyingDestroy), yet no code keeps them.
        /// </summary>
        public static readonly HashSet<string> Undying = new HashSet<string> { "FSM" };

        static bool hooked;

        /// <summary>Puts up the named scene's root objects, and from then on those of each scene the code loads.</summary>
        public static void PutUp(string scene)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.SceneLoading += name => PutUp(name);
            }
            string[][] roots;
            if (!Roots.TryGetValue(scene, out roots))
            {
                roots = new string[0][];
            }
            // As in Unity, every object of the scene exists before any of their Awake runs.
            var made = new List<GameObject>();
            foreach (string[] root in roots)
            {
                GameObject go = new GameObject(root[0]);
                go.SetActive(false);
                made.Add(go);
                if (Undying.Contains(root[0]))
                {
                    Object.DontDestroyOnLoad(go);
                }
                for (int i = 1; i < root.Length; i++)
                {
                    Type type = Type.GetType(root[i] + ", Assembly-CSharp");
                    if (null == type)
                    {
                        Debug.LogWarning("[Player] " + root[i] + " is not in the build");
                        continue;
                    }
                    go.AddComponent(type);
                }
            }
            string[] views;
            if (Views.TryGetValue(scene, out views))
            {
                foreach (string view in views)
                {
                    Object.Instantiate(Resources.Load(view)).name = view.Substring(view.LastIndexOf('/') + 1);
                }
            }
            foreach (GameObject go in made)
            {
                go.SetActive(true);
            }
        }

        static readonly HashSet<GameObject> seen = new HashSet<GameObject>();

        /// <summary>Prints the root objects that came up since the last call (the scene's, then those the code creates).</summary>
        public static void PrintNewRoots()
        {
            var names = new List<string>();
            foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
            {
                if (null == go.transform.parent && seen.Add(go))
                {
                    names.Add(go.name);
                }
            }
            if (names.Count > 0)
            {
                Debug.Log("[Player] new root objects: " + string.Join(", ", names));
            }
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;
            Application.loadedLevelName = "Launcher";
            Scenes.PutUp("Launcher");
            Scenes.PrintNewRoots();
            // Frames are kept at the engine's step in real time, as a device's player keeps its frame
            // rate, so that network answers arrive within the code's timeouts.
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < frames && !EngineLoop.QuitRequested; i++)
            {
                EngineLoop.Step();
                Scenes.PrintNewRoots();
                int ahead = (int)((i + 1) * Time.step * 1000 - clock.ElapsedMilliseconds);
                if (0 < ahead)
                {
                    System.Threading.Thread.Sleep(ahead);
                }
            }
            EngineLoop.Quit();     // the player quits: OnApplicationQuit, and PlayerPrefs saved
            return 0;
        }
    }
}
