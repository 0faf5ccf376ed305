using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in screens and in what they hand on to their callers.</summary>
    public class ScreenAndReplyFaultTests
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static void Set(object target, string name, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Fields);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new System.MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>The script on a prefab's object, each of its serialized object fields a child of its own (as in TalkAndSoundTests).</summary>
        static T Prefab<T>(GameObject go) where T : Component
        {
            var script = go.AddComponent<T>();
            for (var t = typeof(T); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(Fields).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
                {
                    var child = new GameObject(f.Name);
                    child.transform.parent = go.transform;
                    if (f.FieldType == typeof(GameObject)) f.SetValue(script, child);
                    else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract) f.SetValue(script, child.AddComponent(f.FieldType));
                }
            return script;
        }

        static string TalkText()
        {
            var label = typeof(UIPartsTalkWindow).GetField("m_LabelMessageOffName", Fields);
            return TalkManager.Instance.TalkWindow == null ? null : ((UILabel)label.GetValue(TalkManager.Instance.TalkWindow)).text;
        }

        [Fact]
        public void DamoclesRewardHandsBackToTheBootCallbackOnceItsTalkAndFadeAreDone()
        {
            // The main scene (with its fade barrier), the manager's static fade state as it starts (as in BootAndScreensTests).
            foreach (var f in new[] { "latestScreenName", "latestScreen", "isFadeSingleTon", "latestFadeCallback" })
                typeof(RsGUIManager).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            TestScene.StartMain();

            // The talk's prefab and the sub-tutorial talk that OK plays, added to the shipped script (which later tests read).
            Set(TalkManager.Instance, "TalkMainPrefab", Resources.Load<UITalkMain>("Talk/UITalkMain"));
            var master = Resources.Load<TalkMasterData>("MasterData/TalkData/evt_talk_tutorial_001");
            master.messageList.Add(
                new TalkMessageData { groupId = "TALK_SUB_CHARA_EQUIP_006", messageId = 1, title = "0", charaId = "0", message = "Got it" });

            // The screen as its prefab holds it, booted by its caller with a callback.
            var go = new GameObject("UIScreenRewardCharacterDamo");
            go.transform.parent = Object.FindObjectOfType<UIRoot>().transform;
            go.AddComponent<UIPanel>();
            var screen = go.AddComponent<UIScreenRewardCharacterDamo>();
            Set(screen, "_anim", go.AddComponent<AnimationTransformController>());
            Set(screen, "_main", new GameObject("main"));
            bool called = false;
            screen.Boot(masterDataManager.eAssetCategory.CARD, 1, 1, "", 3, () => called = true);
            Engine.Run(3);

            // OK plays the talk; a tap once its page is shown ends it; the fade-out then hides the screen and hands back.
            go.SendMessage("OnClick_Ok");
            TestScene.RunUntil(() => TalkText() == "Got it", 30);
            Engine.Run(3);
            TalkManager.Instance.TalkWindow.gameObject.SendMessage("OnClick_Input");
            TestScene.RunUntil(() => called, 100);
            Assert.Equal(0f, go.GetComponent<UIPanel>().alpha);
        }

        [Fact]
        public void TheBpRecoveryParticleRunsAlongTheBpBar()
        {
            TestScene.StartMain();
            masterDataManager.Instance.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { bpMax = 100 } };

            // The quest screen's AP and BP bars as its prefab holds them: two rows of different width, each with its particle.
            var go = new GameObject("UIScreenQuestBattle");
            go.SetActive(false);
            var screen = go.AddComponent<UIScreenQuestBattle>();
            screen.enabled = false;
            System.Func<string, System.Type, Component> part = (name, type) =>
            {
                var child = new GameObject(name);
                child.transform.parent = go.transform;
                var c = child.AddComponent(type);
                Set(screen, name, c);
                return c;
            };
            foreach (var name in new[] { "apBar", "bpBar", "bpBarRecovery", "bpBarOver" }) part(name, typeof(UIProgressBar));
            screen.apBar.foregroundWidget = new GameObject("apFg").AddComponent<UISprite>();
            screen.apBar.foregroundWidget.width = 300;
            screen.bpBar.foregroundWidget = new GameObject("bpFg").AddComponent<UISprite>();
            screen.bpBar.foregroundWidget.width = 200;
            part("particleRecoveryApBar", typeof(ParticleSystem)).transform.localPosition = new Vector3(0, 40, 0);
            var bpParticle = part("particleRecoveryBpBar", typeof(ParticleSystem)).transform;
            bpParticle.localPosition = new Vector3(0, -40, 0);
            part("toggleBpRecovery", typeof(UICompositeToggle));
            part("effectBarrier", typeof(UITexture));
            var canvas = part("canvasRecoveryBp", typeof(UICanvasWidgetBase));
            Set(canvas, "canvasWidgetList", System.Activator.CreateInstance(typeof(UICanvasWidgetBase).GetField("canvasWidgetList", Fields).FieldType));
            part("labelRecoveryBp", typeof(TMPro.TextMeshPro));
            part("labelRecoveryBp2", typeof(UILabel));
            part("labelBP", typeof(UILabel));

            go.SetActive(true);

            // BP goes from 20 to 70 of 100: the particle ends at 70% of the BP bar, on the BP row.
            screen.SetBP(20);
            screen.StartCoroutine(screen.PlayBpRecovery(70, true));
            TestScene.RunUntil(() => screen.labelBP.text == "70/100", 300);
            Assert.Equal(new Vector3(145, -40, 0), bpParticle.localPosition);
        }

        [Fact]
        public void AnEventsSecondOpeningMoviePlaysOnlyOnce()
        {
            TestScene.StartMain();
            // An event movie row whose first opening has played; its second opening plays at the event top (point 256)
            // while the opening window is open.
            masterDataManager.Instance.UserTime = new uTime { dateTime = "2026/01/10 12:00:00" };
            masterDataManager.Instance.MasterExtendStartEndTimeList = new List<ExtendStartEndTimeData> { new ExtendStartEndTimeData {
                ExtendStartEndTimeId = 7, DisplayStartTime = "2026/01/01 00:00:00", ExecStartTime = "2026/01/05 00:00:00",
                ExecEndTime = "2026/01/20 00:00:00", DisplayEndTime = "2026/01/25 00:00:00" } };
            masterDataManager.Instance.MasterEventLocalMovieList = new List<EventLocalMovieData> { new EventLocalMovieData {
                EventLocalMovieId = 3, ExtendStartEndTimeId = 7, OpId1st = 101, OpId1stPoint = 256, OpId2nd = 102, OpId2ndPoint = 256 } };
            RsSingleton<SaveDataManager>.Instance.Load();
            // Every sub-tutorial done, so the after-event one does not hold the movies back.
            masterDataManager.Instance.UserBitStatus = new uBitStatus { bitStatusList = Enumerable.Range(1, 8).Select(i => new uBitStatusList { bitStatusId = i, status = uint.MaxValue }).ToList() };
            RsSingleton<SaveDataManager>.Instance.SetNewEventMovieFlag(3, 1, true);
            masterDataManager.eventWork.TapBannerId = 50;
            masterDataManager.eventWork.TapBannerData = new APIResponseSystemBannerListData { bannerId = 50, displayData1 = 3 };

            // The first visit plays the second opening; a later visit finds it played.
            Assert.True(RsSingleton<UISupporter>.Instance.CheckPlayEventMovie());
            Assert.False(RsSingleton<UISupporter>.Instance.CheckPlayEventMovie());
            masterDataManager.eventWork.TapBannerData = null;
        }
    
        /// <summary>The rows a chat tab hands its table: three messages, each row's index noted as it is asked for.</summary>
        class ChatRows : UITableViewListener
        {
            public readonly List<int> Asked = new List<int>();
            public int NumberOfCell() { return 3; }
            public GameObject CellForRowAtIndexPath(int index) { Asked.Add(index); return new GameObject("row" + index); }
            public void CellRemove(int index, GameObject obj) { Object.Destroy(obj); }
        }

        [Fact]
        public void ATableRebuiltPastItsLastRowStopsAtTheLastRow()
        {
            // A table in its scroll panel, as the guild chat's prefab holds it; after a delete its current index (5)
            // lies past the last of the three rows, and it is rebuilt from there twelve rows up.
            var panel = new GameObject("panel");
            panel.AddComponent<UIPanel>();
            panel.AddComponent<UIScrollView>();
            var go = new GameObject("table");
            go.transform.parent = panel.transform;
            var table = go.AddComponent<UITableViewWrapper>();
            var rows = new ChatRows();
            table.Listener = rows;
            table.RebuildFixed(5, -12);
            Assert.Equal(new[] { 0, 1, 2 }, rows.Asked);
        }

        [Fact]
        public void TheGachaBonusSceneShowsOnlyTheBonusesThatWereDrawn()
        {
            TestScene.StartMain();
            masterDataManager.Instance.MasterExtendRewardGachaList = new List<ExtendRewardData> {
                new ExtendRewardData { ExtendRewardId = 11, AssetCategoryId = masterDataManager.eAssetCategory.CARD, AssetValue = 501 },
                new ExtendRewardData { ExtendRewardId = 12, AssetCategoryId = masterDataManager.eAssetCategory.CARD, AssetValue = 502 } };
            // A draw's two bonus lots as the reply holds them: the first not drawn (bonusFlg 0), the second drawn.
            var bonuses = new List<uGachaBonus> {
                new uGachaBonus { extendRewardId = 11, bonusLevel = 1, bonusFlg = 0 },
                new uGachaBonus { extendRewardId = 12, bonusLevel = 2, bonusFlg = 1, decideFlg = 1 } };
            var gacha = masterDataManager.AnimationGachaData;
            gacha.isWaiting = true;
            RsSingleton<UISupporter>.Instance.StartCoroutine(RsSingleton<UISupporter>.Instance.SetPlayGacha(new List<uGachaCard>(), bonuses));
            TestScene.RunUntil(() => !gacha.isWaiting, 30);
            Assert.Equal(1, gacha.BonusTimes);
            Assert.Equal(502, gacha.OutBonusCardID[0]);
            Assert.Equal(2, gacha.OutBonusLevel[0]);
        }

        [Fact]
        public void ABattleResultShowsTheOpponentsPowerWhileThePlayerIsInTheBeginnerLeague()
        {
            TestScene.StartMain();
            masterDataManager.Instance.MasterBattleRankList = new List<BattleTowerRankData> {
                new BattleTowerRankData { Rank = 1, IsBeginnerLeague = true }, new BattleTowerRankData { Rank = 5 } };
            masterDataManager.Instance.MasterJobList = new List<JobData> { new JobData { JobId = 1 } };
            // The player, now in the beginner league (rank 1), beat an opponent from league 5, as the battle reply holds it.
            var battle = new uBattleTowerBattle {
                result = new uBattleTowerBattleResult { total = uBattleTowerBattleResult.eResult.Win },
                userStatus = new uBattleTowerUserStatusData { rank = 1 },
                beforeUserRankStatus = new uBattleTowerUserStatusData { userData = new uUserStatusData() },
                vsUserStatus = new uBattleTowerUserStatusData { rank = 5, userData = new uUserStatusData { jobData = new uJobListData { jobId = 1 } } },
                userDeck = new uBattleTowerBattleUserDeck { attackValues = new uRaidbossAttackResultValues() },
                vsUserDeck = new uBattleTowerBattleUserDeck { defenseValues = new uRaidbossAttackResultValues { total = 12345 } } };
            var round = Prefab<UIViewPvpResultsRoundSummary>(new GameObject("UIViewPvpResultsRoundSummary"));
            round.ApplyParam(battle);
            var power = (UILabel)typeof(UIViewPvpResultsRoundSummary).GetField("Label_VsPower", Fields).GetValue(round);
            Assert.Equal("12,345", power.text);
        }
    }
}
