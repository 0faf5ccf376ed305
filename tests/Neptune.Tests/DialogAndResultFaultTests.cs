using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the raid, recovery, black market and smith dialogs and in the result and reward views.</summary>
    public class DialogAndResultFaultTests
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
        static T Get<T>(object target, string name) { return (T)Field(target.GetType(), name).GetValue(target); }

        /// <summary>The script on a prefab's object, each of its serialized object fields a child of its own.</summary>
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

        /// <summary>The rare raid detail's ranking button opens the ranking page, as the raid history's does, not the terms.</summary>
        [Fact]
        public void RareRaidDetailRankingButtonOpensTheRanking()
        {
            TestScene.StartMain();
            var detail = new GameObject("UIDialogSubjugationRareRaidInfoDetail").AddComponent<UIDialogSubjugationRareRaidInfoDetail>();

            typeof(UIDialogSubjugationRareRaidInfoDetail).GetMethod("OnClick_Ranking", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(detail, null);

            var web = Object.FindObjectOfType<UIDialogWebView>();
            Assert.EndsWith("information/InformationEventView", web.url);
        }

        /// <summary>A black market row that no product trades for keeps no product: the previous row's exchange id and
        /// prize flag are not sent for its trade.</summary>
        [Fact]
        public void BlackMarketRowWithNoProductKeepsNoProductOfThePreviousRow()
        {
            TestScene.StartMain();
            masterDataManager.Instance.ShopList = new uShopList { exchange = new List<uShopListData> { new uShopListData {
                productList = new List<uShopListProductList> { new uShopListProductList { shopExchangeId = 33, prizeReceiveFlg = 1,
                    needList = new List<uShopListAssetData> { new uShopListAssetData { assetValue = 13, assetNum = 3 } },
                    acquireList = new List<uShopListAssetData> { new uShopListAssetData { assetValue = 14, assetNum = 1 } } } } } } };
            var dialog = new GameObject("UIDialogBlackMarketItemExchangeList").AddComponent<UIDialogBlackMarketItemExchangeList>();
            var calc = typeof(UIDialogBlackMarketItemExchangeList).GetMethod("ExchangeCalc", BindingFlags.Instance | BindingFlags.NonPublic);
            Field(dialog.GetType(), "payUserData").SetValue(dialog, new uUserItemListData { itemId = 13 });
            Field(dialog.GetType(), "getItemData").SetValue(dialog, new ItemData { ItemId = 14 });
            calc.Invoke(dialog, null);
            Field(dialog.GetType(), "payUserData").SetValue(dialog, new uUserItemListData { itemId = 14 });
            Field(dialog.GetType(), "getItemData").SetValue(dialog, new ItemData { ItemId = 15 });

            calc.Invoke(dialog, null);

            Assert.Equal(-1, Get<int>(dialog, "shopExchangeId"));
            Assert.Equal(0, Get<int>(dialog, "prizeReceiveFlg"));
        }

        /// <summary>The recovery dialog booted for the guild battle's BP shows the player's BP and its maximum, as for BP.</summary>
        [Fact]
        public void GuildBattleBpRecoveryShowsThePlayersBp()
        {
            TestScene.StartMain();
            using (new Server.LoopbackServer())
            {
                var status = new uUserStatusData { bp = 30, bpMax = 50, level = 1 };
                masterDataManager.Instance.UserStatus = new uUserStatus { playerInfo = status };
                var dialog = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery");
                dialog.BootQuest(UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.GBP, status);
                TestScene.RunUntil(() => dialog.isOnShowned);

                Assert.Equal("30/50", Get<UILabel>(dialog, "labelBPNum").text);
                Assert.Equal(0.6f, Get<UIProgressBar>(dialog, "progressBarBP").value, 3);
            }
        }

        /// <summary>An item limit break whose item entry needs no unit, of an item that the player has never held, may run:
        /// no item shortage is shown.</summary>
        [Fact]
        public void ItemLimitBreakNeedingNoUnitOfAnUnheldItemMayRun()
        {
            TestScene.StartMain();
            masterDataManager.Instance.UserItemList = new uUserItemList { userItemList = new List<uUserItemListData>() };
            var limitBreak = masterDataManager.smithWork.limitBreakData;
            var type = limitBreak.type;
            limitBreak.type = LimitBreakData.Type.ByItem;
            try
            {
                var dialog = Prefab<UIDialogSmithEnhanceSelectLimitArms>(new GameObject("UIDialogSmithEnhanceSelectLimitArms"));
                var need = new uAssetData();
                need.itemList.Add(new uAssetItemData { data = new ItemData { ItemId = 11001 }, num = 0 });
                Field(dialog.GetType(), "_evolutionNeedAssetList").SetValue(dialog, need);

                dialog.CheckCanValue();

                Assert.Equal(UIButtonTween.AnimationPreset.ButtonToSmall, dialog.buttonExecEnhance.animPreset);
            }
            finally
            {
                limitBreak.type = type;
            }
        }

        /// <summary>A login bonus summary given its bonus shows the day's reward once: its name and count.</summary>
        [Fact]
        public void LoginBonusSummaryShowsTheDaysReward()
        {
            TestScene.StartMain();
            masterDataManager.Instance.MasterItemList = new List<ItemData> { new ItemData { ItemId = 18, ItemTitle = "Elixir" } };
            masterDataManager.Instance.MasterLoginBonusList = new List<LoginBonusData> { new LoginBonusData { LoginBonusId = 1001, Name = "Daily" } };
            masterDataManager.Instance.MasterLoginBonusRewardList = new List<LoginBonusRewardData> {
                new LoginBonusRewardData { LoginBonusId = 1001, LoginCount = 2, AssetCategoryId = masterDataManager.eAssetCategory.ITEM, AssetValue = 18, AssetNum = 5 } };
            var view = Prefab<UIViewLoginBonusSummary>(new GameObject("UIViewLoginBonusSummary"));

            view.data = new uLoginBonusData { loginBonusId = 1001, loginCount = 2 };

            Assert.Equal("Elixir×5", Get<UILabel>(view, "labelRewardName").text);
        }

        /// <summary>A login bonus summary whose reward is mana shows it by its kind: its name and icon are mana's, not an item's.</summary>
        [Fact]
        public void LoginBonusSummaryShowsAManaRewardAsMana()
        {
            TestScene.StartMain();
            masterDataManager.Instance.MasterItemList = new List<ItemData>();
            masterDataManager.Instance.MasterLoginBonusList = new List<LoginBonusData> { new LoginBonusData { LoginBonusId = 1001, Name = "Daily" } };
            masterDataManager.Instance.MasterLoginBonusRewardList = new List<LoginBonusRewardData> {
                new LoginBonusRewardData { LoginBonusId = 1001, LoginCount = 2, AssetCategoryId = masterDataManager.eAssetCategory.MONEY, AssetValue = 0, AssetNum = 500 } };
            var view = Prefab<UIViewLoginBonusSummary>(new GameObject("UIViewLoginBonusSummary"));

            view.data = new uLoginBonusData { loginBonusId = 1001, loginCount = 2 };
            var icon = Get<UITexture>(view, "textureBonusReward");
            TestScene.RunUntil(() => icon.mainTexture != null, 120);

            Assert.Equal("マナ×500", Get<UILabel>(view, "labelRewardName").text);
            Assert.Equal("moneythum", icon.mainTexture.name);
        }

        /// <summary>A battle result of the player's attack whose rank status before the battle is missing (as the
        /// battle's reply may leave it) shows the round with no wins or losses before it.</summary>
        [Fact]
        public void AnAttackRoundWithNoRankStatusBeforeTheBattleShowsNoWins()
        {
            TestScene.StartMain();
            masterDataManager.Instance.MasterBattleRankList = new List<BattleTowerRankData> { new BattleTowerRankData { Rank = 1 } };
            masterDataManager.Instance.MasterJobList = new List<JobData> { new JobData { JobId = 1 } };
            var battle = new uBattleTowerBattle {
                result = new uBattleTowerBattleResult { total = uBattleTowerBattleResult.eResult.Win },
                userStatus = new uBattleTowerUserStatusData { rank = 1, userData = new uUserStatusData { jobData = new uJobListData { jobId = 1 } } },
                vsUserStatus = new uBattleTowerUserStatusData { rank = 1, userData = new uUserStatusData { jobData = new uJobListData { jobId = 1 } } },
                userDeck = new uBattleTowerBattleUserDeck { attackValues = new uRaidbossAttackResultValues() },
                vsUserDeck = new uBattleTowerBattleUserDeck { defenseValues = new uRaidbossAttackResultValues() } };
            var round = Prefab<UIViewPvpResultsRoundSummary>(new GameObject("UIViewPvpResultsRoundSummary"));

            round.ApplyParam(battle);

            Assert.Equal("0勝0敗", Get<UILabel>(round, "Label_MyWinLose").text);
        }

        /// <summary>A round whose opponent's status is missing shows the opponent with no deck cost limit, in either mode,
        /// as it shows no name or wins.</summary>
        [Theory]
        [InlineData(UIViewPvpResultsRoundSummary.ATTACK_OR_DEFENSE.Attack)]
        [InlineData(UIViewPvpResultsRoundSummary.ATTACK_OR_DEFENSE.Defense)]
        public void ARoundWithNoOpponentStatusShowsNoOpponentCostLimit(UIViewPvpResultsRoundSummary.ATTACK_OR_DEFENSE mode)
        {
            TestScene.StartMain();
            masterDataManager.Instance.MasterBattleRankList = new List<BattleTowerRankData> { new BattleTowerRankData { Rank = 1 } };
            masterDataManager.Instance.MasterJobList = new List<JobData> { new JobData { JobId = 1 } };
            var battle = new uBattleTowerBattle {
                result = new uBattleTowerBattleResult { total = uBattleTowerBattleResult.eResult.Win },
                userStatus = new uBattleTowerUserStatusData { rank = 1, userData = new uUserStatusData { jobData = new uJobListData { jobId = 1 } } },
                beforeUserRankStatus = new uBattleTowerUserStatusData { userData = new uUserStatusData() },
                userDeck = new uBattleTowerBattleUserDeck { attackValues = new uRaidbossAttackResultValues(), defenseValues = new uRaidbossAttackResultValues() },
                vsUserDeck = new uBattleTowerBattleUserDeck { attackValues = new uRaidbossAttackResultValues(), defenseValues = new uRaidbossAttackResultValues() } };
            var round = Prefab<UIViewPvpResultsRoundSummary>(new GameObject("UIViewPvpResultsRoundSummary"));
            round.AttackOrDefense = mode;

            round.ApplyParam(battle);

            Assert.Equal("0", Get<UILabel>(round, "Label_VsDeckMaxCost").text);
        }
    }
}
