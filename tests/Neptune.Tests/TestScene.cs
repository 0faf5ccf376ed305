using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace Neptune.Tests
{
    /// <summary>Starts the program as the player does: StartupScene, then the main scene with its managers.</summary>
    static class TestScene
    {
        /// <summary>A fresh player with an empty data folder of its own, run until the main scene has started;
        /// beforeWake runs once the main scene's objects are built, before they wake (to set what a scene file would).
        /// Unless boot is set, RsGUIManager opens no startup screen, so the logo's set-up does not run beside the test.
        /// The server stand-in reads the reply files of the folder replies in place of its own (NEPTUNE_REPLIES).
        /// data, when given, is the data folder of an earlier start, kept as a second run on the device keeps it.</summary>
        public static void StartMain(Action beforeWake = null, bool boot = false, string replies = null, string data = null)
        {
            Environment.SetEnvironmentVariable("NEPTUNE_REPLIES", replies);
            Engine.Reset();
            // RsGUIManager's static request and fade state as a fresh program starts (an earlier test's startup
            // request would otherwise read as a refresh of the same screen).
            foreach (var f in new[] { "latestScreenName", "latestScreen", "isFadeSingleTon", "latestFadeCallback" })
                typeof(RsGUIManager).GetField(f, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // A static of the game that a test's reply can leave null; a fresh player starts with none cached.
            RsAssetBundleController.CacheAssetBundleManifestName = string.Empty;
            // A fresh player has gone through no tutorial in this run (the login bonus would show its first bonus first).
            UISupporter.IsTutorialEntry = false;
            // Nor checked the asset bundles: an earlier test's check cut off midway, or its refresh left for the next
            // screen, would stop this one's check, and with it the manifest's download.
            UISupporter.IsLoad = UISupporter.IsAssetBundleInfoRefresh = false;
            // Nor in a guild battle: an earlier run's battle status and take would be taken as this battle's.
            UIScreenGuildBattle.GvgStatus = null;
            UIScreenGuildBattle.CurrentTake = AnimatorManager.TAKE_NAME.NONE;
            // No button clicked yet: an earlier test's last click, stamped on its own clock, would block this one's.
            foreach (var f in new[] { "GlobalLastClickedTime", "LayerLastClickedTime" })
                typeof(UIButtonTween).GetField(f, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0f);
            // A take of an earlier run left on the animator's static stack, with its end callback, and the tutorial raid's
            // boss data taken as answered, would be this run's: a fresh player has none.
            var statics = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static;
            ((System.Collections.Generic.Stack<AnimatorManager.TAKE_NAME>)typeof(AnimatorManager).GetField("_currentTakeStack", statics).GetValue(null)).Clear();
            AnimatorManager.callbackFunction = null;
            typeof(AnimatorBase).GetField("instance", statics).SetValue(null, null);
            TutorialRaidBattleManager.isRaidbossInfoAccessSuccess = false;
            // Nor signed in: the login sets the user's id.
            Neptune.OAuth.NpOAuth.Instance.Clear();
            // Nor a frame rate set: an earlier run's battle can leave 60, which doubles the frames of the logo's fades (the first
            // download's mole game opens after one, while the download runs).
            Application.targetFrameRate = -1;
            Environment.SetEnvironmentVariable("NEPTUNE_DATA", data ?? Path.Combine(Path.GetTempPath(), "neptune-tests", Guid.NewGuid().ToString("N")));
            Player.Scenes.Start();
            var build = Engine.SceneBuilder;
            Engine.SceneBuilder = scene =>
            {
                build(scene);
                if (scene != "main") return;
                if (!boot) typeof(RsGUIManager).GetField("enableStartupScreen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(RsGUIManager.Instance, false);
                beforeWake?.Invoke();
            };
            Engine.Run(3);
        }

        /// <summary>The Player's start as `dotnet run --project stubs/Player` makes it: the server stand-in answering from its
        /// reply files (from the folder replies, relative to the project root, in place of those it holds, as
        /// NEPTUNE_REPLIES does), run until the screen that the boot opens first after the logo; dispose the server.
        /// data, when given, is an earlier start's data folder.</summary>
        public static Server.LoopbackServer Boot(string replies = null, string screen = "UIScreenTop", string data = null)
        {
            var root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs", "Server"))) root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            var server = new Server.LoopbackServer();
            StartMain(boot: true, replies: replies == null ? null : Path.Combine(root, replies), data: data);
            RunUntil(() => RsGUIManager.LatestScreen != null && RsGUIManager.LatestScreen.name == screen && RsGUIManager.LatestScreen.isOnShowned, 3000);
            return server;
        }

        /// <summary>The mole game that a large download opens, once it plays (its opening over, the moles coming out).</summary>
        public static bool MoleGamePlays()
        {
            var game = UnityEngine.Object.FindObjectOfType<UIDialogAssetGameMole>();
            return game != null && game.isOnShowned && !MoleUnitControl.CloseTouch;
        }

        /// <summary>Runs until the logo screen shows the title (the tutorial way), faded in. A first start's download
        /// large enough opens the mole game on the way: the player ends it with its button once it plays and closes its
        /// reward.</summary>
        public static void UntilTitle()
        {
            Func<bool> title = () => masterDataManager.Instance.IsBootTitle && RsGUIManager.GetFadeFlag() == UIBarrier.FADE_FLAG.FADE_IN;
            RunUntil(() => title() || MoleGamePlays(), 3000);
            if (title()) return;
            Commands("click UIDialogAssetGameMole.OnClick_GameStart\n");
            RunUntil(() => UnityEngine.Object.FindObjectOfType<UIDialogCommonReward>() != null && UnityEngine.Object.FindObjectOfType<UIDialogCommonReward>().isOnShowned, 3000);
            Commands("click UIDialogCommonReward.OnClick_BackButton\n");
            RunUntil(title, 3000);
        }

        /// <summary>Runs the Player's commands (wait, tap, click, type) as its standard input gives them; answers what it printed.</summary>
        public static string Commands(string commands)
        {
            // The server stand-in prints from its own threads: their lines go through the writer's lock.
            var printed = new StringWriter();
            var synchronized = TextWriter.Synchronized(printed);
            var console = Console.Out;
            Console.SetOut(synchronized);
            try { Player.Touches.Run(new StringReader(commands)); }
            finally { Console.SetOut(console); }
            string text;
            lock (synchronized) text = printed.ToString();
            console.Write(text);
            return text.Replace("\r", "");
        }

        /// <summary>Runs frames until the condition holds; fails after that many.</summary>
        public static void RunUntil(Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames && !condition(); i++) Engine.Frame();
            Xunit.Assert.True(condition(), "not reached in " + frames + " frames");
        }
    }
}
