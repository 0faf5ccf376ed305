using System.Linq;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The smith's and the jobs' jobs, from the title with the Player's commands, against the server's reply files.</summary>
    public class JobsSmithTests
    {
        const string ToMyPage = "click UIScreenTop.OnClick_Start\nwait 600\n";

        /// <summary>The activity's part of a request the server got (its JSON in activityList), or null.</summary>
        static string Sent(LoopbackServer server, string activityId)
        {
            return server.Forms.Select(f => f["activityList"]).LastOrDefault(a => a.Contains("\"" + activityId + "\":"));
        }

        /// <summary>The name of the inventory's icon of the user's card (its place follows the card sort in force).</summary>
        static string Card(int userCardId)
        {
            return Object.FindObjectsOfType(typeof(UIPartsCardIcon)).Cast<UIPartsCardIcon>().First(i => i.gameObject.activeInHierarchy && i.UserCardId == userCardId).name;
        }

        /// <summary>True when an active label shows the text.</summary>
        static bool Shows(string text)
        {
            return Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Any(l => l.gameObject.activeInHierarchy && l.text == text);
        }

        [Fact]
        public void SmithEnhancesSkillEnhancesBreaksTheLimitAndBreaksDownWeapons()
        {
            using (var server = TestScene.Boot())
            {
                // The smith's hammer (its take's scene is not here) ends by its failed load, and the results show.
                TestScene.Commands(ToMyPage);
                // Enhance: the sword 7001 (level 1) chosen as base, two levels added; a confirm with none added first is refused.
                var printed = TestScene.Commands("click UIFaceFooter.OnClick_Enhance\nwait 300\nclick UIScreenSmithTop.OnClick_SmithArmsSelect\nwait 200\n"
                    + "click UIDialogEnhanceBaseCard.OnClick_ChangeBaseArms\nwait 200\n");
                TestScene.Commands("tap " + Card(7001) + "\nwait 30\nclick UIDialogCommonCardInventory.OnClick_OK\nwait 60\ntap toggleButtonLvup\nwait 100\ntap buttonExecEnhance\nwait 30\n");
                Assert.Contains("[Player] screen UIScreenSmithTop", printed);
                Assert.True(Shows("強化するレベルを選択してください"));
                printed = TestScene.Commands("tap yesButton\nwait 30\nclick UIDialogSmithEnhanceSelect.OnClick_AddMana\nclick UIDialogSmithEnhanceSelect.OnClick_AddMana\nwait 10\n"
                    + "tap buttonExecEnhance\nwait 300\ntap backButton\nwait 200\n");
                Assert.Contains("\"010101\":{\"baseCard\":7001,\"selectLevel\":3}", Sent(server, "010101"));
                Assert.Contains("[Player] screen UIScreenSmithCommonEnhanceEffect", printed);

                // Skill enhance: the sword 7002 (skill level 2) takes a skill stone and 1500 mana to level 3.
                TestScene.Commands("click UIScreenSmithTop.OnClick_SmithArmsSelect\nwait 200\nclick UIDialogEnhanceBaseCard.OnClick_ChangeBaseArms\nwait 200\n");
                TestScene.Commands("tap " + Card(7002) + "\nwait 30\nclick UIDialogCommonCardInventory.OnClick_OK\nwait 60\ntap toggleButtonSkill\nwait 100\ntap buttonExecEnhance\nwait 300\n");
                Assert.Contains("\"010201\":{\"baseCard\":7002,\"selectSkillLevel\":3}", Sent(server, "010201"));
                Assert.Equal(3, masterDataManager.Instance.GetUserCard(7002).cardSkillLevel);
                Assert.Equal(4, masterDataManager.Instance.GetUserItem(7001).itemLife);
                TestScene.Commands("tap backButton\nwait 200\n");

                // Limit break: the sword 7001 with the other sword as material.
                TestScene.Commands("click UIScreenSmithTop.OnClick_SmithLimitSelect\nwait 200\nclick UIDialogLimitBreakEnhanceCard.OnClick_ChangeBaseArms\nwait 200\n");
                printed = TestScene.Commands("tap " + Card(7001) + "\nwait 30\nclick UIDialogCommonCardInventory.OnClick_OK\nwait 60\nclick UIDialogLimitBreakEnhanceCard.OnClick_LeftButton\nwait 100\n"
                    + "tap textureIcon\nwait 10\nclick UIDialogLimitBreakSelectUseCard.OnClick_Confirm\nwait 60\ntap buttonExecEnhance\nwait 300\ntap backButton\nwait 200\n");
                Assert.Contains("\"010301\":{\"baseCard\":7001,\"useCardIds\":[7002]}", Sent(server, "010301"));
                Assert.Contains("[Player] screen UIScreenSmithCommonEnhanceEffect", printed);

                // Break down both swords: 100 + 120 mana (their price and level) and 1 + 2 iron ore (their skill levels).
                TestScene.Commands("click UIScreenSmithTop.OnClick_Decomposition\nwait 100\nclick UIDialogSmithDecompo.OnClick_UseArms\nwait 200\n");
                printed = TestScene.Commands("tap " + Card(7001) + "\ntap " + Card(7002) + "\nwait 10\nclick UIDialogCommonCardInventory.OnClick_OK\nwait 200\n"
                    + "click UIDialogSmithDecompoConfirm.CommandDecomposition\nwait 300\n");
                Assert.Contains("\"010601\":{\"useCardIds\":[7001,7002]}", Sent(server, "010601"));
                Assert.Contains("[Player] screen UIScreenSmithDecompoEffect", printed);
                Assert.True(Shows("220") && Shows("Iron Ore×") && Shows("3"));
                Assert.Contains("[Player] screen UIScreenSmithTop", TestScene.Commands("tap buttonOk\nwait 200\n"));
            }
        }

        [Fact]
        public void JobsGrowGetTheReleasedJobAndChangeAvatar()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-job-release"))
            {
                // The fighter's growth is not open: its own message. The knight (JLv 3) grows for 100 blue crystals to JLv 4.
                var printed = TestScene.Commands(ToMyPage + "click UIFaceFooter.OnClick_MyStatus\nwait 300\nclick UIScreenMyStatus.OnClick_JobGrow\nwait 200\n"
                    + "click UIDialogJobGrow.OnClick_Exec\nwait 60\n");
                Assert.Contains("[Player] dialog UIDialogMsg", printed);
                printed = TestScene.Commands("tap yesButton\nwait 30\nclick UIDialogJobGrow.OnClick_BackButton\nwait 60\nclick UIScreenMyStatus.OnClick_Job\nwait 200\ntap 001\nwait 100\n"
                    + "click UIPartsJobSelect.OnClick_JobGrow\nwait 200\nclick UIDialogJobGrow.OnClick_Exec\nwait 100\nclick UIDialogJobGrowExec.OnClick_Exec\nwait 300\n");
                Assert.Contains("\"090402\":{\"jobId\":7001,\"assetValue\":2,\"assetNum\":100}", Sent(server, "090402"));
                Assert.Contains("[Player] dialog Job/UIDialogJobLvUp", printed);
                Assert.True(Shows("3") && Shows("4"));

                // The paladin, released for 50 blue crystals from the crystal jobs' tab, is got.
                printed = TestScene.Commands("click UIDialogJobLvUp.OnClick_NextButton\nwait 200\nclick UICanvasJobTop.OnClick_Tab\nwait 100\ntap 000\nwait 100\n"
                    + "click UIPartsJobSelect.OnClick_SPJobOpen\nwait 200\nclick UIDialogSPJobOpenConfirm.OnClick_ExecButtonBlue\nwait 60\ntap yesButton\nwait 300\n");
                Assert.Contains("\"SH0201\":{\"shopExchangeId\":1001,\"pattern\":1,\"exchangeCnt\":1}", Sent(server, "SH0201"));
                Assert.Contains("[Player] dialog UIDialogJobGet", printed);

                // The knight's avatar list: the black knight chosen, and the job change plays its take.
                printed = TestScene.Commands("click UIAnimationCommonJobGet.OnClick_BackButton\nwait 300\nclick UICanvasJobTop.OnClick_Tab\nwait 100\ntap 001\nwait 100\n"
                    + "tap toggleAvatarSelect\nwait 100\ntap buttonSelectList\nwait 60\ntap toggleJobChange\nwait 100\nclick UIDialogJobChange.OnClick_JobChange\nwait 400\n");
                Assert.Contains("\"090101\":{\"jobId\":7001,\"jobAvatarId\":7002,\"equipFlg\":1}", Sent(server, "090101"));
                Assert.Contains("[Player] screen UIScreenJobChangeAnimation", printed);
            }
        }
    }
}
