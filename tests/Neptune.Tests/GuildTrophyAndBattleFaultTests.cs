using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the guild's trophy list and the guild battle's status poll.</summary>
    public class GuildTrophyAndBattleFaultTests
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

        /// <summary>The server's answer to an event that is over (E-AL23), which reaches the request's own error callback.</summary>
        static readonly Dictionary<string, object> EventOver = new Dictionary<string, object> { { "venus_status", 2 }, { "subject", "E-AL23" }, { "message", "over" } };

        /// <summary>The reply folder at that path under the project root.</summary>
        static string Replies(string folder)
        {
            var root = System.AppContext.BaseDirectory;
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(root, "stubs", "Server"))) root = System.IO.Path.GetDirectoryName(root.TrimEnd(System.IO.Path.DirectorySeparatorChar));
            return System.IO.Path.Combine(root, folder);
        }

        /// <summary>The own guild's trophy list, rebuilt after the rank filter picked Gold, shows the Gold trophies alone.</summary>
        [Fact]
        public void OwnGuildTrophyListRebuiltKeepsTheRankFilter()
        {
            TestScene.StartMain();
            var m = masterDataManager.Instance;
            m.MasterTrophyList = new List<TrophyData>
            {
                new TrophyData { TrophyId = 1, RankCategory = TrophyData.eRankCategory.Gold },
                new TrophyData { TrophyId = 2, RankCategory = TrophyData.eRankCategory.Silver },
            };
            m.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userId = 1 } };
            m.UserTeamInfo = new uTeamInfo { teamData = new uTeamData { teamId = 1, teamAdminId = 1 }, teamTrophyList = new List<uTrophyList> { new uTrophyList { trophyId = 1, createDate = "2026/01/01" }, new uTrophyList { trophyId = 2, createDate = "2026/01/02" } } };
            masterDataManager.guildWork.TrophySortSettingData.Clear();
            var dialog = new GameObject("UIDialogGuildTrophyList").AddComponent<UIDialogGuildTrophyList>();
            Set(dialog, "table", new GameObject("table").AddComponent<UITable>());
            Set(dialog, "m_objNoData", new GameObject("m_objNoData"));
            Set(dialog, "isMyGuild", true);
            dialog.sortId = 2;

            var build = (IEnumerator)typeof(UIDialogGuildTrophyList).GetMethod("co_CreateParts", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null);
            while (build.MoveNext()) { }

            Assert.Equal(1, Assert.Single(Get<List<uTrophyList>>(dialog, "trophyList")).trophyId);
        }

        /// <summary>A guild battle poll whose own team info (TM0001) fails keeps the battle id unrecorded, so the next poll
        /// fetches the line-ups of that battle again and records it.</summary>
        [Fact]
        public void GuildBattlePollRecordsTheBattleOnlyOnceItsLineUpsCame()
        {
            TestScene.StartMain(replies: Replies("stubs/Server/replies-guild-battle"));
            using (var server = new Server.LoopbackServer())
            {
                var files = server.Answer;
                server.Answer = form => form["activityList"].Contains("\"TM0001\":") ? EventOver : files(form);
                masterDataManager.Instance.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userId = 1 } };
                masterDataManager.Instance.UserGuildbattleEntryInfo = null;
                var manager = RsSingleton<GuildBattleManager>.Instance;
                manager.OnChangeCallback += () => { };
                System.Func<int> teamInfos = () => { lock (server.Forms) return server.Forms.FindAll(f => f["activityList"].Contains("\"TM0001\":")).Count; };

                manager.UpdateForce();
                TestScene.RunUntil(() => teamInfos() == 1 && Get<Coroutine>(manager, "ApiCoroutine") == null);
                Assert.Equal(0, manager.LatestGuildBattleId);

                // The next poll (the open battle's info read afresh) gets the team info.
                server.Answer = files;
                masterDataManager.Instance.UserGuildbattleEntryInfo = null;
                manager.UpdateForce();
                TestScene.RunUntil(() => teamInfos() >= 2 && Get<Coroutine>(manager, "ApiCoroutine") == null);
                Assert.Equal(10001, manager.LatestGuildBattleId);
            }
        }
    }
}
