/*
 * Drives the colosseum and battle league through the Player's text commands, against a loopback
 * server booted from a chosen folder of reply files. The checks look at two things: the Player's
 * printed log, which has lines such as "[Player] screen ..." and "label: text", and the activity
 * lists the client posted. Each test boots its own server in a using block, so the server is
 * disposed when the test ends. Commands run in the order given, so a later Commands call carries
 * on from whatever screen or dialog the earlier call left open.
 */
using System.Linq;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The PvP jobs (colosseum, battle league, a match, the rank change notice), from the title's start through
    /// the Player's commands against the server's reply files.</summary>
    public class JobsPvpTests
    {
        /// <summary>
        /// This is the shared route from the title to the colosseum top: start, wait for my page,
        /// open the footer menu, enter the colosseum. Tests append their own reads and clicks after
        /// it.
        /// </summary>
        const string ToColosseum = "click UIScreenTop.OnClick_Start\nwait 600\nclick UIFaceFooter.OnClick_Menu\nwait 100\nclick UIDialogMenu.OnClick_Colosseum\nwait 300\n";

        /// <summary>
        /// Joins every posted form's activityList into one newline-separated string, so a single
        /// Contains can find an activity id or a JSON fragment in any request. The join runs under
        /// a lock on the form list itself.
        /// </summary>
        static string Activities(Server.LoopbackServer server) { lock (server.Forms) return string.Join("\n", server.Forms.Select(f => f["activityList"])); }

        [Fact]
        public void AMatchWithAnOpponentOfTheEnemyListShowsItsResult()
        {
            // The replies-arena folder supplies the league, the enemy list and the match result
            // that the labels below are checked against.
            using (var server = TestScene.Boot("stubs/Server/replies-arena"))
            {
                // The battle's animation is skipped by the player's own setting (its take waits for the animation's events, which are art).
                var list = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 600\nclick UIFaceFooter.OnClick_Menu\nwait 100\nclick UIDialogMenu.OnClick_Settings\nwait 100\n"
                    + "click UIDialogSetting.OnClick_Skip\nwait 100\nclick UIDialogSettingSkip.OnChange_GroupSkipColosseum\nclick UIDialogSettingSkip.OnClick_BackButton\nwait 100\n"
                    + "click UIDialogSetting.OnClick_BackButton\nwait 100\nclick UIFaceFooter.OnClick_Menu\nwait 100\nclick UIDialogMenu.OnClick_Colosseum\nwait 300\n"
                    + "click UIScreenColosseumTop.OnClick_ButtonPvp\nwait 300\nclick UIScreenBattleLeague.OnClick_BattleButton\nwait 100\n");
                // The battle button on the league screen opens the enemy list, and opening it
                // posts BT0001.
                Assert.Contains("[Player] screen Colosseum/Pvp/UIScreenBattleLeague", list);
                Assert.Contains("[Player] dialog Colosseum/Pvp/UIDialogPVPEnemyList", list);
                Assert.Contains("BT0001", Activities(server));

                // Taps the first enemy row. The labels are read on the result dialog that the
                // match opens.
                var result = TestScene.Commands("tap UIPartsPVPEnemyListItem_0\nwait 300\nread Label_LeagueName\nread Label_LeagueWin\nread Label_WinToRankupDirect2\nread Label_GetJExp\n");
                // The match request carries the tapped opponent's id as targetUserId, so this
                // fails if a different row was tapped.
                Assert.Contains("\"BT0101\":{\"targetUserId\":10011,\"userRank\":10002", Activities(server));
                Assert.Contains("[Player] dialog Colosseum/Pvp/UIDialogPVPResult", result);
                Assert.Contains("Label_LeagueName: Bronzeリーグ", result);
                Assert.Contains("Label_LeagueWin: 3", result);
                Assert.Contains("Label_WinToRankupDirect2: 1", result);
                Assert.Contains("Label_GetJExp: JExp60獲得しました", result);

                // OK on the result dialog returns to the league screen rather than the colosseum
                // top.
                var back = TestScene.Commands("click UIDialogPVPResult.OnClick_OkButton\nwait 300\n");
                Assert.Contains("[Player] screen Colosseum/Pvp/UIScreenBattleLeague", back);
            }
        }

        [Fact]
        public void ALeagueMovedDownIsNoticedAndTooFewBattlePointsOfferTheRecovery()
        {
            // These replies report a league drop, so the notice dialog opens on the colosseum top
            // before anything else.
            using (var server = TestScene.Boot("stubs/Server/replies-arena-moved-down"))
            {
                // Order matters here. The notice labels are read while it is open; closing the
                // notice brings up the daily reward reset dialog, which must be closed before the
                // PvP button can be clicked.
                var top = TestScene.Commands(ToColosseum + "read labelBeforeLeague\nread labelAfterLeague\nclick UIDialogNotice.OnClick_Callback\nwait 200\n"
                    + "click UIDialogPVPDailyRewardReset.OnClick_BackButton\nwait 100\nclick UIScreenColosseumTop.OnClick_ButtonPvp\nwait 300\n"
                    + "click UIScreenBattleLeague.OnClick_BattleButton\nwait 100\nread labelTitle\n");
                Assert.Contains("[Player] dialog UIDialogNotice", top);
                Assert.Contains("labelBeforeLeague: ：Silver", top);
                Assert.Contains("labelAfterLeague: ：Bronze", top);
                // No free battle is left and 5 BP are fewer than a battle's 20: the recovery, and no enemy list.
                Assert.Contains("[Player] dialog QuestUI/UIDialogStatusRecovery", top);
                Assert.Contains("labelTitle: BPが不足しています", top);
                // With too few BP the battle button stops at the recovery dialog, so the enemy
                // list is never requested.
                Assert.DoesNotContain("BT0001", Activities(server));
            }
        }

        [Fact]
        public void TheColosseumTopShowsSakurasGreetingAndTurnsOnHerTalkButton()
        {
            // The daily reward reset dialog covers the top and is closed first. The 150 wait after
            // reading the greeting lets the greeting window finish before the talk button is
            // tapped.
            using (var server = TestScene.Boot("stubs/Server/replies-arena"))
            {
                var top = TestScene.Commands(ToColosseum + "click UIDialogPVPDailyRewardReset.OnClick_BackButton\nwait 200\nread m_LabelMessageLobby\nwait 150\n"
                    + "tap TalkButton\nwait 100\nread m_LabelMessageFace\n");
                // The greeting is one of several lines, so the pattern accepts any of them.
                Assert.Matches("m_LabelMessageLobby: (Welcome to the colosseum, Player|The crowd is loud|Win battles|Check your arena gear)", top);
                Assert.DoesNotContain("Exception", top);
                // The greeting's end (its window faded) turns on her talk button, which starts her talk.
                Assert.Contains("pressed UI Root/Camera/Colosseum/UIScreenColosseumTop/TalkButton", top);
                Assert.Contains("m_LabelMessageFace: Ask me about the leagues any time.", top);
            }
        }
    }
}
