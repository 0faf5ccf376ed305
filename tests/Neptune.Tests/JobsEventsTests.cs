using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The raid office job from the title, as the Player runs it: the castle's raid office and its rainbow orbs, and the
    /// events that the social carousel's banner opens.</summary>
    public class JobsEventsTests
    {
        const string ToMyPage = "click UIScreenTop.OnClick_Start\nwait 600\n";
        const string TwoEnemies = "click UIScreenQuestBattle.OnClick_TouchObject\nwait 300\nclick UIScreenQuestBattle.OnClick_TouchObject\nwait 600\n";
        const string BossHits = "click UIPartsTalkTouch.OnClick\nwait 100\nclick UIButtonQuestBossBattle.OnClick_QBB\nwait 20\nclick UIButtonQuestBossBattle.OnClick_QBB\nwait 20\n"
            + "click UIButtonQuestBossBattle.OnClick_QBB\nwait 600\n";
        const string ByBanner = "click UIScreenMyPage.OnClick_Social\nwait 600\nclick UIPartsBannerSocialBase.OnClick_Banner\nwait 600\n";

        public JobsEventsTests()
        {
            // A fresh program: an earlier test's click, on its own clock, does not block this one's buttons.
            UIButtonTween.lastButtonClicked = 0;
            typeof(UIButtonTween).GetField("GlobalLastClickedTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        }

        /// <summary>The Player's command that switches the server's data to that banner folder from this step on, as the game's
        /// server holds other data (here, the banner of another event) after a step.</summary>
        static string Replies(string folder)
        {
            var root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs", "Server"))) root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            return "replies " + Path.Combine(root, "stubs", "Server", folder) + "\n";
        }

        static string Sent(Server.LoopbackServer server, string activityId)
        {
            lock (server.Forms) return string.Join("\n", server.Forms.Select(f => f["activityList"]).Where(a => a.Contains("\"" + activityId + "\"")));
        }

        [Fact]
        public void TheRaidOfficesOrbsAndTheEventsABannerOpensShowTheirData()
        {
            using (var server = TestScene.Boot())
            {
                // The castle's raid office, its first orb talk, then the orb exchange: too few orbs for the SSR arms, the SR arms got.
                var printed = TestScene.Commands(ToMyPage + "click UIFaceFooter.OnClick_Menu\nwait 60\nclick UIDialogMenu.OnClick_Castle\nwait 300\n"
                    + "click UIScreenCastleTop.OnClick_Raid\nwait 300\nclick UIScreenMonsterSubjugationTop.OnClick_MoveOrb\nwait 100\nclick UIPartsTalkWindow.OnClick_Input\nwait 300\n"
                    + "read Label_HaveOrb\nclick UIScreenSubjugationRainbowOrb.OnClick_OrbExchangeSSR\nwait 200\ntap UIPartsOrbExchangeItem\nwait 200\n"
                    + "click UIPartsCardDetailStatus.OnClick_OrbExchange\nwait 100\nread mainLabel\ntap closeButton\nwait 60\nclick UIPartsCardDetailStatus.OnClick_OrbExchangeCancel\nwait 60\n"
                    + "click UIDilaogOrbExchangeArmorList.OnClick_BackButton\nwait 60\nclick UIScreenSubjugationRainbowOrb.OnClick_OrbExchangeSR\nwait 200\ntap UIPartsOrbExchangeItem\nwait 200\n"
                    + "click UIPartsCardDetailStatus.OnClick_OrbExchange\nwait 100\nread Label_afterOrb\nclick UIDialogOrbExchangeConfirm.OnClick_OrbExchange\nwait 200\nread mainLabel\ntap closeButton\nwait 60\n");
                Assert.Contains("screen Town/UIScreenCastleTop", printed);
                Assert.Contains("screen Town/UIScreenMonsterSubjugationTop", printed);
                Assert.Contains("Label_HaveOrb: 40/999", printed);
                Assert.Contains("mainLabel: 虹のオーブが不足しています", printed);
                Assert.Contains("Label_afterOrb: 10", printed);
                Assert.Contains("\"SH0201\":{\"shopExchangeId\":11001", Sent(server, "SH0201"));
                Assert.Contains("mainLabel: 交換が完了しました", printed);

                // Each event from its banner, back to my page after it.
                printed = TestScene.Commands(Replies("replies-banner-full-moon") + "click UIFaceFooter.OnClick_Home\nwait 300\n" + ByBanner + "click UIDialogWebView.OnClick_BackButton\nwait 60\n"
                    + "read labelClearReward\nclick UIScreenFullMoonTop.OnClick_Quest\nwait 200\nread rewardLabel\nclick UIScreenFullMoonQuest.OnClick_BackButton\nwait 300\n");
                Assert.Contains("labelClearReward: 2階クリア報酬 Moon stone", printed);
                Assert.Contains("rewardLabel: 3階到達報酬 Moon stone", printed);

                printed = TestScene.Commands(Replies("replies-banner-metal-rush") + "click UIFaceFooter.OnClick_Home\nwait 300\n" + ByBanner
                    + "read NormalQuestQuestLabel\nread HaveMetalPointLabel\nread SubjugationRewardLabel\nclick UIScreenMetalRashTop.OnClick_EventQuest\nwait 300\nread nowStageLabel\n"
                    + "click UIScreenMetalRushQuest.OnClick_EventQuest\nwait 600\n" + TwoEnemies + BossHits + "read _labelClearTitle\nclick UIAnimationQuestClear.OnClick_TopButton\nwait 600\n"
                    + "click UIDialogCommonReward.OnClick_BackButton\nwait 600\nread Label_Title\nclick UIDialogCommonReward.OnClick_BackButton\nwait 300\n"
                    + "click UIScreenMetalRushQuest.OnClick_EventTop\nwait 300\n");
                Assert.Contains("NormalQuestQuestLabel: 1-2", printed);
                Assert.Contains("HaveMetalPointLabel: 6,100", printed);
                Assert.Contains("SubjugationRewardLabel: Metal egg×1", printed);
                // The top asks its movie list (IQ0005), not a movie's save; its quest screen shows the player's stage.
                Assert.Contains("\"IQ0005\"", Sent(server, "IQ0005"));
                Assert.Equal("", Sent(server, "IQ0002"));
                Assert.Contains("nowStageLabel: 1-2", printed);
                // Its quest: two enemies and the boss won (IQ0031 with its three hits), the clear, then the area's reward on the quest screen.
                Assert.Contains("\"IQ0031\":{\"actionData1\":4001,\"actionData2\":3", Sent(server, "IQ0031"));
                Assert.Contains("_labelClearTitle: クエストCLEAR", printed);
                Assert.Contains("Label_Title: Metal Hills cleared", printed.Substring(printed.IndexOf("screen MetalRash/UIScreenMetalRashQuest", printed.IndexOf("OnClick_TopButton"))));

                printed = TestScene.Commands(Replies("replies-banner-mine") + "click UIScreenMetalRashTop.OnClick_BackButton\nwait 300\n" + ByBanner + "read labelTodayLeftNum\nread labelClearReward\n");
                Assert.Contains("labelTodayLeftNum: 2", printed);
                Assert.Contains("labelClearReward: Alloy ore×5", printed);

                printed = TestScene.Commands(Replies("replies-banner-errand") + "click UIDialogWebView.OnClick_BackButton\nwait 60\nclick UIScreenMineTop.OnClick_BackButton\nwait 300\n" + ByBanner
                    + "read Label_NextPt\nread NextItemNameLabel\nclick UIDialogWebView.OnClick_BackButton\nwait 60\nclick UIScreenErrandRodoriTop.OnClick_EventQuest\nwait 300\n"
                    + "click UIScreenErrandRodoriQuest.OnClick_Quest\nwait 600\n" + TwoEnemies + "click UIAnimationQuestClear.OnClick_TopButton\nwait 600\nread Label_Title\n"
                    + "click UIDialogCommonReward.OnClick_BackButton\nwait 600\nclick UIDialogCommonReward.OnClick_BackButton\nwait 300\n");
                Assert.Contains("Label_NextPt: 700", printed);
                Assert.Contains("NextItemNameLabel: Great key×1", printed);
                Assert.Contains("screen ErrandRodori/UIScreenErrandRodoriQuest", printed);
                // Its quest: two enemies, the clear sent (RQ0024), its reward and the quest screen back.
                Assert.Contains("Errand 2 cleared", Sent(server, "RQ0024"));
                Assert.Contains("地下2階クリア報酬", printed);
                Assert.Contains("screen ErrandRodori/UIScreenErrandRodoriQuest", printed.Substring(printed.IndexOf("OnClick_TopButton")));

                // The joker's rooms: the clover room's cards, then the spade room asks for more AP than the player has.
                printed = TestScene.Commands(Replies("replies-banner-joker-house") + "click UIFaceFooter.OnClick_Home\nwait 300\n" + ByBanner + "click UIDialogWebView.OnClick_BackButton\nwait 60\n"
                    + "tap RoomClover\nwait 200\nread roomRewardItemLabel\nread labelRemainingCard\nclick UIDialogJokerHouseRoom.OnClick_GoRoom\nwait 600\n" + TwoEnemies
                    + "click UIAnimationQuestClear.OnClick_TopButton\nwait 600\n"
                    + "tap RoomSpade\nwait 200\nclick UIDialogJokerHouseRoom.OnClick_GoRoom\nwait 100\n");
                Assert.Contains("roomRewardItemLabel: Joker cardx2", printed);
                Assert.Contains("labelRemainingCard: 12", printed);
                // The clover game's run of two enemies: its clear sent (JQ0024) and the joker house's top back.
                Assert.Contains("\"JQ0024\":{\"rewardList\":[{\"prizeMessage\":\"Clover game cleared\"", Sent(server, "JQ0024"));
                Assert.Contains("screen JokerHouse/UIScreenJokerHouseTop", printed.Substring(printed.IndexOf("OnClick_TopButton")));
                Assert.Contains("dialog QuestUI/UIDialogStatusRecovery", printed);

                printed = TestScene.Commands(Replies("replies-banner-avalon-war") + "click UIDialogStatusRecovery.OnClick_BackButton\nwait 60\n"
                    + "click UIDialogJokerHouseRoom.OnClick_BackButton\nwait 60\nclick UIScreenJokerHouseTop.OnClick_BackButton\nwait 300\n" + ByBanner
                    + "read labelRestPoint\nread labelNextQuestReward\nread labelHolyWaterNum\nclick UIScreenAvalonWarTop.OnClick_HolyWaterPay\nwait 200\n"
                    + "click UIDialogAvalonWarExchangeTop.OnClick_Exchange\nwait 200\nclick UIDialogAvalonWarExchangeCore.OnClick_PlusFree\nwait 30\nclick UIDialogAvalonWarExchangeCore.OnClick_PlusFree\nwait 30\n"
                    + "click UIDialogAvalonWarExchangeCore.OnClick_Confirm\nwait 200\nread labelExchangeCrystalFreeNum\nread labelHaveWaterPayNum\nclick UIDialogAvalonWarExchangeConfirm.OnClick_Exchange\nwait 300\n"
                    + "click UIDialogAvalonWarExchangeResult.OnClick_Ok\nwait 100\nclick UIScreenAvalonWarTop.OnClick_GoToQuestTop\nwait 300\n"
                    + "click UIScreenAvalonWarQuestTop.OnClick_Quest\nwait 600\n" + TwoEnemies + BossHits + "read _labelQuestName\nclick UIAnimationQuestClear.OnClick_TopButton\nwait 600\n");
                Assert.Contains("labelRestPoint: 600", printed);
                Assert.Contains("labelNextQuestReward: Avalon stone×5", printed);
                Assert.Contains("labelHolyWaterNum: 3", printed);
                // Two holy waters for 20 blue crystals (200 to 180, 3 to 5 held), exchanged: the result dialog.
                Assert.Contains("labelExchangeCrystalFreeNum: 180", printed);
                Assert.Contains("labelHaveWaterPayNum: 5", printed);
                Assert.Contains("\"SH0201\":{\"shopExchangeId\":11003,\"pattern\":1,\"exchangeCnt\":2", Sent(server, "SH0201"));
                Assert.Contains("dialog AvalonWar/UIDialogAvalonWarExchangeResult", printed);
                Assert.Contains("screen AvalonWar/UIScreenAvalonWarQuestTop", printed);
                // Its quest: two enemies and the boss won (AQ0031), the clear, and the quest top back.
                Assert.Contains("\"AQ0031\":{\"actionData1\":4001,\"actionData2\":3", Sent(server, "AQ0031"));
                Assert.Contains("_labelQuestName: Gate keeper", printed);
                Assert.Contains("screen AvalonWar/UIScreenAvalonWarQuestTop", printed.Substring(printed.IndexOf("OnClick_TopButton")));

                // The town's buildings, the palace evolution's confirmation, the rare monster's notice, the area monsters' raids.
                printed = TestScene.Commands(Replies("replies-banner-town-enhance") + "click UIFaceFooter.OnClick_Home\nwait 300\n" + ByBanner + "tap UIButton_7\nwait 60\nread label_facilityTitle\n"
                    + "click UIDialogTownEnhance.OnClick_BackButton\nwait 60\nclick UIScreenTownEnhanceTop.OnClick_BackButton\nwait 300\n");
                Assert.Contains("label_facilityTitle: 闘技場", printed);
                printed = TestScene.Commands(Replies("replies-banner-palace") + ByBanner + "click UIScreenPalaceSPEvoTop.OnClick_EvolutionButton\nwait 60\nclick UIDialogPalaceSPEvoConfirm.OnClick_Ok\nwait 60\n"
                    + "click UIScreenPalaceSPEvoTop.OnClick_BackButton\nwait 300\n");
                Assert.Contains("dialog Palace/UIDialogPalaceSPEvoConfirm", printed);
                printed = TestScene.Commands(Replies("replies-banner-rare-appear") + ByBanner + "read raidBossButtonText\nclick UIScreenMonsterSubjugationRareAppear.OnClick_GachaButton\nwait 300\n");
                Assert.Contains("raidBossButtonText: レアモンスターを探す", printed);
                Assert.Contains("screen Town/UIScreenMonsterSubjugationGacha", printed);
                // The rare monster search: 3 dimension stones are too few for a draw of 5; the free draw is sent.
                printed = TestScene.Commands("read labelStoneNum\nclick UIScreenMonsterSubjugationGacha.OnClick_SingleButton\nwait 100\nread mainLabel\ntap closeButton\nwait 60\n"
                    + "click UIScreenMonsterSubjugationGacha.OnClick_MuryoButton\nwait 300\nclick UIDialogMonsterSubjugationGachaConfirm.OnClick_YesButton\nwait 600\n"
                    + "click UIScreenMonsterSubjugationGacha.OnClick_BackButton\nwait 300\n");
                Assert.Contains("labelStoneNum: 3/999", printed);
                Assert.Contains("mainLabel: 次元石が足りません", printed);
                Assert.Contains("\"gachaThemeId\":6", Sent(server, "GA0102"));
                Assert.Contains("screen Town/UIScreenMonsterSubjugationRareAppear", printed);
                printed = TestScene.Commands(Replies("replies-banner-area-monster") + "click UIFaceFooter.OnClick_Home\nwait 300\n" + ByBanner + "tap Raid1\nwait 200\nread labelRaidName\n");
                Assert.Contains("labelRaidName: Stone Golem\n[Player]   labelRaidName: Fire Wyrm", printed);

                // The mine's approach: its run of two enemies ends in a mine appearing; entering it sends the find (BQ0071, with the
                // vein's quest) and starts the vein's quest (MQ0011).
                printed = TestScene.Commands(Replies("replies-banner-mine") + "click UIFaceFooter.OnClick_Home\nwait 300\n" + ByBanner + "click UIDialogWebView.OnClick_BackButton\nwait 60\n"
                    + "click UIScreenMineTop.OnClick_Quest\nwait 600\n" + TwoEnemies + "wait 300\nclick UIDialogMineFound.OnClick_Enter\nwait 300\nclick UIDialogMineFound.OnClick_TouchObject\nwait 600\n");
                Assert.Contains("\"BQ0011\":{\"questId\":11201", Sent(server, "BQ0011"));
                Assert.Contains("[Player] dialog Mine/UIDialogMineFound", printed);
                Assert.Contains("\"BQ0071\":{\"actionData1\":11211", Sent(server, "BQ0071"));
                Assert.Contains("\"MQ0011\"", Sent(server, "MQ0011"));
            }
        }
    

        [Fact]
        public void TheFullMoonsOpeningAndQuestAndTheEvolutionFountainsEvolution()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-full-moon-op"))
            {
                // The full moon's movie not yet seen: its opening plays before the top, and is saved seen (the server then holds it).
                var printed = TestScene.Commands(ToMyPage + "click UIScreenMyPage.OnClick_Social\nwait 600\n" + Replies("replies-banner-full-moon")
                    + "click UIPartsBannerSocialBase.OnClick_Banner\nwait 600\nclick UIDialogWebView.OnClick_BackButton\nwait 60\n");
                Assert.Contains("[Player] screen UIScreenEventOp", printed);
                Assert.Contains("\"IN0004\":{\"eventMovieId\":11001", Sent(server, "IN0004"));
                Assert.Contains("[Player] screen Fullmoon/UIScreenFullMoonTop", printed);

                // The current floor's quest: its battle of two enemies, the floor cleared, the stairs chosen and the warp sent.
                printed = TestScene.Commands("click UIScreenFullMoonTop.OnClick_Quest\nwait 200\nclick UIScreenFullMoonQuest.OnClick_Quest\nwait 600\n"
                    + "click UIScreenQuestBattle.OnClick_TouchObject\nwait 300\nclick UIScreenQuestBattle.OnClick_TouchObject\nwait 600\nread _labelQuestName\n"
                    + "click UIAnimationQuestClear.OnClick_TopButton\nwait 600\nread nextFloorInfoLabel\nclick UIPartsFullMoonStairSelect.OnClick_Left\nwait 600\n");
                Assert.Contains("\"FQ0011\":{\"questId\":11002", Sent(server, "FQ0011"));
                Assert.Contains("_labelQuestName: Floor 2", printed);
                Assert.Contains("nextFloorInfoLabel: 最大で現在の階層から2階層上へ行く事ができます！", printed);
                Assert.Contains("\"FQ0051\"", Sent(server, "FQ0051"));
                Assert.Contains("[Player] screen FullMoon/UIScreenFullMoonQuest", printed.Substring(printed.IndexOf("OnClick_Left")));

                // A floor's run that ends in the warp (action 51): after the stairs, the result screen with the floor and the moon stones got.
                printed = TestScene.Commands(Replies("replies-full-moon-warp") + "click UIScreenFullMoonQuest.OnClick_Quest\nwait 600\n" + TwoEnemies
                    + "click UIAnimationQuestClear.OnClick_TopButton\nwait 600\nclick UIPartsFullMoonStairSelect.OnClick_Left\nwait 600\nread labelFloor\nread labelDropItem\n"
                    + "click UIScreenFullMoonResult.OnClick_Next\nwait 600\n");
                Assert.Contains("[Player] screen FullMoon/UIScreenFullMoonResult", printed);
                Assert.Contains("labelFloor: 2/4", printed);
                Assert.Contains("labelDropItem: 1", printed);
                Assert.Contains("[Player] screen Fullmoon/UIScreenFullMoonTop", printed);

                // The evolution fountain: the bow needs more mana than the player has, the blade evolves to its second step.
                printed = TestScene.Commands("click UIFaceFooter.OnClick_Enhance\nwait 300\nclick UIScreenSmithTop.OnClick_EvolutionFountain\nwait 600\n"
                    + "click UIScreenEvolutionFountain.OnClick_ManaEnhanceSelect\nwait 100\nread NeedMana\nclick UIDialogManaEnhanceSelect.OnClick_EvolutionButton\nwait 100\n"
                    + "read mainLabel\ntap closeButton\nwait 100\ntap UIPartsEvolutionRingTableItem\nwait 200\nclick UIScreenEvolutionFountain.OnClick_ManaEnhanceSelect\nwait 100\n"
                    + "read CardNameLabel\n" + Replies("replies-fountain-evolved") + "click UIDialogManaEnhanceSelect.OnClick_EvolutionButton\nwait 300\nread labelLevelMax\nread labelLimit\n");
                Assert.Contains("NeedMana: 900,000", printed);
                Assert.Contains("mainLabel: Not enough mana.", printed);
                Assert.Contains("CardNameLabel: Fountain Blade", printed);
                Assert.Contains("\"010302\":{\"baseCard\":11001,\"selectEvolutionStep\":2", Sent(server, "010302"));
                Assert.Contains("[Player] dialog Town/UIDialogPalaceManaFountainResult", printed);
                Assert.Contains("labelLevelMax: 80", printed);
                Assert.Contains("labelLimit: 2/2", printed);
            }
        }
    }
}
