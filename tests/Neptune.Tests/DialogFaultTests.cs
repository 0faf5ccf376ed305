/*
 * Drives single dialogs and buttons through their own methods in a scene started by TestScene,
 * then checks the requests they send to a local LoopbackServer or the values they leave in their
 * private fields. Private fields are written and read through SetField and GetField, and private
 * methods are called the same way, so a renamed member shows up as a NullReferenceException at run
 * time, not a compile error. Shared game data sits on masterDataManager.Instance and its static
 * work objects, which each test overwrites after starting the scene and before building its
 * dialog. Tests that need answers wrap a LoopbackServer in using and poll its Forms until the
 * expected requests arrive.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the dialogs (UIDialog*.cs), each through the dialog's own code.</summary>
    public class DialogFaultTests
    {
        /// <summary>
        /// Writes a non-public instance field by name on the object's runtime type. Type.GetField
        /// does not return private fields declared on a base class, so the field must be declared
        /// on the class itself or be non-private; otherwise GetField yields null and SetValue
        /// throws.
        /// </summary>
        static void SetField(object o, string field, object value)
        {
            o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
        }

        /// <summary>
        /// Reads a non-public instance field the same way and returns it boxed, so callers cast it
        /// or compare it with Assert.Equal against a boxed value of the same type, as 33 against an
        /// int field.
        /// </summary>
        static object GetField(object o, string field)
        {
            return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// The own user is 101 and the chosen member 202, so a request that names 101 or leaves out
        /// 202 fails the checks on both forms.
        /// </summary>
        [Fact]
        public void GuildRoleChangeIsCheckedForTheChosenMember()
        {
            TestScene.StartMain();
            // Every form gets venus_status 1 and an empty resData, enough for the dialog to go on
            // from the check to the change.
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } }))
            {
                var data = masterDataManager.Instance;
                data.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userId = 101 } };
                data.UserTeamInfo = new uTeamInfo { teamData = new uTeamData { teamId = 7 } };
                // Only the member's userId and userData.userId are set; both are 202 so either one
                // read by the dialog gives the same id.
                masterDataManager.guildWork.targetChangeMemberData = new uTeamMemberList { userId = 202, userData = new uUserStatusData { userId = 202 } };
                masterDataManager.guildWork.CurrentSelectChangeRoleData = new TeamRoleData { TeamRoleId = 3 };

                // The change button: the server first checks the change (check 1), then it is made, both for member 202.
                new GameObject("UIDialogGuildRoleSetConfirm").AddComponent<UIDialogGuildRoleSetConfirm>().gameObject.SendMessage("OnClick_ChangeButton");
                // Two forms are needed: the first must carry the check flag and the second the
                // change itself, both read from activityList as JSON text.
                TestScene.RunUntil(() => { lock (server.Forms) return server.Forms.Count >= 2; });
                Assert.Contains("\"check\":1", server.Forms[0]["activityList"]);
                Assert.Contains("\"userId\":202", server.Forms[0]["activityList"]);
                Assert.Contains("\"userId\":202", server.Forms[1]["activityList"]);
            }
        }

        /// <summary>
        /// Builds one exchange product with one cost and one prize. prizeReceiveFlg is id % 2, so
        /// odd ids get 1 and even ids 0: product 33 gives 1, product 22 gives 0.
        /// </summary>
        static uShopListProductList Product(int id, int needItem, int needNum, int getItem, int getNum)
        {
            return new uShopListProductList {
                shopExchangeId = id, prizeReceiveFlg = id % 2,
                needList = new List<uShopListAssetData> { new uShopListAssetData { assetValue = needItem, assetNum = needNum } },
                acquireList = new List<uShopListAssetData> { new uShopListAssetData { assetValue = getItem, assetNum = getNum } },
            };
        }

        /// <summary>
        /// Of the three products only one needs item 13 and gives item 14; the other two each match
        /// only one side of the pair.
        /// </summary>
        [Fact]
        public void BlackMarketRateIsTakenFromTheProductThatTradesThePairOfItems()
        {
            TestScene.StartMain();
            // R full moons (13) for RR (14): only product 33 takes one and gives the other, 6 for 2.
            masterDataManager.Instance.ShopList = new uShopList { exchange = new List<uShopListData> { new uShopListData {
                productList = new List<uShopListProductList> {
                    Product(11, 13, 3, 99, 1),
                    Product(22, 50, 5, 14, 1),
                    Product(33, 13, 6, 14, 2),
                } } } };
            // The dialog is built bare; ExchangeCalc needs only the shop list and the two item
            // fields set below.
            var dialog = new GameObject("UIDialogBlackMarketItemExchangeList").AddComponent<UIDialogBlackMarketItemExchangeList>();
            SetField(dialog, "payUserData", new uUserItemListData { itemId = 13 });
            SetField(dialog, "getItemData", new ItemData { ItemId = 14 });

            // ExchangeCalc takes no arguments, so null is passed as the argument array.
            typeof(UIDialogBlackMarketItemExchangeList).GetMethod("ExchangeCalc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null);

            // The rate alone would not single out product 33: product 11 also needs 3 of item 13.
            // The id and the flag show which product was taken.
            Assert.Equal(33, GetField(dialog, "shopExchangeId"));
            // 6 needed for 2 given works out to 3 per item, the value expected here.
            Assert.Equal(3, GetField(dialog, "oneNeedNum"));
            Assert.Equal(1, GetField(dialog, "prizeReceiveFlg"));
        }

        [Fact]
        public void MuseumOfAnotherPlayerAsksForThatPlayersMaterials()
        {
            TestScene.StartMain();
            // The answer carries no data; the test only looks at what is asked, not at what comes
            // back.
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } }))
            {
                var data = masterDataManager.Instance;
                // The viewer is 101 and the museum's owner 505, so any request built from the
                // viewer's own id lacks 505 and fails the final check.
                data.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userId = 101 } };
                data.UserProfile = new uUserProfile { userData = new uUserProfileData { userId = 505, nickname = "other" } };
                var museum = new GameObject("UIDialogPalaceMuseum").AddComponent<UIDialogPalaceMuseum>();
                // Init touches the toggle and the name label, so both are given bare components to
                // keep it from failing on null.
                SetField(museum, "toggleMySelf", new GameObject().AddComponent<UICompositeToggle>());
                SetField(museum, "labelOtherName", new GameObject().AddComponent<UILabel>());
                museum.targetUserId = 505;

                // Cards, apparel and materials are all asked for the player whose museum is shown.
                var init = (System.Collections.IEnumerator)typeof(UIDialogPalaceMuseum)
                    .GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(museum, null);
                // Init is an iterator, so it runs only when started as a coroutine on the dialog,
                // not when invoked.
                museum.StartCoroutine(init);
                Dictionary<string, string> materials = null;
                // The lambda stores the matching form in materials as it searches, so the assert
                // reads the same form that ended the wait.
                TestScene.RunUntil(() => { lock (server.Forms) return (materials = server.Forms.Find(f => f["activityList"].Contains("AB0001"))) != null; });
                // The whole fragment is matched, so the target id must sit under the AB0001 key
                // itself.
                Assert.Contains("\"AB0001\":{\"targetUserId\":505}", materials["activityList"]);
            }
        }

        [Fact]
        public void ProfileMessageIconOpensTheSenderShownAfterAReload()
        {
            TestScene.StartMain();
            // The profile dialog is built bare and given only the three lists the message footer
            // uses.
            var profile = new GameObject("UIDialogCommonProfile").AddComponent<UIDialogCommonProfile>();
            var slots = new List<GameObject>();
            var buttons = new List<UIButtonTween>();
            var icons = new List<UITexture>();
            // Three message slots, each with one button and one icon at the same index, so index 0
            // of every list belongs to the newest message.
            for (int i = 0; i < 3; i++)
            {
                var slot = new GameObject("Msg" + i);
                foreach (var name in new[] { "Label_userName", "Label_Message", "Label_Time" })
                    new GameObject(name).AddComponent<UILabel>().transform.parent = slot.transform;
                slots.Add(slot);
                buttons.Add(new GameObject().AddComponent<UIButtonTween>());
                icons.Add(new GameObject().AddComponent<UITexture>());
            }
            SetField(profile, "FootMsgList", slots);
            SetField(profile, "buttonProfList", buttons);
            SetField(profile, "textureIconList", icons);
            // PostProcApiAccessMessageList reads UserBbs and rebuilds the footer; it is called
            // once per sender below.
            var refresh = typeof(UIDialogCommonProfile).GetMethod("PostProcApiAccessMessageList", BindingFlags.Instance | BindingFlags.NonPublic);

            // The footer is rebuilt after the player writes a message: the newest sender is now 8, not 7.
            foreach (int sender in new[] { 7, 8 })
            {
                // Each pass replaces the whole receive list with one message, so after the loop
                // only sender 8 is shown.
                masterDataManager.Instance.UserBbs = new uUserBbs { receiveList = new List<uUserBbsData> {
                    new uUserBbsData { userId = sender, nickname = "n", comment = "c", createTime = "2026-01-02 03:04:05" } } };
                refresh.Invoke(profile, null);
            }
            // Runs the first button's click delegates as a tap would. The expected id 8 holds only
            // if the delegate reads the sender shown now, not one captured when the footer was
            // first built with 7.
            EventDelegate.Execute(buttons[0].CallbackOnClick);

            Assert.Equal(8, masterDataManager.profileWork.TargetUserId);
        }

        /// <summary>
        /// One join request is still waiting after the reload, so the label saying none is waiting
        /// must end empty.
        /// </summary>
        [Fact]
        public void GuildApplyReloadWithOneRequestLeftDropsTheNoneWaitingMessage()
        {
            TestScene.StartMain();
            // The reload asks the server again (TM0006): one player still asks to join.
            var waiting = new Dictionary<string, object> { { "TM0006", new Dictionary<string, object> {
                { "joinRequestList", new List<object> { new Dictionary<string, object> { { "userId", 202 } } } } } } };
            // Every form, the reload included, is answered with the one waiting request from 202.
            using (new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", waiting } }))
            {
                var data = masterDataManager.Instance;
                // The player's teamId matches the team info, so the player is treated as a member
                // of team 7.
                data.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userId = 101, teamId = 7 } };
                data.UserTeamInfo = new uTeamInfo { teamData = new uTeamData { teamId = 7 } };
                var apply = new GameObject("UIDialogGuildApply").AddComponent<UIDialogGuildApply>();
                var label = new GameObject().AddComponent<UILabel>();
                // canvasWidgetList is filled with a new empty instance of its own declared type,
                // so the dialog's canvas finds an empty list rather than null.
                var canvas2 = new GameObject().AddComponent<UICanvasWidgetBase>();
                var widgets = typeof(UICanvasWidgetBase).GetField("canvasWidgetList", BindingFlags.Instance | BindingFlags.NonPublic);
                widgets.SetValue(canvas2, System.Activator.CreateInstance(widgets.FieldType));
                SetField(apply, "canvas2", canvas2);
                SetField(apply, "tableApply", new GameObject().AddComponent<UITable>());
                SetField(apply, "guildCommonSummary", new GameObject().AddComponent<UIViewGuildCommonSummary>());
                SetField(apply, "labelAlertApply", label);
                bool reloaded = false;
                // The reload ends by calling ReloadCallback, which sets the flag the wait below
                // watches.
                apply.ReloadCallback = () => reloaded = true;

                // A row is handled and the list reloaded with one request still waiting.
                label.text = "x";
                // The label is preset to x, so a reload that leaves the label alone fails the
                // check.
                apply.ReloadMemberList();
                TestScene.RunUntil(() => reloaded);

                Assert.Equal(string.Empty, label.text);
            }
        }
    

        /// <summary>
        /// The product needs 5, only 3 are held, so the own count must come back marked as short.
        /// </summary>
        [Fact]
        public void JobExchangeForGoldMedalsIsRefusedWhenTheMedalsAreShort()
        {
            TestScene.StartMain();
            var data = masterDataManager.Instance;
            data.MasterJobList = new List<JobData> { new JobData { JobId = 9 } };
            // Item 67 is held with itemLife 3, the count the dialog shows as owned.
            data.UserItemList = new uUserItemList { userItemList = new List<uUserItemListData> { new uUserItemListData { itemId = 67, itemLife = 3 } } };
            var dialog = new GameObject("UIDialogExchangeDetailJob").AddComponent<UIDialogExchangeDetailJob>();
            var own = new GameObject().AddComponent<UILabel>();
            // An empty toggle array keeps the loop over need icons from running while letting
            // SetView proceed.
            SetField(dialog, "ToggleNeedArray", new UICompositeToggle[0]);
            SetField(dialog, "LabelNeedNum", new GameObject().AddComponent<UILabel>());
            SetField(dialog, "toggleLabelNeedNum", new GameObject().AddComponent<UICompositeToggle>());
            SetField(dialog, "LabelOwnNum", own);
            SetField(dialog, "ToggleBtnYes", new GameObject().AddComponent<UICompositeToggle>());
            // NeedType picks which held item is counted; GOLD_COIN is the case under test.
            dialog.NeedType = UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN;
            // The product gives job 9, the one job in the master list, and needs 5 of the medal.
            dialog.Product = new uShopListProductList { shopExchangeId = 1,
                acquireList = new List<uShopListAssetData> { new uShopListAssetData { assetValue = 9 } },
                needList = new List<uShopListAssetData> { new uShopListAssetData { assetNum = 5 } } };

            // 3 gold medals held, 5 needed: shown as short (red), as for every other medal.
            dialog.SetView();
            // In NGUI label markup, [ff005a] starts the colour and [-] ends it, so only the 3 is
            // coloured.
            Assert.Equal("[ff005a]3[-]", own.text);
        }

        /// <summary>
        /// With Click alone no release callback may run. With PressRelease added, exactly one must
        /// run for one press and release.
        /// </summary>
        [Theory]
        [InlineData(UIButtonTween.CallbackMask.Click, 0)]
        [InlineData(UIButtonTween.CallbackMask.Click | UIButtonTween.CallbackMask.PressRelease, 1)]
        public void ButtonReleaseCallbacksRunOnlyWhenTheMaskAsksForThem(UIButtonTween.CallbackMask mask, int expected)
        {
            TestScene.StartMain();
            // Resets the press id UIButtonTween keeps statically, so a press left by an earlier
            // test does not hold this one.
            UIButtonTween.ForceResetPressId();
            var button = new GameObject("button").AddComponent<UIButtonTween>();
            // No block type and the global block switched off, so the press reaches the callbacks
            // without waiting on other buttons.
            button.blockType = UIButtonTween.BlockType.DontBlock;
            button.IsDisableGlobalBlock = true;
            button.callbackMask = mask;
            int released = 0;
            // The counter goes up by one each time the release delegates run.
            button.CallbackOnPressRelease.Add(new EventDelegate(() => released++));

            button.gameObject.SendMessage("OnPress", true);
            button.gameObject.SendMessage("OnPress", false);
            // The press is sent as OnPress true then OnPress false by SendMessage, as NGUI would
            // send for a finger down and up.
            Assert.Equal(expected, released);
        }

        /// <summary>
        /// A drag-out between press and release must neither drop the release nor run it a second
        /// time.
        /// </summary>
        [Fact]
        public void AButtonDraggedOutAndThenLetGoRunsItsReleaseCallbacksOnce()
        {
            TestScene.StartMain();
            UIButtonTween.ForceResetPressId();
            var button = new GameObject("button").AddComponent<UIButtonTween>();
            button.blockType = UIButtonTween.BlockType.DontBlock;
            button.IsDisableGlobalBlock = true;
            button.callbackMask = UIButtonTween.CallbackMask.Click | UIButtonTween.CallbackMask.PressRelease;
            int released = 0;
            button.CallbackOnPressRelease.Add(new EventDelegate(() => released++));

            // The finger leaves the button (NGUI's drag-out), then is lifted: one release.
            button.gameObject.SendMessage("OnPress", true);
            // OnDragOut comes between the press and the release; the count must still be exactly
            // 1.
            button.gameObject.SendMessage("OnDragOut");
            button.gameObject.SendMessage("OnPress", false);
            Assert.Equal(1, released);
        }

        [Fact]
        public void BpRecoveryTappedTwiceBeforeItsAnswerUsesOnePotion()
        {
            TestScene.StartMain();
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } }))
            {
                var data = masterDataManager.Instance;
                // bpMax 50, with three of item 20 held, so one potion can be used and more remain.
                data.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { bpMax = 50 } };
                data.MasterItemList = new List<ItemData> { new ItemData { ItemId = 20, ItemTitle = "BP potion" } };
                data.UserItemList = new uUserItemList { userItemList = new List<uUserItemListData> { new uUserItemListData { itemId = 20, itemLife = 3 } } };
                // ReqDialog builds the recovery dialog from its prefab path; ItemCategory then
                // picks the BP case before it shows.
                var dialog = RsGUIManager.ReqDialog<UIDialogRecovery>("QuestUI/UIDialogRecovery");
                dialog.ItemCategory = ItemData.eItemEffectTargetRecovery.BP;
                // Taps are sent only after isOnShowned, so both reach a dialog that is fully open.
                TestScene.RunUntil(() => dialog.isOnShowned);

                // Yes is tapped twice before the first answer comes back: one potion (item recovery 040201) is used.
                dialog.gameObject.SendMessage("OnClick_Recovery");
                // The second tap comes in the same frame, before the first request can have been
                // answered.
                dialog.gameObject.SendMessage("OnClick_Recovery");
                // Waits for the message dialog and for no request in flight, so a late second
                // request would already be in Forms.
                TestScene.RunUntil(() => Object.FindObjectOfType<UIDialogMsg>() != null && APIAgent.Instance.GetActiveAccessNum() == 0);
                // Exactly one form may carry the recovery key; two would mean two potions used.
                lock (server.Forms) Assert.Single(server.Forms.FindAll(f => f["activityList"].Contains("\"040201\":")));
            }
        }

        [Fact]
        public void AFailedEnhanceStaysOnTheDialogAndCanBeSentAgain()
        {
            // Boot starts the game with a server whose Answer serves the usual data; the using
            // closes it at the end.
            using (var server = TestScene.Boot())
            {
                // The server turns the enhance (010101) down as an event that is over, which reaches the dialog without an error dialog.
                var files = server.Answer;
                // Forms with the enhance key get venus_status 2 with a subject and message; every
                // other form goes to the saved answer, so the game still loads.
                server.Answer = form => form["activityList"].Contains("\"010101\":")
                    ? new Dictionary<string, object> { { "venus_status", 2 }, { "subject", "E-AL23" }, { "message", "over" } } : files(form);
                TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 600\nclick UIFaceFooter.OnClick_Enhance\nwait 300\nclick UIScreenSmithTop.OnClick_SmithArmsSelect\nwait 200\n"
                    + "click UIDialogEnhanceBaseCard.OnClick_ChangeBaseArms\nwait 200\n");
                // Picks the card icon in view that holds user card 7001 and takes its object name
                // for the tap command. First throws if no such icon is active.
                var card = Object.FindObjectsOfType(typeof(UIPartsCardIcon)).Cast<UIPartsCardIcon>().First(i => i.gameObject.activeInHierarchy && i.UserCardId == 7001).name;
                var printed = TestScene.Commands("tap " + card + "\nwait 30\nclick UIDialogCommonCardInventory.OnClick_OK\nwait 60\ntap toggleButtonLvup\nwait 100\n"
                    + "click UIDialogSmithEnhanceSelect.OnClick_AddMana\nwait 10\ntap buttonExecEnhance\nwait 300\ntap buttonExecEnhance\nwait 300\n");

                // No effect screen for an enhance that was not made, and the exec button takes the second tap.
                Assert.DoesNotContain("[Player] screen UIScreenSmithCommonEnhanceEffect", printed);
                // Two enhance forms mean the second tap on the exec button sent the request again
                // after the refusal.
                lock (server.Forms) Assert.Equal(2, server.Forms.FindAll(f => f["activityList"].Contains("\"010101\":")).Count);
            }
        }

        [Fact]
        public void TheLeagueUpAnimationPlaysEachOfItsFourSoundsOnce()
        {
            TestScene.StartMain();
            // Four staging sounds, each mapped to a file path from its id, the only sounds the
            // animation can look up here.
            masterDataManager.Instance.MasterStagingSEList = new[] { "tutorial_c_07_up_whoosh", "change", "tutorial_c_04_master", "spark_noise03" }
                .Select(id => new StagingSEData { Id = id, Filename = "Sounds/se_" + id }).ToList();
            // The league up's parts as its prefab holds them: the texts, the emblems and the effects.
            var anim = new GameObject("Anim").AddComponent<UIAnimationPVPLeagueUp>();
            // LeagueUp, LeagueName, Reward and TouchObject each get an object with a UIWidget,
            // since the animation reaches them as widgets.
            foreach (var name in new[] { "LeagueUp", "LeagueName", "Reward", "TouchObject" }) SetField(anim, name, new GameObject(name).AddComponent<UIWidget>().gameObject);
            foreach (var name in new[] { "EmblemOld", "EmblemNew", "FX_EmblemNew" }) SetField(anim, name, new GameObject(name));
            SetField(anim, "EmblemOldTexture", new GameObject("EmblemOldTexture").AddComponent<UITexture>().gameObject);
            // The four effects get a ParticleActivation, which the animation switches on.
            foreach (var name in new[] { "FX_CircleLight", "FX_LeagueUp", "FX_LightsDownward", "FX_LightsUpward" }) SetField(anim, name, new GameObject(name).AddComponent<ParticleActivation>().gameObject);
            var sePlayer = RsSingleton<SePlayer>.Instance;
            // m_uniqueId is read before the animation; the test counts on each sound played
            // raising it by one, so the difference after the run is the number of plays.
            var played = (uint)GetField(sePlayer, "m_uniqueId");

            // The promotion's whole take, five seconds: the speed lines, the new emblem, the text and the spark, once each.
            anim.InitializeAnimation();
            // InitializeAnimation comes first to set the parts up; StartAnimation then runs the
            // take.
            anim.StartAnimation();
            UnityEngine.StandIn.Engine.Run(150);
            // Four plays, one per sound in the list; a sound played twice or skipped changes the
            // difference.
            Assert.Equal(4u, (uint)GetField(sePlayer, "m_uniqueId") - played);
        }

        /// <summary>
        /// Back must drop a choice made in the dialog; ExecSort must keep it.
        /// </summary>
        [Fact]
        public void TheJobSortDialogsBackUndoesItsEditsAndItsApplyKeepsThem()
        {
            TestScene.StartMain();
            // The saved sort setting is cleared and set to job id ascending, so both checks start
            // from a known state.
            var sort = masterDataManager.statusWork.JobSortSettingData;
            sort.Clear();
            sort.IsSortInit = false;
            sort.sortType = JobSortType.TypeJobIdAsc;
            // Opens the sort dialog, chooses JLv highest first, presses the given button and waits
            // until the dialog is destroyed. Unity's == reports a destroyed object as null.
            System.Func<string, UIDialogAvatarTypeSort> closeAfter = button =>
            {
                var dialog = RsGUIManager.ReqDialog<UIDialogAvatarTypeSort>("Status/UIDialogAvatarTypeSort");
                TestScene.RunUntil(() => dialog.isOnShowned);
                dialog.gameObject.SendMessage("OnClick_DescJLv");
                dialog.gameObject.SendMessage(button);
                TestScene.RunUntil(() => dialog == null);
                return dialog;
            };

            // JLv highest first is chosen, then the back button: the list stays in registration order, oldest first.
            closeAfter("OnClick_BackButton");
            // Still job id ascending: the choice made before Back did not reach the saved setting.
            Assert.Equal(JobSortType.TypeJobIdAsc, masterDataManager.statusWork.JobSortSettingData.sortType);
            // Chosen again and applied: it stays.
            closeAfter("OnClick_ExecSort");
            // After ExecSort the same choice is saved.
            Assert.Equal(JobSortType.TypeJLvDesc, masterDataManager.statusWork.JobSortSettingData.sortType);
        }

        [Fact]
        public void ThePhraseListEditsAndSubmitsTheSelectedRow()
        {
            TestScene.StartMain();
            // One master phrase and no user phrases, so the list shows a single row built from
            // this object.
            var phrase = new ChatFixedPhraseData { chatFixedPhraseId = 5, no = 1, phrase = "Hello" };
            masterDataManager.Instance.MasterChatFixedPhraseList = new List<ChatFixedPhraseData> { phrase };
            masterDataManager.Instance.UserChatPhraseList = new uUserChatPhraseList { setPhrasesLimit = 10, setPhrasesList = new List<uUserChatPhraseData>() };
            var list = RsGUIManager.ReqDialog<UIDialogChatFixedPhraseEditList>("Chat/UIDialogChatFixedPhraseEditList");
            string submitted = null;
            list.OnSubmitCallback = text => submitted = text;
            // Waits for the dialog and its row, since the row is built after the dialog is shown.
            TestScene.RunUntil(() => list.isOnShowned && Object.FindObjectOfType<UIPartsChatFixedPhraseEdit>() != null);

            // The row is tapped, then the edit button: the edit dialog opens on its phrase.
            Object.FindObjectOfType<UIPartsChatFixedPhraseEdit>().gameObject.SendMessage("OnClick_Select");
            // Edit opens the dialog on the selected row; the selection is made just before by the
            // row's own click.
            list.gameObject.SendMessage("OnClick_EditButton");
            var edit = Object.FindObjectOfType<UIDialogChatFixedPhraseEdit>();
            // Assert.Same checks that the edit dialog holds the row's own phrase object, not a
            // copy or another row.
            Assert.Same(phrase, edit.PhraseData);
            TestScene.RunUntil(() => edit.isOnShowned);
            // Back closes the edit dialog without change, so the submit below still sees Hello.
            edit.OnClick_BackButton();
            TestScene.RunUntil(() => edit == null);

            // The submit button hands the row's phrase on.
            list.gameObject.SendMessage("OnClick_SubmitButton");
            // OnSubmitCallback got the phrase text of the selected row.
            Assert.Equal("Hello", submitted);
        }

        /// <summary>
        /// Each ranking type must show its own footer text, the one its message key maps to.
        /// </summary>
        [Theory]
        [InlineData(UIDialogCommonRanking.eRankingType.GvgGuildTotal, "guild total")]
        [InlineData(UIDialogCommonRanking.eRankingType.GvgGrandPrixTotal, "grand prix")]
        public void TheRankingFooterTellsItsOwnRanking(UIDialogCommonRanking.eRankingType type, string footer)
        {
            TestScene.StartMain();
            // Two message keys, each with its own text, so a type that shows the other's key fails
            // its case.
            masterDataManager.Instance.MasterSimpleMessageList = new List<SimpleMessageData> {
                new SimpleMessageData { MessageKey = "RANKING_GUILDTOTAL_FOOT_TEXT", Message = "guild total" },
                new SimpleMessageData { MessageKey = "RANKING_GRANDPRIX_FOOT_TEXT", Message = "grand prix" } };
            using (new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } }))
            {
                // RankingType and GrandPrixBaseInfo are set after the request, before the dialog
                // shows.
                var ranking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
                ranking.RankingType = type;
                ranking.GrandPrixBaseInfo = new uGrandPrixBaseInfo();
                // The label is read at once; the wait below ends when the dialog writes any text
                // to it.
                var label = (UILabel)GetField(ranking, "label_GvgGuildTotal_Footer");
                TestScene.RunUntil(() => !string.IsNullOrEmpty(label.text));
                Assert.Equal(footer, label.text);
            }
        }

        [Fact]
        public void AnInviteCodeLinkWithAnotherParameterAfterTheCodeSendsTheCode()
        {
            TestScene.StartMain();
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } }))
            {
                // The invite dialog is built bare and only reacts to the resume below.
                var invite = new GameObject("UIDialogFriendInvitedGetBlueCrystal").AddComponent<UIDialogFriendInvitedGetBlueCrystal>();

                // The code input page brings the player back by a link that names where it came from after the code.
                Neptune.UrlScheme.NpUrlScheme.Launch("neptune://invite?code=30023002&from=mail");
                // The resume is sent by hand as OnApplicationPause false, which makes the dialog
                // read the launched link.
                invite.gameObject.SendMessage("OnApplicationPause", false);
                Dictionary<string, string> sent = null;
                // Waits up to 300 for the form carrying the invite key.
                TestScene.RunUntil(() => { lock (server.Forms) return (sent = server.Forms.Find(f => f["activityList"].Contains("\"030402\""))) != null; }, 300);
                // The code is sent as the number 30023002, with nothing of the from parameter that
                // follows it in the link.
                Assert.Contains("\"030402\":{\"friendInviteCode\":30023002}", sent["activityList"]);
            }
        }

        [Fact]
        public void TheAttackPointRankingsRowsApplyAsAttackPoints()
        {
            TestScene.StartMain();
            var ranking = new GameObject("UIDialogCommonRanking").AddComponent<UIDialogCommonRanking>();
            // The personal all-points ranking is the case checked; GetItemApplyType is private and
            // called by reflection.
            ranking.RankingType = UIDialogCommonRanking.eRankingType.GvgPersonalAllPt;
            var applyType = typeof(UIDialogCommonRanking).GetMethod("GetItemApplyType", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ranking, null);
            Assert.Equal(UIPartsCommonRankingGuild.eApplyType.GUILD_ATTACK, applyType);
        }

        /// <summary>
        /// Of two edited phrases, the one sent from its row must not take the place of the one kept
        /// from the edit dialog.
        /// </summary>
        [Fact]
        public void APhraseSentFromItsRowLeavesAnotherEditedPhraseToBeSentOnClose()
        {
            TestScene.StartMain();
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } }))
            {
                // Two phrases, numbered 1 and 2, each shown as its own row.
                masterDataManager.Instance.MasterChatFixedPhraseList = new List<ChatFixedPhraseData> {
                    new ChatFixedPhraseData { chatFixedPhraseId = 1, no = 1, phrase = "Hello" },
                    new ChatFixedPhraseData { chatFixedPhraseId = 2, no = 2, phrase = "Thanks" } };
                masterDataManager.Instance.UserChatPhraseList = new uUserChatPhraseList { setPhrasesLimit = 10, setPhrasesList = new List<uUserChatPhraseData>() };
                var list = RsGUIManager.ReqDialog<UIDialogChatFixedPhraseEditList>("Chat/UIDialogChatFixedPhraseEditList");
                TestScene.RunUntil(() => list.isOnShowned && Object.FindObjectsOfType(typeof(UIPartsChatFixedPhraseEdit)).Length == 2);
                // Rows are ordered by no, so rows[0] is Hello and rows[1] is Thanks.
                var rows = Object.FindObjectsOfType(typeof(UIPartsChatFixedPhraseEdit)).Cast<UIPartsChatFixedPhraseEdit>().OrderBy(r => r.PhraseData.no).ToArray();

                // The first phrase is changed in the edit dialog, kept to be sent when the list closes.
                rows[0].gameObject.SendMessage("OnClick_Select");
                list.gameObject.SendMessage("OnClick_EditButton");
                var edit = Object.FindObjectOfType<UIDialogChatFixedPhraseEdit>();
                TestScene.RunUntil(() => edit.isOnShowned);
                ((UIInput)GetField(edit, "Input_Phrase")).value = "Hi all";
                // Back keeps the new text to be sent on close rather than sending it now.
                edit.OnClick_BackButton();
                TestScene.RunUntil(() => edit == null);
                // The second is typed in its row and sent at once.
                rows[1].input.value = "Thank you";
                // Selecting the row whose input was typed in sends that phrase at once.
                rows[1].gameObject.SendMessage("OnClick_Select");
                // Exactly one form so far: the row's phrase is sent and the edited one is still
                // held.
                TestScene.RunUntil(() => { lock (server.Forms) return server.Forms.Count == 1; });
                // No request in flight before the close, so the next form can only come from the
                // list closing.
                TestScene.RunUntil(() => APIAgent.Instance.GetActiveAccessNum() == 0);

                // Closing sends the first.
                list.OnClick_BackButton();
                // The list closing is what sends the held phrase.
                TestScene.RunUntil(() => list == null);
                // The held text must be in one of the forms.
                lock (server.Forms) Assert.Contains(server.Forms, f => f["activityList"].Contains("Hi all"));
            }
        }

        /// <summary>
        /// A reward list of one entry must still let the game start and play.
        /// </summary>
        [Fact]
        public void TheMoleGameWithASingleRewardPlays()
        {
            TestScene.StartMain();
            // The game's info (TU1201) holds one reward, at the fifth hit.
            var info = new Dictionary<string, object> { { "TU1201", new Dictionary<string, object> {
                { "rewardList", new List<object> { new Dictionary<string, object> { { "score", 5 }, { "assetCategoryId", 11 }, { "assetValue", 0 }, { "assetNum", 5 } } } },
                { "highScore", 0 }, { "startScore", 0 }, { "isExtra", 0 } } } };
            // Every form, the game's info included, gets the single reward at score 5.
            using (new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", info } }))
            {
                RsGUIManager.ReqDialog<UIDialogAssetGameMole>("AssetGame/UIDialogAssetGameMole");
                // Waits up to 3000 for MoleGamePlays to report the game running.
                TestScene.RunUntil(TestScene.MoleGamePlays, 3000);
            }
        }
    }
}
