// The game's prefabs in the Unity player stand-in. Prefab files are art and are not here: a prefab that
// Resources loads is a blank placeholder that carries the script its name names (the game's class of that
// name), with a blank child for each serialized field of a component or GameObject type, named after the
// field, so that the script's own code runs on it. A prefab id that is no class name takes the script that
// its callers take from it, from the table below, with the serialized values the code implies.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Player
{
    static class Prefabs
    {
        static readonly Assembly game = typeof(StartupScene).Assembly;

        /// <summary>The scripts of the prefab ids whose callers take another class from them than the one the id names.</summary>
        static readonly Dictionary<string, string> scripts = new Dictionary<string, string>
        {
            { "UIDialogQuestAreaClear1", "UIDialogQuestAreaClear" }, { "UIDialogQuestAreaClear2", "UIDialogQuestAreaClear" },
            { "UIScreenMaterial2", "UIScreenMaterialTop" }, { "UIScreenMetalRashQuest", "UIScreenMetalRushQuest" },
            { "UIDialogOpningOptuion", "UIDialogOpningOption" }, { "UIdialogShop", "UIDialogShop" }, { "UIdialogSummonDetails", "UIDialogSummonDetails" },
            { "UIDialogSmithExtend", "UIDialogSmithExtendArms" }, { "UIDialogPVPNextLeague", "UIDialogPVPRankListDialog" },
            { "UIDialogAssetBundleDownload_UpdateTAIOU", "UIDialogAssetBundleDownload" },
            { "UIDialogEventJokerHouseGetSpecialItem_BU0303", "UIDialogJokerHouseGetSpecialItem" },
            { "UIAnimationGuildBattleOpenEffect01", "UIAnimationGuildBattleOpenEffect" },
            { "UIDialogLoginBonusFirst", "UIDialogLoginBonus" }, { "UIDialogLoginBonus2Day", "UIDialogLoginBonus" },
            { "UIDialogLoginBonusWith15Days", "UIDialogLoginBonus" }, { "UIDialogLoginBonusNormal", "UIDialogLoginBonus" },
            { "UIAnimationGetItemRecipe", "UIAnimationGetItem" }, { "UIAnimationCommonJobGet_02", "UIAnimationCommonJobGet" },
            { "UIAnimationSubjugationEmergencyOP_CBT", "UIAnimationSubjugationEmergencyOP" },
            { "UIMonsterSubjugationMissonShort", "UIMonsterSubjugationMisson" },
            { "UIPartsCardSummary", "UIViewCardEnhanceSummary" }, { "UIPartsLimitBreakSelectUseCard", "UIViewCardEnhanceSummary" },
            { "UIPartsChatItemJoinGuild", "UIPartsChatItem" }, { "UIPartsChatItemOther", "UIPartsChatItem" },
            { "UIPartsChatItemOtherStamp", "UIPartsChatItem" }, { "UIPartsChatItemSelf", "UIPartsChatItem" },
            { "UIPartsChatItemSelfStamp", "UIPartsChatItem" }, { "UIPartsDoorQuest", "UIPartsEventDoorQuest" },
            { "UIPartsErrandRodoriQuest", "UIPartsEventErrandRodoriQuest" }, { "UIPartsEvoItemIconBlockSummary", "UIPartsEnhanceSelectLimitItem" },
            { "UIPartsFriendListShort", "UIPartsFriendList" }, { "UIPartsGVGAttackResultAbilityEffect2", "UIPartsGVGAttackResultAbilityEffect" },
            { "UIPartsGVGAttackResultCardSkill2", "UIPartsGVGAttackResultCardSkill" }, { "UIPartsGVGCutinItemMax", "UIPartsGVGCutinItem" },
            { "UIPartsGVGCutinItemSupport", "UIPartsGVGCutinItem" }, { "UIPartsGVGTeamResultMemberRear", "UIPartsGVGTeamResultMember" },
            { "UIPartsGVGTimeOver_GPX", "UIPartsGVGTimeOver" }, { "UIPartsGachaLimitDetailItem2", "UIPartsGachaLimitDetailItem" },
            { "UIPartsGachaPanel_001", "UIPartsGachaPanel" }, { "UIPartsGachaPanel_002", "UIPartsGachaPanel" },
            { "UIPartsGachaPanel_003", "UIPartsGachaPanel" }, { "UIPartsGachaPanel_004", "UIPartsGachaPanel" },
            { "UIPartsGachaPanel_005", "UIPartsGachaPanel" }, { "UIPartsGachaPanel_006", "UIPartsGachaPanel" },
            { "UIPartsGachaPanel_007", "UIPartsGachaPanel" },
            { "UIPartsGuildScoutCommon", "UIPartsGuildScoutCommon UIPartsGuildMemberSolicitation" },
            { "UIPartsItemIconBlockDecompoSummary", "UIPartsItemIconBlockSummary" }, { "UIPartsJobLvUpBonusListOff", "UIPartsJobLvUpBonusList" },
            { "UIPartsJokerHouseCardSelect_BU0203", "UIPartsJokerHouseCardSelect" }, { "UIPartsMissionDaily", "UIPartsMission" },
            { "UIPartsMissionLimited", "UIPartsMission" }, { "UIPartsPVPHistoryItem", "__UIPartsPVPHistoryItem" },
            { "UIPartsQuestRewardItem", "UIViewQuestAreaRewardSummary" }, { "UIPartsQuestStageRewardItem", "UIViewQuestStageRewardSummary" },
            { "UIPartsSocialStampOtherItem", "UIViewSocialItemSummary" }, { "UIPartsSocialStampSelfItem", "UIViewSocialItemSummary" },
            { "UIPartsStoryStoryWithoutGlow", "UIPartsStoryStory" },
            { "UIScreenMyPage", "UIScreenMyPage AnimationTransformController" }, { "UIDialogGVGAttackResult", "UIDialogGVGAttackResult AnimationTransformController" },
            { "UIPartsBannerHomeBase", "UIPartsBannerBase" }, { "UIPartsBannerCastleBase", "UIPartsBannerBase" },
            { "UIDialogFriendSort", "UIDialog" },
            { "UIPartsCardDetailStatus", "UIPartsCardDetailStatus UIAnimationCardDetailStatus" },
            { "UIScreenJokerHouseTop", "UIScreenJokerHouseTop UIAnimationJokerHouseTop" },
            { "Stage_a001_01", "FieldObject ScrollableObject" }, { "Effect_ManaDrop_Full", "EffectManaDrop ParticleActivation" },
            { "Effect_Damage_Sword01", "QuestAttackEffect" }, { "Effect_Damage_Sword02", "QuestAttackEffect" }, { "Effect_Damage_Sword03", "QuestAttackEffect" },
            { "UIDialogRaidSupportRequest", "UIDialogRaidSupport" },
            { "UIAnimationRaidAppear_normal", "UIAnimationRaidAppearBase AnimationTransformController" },
        };

        /// <summary>The widgets that a script's object carries beside it, which its code takes with GetComponent.</summary>
        static readonly Dictionary<string, Type[]> widgets = new Dictionary<string, Type[]>
        {
            { "UIPartsPocoSystem", new[] { typeof(UIPanel) } }, { "UIPartsCommonBack", new[] { typeof(UIPanel) } },
            { "UIBadge", new[] { typeof(UILabel) } }, { "UIDragDrawer", new[] { typeof(UIPanel), typeof(BoxCollider) } },
            { "UICompositeToggle", new[] { typeof(BoxCollider) } }, { "UICompactToggle", new[] { typeof(BoxCollider) } },
            { "UITableViewWrapper", new[] { typeof(UIPanel), typeof(UIScrollView) } },
            { "ParticleActivation", new[] { typeof(ParticleSystem) } }, { "UIPartsQuestCardSelect", new[] { typeof(UIPanel) } },
            { "UIPartsPresent", new[] { typeof(UIWidget) } }, { "UIPartsGVGFormationUser", new[] { typeof(UIWidget) } }, { "UIPartsMission", new[] { typeof(UIWidget) } }, { "UIPartsMissionNormal", new[] { typeof(UIWidget) } },
            { "UIPartsCardDetailStatus10", new[] { typeof(UIPanel) } }, { "UIPartsDeckListItem", new[] { typeof(UIWidget) } },
            { "UIPartsMaterialDeckListItem", new[] { typeof(UIWidget) } },
            { "UIPartsGuildMemberList", new[] { typeof(UIWidget) } }, { "UIPartsGuildPostList", new[] { typeof(UIWidget) } }, { "UIPartsGuildPostMember", new[] { typeof(UIWidget) } },
            { "UIPartsGuildApplyCommon", new[] { typeof(UIWidget) } }, { "UIScrollView", new[] { typeof(UIPanel) } },
            { "UIPartsSmithCommonResult", new[] { typeof(UIPanel) } }, { "UIPartsGVGTargetItemEffectContainer", new[] { typeof(UIWidget) } },
            { "UIPartsTalkWindow", new[] { typeof(UIWidget) } }, { "UIPlayBlackMask", new[] { typeof(UIPanel) } },
            { "UICanvasPVPLeagueUp", new[] { typeof(AnimationTransformController) } },
        };

        /// <summary>The scripts whose children are the ones their code makes (a banner setting counts its banners): their
        /// parts sit beside them.</summary>
        static readonly HashSet<string> makersOfChildren = new HashSet<string> { "UIBannerSetting" };

        /// <summary>The transitions whose end calls back their script (the field, the handler of its OnShown and, if any, of its
        /// OnHidden), as the prefabs wire them.</summary>
        static readonly Dictionary<string, string> transitionEnds = new Dictionary<string, string>
        {
            { "UIScreenGuildInformationTop", "transitionGuildLogo Callback_TransitionEnd" },
            { "UICanvasJobTop", "transitionEnhance Callback_TransitionShowEnd Callback_TransitionHideEnd" },
            { "UIPartsJobSelect", "transitionMain Callback_TransitionShowEnd Callback_TransitionHideEnd" },
            { "UIScreenMyPage", "transitionBg menuBgTransitionShowEndt menuBgTransitionHideEnd" },
        };

        /// <summary>The serialized values that the code implies for a prefab's script.</summary>
        static readonly Dictionary<string, Action<Component>> values = new Dictionary<string, Action<Component>>
        {
            // The header's summary shows the player's name, level and currencies; the card counts are the card inventory's
            // (its summary reads the sorted card lists, which the boot's card reply sets after the user status).
            { "UIFaceHeader", script =>
                {
                    ((UIFace)script).FaceType = UIFace.FACE_TYPE.Header;
                    ((UIFaceHeader)script).viewUserSummary.OwnedCardNumArms = null;
                    ((UIFaceHeader)script).viewUserSummary.OwnedCardNumDeffence = null;
                } },
            // The footer's guard, a collider over its buttons that a screen's talk puts up (off until then).
            { "UIFaceFooter", script =>
                {
                    ((UIFace)script).FaceType = UIFace.FACE_TYPE.Footer;
                    Field<GameObject>(script, "guardCollider").AddComponent<BoxCollider>();
                    Field<GameObject>(script, "guardCollider").SetActive(false);
                } },
            // The main scene's barriers: kept when the screen they hang under is removed, as the screens tagged to hold them
            // are; their full-screen texture, which blocks touches, is the prefab's own (a copy wakes before it is under
            // the UI root, whose size a texture that it made would take).
            { "UIBarrier", script =>
                {
                    ((UIBase)script).attribute = UIBase.UIAttribute.dontRemove;
                    NGUITools.AddWidgetCollider(NGUITools.AddWidget<UITexture>(script.gameObject, int.MaxValue).gameObject);
                } },
            { "UIScreenQuestBattle", script =>
                {
                    Part(script, "questInfo").gameObject.AddComponent<UIWidget>();
                    Part(script, "buttonAutoActive").gameObject.AddComponent<UISprite>();
                    Part(script, "buttonAutoInActive").gameObject.AddComponent<UISprite>();
                    ((UIProgressBar)Part(script, "apBar")).foregroundWidget = Part(script, "apBar").gameObject.AddComponent<UISprite>();
                    Slots(script, 5, "floatManaList");
                    foreach (Component mana in (System.Collections.IList)Field(script, "floatManaList")) mana.gameObject.AddComponent<UILabel>();
                    // The boss battle's five buttons, sprites to tap.
                    var boss = Part(script, "partsBossBattle");
                    Slots(boss, 5, "buttonQBB");
                    foreach (Component button in (System.Collections.IList)Field(boss, "buttonQBB"))
                    {
                        button.gameObject.AddComponent<UISprite>();
                        button.gameObject.AddComponent<BoxCollider>();
                    }
                } },
            // The tutorial's quest battle screen has the quest's parts.
            { "UIScreenTutorialQuestBattle", script => values["UIScreenQuestBattle"](script) },
            // The recovery dialog's sub-banner is a button, which the dialog wires to the banner it shows.
            { "UIDialogStatusRecovery", script =>
                {
                    Part(script, "toggleElixirIcon").gameObject.AddComponent<UISprite>();
                    Part(script, "Texture_SubBanner").gameObject.AddComponent<BoxCollider>();
                    Part(script, "Texture_SubBanner").gameObject.AddComponent<UIButtonTween>();
                } },
            { "UIAnimationQuestShutter", script => { Shows(script, "shutterToggle", "animClose", "ObjQuestClose", "animOpen", "ObjQuestOpen"); } },
            // The card choice's three cards (left, centre, right) and its BP bar's foreground.
            { "UIPartsQuestCardSelect", script =>
                {
                    Slots(script, 3, "cardItemTexture", "cardItemName", "getItemTexture");
                    ((UIProgressBar)Part(script, "progressBarBP")).foregroundWidget = Part(script, "progressBarBP").gameObject.AddComponent<UISprite>();
                } },
            { "UIPartsWorldAreaListItem", script => Slots(script, 5, "questNumberList") },
            { "UIPartsWorldQuestListItem", script => Part(script, "controllerClear").gameObject.AddComponent<AnimationTransform>() },
            { "UIPartsWorldStageListItem", script => Slots(script, 5, "questListParent", "questClearToggle", "questFocusEffect", "particlePlusList") },
            // A talk's choices: three buttons, each with its label and collider (the ones past the choices are hidden).
            { "UIPartsTutorialSelectionBtn", script =>
                {
                    var buttons = new UIButtonTween[3];
                    var labels = new UILabel[3];
                    for (int i = 0; i < 3; i++)
                    {
                        var button = new GameObject("Choice" + i);
                        button.transform.parent = script.transform;
                        button.AddComponent<BoxCollider>();
                        buttons[i] = button.AddComponent<UIButtonTween>();
                        labels[i] = button.AddComponent<UILabel>();
                    }
                    typeof(UIPartsTutorialSelectionBtn).GetField("buttonList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, buttons);
                    typeof(UIPartsTutorialSelectionBtn).GetField("labelList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, labels);
                } },
            // The way to my status, which removes the status screen and asks for it again, is kept out of the screen
            // history (the back from the status screen would come back to it and be sent on to the status again).
            { "UIScreenGoStatus", script => ((UIBase)script).attribute |= UIBase.UIAttribute.dontHistory },
            // The rename dialog checks the name as it is typed; its confirm button is the toggle whose first state turns its
            // collider off (an empty name), the others on (to apply, to go to the shop).
            { "UIDialogProfileChangeUserName", script => {
                Field<UIInput>(script, "inputUserName").onChange.Add(new EventDelegate((MonoBehaviour)script, "OnValidate_InputName"));
                var button = Field<UICompositeToggle>(script, "toggleEnable");
                var message = button.gameObject.AddComponent<UIButtonMessage>();
                message.target = script.gameObject;
                message.functionName = "OnClick_ApplyConfirm";
                button.toggleList[0].enableCollider = false;
            } },
            // The comment dialog's input counts and checks the comment as it is typed; its label is one line high (a comment
            // that makes it taller than 96 is refused).
            { "UIDialogProfileCommentEdit", script => {
                Field<UIInput>(script, "inputComment").onChange.Add(new EventDelegate((MonoBehaviour)script, "CommentChanged"));
                Field<UILabel>(script, "labelComment").height = 32;
            } },
            // The sound settings' sliders hand their value to the dialog as they change.
            { "UIDialogSettingSound", script => {
                foreach (var slider in new[] { "SliderBgm", "SliderSe" })
                    Field<UISlider>(script, slider).onChange.Add(new EventDelegate((MonoBehaviour)script, slider == "SliderBgm" ? "OnSliderChange_BGM" : "OnSliderChange_SE", new EventDelegate.Parameter(Field<UISlider>(script, slider), "value")));
            } },
            // The profile's three message slots, each with its name, message and time labels, its sender's button and icon;
            // its summary's comment as wide as the dialog's own comment label is made for the player's profile.
            { "UIDialogCommonProfile", script => {
                var summary = Field<UIViewUserProfileSummary>(script, "viewUserProfileSummary");
                Field<UILabel>(summary, "labelComment").width = 464;
                for (int i = 0; i < 3; i++)
                {
                    var slot = new GameObject("FootMsg" + i);
                    slot.transform.parent = script.transform;
                    foreach (var label in new[] { "Label_userName", "Label_Message", "Label_Time" }) Part<UILabel>(slot, label);
                    Field<List<GameObject>>(script, "FootMsgList").Add(slot);
                    Field<List<UIButtonTween>>(script, "buttonProfList").Add(Part<UIButtonTween>(slot, "ButtonProfile"));
                    Field<List<UITexture>>(script, "textureIconList").Add(Part<UITexture>(slot, "TextureIcon"));
                }
            } },
            { "UIPartsShop", script => script.gameObject.AddComponent<UIWidget>() },
            // The medal lists: a scroll panel, a table and a toggle state for each medal (MEDAL_TYPE_INDEX); an item row (Row) with a
            // new mark for each of its layouts (TOGGLE_LIST_TYPE).
            { "UIDialogCoinExchangeList", script => { Children(script, "autoTableListParentArray", 3); Children(script, "panelScrollArray", 3); Toggle(script, "toggleMedalType", 3); } },
            { "UIPartsExchangeItem", script => { Row(script, "OnClick_Detail"); Children(script, "toggleNewMarkList", 3); } },
            // The black market's badge is its label's; a limited shop row is a widget and its own button (Row).
            { "UIScreenBlackMarketTop", script => script.transform.Find("badgeMarket").gameObject.AddComponent<UILabel>() },
            { "UIPartsBlackMarketItemBuyList", script => Row(script, "OnClick_Item") },
            // A ticket banner is a widget; an arms row (Row).
            { "UIPartsExchangeTicketBanner", script => script.gameObject.AddComponent<UIWidget>() },
            { "UIPartsExchangeTicketArms", script => Row(script, "OnClick_Parts") },
            // A card's detail in a ticket exchange: the exchange's confirm toggle, on or off.
            { "UIPartsCardDetailStatus", script => { if (script is UIPartsCardDetailStatus) Toggle(script, "Toggle_ticketExchangeConfirm", 2); } },
            // The no-guild dialog's recommended guilds: three summaries, each its own button (the code adds its click and
            // turns off the collider of an empty one).
            { "UIDialogMypageNoGuildData", script =>
                {
                    Children(script, "viewGuildSummaryList", 3);
                    foreach (var view in ((UIDialogMypageNoGuildData)script).viewGuildSummaryList)
                    {
                        view.gameObject.AddComponent<BoxCollider>();
                        view.gameObject.AddComponent<UIButtonTween>();
                        Fill(view, 1, script);
                    }
                }
            },
            // The guild member dialog's character is a Spine skeleton drawn in NGUI.
            { "UIDialogGuildMember", script =>
                {
                    var character = (GameObject)typeof(UIDialogGuildMember).GetField("SkelCharacter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
                    character.AddComponent<SkeletonAnimation>();
                    character.AddComponent<NGUIForSpine>();
                }
            },
            // A guild search result's row (Row).
            { "UIPartsGuildListItem", script => Row(script, "OnClick_Item") },
            // The guild information's guide, who loads her skeleton as she starts (its Init waits for it).
            { "UIDialogGuildInformationTop", script => Guide(script) }, { "UIScreenGuildInformationTop", script => Guide(script) },
            // The ranking's left and right tabs and their active marks, which the code indexes from the first.
            { "UIDialogCommonRanking", script => { foreach (var tabs in new[] { "toggleTabL", "toggleTabLActive", "toggleTabR", "toggleTabRActive" }) Children(script, tabs, 1); } },
            // A message's buttons: yes and close confirm (OK), no cancels; each with its collider.
            { "UIDialogMsg", script =>
                {
                    foreach (var button in script.GetComponentsInChildren<UIButtonTween>(true))
                    {
                        if (button.name != "yesButton" && button.name != "noButton" && button.name != "closeButton") continue;
                        button.gameObject.AddComponent<BoxCollider>();
                        if (button.name == "noButton") button.preset = UIButtonTween.Preset.Cancel;
                        EventDelegate.Add(button.CallbackOnClick, new EventDelegate((MonoBehaviour)script, button.name == "noButton" ? "OnClick_BackButton" : "OnClick_OKButton"));
                    }
                }
            },
            // The web view dialog's parts, one for each of its part types (UIDialogWebView.ePartsType), each a page with its web view.
            { "UIDialogWebView", script =>
                {
                    var list = (List<UIWebViewParts>)typeof(UIDialogWebView).GetField("PartsList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
                    foreach (var type in Enum.GetNames(typeof(UIDialogWebView.ePartsType)))
                    {
                        var page = new GameObject(type);
                        page.transform.parent = script.transform;
                        var parts = (UIWebViewParts)Group(new UIWebViewParts(), page.transform);
                        parts.Parent = page;
                        list.Add(parts);
                    }
                }
            },
            // The social top's banner is the social carousel (UIBannerSetting's place 2, UIPartsBannerSocialBase).
            { "UIScreenSocialTop", script => typeof(UIBannerSetting).GetField("displayPlaceIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script.transform.Find("toggleBanner").GetComponent<UIBannerSetting>(), 2) },
            // The confirmation shows or hides the note and each currency's button by its frame, the parent of the label and button.
            { "UIDialogGachaCommonConfirm", script => Framed(script, "LabelNoteText", "MultiCrystalBlueBtn", "MultiCrystalRedBtn") },
            // The ten-draw result copies its template row, a result part whose card picture opens the card's detail.
            { "UIDialogGachaRareResult", script => Part(script, "ListOriginal", "UIPartsGachaRareResultList").transform.Find("Texture_Card").gameObject.AddComponent(game.GetType("UIAnimationCardDetailButton")) },
            // The draw's bonus list is a table copied into a scrolled panel, between its top and bottom markers.
            { "UIDialogGachaAttributeBackToTop", script =>
                {
                    script.transform.Find("ListBoxOriginal").gameObject.AddComponent<UITable>();
                    var list = script.transform.Find("ListBoxParent").gameObject;
                    list.AddComponent<UIPanel>();
                    list.AddComponent<UIScrollView>();
                } },
            // The deck top's icons call the screen's handlers with the icon: a tap edits that slot, a long press shows the card.
            { "UIScreenDeckTop", script =>
                {
                    var trigger = script.transform.Find("partsDeckTop/trigger").GetComponent<UIPageTrigger>();
                    trigger.onIconClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_Icon"));
                    trigger.onIconLongPress.Add(new EventDelegate((MonoBehaviour)script, "OnLongPress_Icon"));
                    // The edit view's row: a widget in the edit view whose icons call the edit view's handlers.
                    var edit = script.transform.Find("partsDeckEdit").GetComponent<UIPartsDeckEdit>();
                    var row = edit.transform.Find("PartsPrefab").GetComponent<UIPartsCardInventoryLine>();
                    UnityEngine.Object.DestroyImmediate(row.transform.Find("ParentInventory2").gameObject);
                    typeof(UIPartsCardInventoryLine).GetField("ParentInventory2", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(row, edit);
                    row.gameObject.AddComponent<UIWidget>();
                    var rowTrigger = row.gameObject.AddComponent<UIPageTrigger>();
                    rowTrigger.onIconClick.Add(new EventDelegate(edit, "OnClick_Icon"));
                    rowTrigger.onIconLongPress.Add(new EventDelegate(edit, "OnLongPress_Icon"));
                } },
            // The inventory's row: a widget whose icons call the inventory's OnClick_Icon, in no deck editor.
            { "UIDialogCommonCardInventory", script =>
                {
                    var row = script.transform.Find("PartsPrefab").gameObject;
                    UnityEngine.Object.DestroyImmediate(row.transform.Find("ParentInventory2").gameObject);
                    row.AddComponent<UIWidget>();
                    row.AddComponent<UIPageTrigger>().onIconClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_Icon"));
                } },
            // The smith's level-up and skill buttons, and the confirm buttons of their dialogs.
            { "UIDialogEnhanceBaseCard", script => { Button(script, "toggleButtonLvup", "OnClick_LeftButton"); Button(script, "toggleButtonSkill", "OnClick_RightButton"); } },
            { "UIDialogSmithEnhanceSelect", script => ExecButton(script) },
            { "UIDialogSmithEnhanceSelectSkill", script => ExecButton(script) },
            // The limit break's material cards are buttons on their icons; its stars are sprites that tween in.
            { "UIPartsLimitBreakSelectUseCard", script => ((UIViewCardEnhanceSummary)script).textureIcon.gameObject.AddComponent<UIButtonTween>() },
            { "UIDialogLimitBreakSelectUseCard", script => Stars(script) },
            { "UIPartsSmithEnhanceSelectLimitArms", script => { ExecButton(script); Stars(script); } },
            // The job canvas's avatar select and job change buttons, whose handlers its parts wire.
            { "UIScreenMyStatus", script =>
                {
                    foreach (var name in new[] { "toggleAvatarSelect", "toggleJobChange" })
                    {
                        var toggle = script.transform.Find("canvasJobTop/" + name).GetComponent<UICompactToggle>();
                        toggle.gameObject.AddComponent<UIButtonTween>();
                        toggle.SetCollisionCheckboxMode();
                    }
                } },
            // A job list's row and an avatar slot are buttons.
            { "UIPartsJobList", script => Row(script, "OnClick_Select") },
            { "UIPartsJobAvatarSelect", script => Button(script, "buttonSelectList", "OnClick_SelectList") },
            // The level-up's rows in its ability grid: one for each ability a level unlocks (levels 2 to 10), the
            // master bonus and the extra bonus.
            { "UIDialogJobLvUp", script =>
                {
                    var grid = Field<UIGrid>(script, "gridAbilityList");
                    var rows = Field<List<UIPartsJobLvUp>>(script, "m_PartsJobLvUpList");
                    for (int i = 0; i < 11; i++)
                    {
                        rows.Add(Part<UIPartsJobLvUp>(grid.gameObject, "UIPartsJobLvUp" + i));
                        Fill(rows[i], 1, script);
                    }
                } },
            // The job get's standing avatar is a Spine skeleton.
            { "UIAnimationCommonJobGet_02", script => Field<GameObject>(script, "_SpineAvatar").AddComponent<SkeletonAnimation>() },
            // A card icon is itself the button tapped, and held (its long press shows the card).
            { "UIPartsCardIcon", script =>
                {
                    Own(script, "_button");
                    script.GetComponent<UIButtonTween>().callbackMask |= UIButtonTween.CallbackMask.LongPress;
                } },
            // The step-up's step, button and title toggles and its price labels, one for each of its kinds (SR, SSR).
            { "UIScreenGachaStepUp", script => { foreach (var kinds in new[] { "toggleSteps", "toggleButtons", "toggleButtonTitles", "labelHas_Do", "labelHas_DoNot" }) Children(script, kinds, 2); } },
            // The avatar gacha's layout of two jobs (pattern 0): its canvas and its pattern, with an avatar item for each job's
            // card, and each job's image, count labels and grid.
            { "UIScreenGachaAvatar", script =>
                {
                    Children(script, "ListCanvas", 1);
                    Fill(((UICanvasWidgetBase[])script.GetType().GetField("ListCanvas", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script))[0], 1, script);
                    Children(script, "layout", 1);
                    var pattern = ((UIPartsGachaAvatarPattern[])script.GetType().GetField("layout", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script))[0];
                    Fill(pattern, 1, script);
                    foreach (var job in new[] { "List_1", "List_2" })
                    {
                        Children(pattern, job, 1);
                        foreach (var item in Field<List<UIPartsGachaAvatarItem>>(pattern, job)) Fill(item, 2, script);
                    }
                    foreach (var perJob in new[] { "gridList", "texMainImageList", "labelGetNumList", "labelTypeNumList", "labelAttackNumList", "labelDefenceNumList" }) Children(pattern, perJob, 2);
                } },
            // The avatar's detail shows its skeleton in NGUI (NGUIForSpine beside it).
            { "UIDialogGachaAvatarDetail", script => Field<SkeletonAnimation>(script, "skelAvatar").gameObject.AddComponent<NGUIForSpine>() },
            // The avatar result copies its avatar row (a panel that is dragged in the list, its result part with the line under
            // it) and its orb row into a copy of its list box (a table that scrolls), within its framed, scrolled list.
            { "UIDialogGachaResultAvatar", script =>
                {
                    foreach (var original in new[] { "ListAvatarOriginal", "ListOrbOriginal" })
                    {
                        var row = Part(script, original, "UIPartsGachaAvalonResultAvatarList");
                        row.gameObject.AddComponent<UIPanel>();
                        row.gameObject.AddComponent<UIDragScrollView>();
                        ((UIPartsGachaAvalonResultAvatarList)row).goLine_Orb.AddComponent<UISprite>();
                    }
                    var box = script.transform.Find("ListBoxOriginal").gameObject;
                    box.AddComponent<UITable>();
                    box.AddComponent<UIScrollView>();
                    var list = script.transform.Find("ListBoxParent").gameObject;
                    list.AddComponent<UIPanel>();
                    list.AddComponent<UIScrollView>();
                    foreach (var frame in new[] { "DialogFrameObject", "InnerFrameObject" }) script.transform.Find(frame).gameObject.AddComponent<UISprite>();
                } },
            // The gacha message's button is the sprite that closes it, with its label.
            { "UIDialogMsgGacha", script =>
                {
                    var button = Field<UISprite>(script, "sprButton1").gameObject;
                    Part<UILabel>(button, "Label");
                    button.AddComponent<BoxCollider>();
                    button.AddComponent<UIButtonTween>().CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_BackButton"));
                } },
            // A gacha banner is itself the widget the top fades in and the collider tapped, whose OnClick its script takes.
            { "UIPartsGachaPanel_001", script => Own(script, "widget", "boxCollider") },
            { "UIPartsGachaPanel_002", script => Own(script, "widget", "boxCollider") },
            { "UIPartsGachaPanel_003", script => Own(script, "widget", "boxCollider") },
            // A rainbow orb arms row and an evolution fountain's arms are widgets and their own buttons (Row).
            { "UIPartsOrbExchangeItem", script => Row(script, "OnClick_Parts") },
            { "UIPartsEvolutionRingTableItem", script => Row(script, "OnClick_Parts") },
            // The evolution fountain shows its background, which it hides while the evolution plays.
            { "UIScreenEvolutionFountain", script => typeof(UIScreen).GetField("BaseBackground", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, "EvolutionFountain") },
            // A joker room's fourteen cards (the joker is the fourteenth): each a toggle with its suit and number.
            { "UIDialogJokerHouseRoom", script => { Children(script, "cardList", 14); Children(script, "suitList", 14); Children(script, "labelList", 14); } },
            // The area monsters' page of four raids in the grid the top centres; each raid is its icon and a button that calls
            // the top's handler with the raid boss the code gives it (its command).
            { "UIScreenAreaMonsterTop", script =>
                {
                    var page = new GameObject("RaidGroup0");
                    page.transform.parent = script.transform.Find("gridRaid");
                    ((List<GameObject>)Field(script, "objectRaidGroupList")).Add(page);
                    for (int i = 0; i < 4; i++)
                    {
                        var raid = new GameObject("Raid" + i);
                        raid.transform.parent = page.transform;
                        raid.AddComponent<BoxCollider>();
                        var button = raid.AddComponent<UIButtonTween>();
                        button.preset = UIButtonTween.Preset.Custom;
                        button.CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_RaidDetail", new EventDelegate.Parameter(button, "commandValue")));
                        ((List<GameObject>)Field(script, "objectRaidList")).Add(raid);
                        ((List<UITexture>)Field(script, "textureRaidList")).Add(raid.AddComponent<UITexture>());
                    }
                } },
            // A raid's detail pages, one for each raid, in the grid it centres.
            { "UIDialogAreaMonsterDetail", script =>
                {
                    var views = (List<UIViewRaidSubjugationStatusSummary>)Field(script, "viewRaidList");
                    for (int i = 0; i < 4; i++)
                    {
                        var view = new GameObject("viewRaid" + i);
                        view.transform.parent = script.transform.Find("gridRaid");
                        views.Add(view.AddComponent<UIViewRaidSubjugationStatusSummary>());
                        Fill(views[i], 1, script);
                    }
                } },
            // The full moon's stair choices after a floor's clear: left, centre and right.
            { "UIPartsFullMoonStairSelect", script => typeof(UIPartsFullMoonStairSelect).GetField("chice", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, new[] { Child(script, "Left"), Child(script, "Center"), Child(script, "Right") }) },
            // The mine found dialog's find icons (a toggle and its animation each): one a find of the day's most (MA0902's 3).
            { "UIDialogMineFound", script => { Children(script, "mineFoundIconToggle", 3); Children(script, "mineFoundIconAnim", 3); } },
            // The metal rush quest screen's effects: one on each of the five areas' treasures and of an area's five stage objects.
            { "UIScreenMetalRashQuest", script => { foreach (var list in new[] { "treasureEffects", "stageEffects" }) for (int i = 0; i < 5; i++) ((List<GameObject>)Field(script, list)).Add(Child(script, list + i)); } },
            // The town's buildings are buttons named UIButton_1 to UIButton_7, each calling the screen's handler with itself.
            { "UIScreenTownEnhanceTop", script =>
                {
                    for (int i = 1; i <= 7; i++)
                    {
                        var building = new GameObject("UIButton_" + i);
                        building.transform.parent = script.transform;
                        building.AddComponent<BoxCollider>();
                        var button = building.AddComponent<UIButtonTween>();
                        button.CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_NextAction", button));
                    }
                } },
            // The joker's four room cards (JokerAreaIndex's order), buttons whose own command is the room (11-14), each calling
            // the screen's handler with itself.
            { "UIScreenJokerHouseTop", script =>
                {
                    // The top's animation: the emblem and the joker play their motions, the emblem's effect its particles.
                    if (script is UIAnimationJokerHouseTop)
                    {
                        foreach (var name in new[] { "IconEmblem", "AvatarJoker" }) script.transform.Find(name).gameObject.AddComponent<AnimationTransformController>();
                        script.transform.Find("IconEmblemFx").gameObject.AddComponent<ParticleActivation>();
                        return;
                    }
                    var rooms = (List<UIButtonTween>)typeof(UIScreenJokerHouseTop).GetField("roomSelectButtons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
                    foreach (var name in new[] { "RoomDiamond", "RoomClover", "RoomSpade", "RoomHeart" })
                    {
                        var room = new GameObject(name);
                        room.transform.parent = script.transform;
                        room.AddComponent<BoxCollider>();
                        var button = room.AddComponent<UIButtonTween>();
                        button.preset = UIButtonTween.Preset.Custom;
                        button.commandValue = 11 + rooms.Count;
                        button.CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_Room", button));
                        rooms.Add(button);
                    }
                } },
            { "UIPartsGachaPanel_004", script => Own(script, "widget", "boxCollider") },
            { "UIPartsGachaPanel_005", script => Own(script, "widget", "boxCollider") },
            { "UIPartsGachaPanel_006", script => Own(script, "widget", "boxCollider") },
            { "UIPartsGachaPanel_007", script => Own(script, "widget", "boxCollider") },
            // The material dialog's two action and two support slots (the avatars' ability slots): a toggle and an icon each.
            { "UIDialogEquipMaterial", script => { foreach (var slots in new[] { "toggleActMaterialList", "toggleSupMaterialList", "iconActMaterialList", "iconSupMaterialList" }) Children(script, slots, 2); } },
            // A material edit list's row is a widget and its own button.
            { "UIPartsMaterialListItem", script => Row(script, "OnClick_Icon") },
            // The battle league's results of today: a toggle (none, win, lose) for each of the day's battles (TodayBattle.BATTLE_NUM);
            // the wins left to the next league, drawn twice for its glow.
            { "UIScreenBattleLeague", script =>
                {
                    ((UIScreenBattleLeague.TodayBattle)typeof(UIScreenBattleLeague).GetField("todayBattle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script)).todayResults
                        = Array.ConvertAll(new int[UIScreenBattleLeague.TodayBattle.BATTLE_NUM], _ => States(Child(script, "todayResult").AddComponent<UICompositeToggle>(), 3));
                    Children(script, "TM_LeftBattleNumEffect", 2);
                } },
            // A guild member's slot in the battle formation: its button (which the formation wires) carries the collider it turns on.
            { "UIPartsGVGFormationUser", script =>
                {
                    var slot = (UIPartsGVGFormationUser)script;
                    UnityEngine.Object.DestroyImmediate(slot.buttonCollider.gameObject);
                    slot.buttonObj.gameObject.AddComponent<UIWidget>();
                    slot.buttonCollider = slot.buttonObj.gameObject.AddComponent<BoxCollider>();
                } },
            // A guild battle target's row pages its effects, as icons and as texts: a first page of three slots each, which it copies.
            { "UIPartsGVGTargetItem", script =>
                {
                    Slots(script, 1, "EffectIconContainer", "EffectContainer");
                    foreach (var pages in new[] { "EffectIconContainer", "EffectContainer" }) Slots(Field<List<UIPartsGVGTargetItemEffectContainer>>(script, pages)[0], 3, "ItemList");
                } },
            // The guild battle's live list and ability list copy their row; a live row writes its message and time in one label each.
            { "UIDialogGVGLiveList", script => Slots(Part(script, "PartsPrefab", "UIPartsGVGLiveItem"), 1, "listLabel_Message", "listLabel_Time") },
            { "UIDialogGVGAbilityList", script => Part(script, "PartsPrefab", "UIPartsGVGAbilityItem") },
            // An opponent's row is a widget and its own button, which the enemy list wires.
            { "UIPartsPVPEnemyListItem", script => { script.gameObject.AddComponent<UIWidget>(); script.gameObject.AddComponent<BoxCollider>(); Own(script, "buttonTween"); } },
            // A match result's league-up canvas: its touch closes it, calling the dialog's handler.
            { "UIDialogPVPResult", script => Field<UIButtonTween>(Part(script, "canvasPVPLeagueUp"), "buttonTouch").CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_ClosePVPLeagueUp")) },
            // The back button's toggle switches between its buttons, one for each way back (UIPartsCommonBack.category), each
            // with its collider, calling the part's handler.
            { "UIPartsCommonBack", script =>
                {
                    var toggle = Field<UICompositeToggle>(script, "cToggleButton");
                    typeof(UICompositeToggle).GetField("mToggleType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(toggle, UICompositeToggle.ToggleType.ActiveSwitch);
                    toggle.mToggleList.Clear();
                    foreach (var way in Enum.GetNames(typeof(UIPartsCommonBack.category)))
                    {
                        var button = Part<BoxCollider>(toggle.gameObject, "Back" + way).gameObject.AddComponent<UIButtonTween>();
                        button.CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_back"));
                        toggle.mToggleList.Add(new UICompositeToggle.ToggleData { gameObject = button.gameObject });
                    }
                } },
            // A raid attack's result: its skill and weakness card slots (two decks of 15), the particle it copies onto a weak
            // card, its reward message's canvas with a widget group for each of its sections (title, raid points, first attack
            // reward, chain bonus).
            { "UIDialogRaidAttackResult", script =>
                {
                    Children(script, "SkillCards", 30);
                    Children(script, "WeakCards", 30);
                    Field<ParticleSystem>(script, "ParticleObj").gameObject.AddComponent<ParticleActivation>();
                    var canvas = Field<UIViewRaidBattleResultMessageItem>(script, "m_Reward").canvas;
                    for (int i = 1; i < 4; i++) canvas.AddCntx(new List<UIWidget>(), UICanvasWidgetBase.FADE_TYPE.FADE, UIMotionSupport.SPEED_TYPE.NORMAL, UIMotionSupport.WAIT_TYPE.NORMAL, UIMotionSupport.DELAY_TYPE.NONE);
                } },
            // The tutorial's raid attack result: the same parts.
            { "UIDialogTutorialRaidBattleResult", script => values["UIDialogRaidAttackResult"](script) },
            // The rare raid's emergency opening: its seven steps (PostProc's 0-6), each off until the opening plays it.
            { "UIAnimationSubjugationEmergencyOP", script =>
                {
                    Children(script, "animList", 7);
                    foreach (var step in Field<List<AnimationTransformController>>(script, "animList")) step.gameObject.SetActive(false);
                } },
            // The raid list's panel is the scroll view it puts back at the top; a raid's row (Row) is its battle button.
            { "UIDialogRaidList", script => Field<UIPanel>(script, "uiScrollView").gameObject.AddComponent<UIScrollView>() },
            { "UIPartsRaidList", script => Row(script, "OnClick_ConfirmButton") },
            // A notice banner writes its message into its labels (one here).
            { "UIPartsNotice", script => Children(script, "noticeLabelList", 1) },
            // An alert's buttons, as a message's.
            { "UIAlertMsg", script => values["UIDialogMsg"](script) },
            // The login bonus's normal, weekly and consecutive-day layouts: serialized structs, their parts blank children, as Unity's
            // serializer gives them.
            { "UICanvasLoginBonusNormal", script => { foreach (var parts in new[] { "normalCntx", "weeklyCntx", "continuousCntx" }) StructParts(script, parts); } },
            // A login bonus dialog's pickup canvas, in the dialog, shows the days to the pickup day and its reward.
            { "UIDialogLoginBonusFirst", LoginBonusPickup }, { "UIDialogLoginBonus2Day", LoginBonusPickup },
            { "UIDialogLoginBonusWith15Days", LoginBonusPickup }, { "UIDialogLoginBonusNormal", LoginBonusPickup },
            // The mole game's mole, which the dialog copies into its twelve holes (switched off: each copy is switched on): its
            // animator, its Spine character (a blank skeleton) with its renderer, and its monster, a widget that a tap hits (On_TouchStart).
            { "UIDialogAssetGameMole", script =>
                {
                    var mole = (MoleUnitControl)Part(script, "enemyPrefab", "MoleUnitControl");
                    mole.gameObject.AddComponent<Animator>();
                    var skeleton = Field<SkeletonAnimation>(mole, "skeltonAnimation");
                    skeleton.skeletonDataAsset = new SkeletonDataAsset();
                    var spine = skeleton.gameObject;
                    spine.AddComponent<NGUIForSpine>();
                    spine.AddComponent<MeshRenderer>();
                    mole.monster.AddComponent<UIWidget>();
                    mole.monster.AddComponent<BoxCollider>();
                    var hit = mole.monster.AddComponent<UIButtonMessage>();
                    hit.target = mole.gameObject;
                    hit.functionName = "On_TouchStart";
                    mole.gameObject.SetActive(false);
                } },
        };

        /// <summary>The serialized component fields that refer to the prefab's own object: each takes a component there in
        /// place of its blank child.</summary>
        static void Own(Component script, params string[] fields)
        {
            foreach (var name in fields)
            {
                var f = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var child = ((Component)f.GetValue(script)).gameObject;
                f.SetValue(script, script.gameObject.AddComponent(f.FieldType));
                UnityEngine.Object.DestroyImmediate(child);
            }
        }

        /// <summary>The GameObject field's blank child made the part (a widget with that script) that the code takes from it.</summary>
        static Component Part(Component script, string field, string part)
        {
            var child = script.transform.Find(field).gameObject;
            child.AddComponent<UIWidget>();
            var made = child.AddComponent(game.GetType(part));
            Fill(made, 1, script);
            return made;
        }

        /// <summary>The serialized fields whose parent the code shows or hides: each blank child goes into a frame of its own.</summary>
        static void Framed(Component script, params string[] fields)
        {
            foreach (var name in fields)
            {
                var part = script.transform.Find(name);
                var frame = new GameObject(name + "Frame");
                frame.transform.parent = script.transform;
                part.parent = frame.transform;
            }
        }

        /// <summary>Dresses a prefab as it loads: its scripts, their blank children and their values.</summary>
        public static void Make(GameObject prefab)
        {
            // An ability's skill scene (ability_scene_m's Filename): the skeleton that the raid's command attack finds in it by name.
            if (prefab.name.StartsWith("AbilityScene"))
            {
                var skeleton = new GameObject("SkelCharacterSP1");
                skeleton.transform.parent = prefab.transform;
                skeleton.AddComponent<SkeletonAnimation>();
            }
            string names;
            if (!scripts.TryGetValue(prefab.name, out names)) names = prefab.name;
            foreach (var name in names.Split(' '))
            {
                var type = game.GetType(name);
                if (type == null || type.IsAbstract || !typeof(MonoBehaviour).IsAssignableFrom(type)) continue;
                var script = prefab.AddComponent(type);
                AddWidget(script);
                Fill(script, 0, script);
                Action<Component> set;
                if (values.TryGetValue(prefab.name, out set)) set(script);
                TalkButtons(script);
            }
        }

        /// <summary>A toggle that shows one object of each pair at its index (an active switch); each object holds an
        /// animation that plays as it shows and calls back once done (half a second: the art's steps are not here).</summary>
        static void Shows(Component script, string toggle, params string[] animationsAndObjects)
        {
            var switched = (UICompositeToggle)Part(script, toggle);
            typeof(UICompositeToggle).GetField("mToggleType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(switched, UICompositeToggle.ToggleType.ActiveSwitch);
            switched.mToggleList.Clear();
            for (int i = 0; i < animationsAndObjects.Length; i += 2)
            {
                var animation = (AnimationTransformController)Part(script, animationsAndObjects[i]);
                var shown = (GameObject)Field(script, animationsAndObjects[i + 1]);
                animation.transform.parent = shown.transform;
                animation.CallBackTime = 0.5f;
                shown.SetActive(false);
                switched.AddToggleList(shown);
            }
        }

        /// <summary>The script's serialized part of that name.</summary>
        static Component Part(Component script, string field)
        {
            return (Component)Field(script, field);
        }

        static object Field(Component script, string field)
        {
            return script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(script);
        }

        /// <summary>Fills each serialized list of the script with count slots, blank children (a component of a slot sits
        /// in a holder of its own, as a row's parts do).</summary>
        static void Slots(Component script, int count, params string[] fields)
        {
            foreach (var name in fields)
            {
                var list = (System.Collections.IList)Field(script, name);
                var type = list.GetType().GetGenericArguments()[0];
                for (int i = 0; i < count; i++)
                {
                    var slot = new GameObject(name + i);
                    slot.transform.parent = script.transform;
                    if (type == typeof(GameObject)) { list.Add(slot); continue; }
                    var part = new GameObject(type.Name);
                    part.transform.parent = slot.transform;
                    var component = part.AddComponent(type);
                    AddWidget(component);
                    if (type.Assembly == game) Fill(component, 1, script);
                    list.Add(component);
                }
            }
        }

        static void LoginBonusPickup(Component script)
        {
            var pickup = script.transform.Find("canvasPickup").GetComponent<UICanvasLoginBonusPickup>();
            Children(pickup, "listLabelDays", 1);
            Children(pickup, "listDetailTexture", 1);
        }

        /// <summary>The script's serialized struct or plain class, with a blank child for each of its component or GameObject fields and empty lists.</summary>
        static void StructParts(Component script, string field)
        {
            var f = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            var parts = f.GetValue(script) ?? Activator.CreateInstance(f.FieldType);
            foreach (var part in f.FieldType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (part.FieldType.IsGenericType && part.FieldType.GetGenericTypeDefinition() == typeof(List<>)) part.SetValue(parts, Activator.CreateInstance(part.FieldType));
                if (part.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(part.FieldType)) continue;
                var child = new GameObject(part.Name);
                child.transform.parent = script.transform;
                part.SetValue(parts, part.FieldType == typeof(GameObject) ? (object)child : child.AddComponent(part.FieldType));
            }
            f.SetValue(script, parts);
        }

        static T Field<T>(Component script, string name)
        {
            return (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
        }

        static T Part<T>(GameObject parent, string name) where T : Component
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child.AddComponent<T>();
        }

        static void AddWidget(Component script)
        {
            Type[] types;
            if (widgets.TryGetValue(script.GetType().Name, out types))
                foreach (var type in types)
                    if (script.GetComponent(type) == null) script.gameObject.AddComponent(type);
        }

        /// <summary>A blank child under parent for each component or GameObject field of a serialized plain class, and its
        /// lists empty; the game's scripts on them filled as a script's fields are (two levels down).</summary>
        static object Group(object group, Transform parent, int depth = 2, Component root = null)
        {
            foreach (var f in group.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(group) == null) f.SetValue(group, Activator.CreateInstance(f.FieldType));
                if (f.IsNotSerialized || f.FieldType != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType.IsAbstract)) continue;
                var child = new GameObject(f.Name);
                child.transform.parent = parent;
                if (f.FieldType == typeof(GameObject)) { f.SetValue(group, child); continue; }
                var part = child.AddComponent(f.FieldType);
                AddWidget(part);
                f.SetValue(group, part);
                if (depth < 2 && f.FieldType.Assembly == game) Fill(part, depth + 1, root);
            }
            return group;
        }

        /// <summary>The serialized array or list field of the script, holding that many blank children of its element type.</summary>
        static void Children(Component script, string field, int count)
        {
            var f = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
            var items = Array.CreateInstance(type, count);
            for (int i = 0; i < count; i++)
            {
                var child = new GameObject(field + i);
                child.transform.parent = script.transform;
                items.SetValue(child.AddComponent(type), i);
            }
            f.SetValue(script, f.FieldType.IsArray ? items : Activator.CreateInstance(f.FieldType, items));
        }

        /// <summary>A list's row: a widget that is its own button, calling the script's handler.</summary>
        static void Row(Component script, string handler)
        {
            script.gameObject.AddComponent<UIWidget>();
            script.gameObject.AddComponent<BoxCollider>();
            script.gameObject.AddComponent<UIButtonTween>().CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, handler));
        }

        /// <summary>A navigator's talk button, a widget and its own button calling OnClick_Talk, and the talk's skip button, whose
        /// button the talk takes from its copy (the tops that talk: smith, raid office, castle, colosseum, coin park, black
        /// market, mine and the event tops).</summary>
        static void TalkButtons(Component script)
        {
            if (script.GetType().GetField("TalkButton", BindingFlags.Instance | BindingFlags.NonPublic) == null) return;
            var talk = Field<GameObject>(script, "TalkButton");
            talk.AddComponent<UIWidget>();
            talk.AddComponent<BoxCollider>();
            talk.AddComponent<UIButtonTween>().CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_Talk"));
            Field<GameObject>(script, "SkipButton").AddComponent<UIButtonTween>();
        }

        /// <summary>The guide character of the script's NaviChara field, with her skeleton's file.</summary>
        static void Guide(Component script)
        {
            var guide = (UIPartsTalkCharaEx)script.GetType().GetField("NaviChara", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
            typeof(UIPartsTalkCharaEx).GetField("m_FileName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(guide, "Chara/Noah");
        }

        /// <summary>The toggle that the script's field holds, with that many states.</summary>
        static void Toggle(Component script, string field, int count)
        {
            var toggle = (UICompositeToggle)script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(script);
            toggle.mToggleList.Clear();
            for (int i = 0; i < count; i++) toggle.mToggleList.Add(new UICompositeToggle.ToggleData());
        }

        /// <summary>The button that the script's field holds, wired to the script's handler; a handler that takes the pressed
        /// button's component (as NGUI passes it) gets the one of that type on the button's object.</summary>
        static void Button(Component script, string field, string handler)
        {
            const BindingFlags member = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var go = ((Component)script.GetType().GetField(field, member).GetValue(script)).gameObject;
            var button = go.GetComponent<UIButtonTween>() ?? go.AddComponent<UIButtonTween>();
            var parameters = new List<object>();
            foreach (var parameter in script.GetType().GetMethod(handler, member).GetParameters())
                parameters.Add(go.GetComponent(parameter.ParameterType) ?? go.AddComponent(parameter.ParameterType));
            button.CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, handler, parameters.ToArray()));
            // A button that is a toggle too stays pressable in both states.
            var toggle = go.GetComponent<UICompactToggle>();
            if (toggle != null) toggle.SetCollisionCheckboxMode();
        }

        /// <summary>The smith's confirm button (buttonExecEnhance), which is its toggle too (toggleExecbutton: the handler reads
        /// the pressed button's toggle).</summary>
        static void ExecButton(Component script)
        {
            var button = (Component)script.GetType().GetField("buttonExecEnhance").GetValue(script);
            script.GetType().GetField("toggleExecbutton").SetValue(script, button.gameObject.AddComponent<UICompositeToggle>());
            Toggle(script, "toggleExecbutton", 2);
            Button(script, "buttonExecEnhance", "OnClick_ExecEnhance");
        }

        /// <summary>The limit break's five star sprites (LimitEffectSpriteList), each with its tween.</summary>
        static void Stars(Component script)
        {
            var stars = Field<List<GameObject>>(script, "LimitEffectSpriteList");
            for (int i = 0; i < 5; i++) stars.Add(Part<TweenUI>(script.gameObject, "LimitEffectSprite" + i).gameObject);
        }

        /// <summary>A blank child of the script's object.</summary>
        static GameObject Child(Component script, string name)
        {
            var child = new GameObject(name);
            child.transform.parent = script.transform;
            return child;
        }

        /// <summary>The toggle, with that many blank states.</summary>
        static UICompositeToggle States(UICompositeToggle toggle, int count)
        {
            for (int i = 0; i < count; i++) toggle.mToggleList.Add(new UICompositeToggle.ToggleData());
            return toggle;
        }

        /// <summary>A blank child for each serialized component or GameObject field of the game's script, and so on for
        /// the game's scripts on those children (two levels down); a field of the prefab's own script type is that
        /// script (a part's link back to its screen); empty serialized arrays and lists; the transitions' ends of
        /// transitionEnds. UIBase's own references are set while it runs.</summary>
        internal static void Fill(Component script, int depth, Component root)
        {
            // A table view's children are its rows: its panel and scroll view are the ones it carries, and it has no end markers.
            var table = script as UITableViewController;
            if (table != null) { table.panel = table.GetComponent<UIPanel>(); table.scrollView = table.GetComponent<UIScrollView>(); return; }
            for (var t = script.GetType(); t.Assembly == game && t != typeof(UIBase); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    var type = f.FieldType;
                    // As Unity's serializer gives them, a serialized array or list is never null.
                    if ((type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) && f.GetValue(script) == null)
                        f.SetValue(script, type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type));
                    // A serialized plain class or struct is a new object, as Unity's serializer gives it, with its parts as blank children.
                    if (type.IsClass && type.Assembly == game && type.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
                        && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null && f.GetValue(script) == null
                        || type.IsValueType && !type.IsEnum && type.Assembly == game && type.IsSerializable)
                        f.SetValue(script, Group(Activator.CreateInstance(type, true), script.transform, depth, root));
                    if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)) continue;
                    if (depth > 0 && type == root.GetType()) { f.SetValue(script, root); continue; }
                    // A part's field for a screen or dialog is the one the part is in, or (another prefab) is set by the code
                    // that makes the part; not a new one of its own (the deck edit's parent screen would run a second deck top).
                    if (typeof(UIBase).IsAssignableFrom(type) && (depth > 0 || !(root is UIBase)))
                    {
                        Component owner = null;
                        for (var up = script.transform; owner == null && up != null; up = up.parent) owner = up.GetComponent(type);
                        if (owner != null) f.SetValue(script, owner);
                        continue;
                    }
                    var child = new GameObject(f.Name);
                    child.transform.parent = makersOfChildren.Contains(script.GetType().Name) && script.transform.parent != null ? script.transform.parent : script.transform;
                    if (type == typeof(GameObject)) { f.SetValue(script, child); continue; }
                    var part = child.AddComponent(type);
                    AddWidget(part);
                    // A canvas's widget groups are prefab data; the code fills and clears group 0.
                    var canvas = part as UICanvasWidgetBase;
                    if (canvas != null) canvas.AddCntx(new List<UIWidget>(), UICanvasWidgetBase.FADE_TYPE.FADE, UIMotionSupport.SPEED_TYPE.NORMAL, UIMotionSupport.WAIT_TYPE.NORMAL, UIMotionSupport.DELAY_TYPE.NONE);
                    // A composite toggle's states are prefab data; blank states let the value the code sets hold.
                    var toggle = part as UICompositeToggle;
                    if (toggle != null) for (int i = 0; i < 16; i++) toggle.mToggleList.Add(new UICompositeToggle.ToggleData());
                    f.SetValue(script, part);
                    if (depth < 2 && type.Assembly == game) Fill(part, depth + 1, root);
                }
            // A user's profile summary, in whatever dialog, has its count labels each on a badge, which it hides when the count is 0.
            if (script is UIViewUserProfileSummary) foreach (var count in new[] { "labelGuildCount", "labelMessageCount" }) Field<UILabel>(script, count).transform.parent = Part<UISprite>(script.gameObject, "Badge").transform;
            string ends;
            if (!transitionEnds.TryGetValue(script.GetType().Name, out ends)) return;
            var end = ends.Split(' ');
            var transition = Field<UITransition>(script, end[0]);
            transition.OnShown.Add(new EventDelegate((MonoBehaviour)script, end[1]));
            if (end.Length > 2) transition.OnHidden.Add(new EventDelegate((MonoBehaviour)script, end[2]));
        }
    }
}
