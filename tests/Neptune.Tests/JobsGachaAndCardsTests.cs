/*
 * Drives the game through scripted Player commands against recorded server replies and checks both
 * the printed screen and label output and the activity forms the game sent. Each test boots a
 * loopback server with a reply folder, runs command strings through TestScene.Commands, and reads
 * the returned printout. Activities collects every form sent since boot, so its checks accumulate
 * across the steps of a test. Icon searches the live scene for a card's icon, so a command that
 * names an icon can only be built after the commands that show it have run.
 */
using System;
using System.Linq;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The gacha and cards jobs, from the title's start through the Player's commands against the server's reply files.</summary>
    public class JobsGachaAndCardsTests
    {
        /// <summary>
        /// Every test starts from the title screen, so this prefix is the first command string each
        /// one sends.
        /// </summary>
        const string ToMyPage = "click UIScreenTop.OnClick_Start\nwait 600\n";

        /// <summary>
        /// Joins the activityList of every form received since boot, one per line. It locks
        /// server.Forms so the list is not read while it changes, provided the server takes the
        /// same lock when adding forms.
        /// </summary>
        static string Activities(Server.LoopbackServer server) { lock (server.Forms) return string.Join("\n", server.Forms.Select(f => f["activityList"])); }

        /// <summary>The name of the edit view's icon that shows the user's card (its place in the list follows the sort);
        /// its view may still wait for the server's answer, which comes in real time, so the frames run until it shows.</summary>
        static string Icon(int userCardId)
        {
            // An icon qualifies only if it is active in the hierarchy, shows this user card id and
            // has a name starting with "card"; the first match in FindObjectsOfType order is
            // taken.
            Func<UIPartsCardIcon> icon = () => UnityEngine.Object.FindObjectsOfType(typeof(UIPartsCardIcon)).Cast<UIPartsCardIcon>()
                .FirstOrDefault(i => i.gameObject.activeInHierarchy && i.UserCardId == userCardId && i.name.StartsWith("card"));
            // The 3000 is the limit handed to RunUntil; the search is run again afterwards to read
            // the icon's name.
            TestScene.RunUntil(() => icon() != null, 3000);
            return icon().name;
        }

        [Fact]
        public void GachaTopRareDrawOfTenTicketBonusAndExchangeStepUpAndTooFewBlueCrystals()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-gacha-ten"))
            {
                // Opens the gacha top, reads both crystal counts, then starts a rare draw of ten
                // paid with blue crystals.
                var top = TestScene.Commands(ToMyPage + "click UIFaceFooter.OnClick_Gacha\nwait 300\nread CrystalNum\nread CrystalFreeNum\n"
                    + "tap Gacha/UIPartsGachaPanel_001\nwait 300\nclick UIScreenGachaRare.OnClick_DoTen\nwait 100\nclick UIDialogGachaCommonConfirm.OnClick_BlueCrystal\nwait 100\n");
                Assert.Contains("CrystalNum: 300", top);
                Assert.Contains("CrystalFreeNum: 200", top);
                Assert.Contains("[Player] screen Gacha/UIScreenGachaRare", top);
                // Ten blue draws cost 250 of the 200 blue crystals: the exchange dialog, and no draw.
                Assert.Contains("[Player] dialog BlackMarket/UIDialogBlackMarketExchange", top);
                // No draw form was sent: the blue crystal choice stops at the exchange dialog
                // before any request.
                Assert.DoesNotContain("GA0101", Activities(server));

                // Backs out of the exchange dialog and draws the same ten with red crystals
                // instead, ending the result animation and opening a card's detail.
                var ten = TestScene.Commands("click UIDialogBlackMarketExchange.OnClick_BackButton\nwait 100\nclick UIDialogGachaCommonConfirm.OnClick_RedCrystal\nwait 600\n"
                    + "click SceneResultTextureCardGacha2.EndTouchEvent\nwait 300\nclick UIAnimationCardDetailButton.OnClick_DetailButton\nwait 200\nread labelName\n");
                Assert.Contains("\"gachaThemeId\":6001", Activities(server));
                Assert.Contains("\"playCount\":10", Activities(server));
                Assert.Contains("[Player] dialog Gacha/UIDialogGachaRareResult", ten);
                // The animation data's count matches the playCount of 10 sent in the draw form.
                Assert.Equal(10, masterDataManager.AnimationGachaData.Times);
                Assert.Contains("labelName: ダークブレード", ten);

                var ticket = TestScene.Commands("click UIDialogGachaRareResult.OnClick_TouchObject\nwait 300\nclick UIScreenGachaRare.OnClick_GachaTop\nwait 300\ntap Gacha/UIPartsGachaPanel_002\nwait 300\nclick UIScreenGachaSSRTicket.OnClick_DoTen\nwait 100\n"
                    + "click UIDialogGachaCommonConfirm.OnClick_RedCrystal\nwait 600\nclick SceneResultTextureCardGacha2.EndTouchEvent\nwait 300\nclick UIDialogGachaRareResult.OnClick_TouchObject\nwait 300\nread labelAssetNameAndNum\n");
                // Theme 6001 was already sent, so only the new id 6002 proves the ticket gacha's
                // draw reached the server.
                Assert.Contains("\"gachaThemeId\":6002", Activities(server));
                Assert.Contains("[Player] dialog Gacha/UIDialogGachaAttributeBackToTop", ticket);
                Assert.Contains("labelAssetNameAndNum: SSR交換チケット×1", ticket);

                // The ticket gacha's exchange: its start-up screen, an arms ticket for a sword, and back to the ticket gacha.
                var exchange = TestScene.Commands("click UIDialogGachaAttributeBackToTop.OnClick_BackButton\nwait 100\nclick UIScreenGachaSSRTicket.OnClick_ExchangeTicket\nwait 300\n"
                    + "click UIPartsExchangeTicketBanner.OnClick_ButtonScaleFolder\nwait 100\ntap Button_Banner\nwait 300\ntap BlackMarket/UIPartsExchangeTicketArms\nwait 200\n"
                    + "click UIPartsCardDetailStatus.OnClick_TicketExchange\nwait 200\nread mainLabel\ntap closeButton\nwait 100\n"
                    + "click UIDialogExchangeTicketItemList.OnClick_BackButton\nwait 100\nclick UIPartsCommonBack.OnClick_back\nwait 300\n");
                Assert.Contains("[Player] screen Town/UIScreenExchangeTicketStartUp", exchange);
                // The exchange form is matched by its shopExchangeId; the success message is read
                // from the dialog before it is closed.
                Assert.Contains("\"SH0201\":{\"shopExchangeId\":8301", Activities(server));
                Assert.Contains("mainLabel: 交換が完了しました", exchange);
                Assert.Contains("[Player] screen Gacha/UIScreenGachaSSRTicket", exchange);

                // The step-up's first step of ten red draws, and its bonus.
                var stepUp = TestScene.Commands("click UIScreenGachaSSRTicket.OnClick_GachaTop\nwait 300\ntap Gacha/UIPartsGachaPanel_004\nwait 300\nread labelHas_Do0\n"
                    + "click UIScreenGachaStepUp.OnClick_DoTen\nwait 100\nclick UIDialogGachaCommonConfirm.OnClick_RedCrystal\nwait 600\nclick SceneResultTextureCardGacha2.EndTouchEvent\nwait 300\n"
                    + "click UIDialogGachaRareResult.OnClick_TouchObject\nwait 300\nread labelTitle\nread labelItemName\n");
                // The step-up screen is read before drawing, so this count is the value the
                // server's replies give at the step's start.
                Assert.Contains("labelHas_Do0: 250", stepUp);
                // The sent form carries the theme, price type, asset value and play count, in this
                // order, as one string.
                Assert.Contains("\"gachaThemeId\":6501,\"priceType\":2,\"assetValue\":1,\"playCount\":10", Activities(server));
                Assert.Contains("labelTitle: ステップ1 特典", stepUp);
                Assert.Contains("labelItemName: ブルークリスタル×50", stepUp);
            }
        }

        [Fact]
        public void AvatarRecipePlayAndResetGachasFromTheirBanners()
        {
            // A separate reply folder supplies the avatar, recipe, play and ended-banner gachas.
            using (var server = TestScene.Boot("stubs/Server/replies-gacha-avatar"))
            {
                var avatar = TestScene.Commands(ToMyPage + "click UIFaceFooter.OnClick_Gacha\nwait 300\ntap Gacha/UIPartsGachaPanel_005\nwait 300\n"
                    + "click UIPartsGachaAvatarItem.OnClick_AvatarDetail\nwait 100\nread labelAvatarName\nclick UIDialogGachaAvatarDetail.OnClick_BackButton\nwait 100\n"
                    + "click UIScreenGachaAvatar.OnClick_DoSingle\nwait 100\nclick UIDialogGachaCommonConfirm.OnClick_RedCrystal\nwait 600\nclick SceneResultTextureCardGacha2.EndTouchEvent\nwait 300\nread LabelAvatarName\n");
                Assert.Contains("[Player] screen Gacha/UIScreenGachaAvatar", avatar);
                Assert.Contains("labelAvatarName: Blue Mage", avatar);
                // A single avatar draw: priceType 3 with playCount 1, unlike the step-up's
                // priceType 2.
                Assert.Contains("\"gachaThemeId\":6502,\"priceType\":3,\"assetValue\":1,\"playCount\":1", Activities(server));
                Assert.Contains("LabelAvatarName: Red Fighter", avatar);

                // Recipes: too few SR recipes for ten, then one SR recipe drawn and its result's take ended by a tap.
                var recipe = TestScene.Commands("click UIDialogGachaResultAvatar.OnClick_OkButton\nwait 100\nclick UIScreenGachaAvatar.OnClick_GachaTop\nwait 300\ntap Gacha/UIPartsGachaPanel_006\nwait 300\n"
                    + "read SRLabel\nclick UIScreenGachaRecipe.OnClick_SRRecipeSelectButton\nwait 100\nclick UIDialogBlackMarketRecipeSelect.OnClick_ChangeTenButton\nwait 100\nread labelMessage\ntap sprButton1\nwait 100\n"
                    + "click UIDialogBlackMarketRecipeSelect.OnClick_ChangeOneButton\nwait 100\nclick UIDialogBlackMarketRecipeConfirm.OnClick_OkButton\nwait 600\nclick SceneResultTextureCardGacha2.EndTouchEvent\nwait 300\n");
                // With 3 SR recipes, the draw of ten is refused by the select dialog's message and
                // no draw of ten is sent; the button tapped then closes that message.
                Assert.Contains("SRLabel: 3", recipe);
                Assert.Contains("labelMessage: レシピが足りません", recipe);
                // The recipe draw of one sends theme 4 with priceType 1 and assetValue 0.
                Assert.Contains("\"gachaThemeId\":4,\"priceType\":1,\"assetValue\":0,\"playCount\":1", Activities(server));
                // The first card out of the recipe draw, as held by the animation data.
                Assert.Equal(6003, masterDataManager.AnimationGachaData.OutCardID[0]);
                // After EndTouchEvent the recipe take is no longer on the stage.
                Assert.False(AnimatorManager.CheckStage(AnimatorManager.TAKE_NAME.BLACKMARKET_RECIPE));

                // The gacha play screen and back; then the ended banner, whose reset gacha screen opens the top again.
                var play = TestScene.Commands("click UIScreenGachaRecipe.OnClick_GachaTop\nwait 300\ntap Gacha/UIPartsGachaPanel_007\nwait 300\nclick UIScreenGachaPlay.OnClick_BackButton\nwait 300\n"
                    + "tap Gacha/UIPartsGachaPanel_003\nwait 100\nread mainLabel\ntap closeButton\nwait 300\n");
                Assert.Contains("[Player] screen Gacha/UIScreenGachaPlay", play);
                Assert.Contains("mainLabel: このガチャの表示期間は終了しました", play);
                Assert.Contains("[Player] screen Gacha/UIScreenResetGachaTop", play);
                // Closing the ended banner's message lands on the reset gacha screen, which leaves
                // the gacha top as the latest screen.
                Assert.Equal("Gacha/UIScreenGachaTop", RsGUIManager.LatestScreen.name);
            }
        }

        [Fact]
        public void DeckChangeDeckTopCardDetailLockDeckEditWeaponAndMaterialScreens()
        {
            // The weapon banner's replies are loaded from boot, so the social banner later in this
            // test redirects to the weapon screen.
            using (var server = TestScene.Boot("stubs/Server/replies-banner-weapon"))
            {
                // The defence deck is changed twice to the same deck: the first sends the change
                // and shows its message, the second must send nothing.
                var change = TestScene.Commands(ToMyPage + "click UIScreenMyPage.OnClick_Equip\nwait 200\nclick UIDialogEquipMyPage.OnClick_DeffenceDeckChange\nwait 300\n"
                    + "tap buttonSelect\nwait 300\nread mainLabel\ntap closeButton\nwait 300\n"
                    + "click UIDialogEquipMyPage.OnClick_DeffenceDeckChange\nwait 300\ntap buttonSelect\nwait 300\nclick UIDialogDeckChange.OnClick_BackButton\nwait 100\n");
                Assert.Contains("[Player] dialog Deck/UIDialogDeckChange", change);
                Assert.Contains("mainLabel: デッキを変更しました", change);
                // The deck just chosen, chosen again: not sent.
                Assert.Single(Activities(server).Split('\n'), a => a.Contains("010511"));

                // Holding the first card icon opens its detail, where the favorite toggle is
                // pressed.
                var deck = TestScene.Commands("click UIDialogEquipMyPage.OnClick_AttackDeckEdit\nwait 300\nread labelDeckName\n"
                    + "hold UIPartsCardIcon_1\nwait 100\nread labelName\nclick UIDialogCardDetail.OnClick_Favorite\nwait 100\n");
                Assert.Contains("[Player] screen Deck/UIScreenDeckTop", deck);
                Assert.Contains("labelDeckName: 武器デッキ 1", deck);
                Assert.Contains("labelName: アイスロッド", deck);
                // The favorite state is checked on the user card held by the master data, not only
                // on the screen; its request is 010701.
                Assert.True(masterDataManager.Instance.GetUserCard(6002).IsFavorite);
                var activities = Activities(server);
                Assert.Contains("010511", activities);
                Assert.Contains("010701", activities);

                // Deck edit: the icon's slot takes another card; then every card taken off is refused.
                var edit = TestScene.Commands("click UIDialogCardDetail.OnClick_BackButton\nwait 100\ntap UIPartsCardIcon_1\nwait 300\nread labelCostNum\n");
                // Each Icon call searches the scene built by the commands run before it, so the
                // edit is split into three Commands calls and their printouts joined.
                edit += TestScene.Commands("tap " + Icon(6003) + "\nwait 100\nclick UIPartsDeckEdit.OnClick_OK\nwait 300\nread mainLabel\ntap closeButton\nwait 100\n"
                    + "click UIScreenDeckTop.OnClick_DeckEditBulk\nwait 300\n");
                // Tapping both equipped cards in the bulk edit takes every card off, which the OK
                // button refuses with the message checked below.
                edit += TestScene.Commands("tap " + Icon(6001) + "\nwait 30\ntap " + Icon(6002) + "\nwait 30\nclick UIPartsDeckEdit.OnClick_OK\nwait 100\nread mainLabel\n");
                Assert.Contains("labelCostNum: 10", edit);
                // The accepted edit sends deck type 1, number 1, with a list that begins 6001,
                // 6003 and an empty 0 slot.
                Assert.Contains("\"010501\":{\"deckType\":1,\"deckNum\":1,\"deckList\":[6001,6003,0", Activities(server));
                Assert.Contains("mainLabel: 装備を変更しました", edit);
                Assert.Contains("mainLabel: 最低1つの武具を装備してください", edit);

                // The weapon screen, which only a banner's redirect opens, and back.
                var weapon = TestScene.Commands("tap closeButton\nwait 100\nclick UIFaceFooter.OnClick_Home\nwait 300\nclick UIScreenMyPage.OnClick_Social\nwait 600\n"
                    + "click UIPartsBannerSocialBase.OnClick_Banner\nwait 300\nclick UIScreenWeapon.OnClick_BackButton\nwait 300\n");
                // Back from the weapon screen returns to my page, the screen the banner was opened
                // from.
                Assert.Contains("[Player] screen UIScreenWeapon", weapon);
                Assert.Equal("UIScreenMyPage", RsGUIManager.LatestScreen.name);

                // The material screen: the empty second action slot takes Fire Rain beside Power Strike, and the deck is sent.
                var material = TestScene.Commands("click UIFaceFooter.OnClick_MyStatus\nwait 300\nclick UIScreenMyStatus.OnClick_MaterialDetail\nwait 200\nread labelActCurrentDeck\n"
                    + "click UIDialogEquipMaterial.OnClick_AttackDeckEdit\nwait 400\nclick UIPartsMaterialDeckListItem.OnClick_Change\nwait 300\n"
                    + "tap UIPartsMaterialListItem1\nwait 30\nread matSummaryAfter/Label_MaterialName\nclick UIScreenMaterialTop.OnClick_FooterEditButton\nwait 300\n");
                // The material detail reads 1/2 action slots in use before the edit.
                Assert.Contains("[Player] screen Deck/UIScreenMaterialTop", material);
                Assert.Contains("labelActCurrentDeck: 1/2", material);
                Assert.Contains("matSummaryAfter/Label_MaterialName: Fire Rain", material);
                // The sent deck lists both actions in slot order, with deck type and number after
                // the list.
                Assert.Contains("\"AB0102\":{\"deckList\":[6501,6502],\"deckType\":1,\"deckNum\":1}", Activities(server));
            }
        }

        [Fact]
        public void ADeckChangeThatTheServerRefusesKeepsTheDeckAndTheLoadingIndicator()
        {
            // Boots with the default replies, so only the wrapped answer below changes what the
            // server returns.
            using (var server = TestScene.Boot())
            {
                TestScene.Commands(ToMyPage);
                // The defence deck number before the refused change, kept to compare after it.
                var deck = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
                // The server refuses the deck change (E-AL23, the event has ended), which goes straight to the error callback.
                var files = server.Answer;
                // The saved answer is captured before Answer is replaced, so non-deck forms still
                // get the file replies rather than calling this lambda again. Only forms whose
                // activity contains 010511 get the error dictionary with the status, subject and
                // message.
                server.Answer = form => form["activityList"].Contains("\"010511\"")
                    ? new System.Collections.Generic.Dictionary<string, object> { { "venus_status", (int)APIRequestResult.STATUS.ERROR }, { "subject", "E-AL23" }, { "message", "The event has ended." } }
                    : files(form);
                // Repeats the defence deck change from the deck test, this time ending at the
                // refused request.
                TestScene.Commands("click UIScreenMyPage.OnClick_Equip\nwait 200\nclick UIDialogEquipMyPage.OnClick_DeffenceDeckChange\nwait 300\ntap buttonSelect\nwait 100\n");
                // Exactly one deck change form reached the server: the refusal is not followed by
                // a resend.
                Assert.Single(server.Forms, f => f["activityList"].Contains("\"010511\""));
                // The refused change leaves the master data's defence deck number as it was
                // before.
                Assert.Equal(deck, masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum);
                // The loading indicator is still shown after the error.
                Assert.True(APIAgent.Instance.ShowLoadingDialog);
            }
        }
    }
}
