/*
 * Boots the game against folders of stub server replies and drives it with TestScene command
 * scripts (click, wait, read, type, tap). Each test then checks two things: the text the script
 * returns, such as "[Player] screen" lines and label values, and the forms the loopback server
 * recorded, read by their "activityList" JSON. The two save-data tests boot twice. The first
 * boot's NEPTUNE_DATA value is passed into the second boot, so the second run starts from what the
 * first one saved. Each boot is disposed by its using block before the next starts.
 */
using System;
using System.Linq;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Jobs from the start: the title's way to the login bonus, the server's maintenance and update answers,
    /// the local save data kept across two runs, the data transfer.</summary>
    public class JobsBootTests
    {
        /// <summary>
        /// Reply folder shared by the three tutorial tests, each of which boots at UIScreenLogo
        /// rather than the default title.
        /// </summary>
        const string NewUser = "stubs/Server/replies-new-user";

        [Fact]
        public void TitleStartShowsTheDaysLoginBonus()
        {
            // The login-bonus replies put the user on day 5 of a 7-day group; the server is
            // disposed with the using block.
            using (var server = TestScene.Boot("stubs/Server/replies-login-bonus"))
            {
                // Starts the game, reads the normal bonus's reward and remaining-day labels,
                // closes the normal canvas, reads the first day cell, then closes the pickup
                // canvas so the game can go on to my page.
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 300\nread labelLoginReward\nread restDayLabel\n"
                    + "click UICanvasLoginBonusNormal.OnClick_FinishNormal\nwait 200\nread listLabelDays0\nclick UICanvasLoginBonusPickup.OnClick\nwait 300\n");
                Assert.Contains("[Player] screen UIScreenLoginBonus\n", printed);
                Assert.Contains("[Player] dialog LoginBonus/UIDialogLoginBonusNormal\n", printed);
                // 000008 is the request whose reply carries the loginBonus data; the last test
                // writes that reply by hand.
                Assert.Contains(server.Forms, f => f["activityList"].Contains("\"000008\""));
                // Day 5 of 7: the day's 3,000 mana, two days to go to the pickup day; then the bonus is reported received.
                Assert.Contains("labelLoginReward: 3,000マナ\n", printed);
                // Two days to go follows from day 5 of 7: 7 - 5 = 2.
                Assert.Contains("restDayLabel: 2日\n", printed);
                Assert.Contains("listLabelDays0: 2\n", printed);
                Assert.Contains(server.Forms, f => f["activityList"].Contains("\"000010\""));
                Assert.Contains("[Player] screen UIScreenMyPage\n", printed);
            }
        }

        [Fact]
        public void TheSignedInUsersOwnProfileIsTheirs()
        {
            using (var server = TestScene.Boot())
            {
                // The wait of 600 after Start gives the login time to reach my page before the
                // profile button is clicked.
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 600\nclick UIScreenMyPage.OnClick_ProfileButton\nwait 200\n");
                Assert.Contains("[Player] dialog Profile/UIDialogCommonProfile\n", printed);
                // The login's user (user 1) is the profile's: its own, so no other user's recruit data (TM0012) is asked.
                Assert.Contains(server.Forms, f => f["activityList"].Contains("\"020002\":{\"targetUserId\":1"));
                Assert.DoesNotContain(server.Forms, f => f["activityList"].Contains("\"TM0012\""));
            }
        }

        /// <summary>
        /// Each row gives a reply folder, the screen the boot starts at, and the printed line that
        /// proves the login was stopped there.
        /// </summary>
        [Theory]
        [InlineData("stubs/Server/replies-maintenance", "UIScreenLogo", "[Player] dialog UIDialogMaintenance\n")]
        [InlineData("stubs/Server/replies-update", "UIScreenUpdateWarn", "[Player] screen UIScreenUpdateWarn\n")]
        public void TheServersMaintenanceOrUpdateStopsTheLogin(string replies, string screen, string shown)
        {
            // Output is captured from the console here, not from the Commands result, because the
            // boot itself prints before any command runs.
            var printed = new System.IO.StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            // The finally block puts the console back even when the boot or the wait throws, so
            // later tests still print to it.
            try
            {
                using (TestScene.Boot(replies, screen))
                    TestScene.Commands("wait 900\n");
            }
            finally { Console.SetOut(console); }
            // Carriage returns are stripped so the "\n"-ended expectations match on either
            // line-ending convention.
            Assert.Contains(shown, printed.ToString().Replace("\r", ""));
            // No UserLogin was stored, which shows the login never completed.
            Assert.Null(masterDataManager.Instance.UserLogin);
        }

        /// <summary>
        /// The first run agrees to the terms and plays until the tutorial's progress reaches
        /// TUTORIAL_A_START. The second run boots with the first run's data and must resume from
        /// there.
        /// </summary>
        [Fact]
        public void ASecondRunWithTheSameDataKeepsTheTermsAndTheTutorialsStep()
        {
            string data;
            int saved;
            using (TestScene.Boot(NewUser, "UIScreenLogo"))
            {
                TestScene.UntilTitle();
                TestScene.Commands("click UIScreenLogo.OnClick_Next\nwait 30\nclick UIDialogTutorialTermsOfUse.OnClick_Ok\n");
                TestScene.RunUntil(() => RsSingleton<SaveDataManager>.Instance.GetTutorialProgress() >= (int)TutorialManager.UpdateStep.TUTORIAL_A_START, 3000);
                // The test waits for the save to finish, so the data handed to the second boot
                // holds the step just reached.
                TestScene.RunUntil(() => !RsSingleton<SaveDataManager>.Instance.IsSaveing);
                // The step actually saved may be past TUTORIAL_A_START; it is kept so the second
                // run is checked against it.
                saved = RsSingleton<SaveDataManager>.Instance.GetTutorialProgress();
                data = Environment.GetEnvironmentVariable("NEPTUNE_DATA");
            }
            using (var server = TestScene.Boot(NewUser, "UIScreenLogo", data))
            {
                TestScene.UntilTitle();
                // The terms agreed to before are not asked again; the tutorial asks to go on where it was.
                var printed = TestScene.Commands("click UIScreenLogo.OnClick_Next\nwait 30\n");
                Assert.Contains("[Player] dialog Tutorial/UIDialogTutorialSkip\n", printed);
                Assert.DoesNotContain("UIDialogTutorialTermsOfUse", printed);
                TestScene.Commands("click UIDialogTutorialSkip.OnClick_StartContinue\n");
                // The saved int is cast back to an UpdateStep to compare with the manager's
                // current step.
                TestScene.RunUntil(() => RsSingleton<TutorialManager>.Instance.CurrentStep >= (TutorialManager.UpdateStep)saved, 600);
                Assert.DoesNotContain(server.Forms, f => f["activityList"].StartsWith("{\"TU0001\":{\"statusId\":5}"));
            }
        }

        [Fact]
        public void TheTutorialsBattleIsWonWithTapsAndItsRaidAttacked()
        {
            using (var server = TestScene.Boot(NewUser, "UIScreenLogo"))
            {
                TestScene.UntilTitle();
                // Three taps on the quest battle's touch object, then one normal attack once the
                // tutorial raid screen is up.
                var printed = TestScene.Commands("click UIScreenLogo.OnClick_Next\nwait 30\nclick UIDialogTutorialTermsOfUse.OnClick_Ok\nwait 1800\n"
                    + "click UIScreenTutorialQuestBattle.OnClick_TouchObject\nwait 300\nclick UIScreenTutorialQuestBattle.OnClick_TouchObject\nwait 300\n"
                    + "click UIScreenTutorialQuestBattle.OnClick_TouchObject\nwait 600\nclick UIScreenTutorialRaidTop.OnClick_NormalAttack\nwait 300\n");
                // The mission start kept for the tutorial (MA0911): two enemies beaten with a tap each, the third turn's raid appears.
                Assert.Contains("[Player] screen Quest/UIScreenTutorialQuestBattle\n", printed);
                // The tutorial's mission start is told apart by its unityKey, TU0501Count1.
                Assert.Contains(server.Forms, f => f["activityList"].Contains("\"MA0911\":{\"unityKey\":\"TU0501Count1\""));
                Assert.Contains("[Player] screen Quest/UIScreenTutorialRaidTop\n", printed);
                Assert.Contains(server.Forms, f => f["activityList"].StartsWith("{\"TU0601\""));
                Assert.Contains(server.Forms, f => f["activityList"].StartsWith("{\"RB0101\""));
                // The attack's take ends on its controller's keyed events; its result, the ally's scripted attack, the
                // subjugation (TU0602), then tutorial scene C's failed load, the clear screen, the end (TU0002), my page.
                printed = TestScene.Commands("wait 600\nclick UIDialogJobLvUp.OnClick_NextButton\nwait 300\nclick UIDialogTutorialRaidBattleResult.OnClick_BackButton\n"
                    + "wait 900\nclick UIScreenTutorialRaidBattleResultAfter.OnClick_Tutorial\nwait 3000\n");
                Assert.Contains(server.Forms, f => f["activityList"].StartsWith("{\"TU0602\""));
                Assert.Contains("[Player] screen Quest/UIScreenTutorialRaidBattleResultAfter\n", printed);
                Assert.Contains("[Player] screen UIScreenTutorialClear\n", printed);
                Assert.Contains(server.Forms, f => f["activityList"].StartsWith("{\"TU0002\""));
                Assert.Contains("[Player] screen UIScreenMyPage\n", printed);
            }
        }

        [Fact]
        public void TheTutorialGoesOnFromItsSavedStepThroughItsEndToMyPage()
        {
            // A first run that saved the tutorial after its battles (TUTORIAL_LOAD_3_START), as its step save does.
            string data;
            // The first run writes the save directly instead of playing through the battles,
            // setting terms agreed and the TUTORIAL_LOAD_3_START step.
            using (TestScene.Boot(NewUser, "UIScreenLogo"))
            {
                // The save data is changed only after it has loaded.
                TestScene.RunUntil(() => RsSingleton<SaveDataManager>.Instance.IsLoaded, 3000);
                RsSingleton<SaveDataManager>.Instance.localSaveData.agreeTermsOfUse = true;
                RsSingleton<SaveDataManager>.Instance.SetTutorialProgress((int)TutorialManager.UpdateStep.TUTORIAL_LOAD_3_START);
                RsSingleton<SaveDataManager>.Instance.Save();
                TestScene.RunUntil(() => !RsSingleton<SaveDataManager>.Instance.IsSaveing);
                data = Environment.GetEnvironmentVariable("NEPTUNE_DATA");
            }
            using (var server = TestScene.Boot(NewUser, "UIScreenLogo", data))
            {
                TestScene.UntilTitle();
                // With the terms already agreed, Next leads to the skip dialog, and StartContinue
                // resumes from the saved step.
                var printed = TestScene.Commands("click UIScreenLogo.OnClick_Next\nwait 30\nclick UIDialogTutorialSkip.OnClick_StartContinue\nwait 1500\n");
                // Each scene's step is saved as it ends, the clear screen shows, the end is sent and my page opens.
                foreach (var step in new[] { TutorialManager.UpdateStep.GUILD_BATTLE_START, TutorialManager.UpdateStep.OP3_START, TutorialManager.UpdateStep.TUTORIAL_CLEAR_START, TutorialManager.UpdateStep.FINAL_START })
                    Assert.Contains(server.Forms, f => f["activityList"].StartsWith("{\"TU0001\":{\"statusId\":" + (int)step + "}"));
                // The end is confirmed three ways: TU0002 is sent, the save records the tutorial
                // as ended, and the manager leaves tutorial mode.
                Assert.Contains("[Player] screen UIScreenTutorialClear\n", printed);
                Assert.Contains(server.Forms, f => f["activityList"].StartsWith("{\"TU0002\""));
                Assert.True(RsSingleton<SaveDataManager>.Instance.GetTutorialEnd());
                Assert.False(RsSingleton<TutorialManager>.Instance.IsTutorial);
                Assert.Contains("[Player] screen UIScreenMyPage\n", printed);
            }
        }

        /// <summary>
        /// With no reply folder the transfer is accepted and the game restarts at UIScreenReset.
        /// The wrong-code replies refuse it, so UIScreenReset never shows, yet the alert still
        /// appears in both cases.
        /// </summary>
        [Theory]
        [InlineData(null, true)]
        [InlineData("stubs/Server/replies-transfer-wrong-code", false)]
        public void TheDataTransferSendsTheCodesAndStartsAgain(string replies, bool startsAgain)
        {
            using (var server = TestScene.Boot(replies))
            {
                // Opens the data transfer from the title's options, types a user code and a
                // transfer code, confirms, answers yes, and dismisses the resulting message.
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Option\nwait 30\nclick UIDialogOpningOption.OnClick_DataTransfer\nwait 30\n"
                    + "click UIDialogDataTransPull.OnClick_PullCode\nwait 30\ntype Input_userCode 000000001\ntype Input_transferCode abc123\n"
                    + "click UIDialogDataTransPullCode.OnClick_PullFinalConf\nwait 30\ntap yesButton\nwait 60\nclick UIDialogMsg.OnClick_OKButton\nwait 300\n");
                Assert.Contains("[Player] alert UIAlertMsg\n", printed);
                // Single requires exactly one transfer request (000103), and that request carries
                // both typed codes as strings.
                var transfer = server.Forms.Single(f => f["activityList"].Contains("\"000103\""))["activityList"];
                Assert.Contains("\"transferUserId\":\"000000001\"", transfer);
                Assert.Contains("\"transferCode\":\"abc123\"", transfer);
                // The server's refusal shows its message, and the game stays where it was.
                Assert.Equal(startsAgain, printed.Contains("[Player] screen UIScreenReset\n"));
            }
        }

        [Fact]
        public void ThePickupDayOfAGroupWithNoPickupRewardStillShowsTheRewardPopup()
        {
            // Group 2's seventh day: the master data keys a pickup reward for group 1 (day 7) only.
            var replies = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "neptune-tests", Guid.NewGuid().ToString("N"));
            // A fresh folder named by a new GUID keeps this reply file apart from other runs.
            System.IO.Directory.CreateDirectory(replies);
            // The hand-written 000008 reply gives group 2 at login count 7 with one reward of 3000
            // of asset category 2, and leaves every other list empty.
            System.IO.File.WriteAllText(System.IO.Path.Combine(replies, "000008.json"), "{\"loginBonus\": {\"normal\": {\"loginBonusId\": 1001, \"groupId\": 2, \"loginCount\": 7, \"sceneName\": \"\", "
                + "\"rewardList\": [{\"loginBonusRewardId\": 1001, \"loginBonusId\": 1001, \"loginCount\": 7, \"assetCategoryId\": 2, \"assetValue\": 0, \"assetNum\": 3000, \"groupId\": 2}], "
                + "\"nextRewardList\": [], \"rewardListAll\": []}, \"special\": [], \"campaign\": []}}");
            using (TestScene.Boot(replies))
            {
                // After the normal bonus closes, the common reward dialog's title label is read to
                // show the popup still appeared.
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 300\nclick UICanvasLoginBonusNormal.OnClick_FinishNormal\nwait 200\nread Label_Title\n");
                Assert.Contains("[Player] dialog LoginBonus/UIDialogLoginBonusNormal\n", printed);
                Assert.Contains("[Player] dialog UIDialogCommonReward\n", printed);
                Assert.Contains("Label_Title: アイテムを獲得しました\n", printed);
            }
        }
    }
}
