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
        /// Unless boot is set, RsGUIManager opens no startup screen, so the logo's set-up does not run beside the test.</summary>
        public static void StartMain(Action beforeWake = null, bool boot = false)
        {
            Engine.Reset();
            // A static of the game that a test's reply can leave null; a fresh player starts with none cached.
            RsAssetBundleController.CacheAssetBundleManifestName = string.Empty;
            var data = Path.Combine(Path.GetTempPath(), "neptune-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("NEPTUNE_DATA", data);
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

        /// <summary>Runs frames until the condition holds; fails after that many.</summary>
        public static void RunUntil(Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames && !condition(); i++) Engine.Frame();
            Xunit.Assert.True(condition(), "not reached in " + frames + " frames");
        }
    }
}
