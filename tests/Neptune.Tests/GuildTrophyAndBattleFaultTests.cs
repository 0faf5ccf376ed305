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
    }
}
