/*
 * Tests that drive managers, screen canvases, animations and dialogs the way their callers would,
 * then check the state they leave behind. Most start the main test scene and fill
 * masterDataManager.Instance with user and master data. They build each component on a new
 * GameObject, fill its private fields through Set, and call private methods through reflection.
 * Tests that need the network answer through a LoopbackServer with a fixed reply and read the
 * forms it records from server.Forms. TestScene.RunUntil and Engine frames pump coroutines and
 * workers until a condition holds, and the singletons and statics they touch are shared by every
 * test.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the managers and in UIAnimation*, UICanvas* and UIDialog*.</summary>
    public class ManagerAndDialogListFaultTests
    {
        /// <summary>
        /// Reads a non-public static field by name; a wrong name makes GetField return null, so the
        /// call fails with a NullReferenceException rather than an error naming the field.
        /// </summary>
        static object Static<T>(string field)
        {
            return typeof(T).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        static void SetStatic<T>(string field, object value)
        {
            typeof(T).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        /// <summary>
        /// Setting Display to its current value must not rebuild the banners; only a change from
        /// hidden back to shown raises _refresh_trigger, while a change to hidden raises _kill.
        /// </summary>
        [Fact]
        public void BannerDisplayRebuildsTheBannersOnlyWhenItChanges()
        {
            // Statics outlive each test, so the three flags are cleared first; otherwise a flag
            // left raised by another test would decide the asserts below.
            SetStatic<UIBannerSetting>("_hide", false);
            SetStatic<UIBannerSetting>("_kill", false);
            SetStatic<UIBannerSetting>("_refresh_trigger", false);

            UIBannerSetting.Display = true;
            Assert.False((bool)Static<UIBannerSetting>("_kill"));
            Assert.False((bool)Static<UIBannerSetting>("_refresh_trigger"));

            UIBannerSetting.Display = false;
            Assert.True((bool)Static<UIBannerSetting>("_kill"));
            UIBannerSetting.Display = true;
            Assert.True(UIBannerSetting.Display);
            Assert.True((bool)Static<UIBannerSetting>("_refresh_trigger"));
        }
        [Fact]
        public void TutorialGuyResultIsInsertedAtTheHeadOfTheRaidLog()
        {
            TestScene.StartMain();
            var data = masterDataManager.Instance;
            // The master raid boss id 9 matches the raidbossId in the battle result, so the boss
            // the attack names can be found in the master list.
            data.MasterRaidbossList.Add(new RaidbossData { RaidbossId = 9 });
            data.UserJobAvatarList = new uJobAvatarList { userJobAvatar = new List<uJobAvatarListData>() };
            data.UserRaidbossAttack = new uRaidbossAttack { battleResult = new uRaidbossAttackResult { userRaidbossData = new uRaidbossData { raidbossId = 9 } } };
            var own = new uRaidbossAttackLogData { name = "own", jobAvatarId = 3 };
            data.UserRaidbossInfo = new uRaidbossInfo { userRaidbossLogList = new List<uRaidbossAttackLogData> { own } };

            var manager = new GameObject("TutorialRaidBattleManager").AddComponent<TutorialRaidBattleManager>();
            // The inserted entry must be a new log object at index 0, with avatar 41 and a win;
            // the asserts on own check that the player's existing entry moved to index 1
            // unchanged, not overwritten.
            typeof(TutorialRaidBattleManager).GetMethod("TutorialAttackGuyAnimationSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, null);

            var log = data.UserRaidbossInfo.userRaidbossLogList;
            Assert.Equal(2, log.Count);
            Assert.Equal(41, log[0].jobAvatarId);
            Assert.True(log[0].winFlg);
            Assert.Same(own, log[1]);
            Assert.Equal("own", own.name);
            Assert.Equal(3, own.jobAvatarId);
        }

        /// <summary>
        /// The take follows raidResultCnt: 0 results picks the "zero" take, and 1 result picks
        /// "less".
        /// </summary>
        [Theory]
        [InlineData(0, "zero")]
        [InlineData(1, "less")]
        public void SubjugationSelectorTakesTheZeroTakeOnlyWithoutAnyResult(int results, string take)
        {
            TestScene.StartMain();
            masterDataManager.Instance.UserTutorialUseInfo = new uTutorialUseInfo { raidResultCnt = results };
            var selector = new GameObject("TimelineFrameSelector").AddComponent<TimelineFrameSelector>();

            selector.SubjugationSelector(2, "more", 10, "less", 20, "zero", 30);

            Assert.Equal(take, AnimatorTimeline.nowPlayingTake);
            // Time.timeScale is global and the selector can change it, so it is set back to 1 for
            // the tests that follow; this line runs only if the assert above passes.
            Time.timeScale = 1f;
        }

        [Fact]
        public void JobTopOpensAClickedJobWithThatJobsDefaultAvatar()
        {
            TestScene.StartMain();
            var data = masterDataManager.Instance;
            // Each job has its own master avatar, 101 and 201, so opening job 2 while m_JobId is 1
            // shows whether the avatar came from the clicked job or the current one.
            data.MasterJobAvatarList = new List<JobAvatarData> { new JobAvatarData { JobId = 1, JobAvatarId = 101 }, new JobAvatarData { JobId = 2, JobAvatarId = 201 } };
            data.UserJobStatusList = new uJobStatusList { jobList = new List<uJobStatusListData>() };

            var top = new GameObject("UICanvasJobTop").AddComponent<UICanvasJobTop>();
            Set(top, "widgetJobSelectPos", new GameObject("pos").AddComponent<UIWidget>());
            Set(top, "toggleAvatarSelect", new GameObject("avatar").AddComponent<UICompactToggle>());
            Set(top, "toggleJobChange", new GameObject("change").AddComponent<UICompactToggle>());
            // The boxed int 1 is stored into m_JobId as the job currently shown.
            Set(top, "m_JobId", 1);

            // The parameter is the clicked list entry, job 2; the result is read from the shared
            // masterDataManager.statusWork.jobEditData.
            typeof(UICanvasJobTop).GetMethod("OnClick_PartsJobList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(top, new object[] { new JobData { JobId = 2 } });

            Assert.Equal(2, masterDataManager.statusWork.jobEditData.jobId);
            Assert.Equal(201, masterDataManager.statusWork.jobEditData.avatarId);
        }

        [Fact]
        public void GuildBattleOpeningCountsDownToTheBattleStart()
        {
            TestScene.StartMain();
            // The reply carries TM0001 with the enemy team's name and an empty member list, which
            // the dialog's Init asks for.
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object> {
                { "TM0001", new Dictionary<string, object> { { "teamData", new Dictionary<string, object> { { "teamName", "enemy" } } }, { "memberList", new List<object>() } } } } } }))
            {
                var data = masterDataManager.Instance;
                // The start is 10 minutes ahead, so the countdown end lies in the future; for
                // example, a start at 12:10:00 gives an end of 12:10:01 in ticks.
                var battle = new uGuildbattleData { BattleStartTime = System.DateTime.Now.AddMinutes(10), BattleEndTime = System.DateTime.Now.AddMinutes(70), targetTeamId = 5 };
                data.UserGuildbattleEntryInfo = new uGuildbattleEntryInfo { guildbattleData = battle };
                data.UserTeamInfo = new uTeamInfo { teamData = new uTeamData { teamName = "own" }, memberList = new List<uTeamMemberList>() };
                // The asset returned by Resources.Load is changed in place, so its fields below
                // are replaced on the loaded prefab itself.
                var effect = Resources.Load<GameObject>("Prefab/UI/UIAnimationGuildBattleOpenEffect01").GetComponent<UIAnimationGuildBattleOpenEffect>();
                var timer = new GameObject("startTimer").AddComponent<UIPartsCountDownTimer>();
                Set(effect, "Obj_ownRank", new GameObject("ownRank"));
                Set(effect, "Obj_enemyRank", new GameObject("enemyRank"));
                Set(effect, "ownNameLabel", new GameObject("ownName").AddComponent<UILabel>());
                Set(effect, "enemyNameLabel", new GameObject("enemyName").AddComponent<UILabel>());
                Set(effect, "spineOwnAvatar", new GameObject("ownAvatar").AddComponent<NGUIForSpine>());
                Set(effect, "spineEnemyAvatar", new GameObject("enemyAvatar").AddComponent<NGUIForSpine>());
                Set(effect, "startTimer", timer);

                var dialog = new GameObject("UIDialogAnimationGuildBattleOpenEffect").AddComponent<UIDialogAnimationGuildBattleOpenEffect>();
                // Init is a private coroutine; it runs on the dialog so that its waits on the
                // request advance with the frames RunUntil pumps.
                dialog.StartCoroutine((System.Collections.IEnumerator)typeof(UIDialogAnimationGuildBattleOpenEffect)
                    .GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null));
                var endTime = typeof(UIPartsCountDownTimer).GetField("endTime", BindingFlags.Instance | BindingFlags.NonPublic);
                // endTime is 0 until the effect starts the timer, so a non-zero value marks the
                // point at which the countdown was set.
                TestScene.RunUntil(() => (long)endTime.GetValue(timer) != 0);

                Assert.Equal(battle.BattleStartTime.AddSeconds(1).Ticks, (long)endTime.GetValue(timer));
            }
        }

        /// <summary>
        /// With bounds 10 and 100, the value 55 maps to (55 - 10) / (100 - 10) = 0.5 on the
        /// progress bar, while the label shows the raw value 55.
        /// </summary>
        [Fact]
        public void BarLabelShowsTheValueBetweenItsBounds()
        {
            TestScene.StartMain();
            var go = new GameObject("ExpBar");
            var progress = go.AddComponent<UIProgressBar>();
            var bar = go.AddComponent<UIBar>();
            var label = new GameObject("value").AddComponent<UILabel>();
            Set(bar, "valueLabel", label);

            bar.ValueMin = 10f;
            bar.ValueMax = 100f;
            bar.Value = 55f;
            TestScene.RunUntil(() => progress.value == 0.5f);

            Assert.Equal("55", label.text);
        }

        /// <summary>
        /// With PiecesType.Two, the two name pieces are joined with a newline on the job name
        /// label.
        /// </summary>
        [Fact]
        public void JobGetShowsATwoLineJobNameOnTwoLines()
        {
            TestScene.StartMain();
            var anim = new GameObject("UIAnimationCommonJobGet").AddComponent<UIAnimationCommonJobGet>();
            var label = new GameObject("jobName").AddComponent<UILabel>();
            Set(anim, "_labelJobName", label);
            Set(anim, "buttonList", new List<UIButtonTween>());
            anim._TextLinePiecesType = UIAnimationCommonJobGet.PiecesType.Two;
            anim.TMPro_JobNameString = new[] { "Phantom Treasure", "Hunter" };

            anim.InitializeData();

            Assert.Equal("Phantom Treasure\nHunter", label.text);
        }

        /// <summary>
        /// Finds only non-public instance fields on the target's runtime type, so it reaches
        /// neither public fields nor private fields declared on a base class.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>A worker job that keeps its thread busy until it is released.</summary>
        class HeldJob : ThreadManager.Job
        {
            /// <summary>
            /// Work blocks on the gate until the test calls Set, which keeps the worker thread that
            /// runs it busy.
            /// </summary>
            public readonly System.Threading.ManualResetEventSlim Gate = new System.Threading.ManualResetEventSlim();
            public override void Work() { Gate.Wait(); }
        }

        [Fact]
        public void ASaveStillQueuedWhenTheLocalDataIsLoadedAgainKeepsTheSavedProgress()
        {
            TestScene.StartMain();
            var saves = RsSingleton<SaveDataManager>.Instance;
            var threads = RsSingleton<ThreadManager>.Instance;
            System.Action untilDone = () =>
            {
                // Pumps at most 500 frames, with 2 ms sleeps, until no save is running and the
                // data is loaded; it returns at the cap even if the work has not finished.
                for (int i = 0; i < 500 && (saves.IsSaveing || !saves.IsLoaded); i++) { UnityEngine.StandIn.Engine.Frame(); System.Threading.Thread.Sleep(2); }
            };
            saves.Load();
            untilDone();
            saves.SetTutorialProgress(7);
            saves.Save();
            untilDone();

            // Every worker is busy, so the next save waits in its queue while the data is loaded again.
            var held = new List<HeldJob>();
            // One held job per worker, up to thread_max, so that no worker is free for the next
            // save.
            for (int i = 0; i < threads.thread_max; i++) { held.Add(new HeldJob()); threads.RequestWork(held[i], i, true); }
            saves.Save();
            // The save queued just above is still waiting when Load runs; after the gates open,
            // the progress must still be 7 and no save may be left running.
            saves.Load();
            held.ForEach(job => job.Gate.Set());
            untilDone();

            Assert.False(saves.IsSaveing);
            Assert.Equal(7, saves.GetTutorialProgress());
        }

        [Fact]
        public void SmithDecompositionSendsTheBreakDownOfTheFirstCard()
        {
            TestScene.StartMain();
            // The first and only card, id 77, is the one whose id must appear in the request.
            masterDataManager.Instance.UserCardList = new uUserCardList { userCardList = new List<uUserCard> { new uUserCard { userCardId = 77 } } };
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } }))
            {
                new GameObject("SmithApiAcess").AddComponent<SmithApiAcess>().CommandDecomposistion();
                // The server records forms on its own thread, so the count is read under the same
                // lock the recorded list is guarded by.
                TestScene.RunUntil(() => { lock (server.Forms) return server.Forms.Count > 0; }, 300);

                // The activity key 010601 carries the card ids as a JSON array, here [77].
                Assert.Equal("{\"010601\":{\"useCardIds\":[77]}}", server.Forms[0]["activityList"]);
            }
        }

        [Fact]
        public void JokerHouseCurtainsPlayTheirCloseClipWhenClosed()
        {
            TestScene.StartMain();
            var curtain = new GameObject("UIAnimationJokerHouseCurtain").AddComponent<UIAnimationJokerHouseCurtain>();
            var sides = new List<SkeletonAnimation>();
            foreach (var side in new[] { "CurtainLeft", "CurtainRight" })
            {
                // Each side gets an empty SkeletonDataAsset and a Reset, then fills the curtain
                // field named after it, CurtainLeft or CurtainRight.
                var spine = new GameObject(side).AddComponent<SkeletonAnimation>();
                spine.skeletonDataAsset = new SkeletonDataAsset();
                spine.Reset();
                Set(curtain, side, spine);
                sides.Add(spine);
            }
            curtain.SetCurtainStatus(true);

            curtain.CloseCurtain();

            Assert.All(sides, spine => Assert.Equal("curten_close_01", spine.AnimationName));
        }

        /// <summary>
        /// Two CancelAndPlay calls in one frame must leave the game running at normal speed;
        /// RunUntil waits until the scale is no longer 0, and the assert then requires it to be
        /// exactly 1.
        /// </summary>
        [Fact]
        public void TwoTimelineJumpsInOneFrameGiveTheGameItsTimeBack()
        {
            TestScene.StartMain();
            var timeline = new GameObject("TimelineCancelAMTweens").AddComponent<TimelineCancelAMTweens>();

            timeline.CancelAndPlay("START", 10);
            timeline.CancelAndPlay("START", 20);
            TestScene.RunUntil(() => Time.timeScale != 0f, 10);

            Assert.Equal(1f, Time.timeScale);
        }
    }
}
