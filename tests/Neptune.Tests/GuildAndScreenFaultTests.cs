using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the guild's lists and screens and in the screens that wait for the server.</summary>
    public class GuildAndScreenFaultTests
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static FieldInfo Field(System.Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Fields);
                if (f != null) return f;
            }
            throw new System.MissingFieldException(type.Name, name);
        }
        static void Set(object target, string name, object value) { Field(target.GetType(), name).SetValue(target, value); }
        static T Get<T>(object target, string name) { return (T)Field(target.GetType(), name).GetValue(target); }
        static void Call(object target, string method) { target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null); }

        /// <summary>A reply of venus_status 1 with each activity's data.</summary>
        static Dictionary<string, object> Reply(Dictionary<string, object> resData)
        {
            return new Dictionary<string, object> { { "venus_status", 1 }, { "resData", resData } };
        }

        /// <summary>The server's answer to an event that is over (E-AL23), which reaches the request's own error callback.</summary>
        static readonly Dictionary<string, object> EventOver = new Dictionary<string, object> { { "venus_status", 2 }, { "subject", "E-AL23" }, { "message", "over" } };

        /// <summary>A member list sorted by login order shows a member whose last login is empty (as the online dot
        /// allows) as long ago, and the row is drawn.</summary>
        [Fact]
        public void GuildMemberRowByLoginOrderShowsAMemberWithNoLastLogin()
        {
            TestScene.StartMain();
            masterDataManager.Instance.UserTime = new uTime { dateTime = "2026/01/10 12:00:00" };
            masterDataManager.Instance.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userId = 1 } };
            var row = new GameObject("UIPartsGuildMemberList").AddComponent<UIPartsGuildMemberList>();
            Set(row, "Toggle_SortType", new GameObject("Toggle_SortType").AddComponent<UICompositeToggle>());
            var login = new GameObject("Label_LoginTime").AddComponent<UILabel>();
            Set(row, "Label_LoginTime", login);
            row.SortType = 2;
            row.TeamMemberData = new uTeamMemberList { userId = 2, userData = new uUserStatusData { userId = 2, nickname = "Kai", lastLoginTime = "" } };

            row.SetView();
            Assert.Equal("3日以上", login.text);
        }

        /// <summary>The guild information screen opens when one of its requests (the guild count, TM0029) fails.</summary>
        [Fact]
        public void GuildInformationTopOpensWhenOneOfItsRequestsFails()
        {
            TestScene.StartMain();
            using (var server = new Server.LoopbackServer())
            {
                var files = server.Answer;
                server.Answer = form => form["activityList"].Contains("\"TM0029\":") ? EventOver : files(form);
                masterDataManager.Instance.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userId = 1 } };
                masterDataManager.Instance.UserTeamInfo = null;
                RsGUIManager.ReqScreen("Guild/UIScreenGuildInformationTop");

                TestScene.RunUntil(() => RsGUIManager.currentScreen2 is UIScreenGuildInformationTop && RsGUIManager.currentScreen2.isOnShowned, 900);
            }
        }

        /// <summary>The maintenance screen's reload button asks for the top screen on every tap.</summary>
        [Fact]
        public void MaintenanceReloadAsksForTheTopOnEveryTap()
        {
            TestScene.StartMain();
            masterDataManager.Instance.UserLogin = new uLogin { tutorialStatus = new uLoginTutorialStatus { endFlg = "1" } };
            var go = new GameObject("UIScreenMaintenance");
            go.SetActive(false);
            var screen = go.AddComponent<UIScreenMaintenance>();
            var latest = typeof(RsGUIManager).GetField("latestScreenName", BindingFlags.NonPublic | BindingFlags.Static);
            for (int tap = 0; tap < 20; tap++)
            {
                latest.SetValue(null, null);
                Call(screen, "OnClick_Reload");
                Assert.Equal("UIScreenTop", RsGUIManager.LatestScreenName);
            }
        }

        /// <summary>The rainbow orb screen opens when its shop list request fails, with the shops the raid office read.</summary>
        [Fact]
        public void RainbowOrbScreenOpensWhenItsShopListFails()
        {
            TestScene.StartMain();
            using (var server = new Server.LoopbackServer())
            {
                var files = server.Answer;
                server.Answer = form => form["activityList"].Contains("\"SH0001\":") ? EventOver : files(form);
                RsSingleton<SaveDataManager>.Instance.Load();
                RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstOrbTalk = true;
                RsGUIManager.ReqScreen("Town/UIScreenSubjugationRainbowOrb");

                TestScene.RunUntil(() => RsGUIManager.currentScreen2 is UIScreenSubjugationRainbowOrb && RsGUIManager.currentScreen2.isOnShowned, 900);
            }
        }

        /// <summary>Another schedule picked in the guild battle day list asks for that schedule's history.</summary>
        [Fact]
        public void GvgDayListAsksForTheSchedulePicked()
        {
            TestScene.StartMain();
            var schedules = new List<object>
            {
                new Dictionary<string, object> { { "guildbattleScheduleId", 501 }, { "startTime", "2026-01-05 00:00:00" }, { "endTime", "2026-01-11 23:59:59" } },
                new Dictionary<string, object> { { "guildbattleScheduleId", 502 }, { "startTime", "2025-12-29 00:00:00" }, { "endTime", "2026-01-04 23:59:59" } },
            };
            using (var server = new Server.LoopbackServer(form => Reply(new Dictionary<string, object> { { "GG0002", new Dictionary<string, object> { { "scheduleList", schedules } } } })))
            {
                masterDataManager.Instance.UserTeamInfo = new uTeamInfo { leagueData = new uUserLeagueData { guildbattleLeagueId = 1 } };
                var dialog = RsGUIManager.ReqDialog<UIDialogGVGDayList>("Guild/UIDialogGVGDayList");
                TestScene.RunUntil(() => Get<bool>(dialog, "Initialized"));

                // The second schedule picked: the picker's change delegate, as the prefab wires it.
                Get<UICustomPopupList>(dialog, "Custom_ScheduleList").valueIndex = 1;
                Call(dialog, "OnChange_SelectedSchedule");
                TestScene.RunUntil(() => { lock (server.Forms) return server.Forms.Count >= 2; });
                lock (server.Forms) Assert.Contains("\"scheduleId\":502", server.Forms[1]["activityList"]);
            }
        }

        /// <summary>The guild battle day list of a guild that has no league yet finishes its set-up, so its picker answers.</summary>
        [Fact]
        public void GvgDayListOfAGuildWithNoLeagueIsSetUp()
        {
            TestScene.StartMain();
            var schedule = new Dictionary<string, object> { { "guildbattleScheduleId", 501 }, { "startTime", "2026-01-05 00:00:00" }, { "endTime", "2026-01-11 23:59:59" } };
            using (new Server.LoopbackServer(form => Reply(new Dictionary<string, object> { { "GG0002", new Dictionary<string, object> { { "scheduleList", new List<object> { schedule } } } } })))
            {
                masterDataManager.Instance.UserTeamInfo = new uTeamInfo();
                var dialog = RsGUIManager.ReqDialog<UIDialogGVGDayList>("Guild/UIDialogGVGDayList");
                TestScene.RunUntil(() => Get<bool>(dialog, "Initialized"));
            }
        }
    }
}
