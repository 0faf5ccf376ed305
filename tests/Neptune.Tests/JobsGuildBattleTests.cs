using System.Linq;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Issue 18's guild battle job, from the title's start through the Player's commands against the server's reply files.</summary>
    public class JobsGuildBattleTests
    {
        static string Activities(Server.LoopbackServer server) { lock (server.Forms) return string.Join("\n", server.Forms.Select(f => f["activityList"])); }

        [Fact]
        public void AnOpenBattleNoticedOnMyPageGoesToTheBattleWhoseInfoIsMissing()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-guild-battle"))
            {
                // GuildBattleManager finds the battle open once my page's own notices are done, and my page opens its opening effect.
                var notice = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 400\nclick UIDialogWebView.OnClick_BackButton\nwait 600\nread ownNameLabel\n");
                Assert.Contains("[Player] dialog UIDialogAnimationGuildBattleOpenEffect", notice);
                Assert.Contains("ownNameLabel: Iron Lions", notice);

                var battle = TestScene.Commands("click UIAnimationGuildBattleOpenEffect.OnClick_ToGuild\nwait 300\nread mainLabel\ntap yesButton\nwait 300\n");
                Assert.Contains("[Player] screen UIScreenGuildBattle", battle);
                Assert.Contains("\"GG0001\"", Activities(server));
                Assert.Contains("\"TM0001\":{\"teamId\":10200}", Activities(server));
                // The socket asks the battle's info; with no info to read (no WS0204 file), the battle's own failure message, then back to the guild.
                Assert.Contains("[Server] socket WS0204 {\"guildbattleId\":\"10001\"}", battle);
                Assert.Contains("mainLabel: ギルドバトルに接続できませんでした", battle);
                Assert.Contains("[Player] screen UIScreenResetGuildTop", battle);
            }
        }

        [Fact]
        public void TheNextEnemysFormationSwapsTwoMembersTheGuildTopShowsTheLastResultAndTheBattleIsNotOpenYet()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-guild-battle-matched"))
            {
                var formation = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 400\nclick UIDialogWebView.OnClick_BackButton\nwait 600\nread battleStartLabel\n"
                    + "click UIDialogGuildBattleNextEnemy.OnClick_NextFormationDisp\nwait 300\nclick UIDialogGuildNextFormation.OnClick_ChangeFormation\nwait 30\n"
                    + "tap gridFrontMember/UIPartsGVGFormationUser/buttonObj\nwait 30\ntap gridBackMember/UIPartsGVGFormationUser/buttonObj\nwait 30\n"
                    + "click UIDialogGuildNextFormation.OnClick_ConfirmFormation\nwait 30\nread mainLabel\ntap noButton\nwait 30\n");
                Assert.Contains("[Player] dialog UIDialogGuildBattleNextEnemy", formation);
                Assert.Contains("battleStartLabel: 12:30開戦", formation);
                Assert.Contains("[Player] dialog Guild/UIDialogGuildNextFormation", formation);
                Assert.Contains("mainLabel: Ayaと\nKaiを\n入れ替えますが、よろしいですか？", formation);
                // Said no: nothing is changed.
                Assert.DoesNotContain("GG0007", Activities(server));

                TestScene.Commands("tap gridFrontMember/UIPartsGVGFormationUser/buttonObj\nwait 30\ntap gridBackMember/UIPartsGVGFormationUser/buttonObj\nwait 30\n"
                    + "click UIDialogGuildNextFormation.OnClick_ConfirmFormation\nwait 30\ntap yesButton\nwait 100\n");
                Assert.Contains("\"GG0007\":{\"userId1\":10108,\"userId2\":10112}", Activities(server));

                var result = TestScene.Commands("click UIDialogGuildNextFormation.OnClick_BackButton\nwait 100\nclick UIDialogGuildBattleNextEnemy.OnClick_BackButton\nwait 100\n"
                    + "click UIPartsMypageGuildButton.OnClick_GuildButton\nwait 300\nread mainLabel\ntap yesButton\nwait 300\nread Label_VsTeamGuildName\nread Label_MyTeamGetGP\n");
                Assert.Contains("[Player] screen Guild/UIScreenGuildTop", result);
                Assert.Contains("mainLabel: ギルドバトルの結果がでました", result);
                Assert.Contains("[Player] dialog Guild/UIDialogGVGTeamResult", result);
                Assert.Contains("Label_VsTeamGuildName: Red Foxes", result);
                Assert.Contains("Label_MyTeamGetGP: +120", result);

                // The battle is not open yet: the guild top's battle button says so.
                var early = TestScene.Commands("click UIDialogGVGTeamResult.OnClick_BackButton\nwait 200\nclick UIScreenGuildTop.OnClick_BattleButton\nwait 60\nread mainLabel\n");
                Assert.Contains("mainLabel: 開戦までしばらくお待ちください", early);
            }
        }
    }
}
