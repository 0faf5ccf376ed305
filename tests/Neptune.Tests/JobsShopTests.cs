/*
 * Runs the shop jobs (the medal park exchange, the black market's limited shop and a crystal store
 * purchase) from the title through the footer menu, against a booted loopback server. xUnit builds
 * a new instance for each test, so the constructor resets UIButtonTween's static click state
 * before every test. Results are checked two ways: Label reads on-screen text straight from the
 * scene, and Asked searches the requests the client posted. One test wraps the server's Answer
 * delegate so that, from then on, a single reply is rewritten while every other reply still comes
 * from the files.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The shop jobs, from the title through my page's menu, as the player taps them.</summary>
    public class JobsShopTests
    {
        /// <summary>
        /// Shared route from the title to the open footer menu; each test appends its shop's
        /// buttons.
        /// </summary>
        const string ToMenu = "click UIScreenTop.OnClick_Start\nwait 600\nclick UIFaceFooter.OnClick_Menu\nwait 100\n";

        public JobsShopTests()
        {
            // A fresh program: no button pressed yet, and an earlier test's click does not block this one's buttons.
            UIButtonTween.lastButtonClicked = 0;
            // The field is private static, so it is set through reflection. If it were renamed,
            // GetField would return null and the SetValue call would throw.
            typeof(UIButtonTween).GetField("GlobalLastClickedTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        }

        /// <summary>The text of the active label at the end of that path.</summary>
        static string Label(string path)
        {
            // Keeps only UILabels that are active in the hierarchy and matches "parent/name"
            // against the end of the path. For example, "partsTitleNone/mainLabel" finds the
            // mainLabel under partsTitleNone. Single throws on zero or several matches, so the
            // path must pick out one active label.
            return Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Where(l => l.gameObject.activeInHierarchy)
                .Single(l => (l.transform.parent.name + "/" + l.name).EndsWith(path)).text;
        }

        static bool Asked(Server.LoopbackServer server, string activity)
        {
            // True when any posted activityList contains the fragment as a plain substring, so a
            // fragment can be an id alone or a JSON prefix.
            lock (server.Forms) return server.Forms.Any(f => f["activityList"].Contains(activity));
        }

        [Fact]
        public void MedalsAndCrystalsBuyTheMedalParksAndTheBlackMarketsItems()
        {
            using (var server = TestScene.Boot())
            {
                // Opens the rare coin list and taps its item, which opens the detail dialog whose
                // owned count is read next.
                TestScene.Commands(ToMenu + "click UIDialogMenu.OnClick_CoinPark\nwait 300\nclick UIScreenCoinExchangeTop.OnClick_RareCoinButton\nwait 200\n"
                    + "tap UIPartsExchangeItem\nwait 100\n");
                // The owned count is wrapped in NGUI colour markup, so the check compares the raw
                // text, tags included.
                Assert.Equal("[ffffff]30[-]", Label("UIDialogExchangeDetailItem/LabelOwnNum"));
                TestScene.Commands("click UIDialogExchangeDetailItem.OnClick_ExecButton\nwait 100\n");
                Assert.True(Asked(server, "\"SH0201\":{\"shopExchangeId\":8101"));
                Assert.Equal("[ffff00]Stamina potion[ffffff]\nを獲得しました\n", Label("partsTitleNone/mainLabel"));

                // Closes the reward dialog and backs out of the coin screens, then reaches the
                // black market's limited shop through the menu again and confirms one purchase.
                TestScene.Commands("tap closeButton\nwait 100\nclick UIDialogCoinExchangeList.OnClick_BackButton\nwait 60\nclick UIScreenCoinExchangeTop.OnClick_BackButton\nwait 200\n"
                    + "click UIFaceFooter.OnClick_Menu\nwait 100\nclick UIDialogMenu.OnClick_Black\nwait 300\nclick UIScreenBlackMarketTop.OnClick_LimitShop\nwait 200\n"
                    + "tap UIPartsBlackMarketItemBuyList\nwait 100\nclick UIDialogBlackMarketItemBuyConfirm.OnClick_ExchangeButton\nwait 100\n");
                Assert.True(Asked(server, "\"SH0201\":{\"shopExchangeId\":8201"));
                Assert.Equal("[ffff00]Potion set M[-]\n購入しました\n\n直接送られました", Label("partsTitleNone/mainLabel"));
            }
        }

        [Fact]
        public void ACrystalPurchaseThroughTheStoresStandInIsUnpaidAndShowsTheFailure()
        {
            using (var server = TestScene.Boot())
            {
                // The shop's buy button asks for confirmation, and yesButton sends the store
                // purchase.
                TestScene.Commands(ToMenu + "click UIDialogMenu.OnClick_Shop\nwait 300\nclick UIPartsShop.Onclick_BuyButton\nwait 100\ntap yesButton\nwait 100\n");
                Assert.True(Asked(server, "\"SH0110\":{\"productId\":\"crystal.8002\""));
                Assert.Equal("購入に失敗しました", Label("partsTitleNone/mainLabel"));
                // Nothing was bought: no receipt went to the server, and the crystals are as they were.
                Assert.False(Asked(server, "SH0103"));
                // The crystal count is read from the user status held in master data; it still
                // equals the booted value because the purchase failed.
                Assert.Equal(300, masterDataManager.Instance.UserStatus.playerInfo.crystal);
            }
        }

        [Fact]
        public void AMedalParkExchangeWithNoProductsOpensAndCloses()
        {
            using (var server = TestScene.Boot())
            {
                TestScene.Commands(ToMenu + "click UIDialogMenu.OnClick_CoinPark\nwait 300\n");
                // From here the server's exchange shop has no products.
                var files = server.Answer;
                // Every reply is still built from the files. Only one whose resData holds SH0001
                // gets that entry replaced by a single exchange shop with an empty product list.
                // The casts assume the reply and its resData are string-keyed dictionaries.
                server.Answer = form =>
                {
                    var reply = (System.Collections.Generic.Dictionary<string, object>)files(form);
                    var data = (System.Collections.Generic.Dictionary<string, object>)reply["resData"];
                    if (data.ContainsKey("SH0001"))
                        data["SH0001"] = new System.Collections.Generic.Dictionary<string, object> { { "exchange", new System.Collections.Generic.List<object> {
                            new System.Collections.Generic.Dictionary<string, object> { { "shopId", 4 }, { "productList", new System.Collections.Generic.List<object>() } } } } };
                    return reply;
                };
                TestScene.Commands("click UIScreenCoinExchangeTop.OnClick_RareCoinButton\nwait 200\n");
                // The exchange list still opens with no products to show.
                Assert.True(Object.FindObjectOfType<UIDialogCoinExchangeList>().isOnShowned);
                TestScene.Commands("click UIDialogCoinExchangeList.OnClick_BackButton\nwait 60\n");
                // Its back button removes the list object from the scene, not just hides it.
                Assert.Null(Object.FindObjectOfType<UIDialogCoinExchangeList>());
            }
        }
    }
}
