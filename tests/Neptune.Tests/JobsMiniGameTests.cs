using System.Linq;
using System.Reflection;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Issue 16's mini-game: the mole game that a large art download opens, played with taps, its score sent and shown.</summary>
    public class JobsMiniGameTests
    {
        public JobsMiniGameTests()
        {
            UIButtonTween.lastButtonClicked = 0;
            typeof(UIButtonTween).GetField("GlobalLastClickedTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        }

        static bool Shown<T>() where T : UnityEngine.Component
        {
            return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().Any(dialog => dialog.gameObject.activeInHierarchy);
        }

        [Fact]
        public void ALargeDownloadOpensTheMoleGameWhoseHitsAreSentAsTheScore()
        {
            // The bundles come from the server in real time: the frames run until my page, the game and its reward show;
            // what the Player prints while they run is read too (the server's lines come from its threads).
            var output = new System.IO.StringWriter();
            var synchronized = System.IO.TextWriter.Synchronized(output);
            var console = System.Console.Out;
            System.Console.SetOut(synchronized);
            try
            {
                using (var server = TestScene.Boot("stubs/Server/replies-mini-game"))
                {
                    TestScene.Commands("click UIScreenTop.OnClick_Start\n");
                    TestScene.RunUntil(() => RsGUIManager.LatestScreen is UIScreenMyPage && RsGUIManager.LatestScreen.isOnShowned, 3000);
                    TestScene.Commands("wait 30\nclick UIFaceFooter.OnClick_Gacha\nwait 300\n");
                    TestScene.RunUntil(() => Shown<UIDialogAssetGameMole>(), 3000);
                    TestScene.Commands(string.Concat(Enumerable.Range(0, 12).Select(i => "tap Unit" + i + "/monster\n")) + "read label_hit_count\n"
                        + "click UIDialogAssetGameMole.OnClick_GameStart\nwait 90\n");
                    TestScene.RunUntil(() => Shown<UIDialogCommonReward>(), 3000);
                    TestScene.Commands("read Label_Title\n");
                    string printed;
                    lock (synchronized) printed = output.ToString().Replace("\r", "");
                    Assert.Contains("[Server] GET /assetbundle/manifest1.json (file)", printed);
                    Assert.Contains("[Player] dialog AssetGame/UIDialogAssetGameMole", printed);
                    int hits = int.Parse(printed.Split('\n').Single(line => line.Contains("  label_hit_count: ")).Split(':')[1]);
                    Assert.True(hits > 0);
                    lock (server.Forms) Assert.Contains(server.Forms, f => f["activityList"].Contains("\"TU1202\":{\"score\":" + hits + "}"));
                    Assert.Contains("Label_Title: ミニゲーム報酬", printed);
                }
            }
            finally { System.Console.SetOut(console); }
        }
    }
}
