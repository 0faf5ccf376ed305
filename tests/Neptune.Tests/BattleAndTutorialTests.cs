/*
 * Drives the tutorial step machine, the joker-house card picker and the guild-battle poller
 * through their singletons, stepping the engine frame by frame as the game's own callers would.
 * Each test starts the main scene and asks the save manager to load the local save. Where a step
 * talks to the server, a LoopbackServer answers every posted form with the reply built by its
 * lambda and keeps the forms it received, so the test can check both the forms that were sent and
 * the state that results. Static callbacks such as NextSceneEvent stand in for the end of a played
 * scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The battle managers' rules and the tutorial's step machine, driven as the game's own callers drive them.</summary>
    public class BattleAndTutorialTests
    {
        /// <summary>The main scene as the logo screen leaves it: the local save loaded.</summary>
        static void StartMain()
        {
            TestScene.StartMain();
            // The tutorial and battle managers read progress and flags from the save manager, so
            // the load is asked for before any of them starts.
            RsSingleton<SaveDataManager>.Instance.Load();
        }

        // ---------------------------------------------------------------- tutorial

        [Fact]
        public void TutorialOnAFreshPlayerPlaysTheFirstOpeningAndWaitsForItsEnd()
        {
            StartMain();
            var tutorial = RsSingleton<TutorialManager>.Instance;

            // A bare transform named like the tutorial screen gives the step machine a parent to
            // build under.
            tutorial.StartTutorial(new GameObject("UIScreenTutorial").transform);
            TestScene.RunUntil(() => tutorial.CurrentStep == TutorialManager.UpdateStep.OP1_ENDWAIT, 30);

            Assert.True(tutorial.IsTutorial);
            // The opening that step OP1 prepares is scene 1, played from frame 0, with card 589 as
            // its first equipped card.
            Assert.Equal(1, masterDataManager.AnimationOpeningData.SceneId);
            Assert.Equal(0, masterDataManager.AnimationOpeningData.StartFrame);
            Assert.Equal(589, masterDataManager.AnimationOpeningData.EquipCard[0]);
            // Ten more frames leave the step where it was: ENDWAIT moves on only when the scene's
            // end callback is called, not after a timeout.
            Engine.Run(10);
            Assert.Equal(TutorialManager.UpdateStep.OP1_ENDWAIT, tutorial.CurrentStep);
        }

        [Fact]
        public void TutorialSceneEndWithoutSavedProgressMovesToTheNextStepAndTheLogoCallbackFiresOnce()
        {
            StartMain();
            var tutorial = RsSingleton<TutorialManager>.Instance;
            // With saving of progress off, the step change makes no server call, which is why this
            // test runs without a LoopbackServer.
            tutorial.IsSaveProgress = false;
            int logo = 0;
            tutorial.LogoMovieFinishCallback = () => logo++;
            tutorial.StartTutorial(new GameObject("UIScreenTutorial").transform);
            TestScene.RunUntil(() => tutorial.CurrentStep == TutorialManager.UpdateStep.OP1_ENDWAIT, 30);

            // The opening's end callback hands on to the next scene event: OP_PROLOGUE_START, which stops at its
            // ENDWAIT without skipping and calls the logo callback.
            TutorialManager.NextSceneEvent();
            Engine.Run(3);

            Assert.Equal(TutorialManager.UpdateStep.OP_PROLOGUE_ENDWAIT, tutorial.CurrentStep);
            Assert.Equal(1, logo);
            // Firing clears the callback, so a later prologue end cannot call it a second time.
            Assert.Null(tutorial.LogoMovieFinishCallback);
        }

        [Fact]
        public void TutorialEndRecordsEachNoticeVersionUnderItsOwnName()
        {
            StartMain();
            var m = masterDataManager.Instance;
            // Only storyVersion matters to the assertions: the string "2" ends up in the save as
            // storyVersion 2.
            m.DataBaseUnityConst = new uDataBaseUnityConst {
                storyVersion = new uDataBaseUnityConstData { unityValue = "2" },
                rankMax = new uDataBaseUnityConstData { unityValue = "200" },
                maxMoney = new uDataBaseUnityConstData { unityValue = "9999999" } };
            // Each version is saved under its own notice id (WORLD 3, JOB 5, MATERIAL 7) and also
            // copied, in list order, into homeNoticeIdArray.
            m.MasterHomeLocalNoticeList = new List<HomeLocalNoticeData> {
                new HomeLocalNoticeData { HomeLocalNoticeId = HomeLocalNoticeData.NOTICE_ID.WORLD, NoticeVersion = 3 },
                new HomeLocalNoticeData { HomeLocalNoticeId = HomeLocalNoticeData.NOTICE_ID.JOB, NoticeVersion = 5 },
                new HomeLocalNoticeData { HomeLocalNoticeId = HomeLocalNoticeData.NOTICE_ID.MATERIAL, NoticeVersion = 7 } };
            m.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userCardStatus = new uUserCardStatus() } };
            m.UserWorldQuestList = new uWorldQuestList { worldList = new List<uWorldListData>() };
            var save = RsSingleton<SaveDataManager>.Instance;

            // The server turns the end call down three times (event over, which reaches the caller without a
            // dialog); the tutorial then ends locally.
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 2 }, { "subject", "E-AL23" }, { "message", "over" } }))
            {
                TutorialManager.EndTutorial();
                // The long wait leaves room for the three refused attempts to run before the
                // tutorial ends locally and sets the end flag.
                TestScene.RunUntil(() => save.GetTutorialEnd(), 1200);
                // One form per attempt: three refusals, then no further call.
                Assert.Equal(3, server.Forms.Count);
            }

            Assert.Equal(3, save.localSaveData.questWorldVersion);
            Assert.Equal(5, save.localSaveData.questJobVersion);
            Assert.Equal(7, save.localSaveData.questMaterialVersion);
            Assert.Equal(2, save.localSaveData.storyVersion);
            Assert.Equal(new[] { 3, 5, 7 }, new[] { save.localSaveData.homeNoticeIdArray[0], save.localSaveData.homeNoticeIdArray[1], save.localSaveData.homeNoticeIdArray[2] });
        }

        [Fact]
        public void TutorialSceneEndSavesTheNextStepSkippingTheEquipStepsAndReportsTheNextScene()
        {
            StartMain();
            var save = RsSingleton<SaveDataManager>.Instance;
            // Saved progress at TUTORIAL_B_P1_ENDWAIT makes StartTutorial resume there instead of
            // at the opening.
            save.SetTutorialProgress((int)TutorialManager.UpdateStep.TUTORIAL_B_P1_ENDWAIT);
            var tutorial = RsSingleton<TutorialManager>.Instance;
            // Status 1 with an empty resData is a plain success, so every progress save goes
            // through.
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } }))
            {
                tutorial.StartTutorial(new GameObject("UIScreenTutorial").transform);
                TestScene.RunUntil(() => tutorial.CurrentStep == TutorialManager.UpdateStep.TUTORIAL_B_P1_ENDWAIT, 30);

                // The scene's end callback: the server stores the step after EQUIP_START/ENDWAIT, and the
                // step machine goes on from there, reporting the monitor id of the scene it starts.
                TutorialManager.NextSceneEvent();
                TestScene.RunUntil(() => tutorial.CurrentStep == TutorialManager.UpdateStep.TUTORIAL_B2_ENDWAIT, 600);
                // The lock is taken because the server adds forms to this list while the test is
                // polling it.
                TestScene.RunUntil(() => { lock (server.Forms) return server.Forms.Count >= 2; }, 600);

                // The first form saves status 19, the step that follows EQUIP_START/ENDWAIT, and
                // the same 19 is what the local save holds at the end.
                Assert.Equal("{\"TU0001\":{\"statusId\":19}}", server.Forms[0]["activityList"]);
                Assert.Contains("\"monitorId\":100011", server.Forms[1]["activityList"]);
            }
            Assert.Equal(19, save.GetTutorialProgress());
        }

        [Theory]
        [InlineData(TutorialManager.SUB_TUTORIAL_ID.CASTLE_TOP, 1, 0u)]
        [InlineData(TutorialManager.SUB_TUTORIAL_ID.EVOLUTION_FOUNTAIN, 1, 1u << 30)]
        [InlineData(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_FIRST_LEAGUE, 2, 1u)]
        [InlineData(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_LIST, 2, 1u << 31)]
        [InlineData(TutorialManager.SUB_TUTORIAL_ID.STATUS_JOB_SPECIAL, 4, 1u << 5)]
        public void SubTutorialIsPendingUntilItsBitInItsWordIsSet(TutorialManager.SUB_TUTORIAL_ID id, int word, uint bit)
        {
            StartMain();
            // An InlineData of 0 stands for bit 0, so it becomes the mask 1; every other case
            // already passes its mask.
            if (bit == 0u) bit = 1u;
            var words = new List<uBitStatusList>();
            // Words 1 to 4 start as 0x0F0F0F0F with the tested bit cleared, so nearby bits are set
            // and the check has to read exactly this bit; for CASTLE_TOP that gives word 1 the
            // value 0x0F0F0F0E.
            for (int i = 1; i <= 4; i++) words.Add(new uBitStatusList { bitStatusId = i, status = 0x0F0F0F0Fu & ~bit });
            masterDataManager.Instance.UserBitStatus = new uBitStatus { bitStatusList = words };
            var tutorial = RsSingleton<TutorialManager>.Instance;

            // The bit is clear, so the sub-tutorial is still due.
            Assert.True(tutorial.CheckBootSubTutorial(id));
            tutorial.SetBootSubTutorial(id);

            Assert.False(tutorial.CheckBootSubTutorial(id));
            // Only the id's own word gains the bit; for STATUS_JOB_SPECIAL word 4 becomes
            // 0x0F0F0F0F | 0x20 = 0x0F0F0F2F, while words 1 to 3 keep their start value.
            for (int i = 1; i <= 4; i++)
                Assert.Equal(i == word ? (0x0F0F0F0Fu & ~bit) | bit : 0x0F0F0F0Fu & ~bit, words[i - 1].status);
        }

        // ---------------------------------------------------------------- battle

        [Fact]
        public void JokerHouseTopPicksTheCardPatternFromTheUserIdAndTheArea()
        {
            StartMain();
            masterDataManager.Instance.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userId = 123457 } };
            masterDataManager.Instance.JokerHouseCardPatternConst = new uJokerCardPatternConst { jokerConst = 5 };
            var battle = RsSingleton<BattleManager>.Instance;

            // 57 + 5 = 62 over the 31 patterns is pattern 0; the spade (command value 13) is 3 patterns on.
            battle.SetJokerCardPatternFromTop(13);
            Assert.Equal(new[] { 7, 8, 2, 12, 9, 3, 5, 13, 6, 4, 14, 11, 10, 1 }, battle.choicedCardPattern);

            // The cards still in the room are the actions; the others count as picked, in pattern order.
            var left = new List<uQuestActionData>();
            foreach (int n in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }) left.Add(new uQuestActionData { assetValue = n });
            battle.SetAlreadyPickedCardList(left);
            // Cards 12, 13 and 14 are missing from the room; they sit at positions 3, 7 and 10 of
            // the chosen pattern, so they are listed in that order.
            Assert.Equal(new List<int> { 12, 13, 14 }, battle.alreadyPickedNumberList);
        }

        [Fact]
        public void GuildBattlePollingResumesAfterAPollThatHadNothingToDo()
        {
            StartMain();
            // The entry starts with no battle data, which the poller reads as no entry.
            var entry = new uGuildbattleEntryInfo();
            masterDataManager.Instance.UserGuildbattleEntryInfo = entry;
            var manager = RsSingleton<GuildBattleManager>.Instance;
            int changes = 0;
            manager.OnChangeCallback += () => changes++;

            // The shop dialog stops the access while it is open; a poll that falls due meanwhile ends at once.
            manager.ConnectStop = true;
            // UpdateForce asks for a poll at once; with ConnectStop set it ends without asking for
            // anything and without raising OnChangeCallback.
            manager.UpdateForce();
            Engine.Run(2);
            manager.ConnectStop = false;
            Assert.Equal(0, changes);

            // A battle then gets matched: the next frame tells the screens.
            entry.guildbattleData = new uGuildbattleData { BattleStartTime = DateTime.Now.AddHours(1), BattleEndTime = DateTime.Now.AddHours(2) };
            Engine.Run(2);
            // The start time is an hour ahead, so the sequence becomes AFTER_MATHING, and this is
            // the first change reported.
            Assert.Equal(uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING, manager.LatestGbSequence);
            Assert.Equal(1, changes);

            // While it is fought no status is asked for; once it is over the screens are told again.
            entry.guildbattleData.BattleStartTime = DateTime.Now.AddHours(-1);
            Engine.Run(2);
            manager.UpdateForce();
            Engine.Run(2);
            // A start time in the past with an end time still ahead gives IN_PROCESS, which is the
            // second change.
            Assert.Equal(uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS, manager.LatestGbSequence);
            entry.guildbattleData = null;
            Engine.Run(2);
            Assert.Equal(uGuildbattleEntryInfo.GB_SEQUENCE.NO_ENTRY, manager.LatestGbSequence);
            // Three changes in all: AFTER_MATHING, then IN_PROCESS, then NO_ENTRY once the battle
            // data is cleared.
            Assert.Equal(3, changes);
        }
    }
}
