using System.Linq;
using System.Reflection;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The mini-game: the mole game that a large art download opens, played with taps, its score sent and shown;
    /// the first start's download, which opens it in its tutorial form.</summary>
    public class JobsMiniGameTests
    {
        public JobsMiniGameTests()
        {
            UIButtonTween.lastButtonClicked = 0;
            typeof(UIButtonTween).GetField("GlobalLastClickedTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        }

        const string NewUser = "stubs/Server/replies-new-user";
        /// <summary>A tap on each hole's mole (those out count), then the hits the game shows.</summary>
        static readonly string Taps = string.Concat(Enumerable.Range(0, 12).Select(i => "tap Unit" + i + "/monster\n")) + "read label_hit_count\n";

        static bool Shown<T>() where T : UnityEngine.Component
        {
            return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().Any(dialog => dialog.gameObject.activeInHierarchy);
        }

        [Fact]
        public void ALargeDownloadOpensTheMoleGameWhoseHitsAreSentAsTheScore()
        {
            // The bundles come from the server in real time: the frames run until the game plays and its reward shows;
            // what the Player prints while they run is read too (the server's lines come from its threads).
            var output = new System.IO.StringWriter();
            var synchronized = System.IO.TextWriter.Synchronized(output);
            var console = System.Console.Out;
            System.Console.SetOut(synchronized);
            try
            {
                using (var server = TestScene.Boot("stubs/Server/replies-mini-game"))
                {
                    // The title's start opens the login bonus, whose first download takes every screen's labels, the gacha's
                    // among them (the set-up read the manifest).
                    TestScene.Commands("click UIScreenTop.OnClick_Start\n");
                    TestScene.RunUntil(TestScene.MoleGamePlays, 3000);
                    TestScene.Commands("wait 150\n" + Taps + "click UIDialogAssetGameMole.OnClick_GameStart\nwait 90\n");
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

        /// <summary>Runs body with what the Player prints gathered (the server's lines come from its threads); answers
        /// a reader of what it printed so far.</summary>
        static void Gathered(System.Action<System.Func<string>> body)
        {
            var output = new System.IO.StringWriter();
            var synchronized = System.IO.TextWriter.Synchronized(output);
            var console = System.Console.Out;
            System.Console.SetOut(synchronized);
            try { body(() => { lock (synchronized) return output.ToString().Replace("\r", ""); }); }
            finally { System.Console.SetOut(console); }
        }

        static int Hits(string printed)
        {
            return int.Parse(printed.Split('\n').Last(line => line.Contains("  label_hit_count: ")).Split(':')[1]);
        }

        [Fact]
        public void AFirstStartDownloadsItsBundlesWhileTheMoleGameInItsTutorialFormCountsTheHitsItSendsBeforeTheTitle()
        {
            Gathered(printed =>
            {
                using (var server = TestScene.Boot(NewUser, "UIScreenLogo"))
                {
                    // The logo's download step fetches the first start's bundles (6 MB declared, over MA0902's 5 MB), and
                    // the mole game plays meanwhile; its end closes it with the hits sent, and the title follows.
                    TestScene.RunUntil(TestScene.MoleGamePlays, 3000);
                    TestScene.RunUntil(() => printed().Contains("[Server] GET /assetbundle/tutorial_a_p1 (file)"), 3000);
                    TestScene.Commands("wait 150\n" + Taps + "read Label_FooterTxt1\n");
                    TestScene.UntilTitle();
                    Assert.Contains("[Server] GET /assetbundle/firstload (file)", printed());
                    Assert.Contains("[Player] dialog AssetGame/UIDialogAssetGameMole", printed());
                    Assert.Contains("Label_FooterTxt1: 初回データをダウンロード中です", printed());
                    int hits = Hits(printed());
                    Assert.True(hits > 0);
                    lock (server.Forms) Assert.Contains(server.Forms, f => f["activityList"].Contains("\"TU1202\":{\"score\":" + hits + "}") && f["activityList"].Contains("\"TU1201\""));
                }
            });
        }

        [Fact]
        public void ASmallFirstDownloadShowsItsProgressAndNoGame()
        {
            Gathered(printed =>
            {
                using (TestScene.Boot("stubs/Server/replies-new-user-small", "UIScreenLogo"))
                {
                    TestScene.UntilTitle();
                    TestScene.Commands("read percentLabel2\n");
                    Assert.Contains("[Server] GET /assetbundle/firstload (file)", printed());
                    Assert.Contains("percentLabel2: 100", printed());
                    Assert.DoesNotContain("UIDialogAssetGameMole", printed());
                }
            });
        }

        [Fact]
        public void ASecondStartWithTheBundlesCachedDownloadsNothingAndSendsTheHitsKeptWhenTheAppWentAway()
        {
            string data = null;
            int hits = 0;
            Gathered(printed =>
            {
                using (TestScene.Boot(NewUser, "UIScreenLogo"))
                {
                    TestScene.RunUntil(TestScene.MoleGamePlays, 3000);
                    TestScene.RunUntil(() => printed().Contains("[Server] GET /assetbundle/tutorial_a_p1 (file)"), 3000);
                    // The home button in the middle of the game: its hits are kept, and the app is not brought back.
                    TestScene.Commands("wait 150\n" + Taps + "pause\n");
                    hits = Hits(printed());
                    data = System.Environment.GetEnvironmentVariable("NEPTUNE_DATA");
                }
            });
            Gathered(printed =>
            {
                using (var server = TestScene.Boot(NewUser, "UIScreenLogo", data))
                {
                    TestScene.UntilTitle();
                    Assert.DoesNotContain("GET /assetbundle/firstload", printed());
                    Assert.DoesNotContain("UIDialogAssetGameMole", printed());
                    lock (server.Forms) Assert.Contains(server.Forms, f => f["activityList"].Contains("\"TU1202\":{\"score\":" + hits + "}") && f["activityList"].Contains("\"TU1201\""));
                }
            });
        }
    }
}
