using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    public class StartupTests
    {
        [Fact]
        public void StartupSceneLoadsMainOnTheFirstFrame()
        {
            // Reset first, so no scene or object left by an earlier test is found below.
            Engine.Reset();
            Player.Scenes.Start();
            Assert.NotNull(Object.FindObjectOfType<StartupScene>());
            Engine.Run(2);
            Assert.Equal("main", Application.loadedLevelName);
            Assert.Null(Object.FindObjectOfType<StartupScene>());
        }
    }
}
