using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended from the wave 3 candidate list (managers, UIAnimation*, UICanvas*, UIDialog*).</summary>
    public class ManagerAndDialogListFaultTests
    {
        static object Static<T>(string field)
        {
            return typeof(T).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        static void SetStatic<T>(string field, object value)
        {
            typeof(T).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        [Fact]
        public void BannerDisplayRebuildsTheBannersOnlyWhenItChanges()
        {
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
            data.MasterRaidbossList.Add(new RaidbossData { RaidbossId = 9 });
            data.UserJobAvatarList = new uJobAvatarList { userJobAvatar = new List<uJobAvatarListData>() };
            data.UserRaidbossAttack = new uRaidbossAttack { battleResult = new uRaidbossAttackResult { userRaidbossData = new uRaidbossData { raidbossId = 9 } } };
            var own = new uRaidbossAttackLogData { name = "own", jobAvatarId = 3 };
            data.UserRaidbossInfo = new uRaidbossInfo { userRaidbossLogList = new List<uRaidbossAttackLogData> { own } };

            var manager = new GameObject("TutorialRaidBattleManager").AddComponent<TutorialRaidBattleManager>();
            typeof(TutorialRaidBattleManager).GetMethod("TutorialAttackGuyAnimationSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, null);

            var log = data.UserRaidbossInfo.userRaidbossLogList;
            Assert.Equal(2, log.Count);
            Assert.Equal(41, log[0].jobAvatarId);
            Assert.True(log[0].winFlg);
            Assert.Same(own, log[1]);
            Assert.Equal("own", own.name);
            Assert.Equal(3, own.jobAvatarId);
        }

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
            Time.timeScale = 1f;
        }

        [Fact]
        public void JobTopOpensAClickedJobWithThatJobsDefaultAvatar()
        {
            TestScene.StartMain();
            var data = masterDataManager.Instance;
            data.MasterJobAvatarList = new List<JobAvatarData> { new JobAvatarData { JobId = 1, JobAvatarId = 101 }, new JobAvatarData { JobId = 2, JobAvatarId = 201 } };
            data.UserJobStatusList = new uJobStatusList { jobList = new List<uJobStatusListData>() };
            Resources.Load<GameObject>("UI/Common/UIPartsJobSelect").AddComponent<UIPartsJobSelect>();

            var top = new GameObject("UICanvasJobTop").AddComponent<UICanvasJobTop>();
            Set(top, "widgetJobSelectPos", new GameObject("pos").AddComponent<UIWidget>());
            Set(top, "toggleAvatarSelect", new GameObject("avatar").AddComponent<UICompactToggle>());
            Set(top, "toggleJobChange", new GameObject("change").AddComponent<UICompactToggle>());
            Set(top, "m_JobId", 1);

            typeof(UICanvasJobTop).GetMethod("OnClick_PartsJobList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(top, new object[] { new JobData { JobId = 2 } });

            Assert.Equal(2, masterDataManager.statusWork.jobEditData.jobId);
            Assert.Equal(201, masterDataManager.statusWork.jobEditData.avatarId);
        }

        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
