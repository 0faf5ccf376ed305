using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The quest and battle jobs, from the title through my page's quest button, as the player taps them.</summary>
    public class JobsQuestTests
    {
        const string ToArea = "click UIScreenTop.OnClick_Start\nwait 600\nclick UIScreenMyPage.OnClick_Quest\nwait 300\n"
            + "click UIDialogWorldSelect.OnClick_WorldButton\nwait 300\nclick 002/UIPartsWorldAreaListItem.OnClick_Area\nwait 200\n";
        const string ToBattle = "tap 2/BtStageBanner\nwait 100\nclick 2/questListParent0/Quest/UIPartsWorldQuestListItem/UIPartsWorldQuestListItem.OnClick_GoQuest\nwait 300\n";
        const string ToWalk = "tap 1/BtStageBanner\nwait 100\nclick 1/questListParent0/Quest/UIPartsWorldQuestListItem/UIPartsWorldQuestListItem.OnClick_GoQuest\nwait 300\n";
        const string TwoEnemies = "click UIScreenQuestBattle.OnClick_TouchObject\nwait 300\nclick UIScreenQuestBattle.OnClick_TouchObject\nwait 600\n";

        public JobsQuestTests()
        {
            // A fresh program: no button pressed yet, and an earlier test's click does not block this one's buttons.
            UIButtonTween.lastButtonClicked = 0;
            typeof(UIButtonTween).GetField("GlobalLastClickedTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        }

        static bool Asked(Server.LoopbackServer server, string activity)
        {
            lock (server.Forms) return server.Forms.Any(f => f["activityList"].Contains(activity));
        }

        [Fact]
        public void TheBossQuestOfAnAreaIsWonAndClearsTheArea()
        {
            using (var server = TestScene.Boot())
            {
                var shown = TestScene.Commands(ToArea + "read labelWorldName\nread labelQuestName\n"
                    + "tap 1/BtStageBanner\nwait 100\nclick 1/questListParent1/Quest/UIPartsWorldQuestListItem/UIPartsWorldQuestListItem.OnClick_GoQuest\nwait 200\nread labelTitle\n");
                Assert.Contains("[Player]   labelWorldName: Green World\n", shown);
                Assert.Contains("[Player]   labelQuestName: Field Walk\n[Player]   labelQuestName: Hill Climb\n[Player]   labelQuestName: Field Boss\n", shown);
                // The hill climb needs 80 AP of the player's 60: the recovery dialog, and no quest started.
                Assert.Contains("[Player]   labelTitle: APが不足しています\n", shown);
                Assert.False(Asked(server, "WQ0011"));

                shown = TestScene.Commands("click UIDialogStatusRecovery.OnClick_BackButton\nwait 200\n" + ToBattle + TwoEnemies
                    + "click UIPartsTalkTouch.OnClick\nwait 100\nclick UIButtonQuestBossBattle.OnClick_QBB\nwait 20\nclick UIButtonQuestBossBattle.OnClick_QBB\nwait 20\n"
                    + "click UIButtonQuestBossBattle.OnClick_QBB\nwait 600\nread labelMana\nread _labelClearTitle\nread _labelQuestName\n"
                    + "click UIAnimationQuestClear.OnClick_TopButton\nwait 600\nclick UIScreenWorldQuestList.OnClick_AreaOp\nwait 300\n");
                Assert.True(Asked(server, "\"WQ0011\":{\"questId\":4002"));
                Assert.Contains("[Player] screen Quest/UIScreenQuestBattle\n", shown);
                // The two enemies' mana and three boss hits of 10: 50,000 + 40 + 60 + 30.
                Assert.Contains("[Player]   labelMana: 50,130\n", shown);
                Assert.Contains("[Player]   _labelClearTitle: エリアCLEAR\n[Player] > read _labelQuestName\n[Player]   _labelQuestName: Green Field\n", shown);
                // The boss win is sent with its hits and the area's and quest's rewards.
                Assert.True(Asked(server, "\"WQ0031\":{\"actionData1\":4001,\"actionData2\":3,\"rewardList\":[{\"prizeMessage\":\"Green Field cleared\""));
                Assert.Contains("[Player] screen Quest/UIScreenWorldQuestList\n", shown.Substring(shown.IndexOf("OnClick_TopButton")));
                // The area's opening played again from the list (its scene is art the build does not have), saved as watched, and the list back.
                Assert.Contains("[Player] screen UIScreenQuestAreaOp\n", shown);
                Assert.True(Asked(server, "\"WQ0002\""));
                Assert.Contains("[Player] screen Quest/UIScreenWorldQuestList\n", shown.Substring(shown.IndexOf("screen UIScreenQuestAreaOp")));
            }
        }

        [Fact]
        public void AQuestClearRaisesTheDeckCosts()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-quest-clear"))
            {
                var shown = TestScene.Commands(ToArea + ToWalk + TwoEnemies + "read _labelQuestName\nread labelCostMessage\nread labelWeaponCostAfter\nread labelArmorCostAfter\n"
                    + "click UIAnimationQuestClear.OnClick_Touch\nwait 100\nclick UIAnimationQuestClear.OnClick_TopButton\nwait 600\n");
                // The quest's two deck cost rewards (attack 2, defense 1) are sent with its clear and shown on the decks' costs of 40 and 30.
                Assert.True(Asked(server, "\"WQ0024\":{\"rewardList\":[{\"prizeMessage\":\"Field Walk cleared\""));
                Assert.True(Asked(server, "{\"prizeMessage\":\"Attack deck cost up\",\"assetCategoryId\":\"26\",\"assetValue\":\"1\",\"assetNum\":\"2\""));
                Assert.Contains("[Player]   _labelQuestName: Field Walk\n", shown);
                Assert.Contains("[Player]   labelCostMessage: 武具コスト 3 獲得\n", shown);
                Assert.Contains("[Player]   labelWeaponCostAfter: 42\n[Player] > read labelArmorCostAfter\n[Player]   labelArmorCostAfter: 31\n", shown);
                Assert.Contains("[Player] screen Quest/UIScreenWorldQuestList\n", shown.Substring(shown.IndexOf("OnClick_TopButton")));
            }
        }

        [Fact]
        public void ALevelUpInAQuestIsShownAndTheQuestLeftMidwayIsSaved()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-quest-level-up"))
            {
                var shown = TestScene.Commands(ToArea + ToWalk + TwoEnemies + "read labelBeforeRank\nread labelAfterRank\nclick UIDialogQuestRankUp.OnClick_TouchObject\nwait 300\n");
                Assert.Contains("[Player] dialog QuestUI/UIDialogQuestRankUp\n", shown);
                Assert.True(Asked(server, "\"WQ0022\":{\"hash\":\"4001-3\""));
                Assert.Contains("[Player]   labelBeforeRank: 20\n[Player] > read labelAfterRank\n[Player]   labelAfterRank: 21\n", shown);

                // The quest goes on; left after its next enemy, it is saved as broken off (WQ0021) and the list is back.
                shown = TestScene.Commands("click UIScreenQuestBattle.OnClick_TouchObject\nwait 300\nclick UIScreenQuestBattle.OnClick_BackQuest\nwait 600\n");
                Assert.True(Asked(server, "\"WQ0021\""));
                Assert.Contains("[Player] screen Quest/UIScreenWorldQuestList\n", shown);
            }
        }

        [Fact]
        public void ABattleOutOfApContinuesWithRedCrystalsAndIsLeftForHome()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-quest-ap-empty"))
            {
                var shown = TestScene.Commands(ToArea + ToBattle + TwoEnemies + "read labelTitle\n"
                    + "click UIDialogStatusRecovery.OnClick_UseRedCrystalButton\nwait 60\ntap yesButton\nwait 600\n");
                Assert.Contains("[Player]   labelTitle: APが不足しています\n", shown);
                // The crystals refill the AP, and the quest goes on with the next run of its steps.
                Assert.True(Asked(server, "\"040211\":{\"recoveryType\""));
                lock (server.Forms) Assert.Equal(2, server.Forms.Count(f => f["activityList"].Contains("\"WQ0011\":{\"questId\":4002")));
                shown = TestScene.Commands(TwoEnemies + "click UIDialogStatusRecovery.OnClick_HomeButton\nwait 600\n");
                Assert.Contains("[Player] dialog QuestUI/UIDialogStatusRecovery\n", shown);
                Assert.Contains("[Player] screen UIScreenMyPage\n", shown);
            }
        }
    }
}
