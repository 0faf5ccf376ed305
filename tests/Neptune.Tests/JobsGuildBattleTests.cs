using System.Linq;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Issue 18's guild battle job, from the title's start through the Player's commands against the server's reply files.</summary>
    public class JobsGuildBattleTests
    {
        static string Activities(Server.LoopbackServer server) { lock (server.Forms) return string.Join("\n", server.Forms.Select(f => f["activityList"])); }

        [Fact]
        public void AnOpenBattleNoticedOnMyPageGoesToTheBattleWhoseSocketDoesNotConnect()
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
                // The socket stand-in connects to nothing: the battle's own failure message, then back to the guild.
                Assert.Contains("mainLabel: ギルドバトルに接続できませんでした", battle);
                Assert.Contains("[Player] screen UIScreenResetGuildTop", battle);
            }
        }
    }
}
