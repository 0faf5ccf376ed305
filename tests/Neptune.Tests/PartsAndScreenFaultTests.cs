using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the UI parts and screens: each test drives the part as its prefab and callers would.</summary>
    public class PartsAndScreenFaultTests
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static void Set(object target, string name, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Fields);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new ArgumentException(name);
        }

        /// <summary>A component on a child of its own, set on the part's serialized field, as the prefab holds it.</summary>
        static C Child<C>(Component part, string field) where C : Component
        {
            var child = new GameObject(field);
            child.transform.parent = part.transform;
            var c = child.AddComponent<C>();
            Set(part, field, c);
            return c;
        }

        // ---- talk pointing balloon: LEFT and RIGHT ----

        /// <summary>A pointing balloon set up again (the same path in a later POINTING command) faces the side it is
        /// given: LEFT after RIGHT takes the balloon's flip back, as it takes back the line and the label's place.</summary>
        [Fact]
        public void TalkPointingFacesTheSideItIsGivenAgain()
        {
            TestScene.StartMain();
            var go = new GameObject("Talk/UIPartsTalkPointing");
            go.SetActive(false);
            var pointing = go.AddComponent<UIPartsTalkPointing>();
            var label = Child<UILabel>(pointing, "labelMessage");
            label.transform.localPosition = new Vector3(40f, 0f, 0f);
            var balloon = Child<UISprite>(pointing, "spriteBalloon");
            var line = Child<UICompositeToggle>(pointing, "toggleLine");
            go.SetActive(true);

            pointing.Initialize("here", 20, TalkCommand.POSITION.RIGHT);
            Assert.Equal(UIBasicSprite.Flip.Horizontally, balloon.flip);
            pointing.Initialize("there", 20, TalkCommand.POSITION.LEFT);
            Assert.Equal(UIBasicSprite.Flip.Nothing, balloon.flip);
            Assert.Equal(-40f, label.transform.localPosition.x);
            Assert.Equal("there", label.text);
        }

        // ---- arena entaku opponent row: defence streak ----

        /// <summary>An opponent row filled again (a pooled row, as CreateUI spawns them) shows the defence streak
        /// once the opponent has one, after a row without a streak had hidden the number with its caption.</summary>
        [Fact]
        public void EntakuRowShowsTheStreakAgainAfterARowWithoutOne()
        {
            TestScene.StartMain();
            var row = new GameObject("UIPartsPVPEntakuListItem").AddComponent<UIPartsPVPEntakuListItem>();
            foreach (var f in new[] { "Label_UserName", "Label_Rank", "Label_DefenceStr", "Label_AllWin", "Label_AllLose", "Label_LeagueWin", "Label_LeagueLose" })
                Child<UILabel>(row, f);
            var defence = Child<UILabel>(row, "Label_Defence");
            foreach (var f in new[] { "Texture_Avatar", "Texture_EquipAttack", "Texture_EquipDefence" })
                Child<UITexture>(row, f);
            Func<int, uBattleTowerRankUserListData> user = wins => new uBattleTowerRankUserListData
            {
                nickname = "rival", continuousWin = wins, jobData = new uJobListData(), leaderEquipment = new leaderEquipmentData()
            };

            row.SetData(user(0));
            Assert.False(defence.gameObject.activeSelf);
            row.SetData(user(4));
            Assert.True(defence.gameObject.activeSelf);
            Assert.Equal("4", defence.text);
        }

        // ---- joker house card select: closing after the pick ----

        /// <summary>After the picked card's animation, a back tap during the wait before the automatic close closes
        /// the card select once: the picked reward is handed back once, not again when the wait ends.</summary>
        [Fact]
        public void JokerCardSelectClosesOnceWhenBackIsTappedBeforeTheAutoClose()
        {
            TestScene.StartMain();
            var go = new GameObject("UIPartsJokerHouseCardSelect");
            go.AddComponent<UIPanel>();
            var select = go.AddComponent<UIPartsJokerHouseCardSelect>();
            Set(select, "autoTouchSecond", 0.5f);
            int handedBack = 0;
            Set(select, "m_callback", (Action)(() => handedBack++));   // the caller's callback, as Boot keeps it
            select.ResultCard = new uQuestActionData();
            UnityEngine.StandIn.Engine.Run(2);

            // the card animation's end callback, as UIAnimationJokerHouseCardSelect calls it
            typeof(UIPartsJokerHouseCardSelect).GetMethod("cb_EndCardSelectAnimation", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(select, null);
            UnityEngine.StandIn.Engine.Run(2);
            select.OnClick_BackButton();
            UnityEngine.StandIn.Engine.Run(180);
            Assert.Equal(1, handedBack);
        }

        // ---- quest battle: mana count-up ----

        /// <summary>A second mana gain while the first one still counts up ends at the sum of both gains: 1,000 with
        /// +500 and +500 ends at 2,000, as two enemies beaten in a row give their mana.</summary>
        [Fact]
        public void QuestBattleManaGainDuringTheCountUpKeepsTheFirstGain()
        {
            TestScene.StartMain();
            var go = new GameObject("Quest/UIScreenQuestBattle");
            go.SetActive(false);
            var screen = go.AddComponent<UIScreenQuestBattle>();
            screen.labelMana = Child<UILabel>(screen, "labelMana");
            Child<UISprite>(screen, "spriteManaBase");
            screen.floatManaList = new List<UIFloatedWidget>();
            for (int i = 0; i < 5; i++)
            {
                var text = new GameObject("floatMana" + i);
                text.transform.parent = new GameObject("floatManaRoot" + i).transform;
                text.AddComponent<UILabel>();
                screen.floatManaList.Add(text.AddComponent<UIFloatedWidget>());
            }
            screen.Mana = 1000;
            go.SetActive(true);
            screen.AddMana(500);
            UnityEngine.StandIn.Engine.Run(3);
            screen.AddMana(500);
            UnityEngine.StandIn.Engine.Run(60);
            Assert.Equal(2000, screen.Mana);
        }

        // ---- metal rush quest top: the stage effect ----

        /// <summary>The quest top of a normal area marks the current stage with the stage effect of the same one of the
        /// five stage objects that it lights: stage 7 (the second of its area) lights the second effect.</summary>
        [Fact]
        public void MetalRushQuestTopLightsTheEffectOfTheCurrentStageObject()
        {
            TestScene.StartMain();
            var go = new GameObject("MetalRush/UIScreenMetalRushQuest");
            go.SetActive(false);
            var screen = go.AddComponent<UIScreenMetalRushQuest>();
            Child<UIScrollStringFont>(screen, "Marquee");
            foreach (var f in new[] { "toggleTitle", "toggleBG", "toggleHeaderBG", "toggleBottom", "toggleRaidState", "toggleAreaArrow" })
                Child<UICompositeToggle>(screen, f);
            foreach (var f in new[] { "raidMaxSubjugationCountLabel", "raidNowSubjugationCountLabel", "subjugationRewardTitleLabel",
                "subjugationRewardLabel", "nowStageLabel", "nowAreaRewardTitleLabel", "nowAreaRewardNameLabel", "normalStageProgressLabel" })
                Child<UILabel>(screen, f);
            Set(screen, "normalStageAnimation", new GameObject("normalStageAnimation"));
            var barObject = new GameObject("normalStageProgressBar");
            barObject.AddComponent<UIProgressBar>();
            Set(screen, "normalStageProgressBar", barObject.AddComponent<UIBar>());
            var effects = new System.Collections.Generic.List<GameObject>();
            var toggles = new System.Collections.Generic.List<UICompositeToggle>();
            for (int i = 0; i < 5; i++)
            {
                effects.Add(new GameObject("stageEffect" + i));
                toggles.Add(new GameObject("stageObject" + i).AddComponent<UICompositeToggle>());
            }
            Set(screen, "stageEffects", effects);
            Set(screen, "toggleStageObject", toggles);
            Set(screen, "treasureEffects", new System.Collections.Generic.List<GameObject> { new GameObject(), new GameObject(), new GameObject(), new GameObject(), new GameObject() });
            Set(screen, "toggleTreasure", new System.Collections.Generic.List<UICompositeToggle>());
            Set(screen, "toggleEncountableEgg", new System.Collections.Generic.List<UICompositeToggle>());
            Set(screen, "currentQuestData", new uQuestListData { worldAreaId = 1202, displayPriority = 7, progress = 40 });
            masterDataManager.Instance.UserMarquee = new APIResponseUserMarquee();

            typeof(UIScreenMetalRushQuest).GetMethod("SettingGameObject", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, null);
            Assert.True(effects[1].activeSelf);
            Assert.Equal("2-7", screen.transform.Find("nowStageLabel").GetComponent<UILabel>().text);
        }
            // ---- guild information top: the two recruit flags ----

        static IEnumerator Then(IEnumerator inner, MonoBehaviour owner, Action after)
        {
            yield return owner.StartCoroutine(inner);
            after();
        }

        /// <summary>The guild information top shows the guild-side recruit news on the scout flag and the member-side
        /// news on the member flag, each from its own request (TM0030, TM0031).</summary>
        [Fact]
        public void GuildInformationTopShowsEachRecruitFlagFromItsOwnRequest()
        {
            TestScene.StartMain();
            masterDataManager.Instance.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userId = 101 } };
            var poco = Resources.Load<GameObject>("UI/Common/UIPartsPocoSystem");
            poco.AddComponent<UIPanel>();
            poco.AddComponent<UIPartsPocoSystem>();
            var replies = new Dictionary<string, Dictionary<string, object>> {
                { "TM0011", new Dictionary<string, object> { { "teamSolicitationList", new List<object>() } } },
                { "TM0012", new Dictionary<string, object> { { "userRecruitData", new Dictionary<string, object> { { "openFlg", 0 } } } } },
                { "TM0029", new Dictionary<string, object> { { "activeNum", 3 } } },
                { "TM0030", new Dictionary<string, object> { { "hasRecruit", 1 } } },
                { "TM0031", new Dictionary<string, object> { { "hasRecruit", 0 } } },
            };
            using (new LoopbackServer(form =>
            {
                var resData = new Dictionary<string, object>();
                foreach (var r in replies) if (form["activityList"].Contains(r.Key)) resData[r.Key] = r.Value;
                return new Dictionary<string, object> { { "venus_status", 1 }, { "resData", resData } };
            }))
            {
                var go = new GameObject("Guild/UIScreenGuildInformationTop");
                go.SetActive(false);
                var screen = go.AddComponent<UIScreenGuildInformationTop>();
                foreach (var f in new[] { "cToggleSubTitleName", "cToggleScoutButton", "cToggleScoutHasFlg", "cToggleMemberWantedButton", "cToggleMemberHasFlg" })
                {
                    var toggle = Child<UICompositeToggle>(screen, f);
                    toggle.toggleList.Add(new UICompositeToggle.ToggleData());
                    toggle.toggleList.Add(new UICompositeToggle.ToggleData());
                }
                Child<UILabel>(screen, "labelSubTitleGuildName");
                Child<UISprite>(screen, "spriteTitleArrow");
                Child<UIButtonTween>(screen, "buttonScoutFromGuild");
                foreach (var f in new[] { "textureCreateGuild", "textureSearchGuild", "textureSearchMember" })
                    Child<UITexture>(screen, f);
                Child<TMPro.TextMeshPro>(screen, "tmTotalGuildNum");
                go.SetActive(true);

                bool done = false;
                var init = (IEnumerator)typeof(UIScreenGuildInformationTop).GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, null);
                screen.StartCoroutine(Then(init, screen, () => done = true));
                TestScene.RunUntil(() => done);
                Assert.Equal(1, screen.transform.Find("cToggleScoutHasFlg").GetComponent<UICompositeToggle>().indexValue);
                Assert.Equal(0, screen.transform.Find("cToggleMemberHasFlg").GetComponent<UICompositeToggle>().indexValue);
            }
        }
    

        // ---- social recommend row: the league rank ----

        /// <summary>A recommended player's row names the league rank the friend list gives with the player
        /// (its battleTowerStatus), the same entry the row checks before it reads the rank.</summary>
        [Fact]
        public void RecommendRowNamesTheRankOfTheListEntry()
        {
            TestScene.StartMain();
            var row = new GameObject("UIPartsSocialRecommendList").AddComponent<UIPartsSocialRecommendList>();
            foreach (var f in new[] { "labelMsg", "labelName", "labelPower", "labelRank" })
                Child<UILabel>(row, f);
            var rankName = Child<UILabel>(row, "labelBattleTowerRankName");
            Child<UITexture>(row, "textureAvatar");

            row.SetData(new uFriendListData
            {
                userData = new uUserStatusData { nickname = "rival", jobData = new uJobListData(), userCardStatus = new uUserCardStatus() },
                battleTowerStatus = new uFriendListBattleTowerStatusData { rank = 0 }
            });
            Assert.Equal(masterDataManager.Instance.GetBattleTowerRankData(0).RankName, rankName.text);
        }
    

        // ---- battle league: the league change notice ----

        /// <summary>The league screen reads the league change notice from the "ChangeRank" constant's value, as the
        /// other JSON constants are read, and notes that it has taken it in (under its change time).</summary>
        [Fact]
        public void BattleLeagueReadsTheLeagueChangeFromTheConstantsValue()
        {
            TestScene.StartMain();
            const string changeTime = "2001/02/03 04:05:06";
            PlayerPrefs.DeleteKey(changeTime);
            var value = "{\"changeTime\":\"" + changeTime + "\",\"startTime\":\"2001/01/01 00:00:00\",\"endTime\":\"2001/01/02 00:00:00\",\"leagues\":[]}";
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object> {
                { "MA0901", new Dictionary<string, object> { { "changeRank", new Dictionary<string, object> {
                    { "unityKey", "ChangeRank" }, { "unityValue", value }, { "description", "league change notice" } } } } } } } }))
            {
                var go = new GameObject("Colosseum/UIScreenBattleLeague");
                go.SetActive(false);
                var screen = go.AddComponent<UIScreenBattleLeague>();
                typeof(UIScreenBattleLeague).GetMethod("EndEffectsChangeRanks", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { 0 });
                TestScene.RunUntil(() => masterDataManager.Instance.DataBaseUnityConst != null && masterDataManager.Instance.DataBaseUnityConst.changeRank != null);
                UnityEngine.StandIn.Engine.Run(2);
            }
            Assert.Equal(1, PlayerPrefs.GetInt(changeTime));
        }

        // ---- quest area opening: the movie list after the watched movie ----

        /// <summary>When the area opening scene ends, the screen tells the server the movie was watched and then
        /// asks for the movie list again with the same movie id on the list request (WQ0005).</summary>
        [Fact]
        public void AreaOpeningAsksTheMovieListWithTheWatchedMovie()
        {
            TestScene.StartMain();
            masterDataManager.questWork.WatchMovieId = 10123;
            masterDataManager.questWork.SelectAreaData = new uAreaListData();
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object> {
                { "WQ0002", new Dictionary<string, object>() }, { "WQ0005", new Dictionary<string, object> { { "movieList", new List<object>() } } } } } }))
            {
                var go = new GameObject("QuestUI/UIScreenQuestAreaOp");
                go.SetActive(false);
                var screen = go.AddComponent<UIScreenQuestAreaOp>();
                typeof(UIScreenQuestAreaOp).GetMethod("GotoNextScreen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, null);
                TestScene.RunUntil(() => { lock (server.Forms) return server.Forms.Count >= 2; });
                lock (server.Forms)
                {
                    Assert.Contains("\"WQ0002\":{\"worldMovieId\":10123}", server.Forms[0]["activityList"]);
                    Assert.Contains("\"WQ0005\":{\"worldMovieId\":10123}", server.Forms[1]["activityList"]);
                }
            }
        }
    }
}
