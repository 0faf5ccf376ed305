using System.Linq;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Issue 17's gacha and cards jobs, from the title's start through the Player's commands against the server's reply files.</summary>
    public class JobsGachaAndCardsTests
    {
        const string ToMyPage = "click UIScreenTop.OnClick_Start\nwait 600\n";

        static string Activities(Server.LoopbackServer server) { lock (server.Forms) return string.Join("\n", server.Forms.Select(f => f["activityList"])); }

        [Fact]
        public void GachaTopRareDrawOfTenTicketBonusAndTooFewBlueCrystals()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-gacha-ten"))
            {
                var top = TestScene.Commands(ToMyPage + "click UIFaceFooter.OnClick_Gacha\nwait 300\nread CrystalNum\nread CrystalFreeNum\n"
                    + "tap Gacha/UIPartsGachaPanel_001\nwait 300\nclick UIScreenGachaRare.OnClick_DoTen\nwait 100\nclick UIDialogGachaCommonConfirm.OnClick_BlueCrystal\nwait 100\n");
                Assert.Contains("CrystalNum: 300", top);
                Assert.Contains("CrystalFreeNum: 200", top);
                Assert.Contains("[Player] screen Gacha/UIScreenGachaRare", top);
                // Ten blue draws cost 250 of the 200 blue crystals: the exchange dialog, and no draw.
                Assert.Contains("[Player] dialog BlackMarket/UIDialogBlackMarketExchange", top);
                Assert.DoesNotContain("GA0101", Activities(server));

                var ten = TestScene.Commands("click UIDialogBlackMarketExchange.OnClick_BackButton\nwait 100\nclick UIDialogGachaCommonConfirm.OnClick_RedCrystal\nwait 600\n"
                    + "click SceneResultTextureCardGacha2.EndTouchEvent\nwait 300\nclick UIAnimationCardDetailButton.OnClick_DetailButton\nwait 200\nread labelName\n");
                Assert.Contains("\"gachaThemeId\":6001", Activities(server));
                Assert.Contains("\"playCount\":10", Activities(server));
                Assert.Contains("[Player] dialog Gacha/UIDialogGachaRareResult", ten);
                Assert.Equal(10, masterDataManager.AnimationGachaData.Times);
                Assert.Contains("labelName: ダークブレード", ten);

                var ticket = TestScene.Commands("click UIDialogGachaRareResult.OnClick_TouchObject\nwait 300\nclick UIScreenGachaRare.OnClick_GachaTop\nwait 300\ntap Gacha/UIPartsGachaPanel_002\nwait 300\nclick UIScreenGachaSSRTicket.OnClick_DoTen\nwait 100\n"
                    + "click UIDialogGachaCommonConfirm.OnClick_RedCrystal\nwait 600\nclick SceneResultTextureCardGacha2.EndTouchEvent\nwait 300\nclick UIDialogGachaRareResult.OnClick_TouchObject\nwait 300\nread labelAssetNameAndNum\n");
                Assert.Contains("\"gachaThemeId\":6002", Activities(server));
                Assert.Contains("[Player] dialog Gacha/UIDialogGachaAttributeBackToTop", ticket);
                Assert.Contains("labelAssetNameAndNum: SSR交換チケット×1", ticket);
            }
        }

        [Fact]
        public void DeckChangeDeckTopCardDetailAndLock()
        {
            using (var server = TestScene.Boot())
            {
                var change = TestScene.Commands(ToMyPage + "click UIScreenMyPage.OnClick_Equip\nwait 200\nclick UIDialogEquipMyPage.OnClick_DeffenceDeckChange\nwait 300\n"
                    + "tap buttonSelect\nwait 300\nread mainLabel\ntap closeButton\nwait 300\n");
                Assert.Contains("[Player] dialog Deck/UIDialogDeckChange", change);
                Assert.Contains("mainLabel: デッキを変更しました", change);

                var deck = TestScene.Commands("click UIDialogEquipMyPage.OnClick_AttackDeckEdit\nwait 300\nread labelDeckName\n"
                    + "hold UIPartsCardIcon_1\nwait 100\nread labelName\nclick UIDialogCardDetail.OnClick_Favorite\nwait 100\n");
                Assert.Contains("[Player] screen Deck/UIScreenDeckTop", deck);
                Assert.Contains("labelDeckName: 武器デッキ 1", deck);
                Assert.Contains("labelName: アイスロッド", deck);
                Assert.True(masterDataManager.Instance.GetUserCard(6002).IsFavorite);
                var activities = Activities(server);
                Assert.Contains("010511", activities);
                Assert.Contains("010701", activities);
            }
        }
    }
}
