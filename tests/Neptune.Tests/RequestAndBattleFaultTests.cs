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

        static string Sent(APIRequestBase request)
        {
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } }))
            {
                APIAgent.Instance.Access<APIResponseBase>(new List<APIRequestBase> { request }, res => { }, err => { });
                TestScene.RunUntil(() => { lock (server.Forms) return server.Forms.Count > 0; }, 300);
                return server.Forms[0]["activityList"];
            }
        }

        /// <summary>The user detect request goes to the detect activity (000401, USER_DETECT_LISTEN), not to the
        /// login bonus detail's (021202).</summary>
        [Fact]
        public void TheUserDetectRequestGoesToTheDetectActivity()
        {
            TestScene.StartMain();
            Assert.StartsWith("{\"000401\":", Sent(new APIRequestUserDetectListen { categoryId = 1 }));
        }

        /// <summary>The debug erase of the full moon history goes to its own activity (TMP241), not to the mirage
        /// labyrinth's erase (TMP231).</summary>
        [Fact]
        public void TheFullMoonHistoryEraseGoesToItsOwnDebugActivity()
        {
            TestScene.StartMain();
            Assert.StartsWith("{\"TMP241\":", Sent(new APIRequestDebugTestFullMoonEraseHistory()));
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
