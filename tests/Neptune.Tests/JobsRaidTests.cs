using System.Linq;
using System.Reflection;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The raid job from the title, as the Player runs it: my page's raid list, the raid top, its support request,
    /// its attacks and the result after the raid is beaten.</summary>
    public class JobsRaidTests
    {
        public JobsRaidTests()
        {
            // A fresh program: an earlier test's click, on its own clock, does not block this one's buttons.
            UIButtonTween.lastButtonClicked = 0;
            typeof(UIButtonTween).GetField("GlobalLastClickedTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        }

        static string Sent(Server.LoopbackServer server, string activityId)
        {
            lock (server.Forms) return string.Join("\n", server.Forms.Select(f => f["activityList"]).Where(a => a.Contains("\"" + activityId + "\"")));
        }

        [Fact]
        public void TheRaidTopAsksForSupportAttacksAndShowsTheBeatenRaidsResult()
        {
            using (var server = TestScene.Boot())
            {
                var root = System.AppContext.BaseDirectory;
                while (!System.IO.Directory.Exists(System.IO.Path.Combine(root, "stubs", "Server"))) root = System.IO.Path.GetDirectoryName(root.TrimEnd(System.IO.Path.DirectorySeparatorChar));
                // The attacks' animation is skipped by the player's own setting (its take waits for the animation's events, which are art).
                var top = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 600\nclick UIFaceFooter.OnClick_Menu\nwait 100\nclick UIDialogMenu.OnClick_Settings\nwait 100\n"
                    + "click UIDialogSetting.OnClick_Skip\nwait 100\nclick UIDialogSettingSkip.OnChange_GroupSkipRaid\nclick UIDialogSettingSkip.OnClick_BackButton\nwait 100\n"
                    + "click UIDialogSetting.OnClick_BackButton\nwait 100\nclick UIScreenMyPage.OnClick_Raid\nwait 200\ntap UIPartsRaidList0\nwait 600\n"
                    + "click UIScreenRaidTop.OnClick_SupportRequest\nwait 40\nread noticeLabelList0\nwait 200\n"
                    + "click UIScreenRaidTop.OnClick_NormalAttack\nwait 300\nread Label_Damage\nclick UIDialogRaidAttackResult.OnClick_BackButton\nwait 300\n");
                Assert.Contains("[Player] screen Quest/UIScreenRaidTop", top);
                Assert.Contains("noticeLabelList0: 2人に応援依頼をしました", top);
                Assert.Contains("[Player] dialog QuestUI/UIDialogRaidAttackResult", top);
                Assert.Contains("Label_Damage: 4,200", top);
                // The owner's first attack is a skill attack, whichever button.
                Assert.Contains("\"attackType\":2", Sent(server, "RB0101"));

                // A skill attack costs 50 BP, the player has 5: the recovery, no attack sent; red crystals fill the BP.
                var recovery = TestScene.Commands("click UIScreenRaidTop.OnClick_StrongAttack\nwait 300\nread labelTitle\n"
                    + "replies " + System.IO.Path.Combine(root, "stubs", "Server", "replies-raid-won") + "\n"
                    + "click UIDialogStatusRecovery.OnClick_UseRedCrystalButton\nwait 100\ntap yesButton\nwait 300\nread mainLabel\ntap closeButton\nwait 100\n");
                Assert.Contains("labelTitle: BPが不足しています", recovery);
                Assert.Single(Sent(server, "RB0101").Split('\n'));
                Assert.Contains("mainLabel: BPが全回復しました", recovery);

                var result = TestScene.Commands("click UIScreenRaidTop.OnClick_NormalAttack\nwait 300\nread Label_Damage\nclick UIDialogRaidAttackResult.OnClick_BackButton\nwait 600\n"
                    + "read labelSubjugationName\nread labelRewardMessage\n");
                Assert.Contains("\"attackType\":1", Sent(server, "RB0101").Split('\n')[1]);
                Assert.Contains("Label_Damage: 30,000", result);
                Assert.Contains("[Player] screen Quest/UIScreenRaidBattleResultAfter", result);
                Assert.Contains("labelSubjugationName: Player", result);
                Assert.Contains("Battle potion×2", result);
            }
        }

        [Fact]
        public void TheRareRaidsOpeningFromTheStartTalksAndGoesToMyPage()
        {
            using (TestScene.Boot("stubs/Server/replies-rare-raid-league"))
            {
                var root = System.AppContext.BaseDirectory;
                while (!System.IO.Directory.Exists(System.IO.Path.Combine(root, "stubs", "Server"))) root = System.IO.Path.GetDirectoryName(root.TrimEnd(System.IO.Path.DirectorySeparatorChar));
                // The server keeps no state: once the opening has begun, the shipped replies hold it seen.
                const string input = "click UIPartsTalkWindow.OnClick_Input\nwait 100\n", tap = "click UIAnimationSubjugationEmergencyOP.OnClick\nwait 100\n";
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 600\nreplies " + System.IO.Path.Combine(root, "stubs", "Server", "replies") + "\n"
                    + "read affiliationLeagueName\n" + input + tap + tap + input + "read m_LabelMessageFace\n" + input + input + input + "wait 300\n");
                Assert.Contains("[Player] screen UIScreenEventOp", printed);
                Assert.Contains("affiliationLeagueName: Bronze Squadリーグ", printed);
                Assert.Contains("m_LabelMessageFace: You fight in the Bronze Squadリーグ.", printed);
                Assert.Contains("[Player] screen UIScreenMyPage", printed);
                Assert.DoesNotContain("Exception", printed);
            }
        }
    }
}
