using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the third sweep over dialogs and parts, each through the game's own code.</summary>
    public class DialogAndPartsFaultTests
    {
        static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
        }

        /// <summary>The tutorial raid history shows the discovery time on the 24-hour clock, as the real raid history does.</summary>
        [Fact]
        public void TutorialRaidHistoryShowsTheDiscoveryTimeOnTheTwentyFourHourClock()
        {
            TestScene.StartMain();
            masterDataManager.Instance.UserProfile = new uUserProfile();
            masterDataManager.Instance.UserRaidbossInfo = new uRaidbossInfo { userRaidbossData = new uRaidbossData { createTime = "2026/04/03 15:05:00" } };
            var dialog = new GameObject("UIDialogTutorialMonsterSubjugationBattleSituation").AddComponent<UIDialogTutorialMonsterSubjugationBattleSituation>();
            var label = new GameObject("labelDiscovererTime").AddComponent<UILabel>();
            Set(dialog, "labelDiscovererTime", label);

            Call(dialog, "cbSuccessForUserProfile");

            Assert.Equal("4/03 15:05", label.text);
        }
    }
}
