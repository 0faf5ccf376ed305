/*
 * Drives dialogs and parts of the game through their own methods, calling them by reflection where
 * they are not public, and checks the labels, toggles, fields and shared data they leave behind.
 * Most tests build the components they need on new GameObjects and wire them into the dialog's
 * serialized fields with Set. They then either call one handler directly or run the engine until a
 * state is reached. Tests that change the shared smith work data put its type back in a finally
 * block. The two tests that need a server answer through a LoopbackServer that gives the same
 * reply to every request.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in dialogs and parts, each through the game's own code.</summary>
    public class DialogAndPartsFaultTests
    {
        /// <summary>
        /// Looks the field up on the runtime type only, so a private field declared on a base class
        /// is not found. GetField then returns null and SetValue throws NullReferenceException
        /// rather than a missing-field error.
        /// </summary>
        static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// Invokes with no arguments, so the named method must take no parameters or Invoke throws
        /// TargetParameterCountException. Overloads under the same name make GetMethod throw
        /// AmbiguousMatchException.
        /// </summary>
        static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
        }

        /// <summary>The tutorial raid history shows the discovery time on the 24-hour clock, as the real raid history does.</summary>
        [Fact]
        public void TutorialRaidHistoryShowsTheDiscoveryTimeOnTheTwentyFourHourClock()
        {
            TestScene.StartMain();
            // An empty profile object is put in place because the callback under test is the one
            // that runs on the user profile's success.
            masterDataManager.Instance.UserProfile = new uUserProfile();
            // The creation time has hour 15, so the expected "15:05" checks the 24-hour clock; a
            // 12-hour format would show 3.
            masterDataManager.Instance.UserRaidbossInfo = new uRaidbossInfo { userRaidbossData = new uRaidbossData { createTime = "2026/04/03 15:05:00" } };
            var dialog = new GameObject("UIDialogTutorialMonsterSubjugationBattleSituation").AddComponent<UIDialogTutorialMonsterSubjugationBattleSituation>();
            var label = new GameObject("labelDiscovererTime").AddComponent<UILabel>();
            // The label is created in code rather than loaded from a prefab, so it has to be
            // written into the dialog's field by hand before the callback reads it.
            Set(dialog, "labelDiscovererTime", label);

            // The success callback is called directly, so no request is sent and the callback runs
            // on the data set above.
            Call(dialog, "cbSuccessForUserProfile");

            Assert.Equal("4/03 15:05", label.text);
        }

        /// <summary>The message dialog counts the characters left from the text it keeps: a line rolled back for being too tall
        /// does not count, as in the comment and self-introduction editors.</summary>
        [Fact]
        public void MessageSendCountsTheCharactersLeftFromTheTextItKeeps()
        {
            UnityEngine.StandIn.Engine.Reset();
            var dialog = new GameObject("UIDialogProfileMessageSend").AddComponent<UIDialogProfileMessageSend>();
            var input = new GameObject("inputMessage").AddComponent<UIInput>();
            // The limit of 50 is the base of the count: 50 minus the 3 characters kept gives the
            // 47 expected below.
            input.characterLimit = 50;
            var message = new GameObject("labelMessage").AddComponent<UILabel>();
            var count = new GameObject("labelLimitedCount").AddComponent<UILabel>();
            Set(dialog, "inputMessage", input);
            Set(dialog, "labelMessage", message);
            Set(dialog, "labelLimitedCount", count);
            Set(dialog, "toggleConfirm", new GameObject("toggleConfirm").AddComponent<UICompactToggle>());

            // The first change, at height 24, is kept. The second, at height 120, is rolled back
            // to "abc". The count must then be 47 (50 − 3) and not 42, which would come from the
            // rejected eight characters.
            message.height = 24;
            input.value = "abc";
            dialog.MessageChanged();
            message.height = 120;
            input.value = "abcdefgh";
            dialog.MessageChanged();

            Assert.Equal("abc", input.value);
            Assert.Equal("残り47文字", count.text);
        }

        /// <summary>Limit break by card with enough mana: no "not enough mana" alert stays on the dialog, as in the item
        /// limit break dialog and the limit break part.</summary>
        [Fact]
        public void LimitBreakByCardWithEnoughManaShowsNoManaAlert()
        {
            TestScene.StartMain();
            // smithWork is shared by every test, so the limit break type is saved here and
            // restored in the finally block even when an assertion fails.
            var limitBreak = masterDataManager.smithWork.limitBreakData;
            var type = limitBreak.type;
            limitBreak.type = LimitBreakData.Type.ByCard;
            try
            {
                var dialog = new GameObject("UIDialogSmithEnhanceSelectLimitArms").AddComponent<UIDialogSmithEnhanceSelectLimitArms>();
                var alert = new GameObject("labelAlertArmsEnhance").AddComponent<UILabel>();
                Set(dialog, "labelAlertArmsEnhance", alert);
                // The table, simulation view, toggle and button are given to the dialog so that
                // CheckCanValue has an object for each of these fields.
                Set(dialog, "tableWindow", new GameObject("tableWindow").AddComponent<UITable>());
                Set(dialog, "viewSimulationLimitBreak", new GameObject("viewSimulation").AddComponent<UIViewEnhanceSimulationSummary>());
                dialog.toggleExecbutton = new GameObject("toggleExecbutton").AddComponent<UICompositeToggle>();
                dialog.buttonExecEnhance = new GameObject("buttonExecEnhance").AddComponent<UIButtonTween>();

                dialog.CheckCanValue();

                // activeSelf reads the alert object's own flag, so the check does not depend on
                // the state of any parent.
                Assert.False(alert.gameObject.activeSelf);
            }
            finally
            {
                limitBreak.type = type;
            }
        }

        /// <summary>A gacha timer entry holds the time left plus the one extra second its end time is given, as the count-down
        /// timer adds it: 10 seconds to go are stored as 11.</summary>
        [Fact]
        public void GachaTimerAddsTheExtraSecondToTheTimeLeft()
        {
            UnityEngine.StandIn.Engine.Reset();
            // The timer is added without a prefab, so the entry list and displayTimer start from
            // the component's own initial state.
            var timer = new GameObject("UIPartsGachaTimer").AddComponent<UIPartsGachaTimer>();

            // The first time string is the end and the second is now, ten seconds earlier.
            timer.AddEndTime("exec_end", "2026/04/03 12:00:10", "2026/04/03 12:00:00");

            // TimeSpan.TicksPerSecond is 10,000,000, so 11 seconds is 110,000,000 ticks. That is
            // the ten seconds left plus the one extra second.
            Assert.Equal(11 * System.TimeSpan.TicksPerSecond, timer.GetRemineTime("exec_end").remainTime);
            // displayTimer keeps whole seconds, so the same entry shows as 11 there.
            Assert.Equal(11L, timer.displayTimer[0]);
        }

        /// <summary>The rare raid history shows the boss's weak card type on the toggle index the other raid dialogs use:
        /// fighter (1) on 0 up to machine (4) on 3.</summary>
        [Theory]
        [InlineData(1, 0)]
        [InlineData(4, 3)]
        public void RaidBossHistoryShowsTheWeakTypeOnTheSameToggleAsTheOtherRaidDialogs(int weakType, int index)
        {
            TestScene.StartMain();
            // The master list holds only boss 7, and the history below asks for boss 7, so the
            // weak type can only come from this entry.
            masterDataManager.Instance.MasterRaidbossList = new System.Collections.Generic.List<RaidbossData> { new RaidbossData { RaidbossId = 7, WeakType = weakType } };
            var dialog = new GameObject("UIDialogRaidBossBattleHistory").AddComponent<UIDialogRaidBossBattleHistory>();
            dialog.openHistoryData = new APIResponseRaidbossOpenHistoryData { raidbossId = 7, openTime = "2026/04/01 12:00:00", closeTime = "2026/04/08 12:00:00" };
            dialog.toggleBossType = new GameObject("toggleBossType").AddComponent<UICompositeToggle>();
            // Four toggle entries give indices 0 to 3. The two cases map weak type 1 to index 0
            // and weak type 4 to index 3, the type minus one.
            for (int i = 0; i < 4; i++)
            {
                dialog.toggleBossType.toggleList.Add(new UICompositeToggle.ToggleData());
            }

            // Only NonPublic is passed, so this finds the callback only while it stays non-public.
            // An empty ranking response is enough for the toggle check.
            dialog.GetType().GetMethod("cbSuccessForRaidbossProgress", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(dialog, new object[] { new APIResponseRaidbossOpenHistoryRanking() });

            Assert.Equal(index, dialog.toggleBossType.indexValue);
        }

        /// <summary>The rename confirmation shows the free rename when the free-change flag is above zero, as the rename
        /// dialog that opens it decides.</summary>
        [Theory]
        [InlineData(1, true)]
        [InlineData(0, false)]
        public void RenameConfirmShowsFreeWhenTheRenameDialogDoes(int freeFlag, bool free)
        {
            TestScene.StartMain();
            // Flag 1 should show the free rename and flag 0 should not; only values above zero
            // count as free.
            masterDataManager.Instance.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { nicknameFreeChangeFlg = freeFlag } };
            var dialog = new GameObject("UIDialogProfileChangeUserNameConfirm").AddComponent<UIDialogProfileChangeUserNameConfirm>();
            var toggle = new GameObject("toggleFree").AddComponent<UICompositeToggle>();
            // Two entries let booleanValue be false on index 0 and true on index 1.
            toggle.toggleList.Add(new UICompositeToggle.ToggleData());
            toggle.toggleList.Add(new UICompositeToggle.ToggleData());
            var canvas = new GameObject("canvas").AddComponent<UICanvasWidgetBase>();
            // canvasWidgetList is a private field of UICanvasWidgetBase. It is filled with a new
            // instance of its own declared type, so the dialog's canvas has a list that is not
            // null.
            var widgets = typeof(UICanvasWidgetBase).GetField("canvasWidgetList", BindingFlags.Instance | BindingFlags.NonPublic);
            widgets.SetValue(canvas, System.Activator.CreateInstance(widgets.FieldType));
            Set(dialog, "canvas", canvas);
            Set(dialog, "toggleFree", toggle);

            ((System.Collections.IEnumerator)dialog.GetType().GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null)).MoveNext();

            // Only the first step of the Init coroutine has run, so the toggle must already be set
            // by then.
            Assert.Equal(free, toggle.booleanValue);
        }

        /// <summary>Breaking down three alloys fills one row of three icons, so the header stays one row high, as the card
        /// branch keeps it for one row of five.</summary>
        [Fact]
        public void DecompoConfirmKeepsTheHeaderShortForOneFullRowOfAlloys()
        {
            TestScene.StartMain();
            var m = masterDataManager.Instance;
            m.UserStatus = new uUserStatus { playerInfo = new uUserStatusData() };
            m.UserItemList = new uUserItemList { userItemList = new System.Collections.Generic.List<uUserItemListData>() };
            m.MasterItemList = new System.Collections.Generic.List<ItemData>();
            var decompo = masterDataManager.smithWork.decompositionData;
            var type = decompo.type;
            decompo.type = DecompositionData.Type.ForItem;
            decompo.materialUserItemMap.Clear();
            // Three user items, with ids 1 to 3 and master items 101 to 103, are each mapped to
            // one unit in the material map. That gives exactly three alloys to break down.
            for (int i = 1; i <= 3; i++)
            {
                m.UserItemList.userItemList.Add(new uUserItemListData { userItemId = i, itemId = 100 + i, itemLife = 5 });
                m.MasterItemList.Add(new ItemData { ItemId = 100 + i });
                decompo.materialUserItemMap.Add(i, 1);
            }
            // The icon prefab is loaded so that grid children can be made from it.
            // DestroyImmediate in the finally block releases it again.
            var icon = Resources.Load<UIPartsItemIconBlockSummary>("UI/Common/UIPartsItemIconBlockSummary");
            try
            {
                var dialog = new GameObject("UIDialogSmithDecompoConfirm").AddComponent<UIDialogSmithDecompoConfirm>();
                var canvas = new GameObject("canvasAnim").AddComponent<UICanvasWidgetBase>();
                var widgets = typeof(UICanvasWidgetBase).GetField("canvasWidgetList", BindingFlags.Instance | BindingFlags.NonPublic);
                widgets.SetValue(canvas, System.Activator.CreateInstance(widgets.FieldType));
                Set(dialog, "canvasAnim", canvas);
                Set(dialog, "labelLimitList", new System.Collections.Generic.List<UILabel>());
                Set(dialog, "toggleLimit", new GameObject("toggleLimit").AddComponent<UICompositeToggle>());
                foreach (var name in new[] { "labelCardUseAlert", "labelDecompoNum", "haveMana", "haveRareCoin", "labelTitle", "labelUseItemTitle", "labelGenerateMana" })
                {
                    Set(dialog, name, new GameObject(name).AddComponent<UILabel>());
                }
                Set(dialog, "spriteFirstLineMana", new GameObject("spriteFirstLineMana").AddComponent<UISprite>());
                Set(dialog, "spriteGenerateMedal", new GameObject("spriteGenerateMedal").AddComponent<UIWidget>());
                Set(dialog, "spriteItemList", new GameObject("spriteItemList"));
                // The grid object also carries a UIWidget, and the scroll view below carries a
                // UIPanel, as the dialog's layout code is given them.
                var grid = new GameObject("gridWepon").AddComponent<UIGrid>();
                grid.gameObject.AddComponent<UIWidget>();
                Set(dialog, "gridWepon", grid);
                var scroll = new GameObject("scrollView").AddComponent<UIScrollView>();
                scroll.gameObject.AddComponent<UIPanel>();
                Set(dialog, "scrollView", scroll);
                var head = new GameObject("spriteHeadBg").AddComponent<UISprite>();
                Set(dialog, "spriteHeadBg", head);

                ((System.Collections.IEnumerator)dialog.GetType().GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null)).MoveNext();

                // One icon per alloy gives three children. The header is expected at 190, the
                // height for one row.
                Assert.Equal(3, grid.transform.childCount);
                Assert.Equal(190, head.height);
            }
            finally
            {
                // The type and the material map of the shared decomposition data are both put
                // back, so later tests do not see these three alloys.
                decompo.type = type;
                decompo.materialUserItemMap.Clear();
                Object.DestroyImmediate(icon);
            }
        }

        /// <summary>Breaking down two cards that yield 2 and 3 gold medals (item 67) stores 5 as the medals got, the same sum
        /// the dialog shows and the result part shows as the gain when the player owns medals.</summary>
        [Fact]
        public void DecompoConfirmStoresTheMedalsOfAllCardsAsTheMedalsGot()
        {
            TestScene.StartMain();
            var m = masterDataManager.Instance;
            m.UserStatus = new uUserStatus { playerInfo = new uUserStatusData() };
            m.UserItemList = new uUserItemList { userItemList = new System.Collections.Generic.List<uUserItemListData>() };
            // Item 67 is the only master item. Both divide entries pay it: 2 for the STAR1 card
            // and 3 for the STAR2 card.
            m.MasterItemList = new System.Collections.Generic.List<ItemData> { new ItemData { ItemId = 67 } };
            m.MasterCardList = new System.Collections.Generic.List<CardData>
            {
                new CardData { CardId = 1, Rare = CardData.eCardRare.STAR1, EvolutionStep = 1 },
                new CardData { CardId = 2, Rare = CardData.eCardRare.STAR2, EvolutionStep = 1 },
            };
            m.MasterCardDivideList = new System.Collections.Generic.List<CardDivideData>
            {
                new CardDivideData { Rare = CardData.eCardRare.STAR1, EvolutionStep = 1, AssetCategoryId = masterDataManager.eAssetCategory.ITEM, AssetValue = 67, AssetNum = 2 },
                new CardDivideData { Rare = CardData.eCardRare.STAR2, EvolutionStep = 1, AssetCategoryId = masterDataManager.eAssetCategory.ITEM, AssetValue = 67, AssetNum = 3 },
            };
            // User cards 11 and 12 are cards 1 and 2. Listing both as materials adds 2 + 3 = 5
            // medals.
            m.UserCardList = new uUserCardList { userCardList = new System.Collections.Generic.List<uUserCard> { new uUserCard { userCardId = 11, cardId = 1 }, new uUserCard { userCardId = 12, cardId = 2 } } };
            var decompo = masterDataManager.smithWork.decompositionData;
            var type = decompo.type;
            decompo.type = DecompositionData.Type.ForCard;
            decompo.materialUserCardIdList.AddRange(new[] { 11, 12 });
            var icon = Resources.Load<UIPartsCardIcon>("UI/Common/UIPartsCardIcon");
            try
            {
                var dialog = new GameObject("UIDialogSmithDecompoConfirm").AddComponent<UIDialogSmithDecompoConfirm>();
                var canvas = new GameObject("canvasAnim").AddComponent<UICanvasWidgetBase>();
                var widgets = typeof(UICanvasWidgetBase).GetField("canvasWidgetList", BindingFlags.Instance | BindingFlags.NonPublic);
                widgets.SetValue(canvas, System.Activator.CreateInstance(widgets.FieldType));
                Set(dialog, "canvasAnim", canvas);
                Set(dialog, "labelLimitList", new System.Collections.Generic.List<UILabel>());
                Set(dialog, "toggleLimit", new GameObject("toggleLimit").AddComponent<UICompositeToggle>());
                foreach (var name in new[] { "labelCardUseAlert", "labelDecompoNum", "haveMana", "haveRareCoin", "labelTitle", "labelGenerateMana", "labelGenerateRareCoin" })
                {
                    Set(dialog, name, new GameObject(name).AddComponent<UILabel>());
                }
                Set(dialog, "gridWepon", new GameObject("gridWepon").AddComponent<UIGrid>());
                Set(dialog, "spriteHeadBg", new GameObject("spriteHeadBg").AddComponent<UISprite>());
                Set(dialog, "tableMain", new GameObject("tableMain").AddComponent<UITable>());
                Set(dialog, "spriteItemList", new GameObject("spriteItemList"));
                Set(dialog, "gridItem", new GameObject("gridItem").AddComponent<UIGrid>());
                // Init is a coroutine. The first MoveNext runs it up to its first yield. The count
                // is then zeroed, so the 5 asserted can only come from the code after that yield.
                var init = (System.Collections.IEnumerator)dialog.GetType().GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null);
                init.MoveNext();
                decompo.resultGetRareCoinNum = 0;

                init.MoveNext();

                Assert.Equal(5, decompo.resultGetRareCoinNum);
            }
            finally
            {
                decompo.type = type;
                // Clear resets the shared decomposition data after its type is restored, and the
                // card icon prefab is destroyed as in the alloy test.
                decompo.Clear();
                Object.DestroyImmediate(icon);
            }
        }

        /// <summary>The guild battle BP recovery dialog adds a point of BP when a minute of its countdown has passed, not on
        /// the first second of a countdown that opens on a whole minute.</summary>
        [Fact]
        public void GbpRecoveryAddsAPointWhenAMinuteOfTheCountdownHasPassed()
        {
            UnityEngine.StandIn.Engine.Reset();
            var holder = new GameObject("UIDialogGBPRecovery");
            // The holder is inactive before the component is added, so Unity calls none of its
            // lifecycle methods. The test drives OnUpdate itself.
            holder.SetActive(false);
            var dialog = holder.AddComponent<UIDialogGBPRecovery>();
            dialog.RecoveryTime = new GameObject("RecoveryTime").AddComponent<UILabel>();
            dialog.BPNum = 40;
            // 3600 seconds is one hour, counted from the time read at start.
            Set(dialog, "recoveryTime", 60 * 60);
            Set(dialog, "startTime", (int)Time.time);

            // The engine is run one step at a time, with OnUpdate called after each step, until a
            // second has passed. After 1 second, 3599 seconds are left ("00:59:59") and BP stays
            // 40.
            while (Time.time < 1f)
            {
                UnityEngine.StandIn.Engine.Run(1);
                Call(dialog, "OnUpdate");
            }
            Assert.Equal("00:59:59", dialog.RecoveryTime.text);
            Assert.Equal(40, dialog.BPNum);

            // At 60 seconds, 3540 seconds are left ("00:59:00"), and a minute has passed, so BP
            // rises from 40 to 41.
            while (Time.time < 60f)
            {
                UnityEngine.StandIn.Engine.Run(1);
                Call(dialog, "OnUpdate");
            }
            Assert.Equal("00:59:00", dialog.RecoveryTime.text);
            Assert.Equal(41, dialog.BPNum);
        }

        /// <summary>The guild battle day list opens when the history request fails: no totals, the
        /// no-data label shown and the paging hidden, as for an empty history.</summary>
        [Fact]
        public void GvgDayListOpensWhenTheHistoryRequestFails()
        {
            TestScene.StartMain();
            // The server turns the history request (GG0002) down, as it does an event that is over: its error callback runs.
            using (new Server.LoopbackServer(form => new System.Collections.Generic.Dictionary<string, object> { { "venus_status", 2 }, { "subject", "E-AL23" }, { "message", "over" } }))
            {
                // The history is cleared first, so a history left by an earlier test cannot
                // satisfy the null check below.
                masterDataManager.Instance.UserGuildbattleHistoryList = null;
                var dialog = RsGUIManager.ReqDialog<UIDialogGVGDayList>("Guild/UIDialogGVGDayList");

                // Initialized is read by reflection on every step until it is true, so the
                // assertions run only after the failed request has been handled.
                TestScene.RunUntil(() => (bool)dialog.GetType().GetField("Initialized", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog));

                Assert.Null(masterDataManager.Instance.UserGuildbattleHistoryList);
                Assert.True(((UILabel)dialog.GetType().GetField("Label_NoData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).gameObject.activeSelf);
                Assert.False(((GameObject)dialog.GetType().GetField("objPage", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).activeSelf);
            }
        }

        /// <summary>A recruit setting that the server answers with an error key was not saved: once its message is closed, no
        /// team info is asked again, the editor is not closed and no completion message shows, as in the recruit editor.</summary>
        [Fact]
        public void RecruitConfirmThatTheServerRefusesReportsNoSave()
        {
            // A screen under the dialogs, for the server's message to show on.
            TestScene.StartMain(() =>
            {
                // The screen prefab gets a UIScreen component, and the loading dialog's panel
                // field is pointed at its own UIPanel, before the scene starts.
                Resources.Load<GameObject>("UI/Screen/UIScreenA").AddComponent<UIScreen>();
                var loading = Resources.Load<UIDialogLoadingConnect>("UI/Dialog/UIDialogLoadingConnect");
                Set(loading, "panel", loading.GetComponent<UIPanel>());
            });
            RsGUIManager.ReqScreen("UIScreenA");
            // Waiting until the screen is shown gives the server's message a screen to open on.
            TestScene.RunUntil(() => RsGUIManager.currentScreen2 != null && RsGUIManager.currentScreen2.isOnShowned);
            using (var server = new Server.LoopbackServer(form => new System.Collections.Generic.Dictionary<string, object> { { "venus_status", 1 },
                { "errorList", new System.Collections.Generic.List<object> { "E-RE01" } }, { "resData", new System.Collections.Generic.Dictionary<string, object>() } }))
            {
                masterDataManager.Instance.UserStatus = new uUserStatus { playerInfo = new uUserStatusData() };
                var dialog = RsGUIManager.ReqDialog<UIDialogGuildMemberWantedEditConfirm>("Guild/UIDialogGuildMemberWantedEditConfirm");
                // Both flags are 1, which selects the save-and-open request the click below sends.
                dialog.RequestParam = new APIRequestRecruitRegister { openFlg = 1, autoAcceptFlg = 1 };
                bool editorClosed = false;
                // The callback only sets a flag, so the test can see whether the dialog asked for
                // the editor to be closed.
                dialog.Callback = () => editorClosed = true;
                TestScene.RunUntil(() => dialog.isOnShowned);

                // SendMessage calls the handler by name on the dialog's object, non-public methods
                // included.
                dialog.gameObject.SendMessage("OnClick_SaveAndOpen");
                // A message dialog counts only while it is focusable. The lambda returns null
                // otherwise, so a closing dialog is not taken for an open one.
                System.Func<UIDialogMsg> message = () => { var m = Object.FindObjectOfType<UIDialogMsg>(); return m != null && m.isFocusable ? m : null; };
                TestScene.RunUntil(() => message() != null);
                message().OnClick_BackButton();
                // 120 more steps give any follow-up request, callback or completion message time
                // to appear before the checks.
                UnityEngine.StandIn.Engine.Run(120);

                // The server records forms on its own thread, hence the lock. A single form means
                // only the save request was sent and team info was not asked for again.
                lock (server.Forms) Assert.Single(server.Forms);
                Assert.False(editorClosed);
                Assert.Null(message());
            }
        }

        /// <summary>The trophy list's rank filter takes another rank after one that matched no trophy.</summary>
        [Fact]
        public void TrophyFilterTakesAnotherRankAfterOneThatMatchedNone()
        {
            TestScene.StartMain();
            var m = masterDataManager.Instance;
            // The one trophy is Gold, so the Platina filter matches nothing and the Gold filter
            // matches it.
            m.MasterTrophyList = new System.Collections.Generic.List<TrophyData> { new TrophyData { TrophyId = 1, RankCategory = TrophyData.eRankCategory.Gold } };
            m.UserTeamInfo = new uTeamInfo { teamTrophyList = new System.Collections.Generic.List<uTrophyList> { new uTrophyList { trophyId = 1 } } };
            var holder = new GameObject("UIDialogGuildTrophyList");
            holder.SetActive(false);
            var dialog = holder.AddComponent<UIDialogGuildTrophyList>();
            dialog.uiGrid = new GameObject("uiGrid").AddComponent<UIGrid>();
            Set(dialog, "isMyGuild", true);
            Set(dialog, "trophyList", new System.Collections.Generic.List<uTrophyList>(m.UserTeamInfo.teamTrophyList));
            var popup = new GameObject("Custom").AddComponent<UICustomPopupList>();
            // Items are added in this order, so index 1 is Platina and index 2 is Gold.
            foreach (var rank in new[] { "All", "Platina", "Gold", "Silver", "Bronze" })
            {
                popup.AddItem(rank);
            }
            var change = dialog.GetType().GetMethod("OnValueChange_Custom", BindingFlags.Instance | BindingFlags.NonPublic);
            var trophies = dialog.GetType().GetField("trophyList", BindingFlags.Instance | BindingFlags.NonPublic);

            // Platina first leaves the list empty. Gold must then find the trophy again, so the
            // filter starts from the whole set and not from the emptied list.
            popup.valueIndex = 1;
            change.Invoke(dialog, new object[] { popup });
            Assert.Empty((System.Collections.IList)trophies.GetValue(dialog));
            popup.valueIndex = 2;
            change.Invoke(dialog, new object[] { popup });

            Assert.Equal(2, dialog.sortId);
            Assert.Single((System.Collections.IList)trophies.GetValue(dialog));
        }

        /// <summary>The trophy list of another guild filters that guild's trophies by rank, as it opened with them, not the
        /// player's own guild's.</summary>
        [Fact]
        public void TrophyFilterOfAnotherGuildFiltersThatGuildsTrophies()
        {
            TestScene.StartMain();
            var m = masterDataManager.Instance;
            m.MasterTrophyList = new System.Collections.Generic.List<TrophyData>
            {
                new TrophyData { TrophyId = 1, RankCategory = TrophyData.eRankCategory.Gold },
                new TrophyData { TrophyId = 2, RankCategory = TrophyData.eRankCategory.Gold },
            };
            m.UserTeamInfo = new uTeamInfo { teamTrophyList = new System.Collections.Generic.List<uTrophyList> { new uTrophyList { trophyId = 1 } } };
            // The player's guild holds trophy 1 and the other guild holds trophy 2. Both are Gold,
            // so only the source of the list decides which one is shown.
            masterDataManager.guildWork.TeamInfo = new uTeamInfo { teamTrophyList = new System.Collections.Generic.List<uTrophyList> { new uTrophyList { trophyId = 2 } } };
            var holder = new GameObject("UIDialogGuildTrophyList");
            holder.SetActive(false);
            var dialog = holder.AddComponent<UIDialogGuildTrophyList>();
            dialog.uiGrid = new GameObject("uiGrid").AddComponent<UIGrid>();
            Set(dialog, "isMyGuild", false);
            Set(dialog, "trophyList", new System.Collections.Generic.List<uTrophyList>(masterDataManager.guildWork.TeamInfo.teamTrophyList));
            var popup = new GameObject("Custom").AddComponent<UICustomPopupList>();
            foreach (var rank in new[] { "All", "Platina", "Gold", "Silver", "Bronze" })
            {
                popup.AddItem(rank);
            }

            popup.valueIndex = 2;
            dialog.GetType().GetMethod("OnValueChange_Custom", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { popup });

            var shown = (System.Collections.Generic.List<uTrophyList>)dialog.GetType().GetField("trophyList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            // Assert.Single returns the one entry, whose id must be the other guild's 2.
            Assert.Equal(2, Assert.Single(shown).trophyId);
        }

        /// <summary>The Avalon war card select gives each result texture the material named after it, the failure's as the
        /// great success's and the success's.</summary>
        [Fact]
        public void AvalonWarCardSelectLoadsTheFailureMaterialByItsName()
        {
            TestScene.StartMain();
            // The parts are created from their prefab under the UI camera, so textureFailure is
            // filled from the prefab.
            var parts = RsGUIManager.CreateUI("AvalonWar/UIPartsAvalonWarCardSelect", RsGUIManager.uiCamera.transform).GetComponent<UIPartsAvalonWarCardSelect>();
            var failure = (UITexture)parts.GetType().GetField("textureFailure", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(parts);

            parts.GetType().GetMethod("SetupTexture", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(parts, null);
            // The material may arrive on a later step, so the engine runs until it is set before
            // its name is checked.
            TestScene.RunUntil(() => failure.material != null);

            Assert.Equal("Event_AvalonRaid_Result_Failure", failure.material.name);
        }
    }
}
