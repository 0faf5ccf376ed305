using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace Neptune.Tests
{
    /// <summary>Starts the program as the player does: StartupScene, then the main scene with its managers.</summary>
    static class TestScene
    {
        /// <summary>A fresh player with an empty data folder of its own, run until the main scene has started.</summary>
        public static void StartMain()
        {
            Engine.Reset();
            var data = Path.Combine(Path.GetTempPath(), "neptune-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("NEPTUNE_DATA", data);
            Player.Scenes.Start();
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
