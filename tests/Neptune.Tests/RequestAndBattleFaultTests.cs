using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the server requests' activity ids and the tutorial raid's battle end.</summary>
    public class RequestAndBattleFaultTests
    {
        static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>A tutorial raid won with no defeat bonus asks for its results screen once.</summary>
        [Fact]
        public void ATutorialRaidWonWithNoDefeatBonusAsksForItsResultsScreenOnce()
        {
            TestScene.StartMain();
            var manager = RsSingleton<TutorialRaidBattleManager>.Instance;
            manager.uiRaidTop = new GameObject("UIScreenTutorialRaidTop").AddComponent<UIScreenTutorialRaidTop>();
            masterDataManager.Instance.UserRaidbossAttack = new uRaidbossAttack { battleResult = new uRaidbossAttackResult {
                isOwner = true, userRaidbossData = new uRaidbossData { raidbossId = 12001 },
                reward = new uRaidbossAttackReward { defeatBonus = new List<uRaidbossAttackRewardData>() } } };
            var requested = new List<string>();
            Func<string, bool> record = id => { requested.Add(id); return true; };
            RsGUIManager.OnValidRequest += record;
            try
            {
                Call(manager, "DoBattleEnd");
            }
            finally
            {
                RsGUIManager.OnValidRequest -= record;
            }
            Assert.Single(requested, "Quest/UIScreenTutorialRaidBattleResultAfter");
        }
    }
}
