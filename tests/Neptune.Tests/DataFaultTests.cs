/*
 * Builds server reply objects from plain dictionaries through the same factory the game's access
 * layer uses, then checks the values they derive. These cover territory round times, merged raid
 * power, guild battle MVP marks, attack deck edits, guild battle status and entry replies, and
 * constant post-processing. D and L give the nested data the shape of a decoded reply: key-value
 * maps and object lists. Tests that need cards or master data restart the main scene and fill its
 * lists first.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the server reply classes: each reply is built from its data as the game's access builds it.</summary>
    public class DataFaultTests
    {
        /// <summary>
        /// Reads the arguments as alternating key and value, so D("a", 1, "b", 2) gives { a: 1, b:
        /// 2 }. A repeated key keeps its last value, and an odd count throws at pairs[i + 1].
        /// </summary>
        static Dictionary<string, object> D(params object[] pairs)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i < pairs.Length; i += 2) d[(string)pairs[i]] = pairs[i + 1];
            return d;
        }

        static List<object> L(params object[] items) { return new List<object>(items); }

        /// <summary>
        /// Goes through CreateInstanceMethod so each reply is filled by its own parsing code rather
        /// than by setting its fields directly.
        /// </summary>
        static T Reply<T>(Dictionary<string, object> data) where T : APIResponseBase
        {
            return APIResponseBase.CreateInstanceMethod<T>(data);
        }

        [Fact]
        public void TheNextTerritoryRoundIsTheOneThatStartsFirstWhateverTheListOrder()
        {
            // The rounds are listed out of time order: round 1 starts at 3600 and round 2 at 7200,
            // but round 2 comes first in the list.
            var ev = Reply<uGuildSubjugationEventData>(D("battleTimeList", L(
                D("roundId", 2, "reminderTimeStart", 7200, "reminderTimeEnd", 9000),
                D("roundId", 1, "reminderTimeStart", 3600, "reminderTimeEnd", 10800),
                D("roundId", 0, "reminderTimeStart", -600, "reminderTimeEnd", 600))));

            // Both times are compared with the parsed rows' own StartTime and EndTime, so the test
            // holds however those convert the reminder seconds.
            Assert.Equal(ev.battleTimeList[1].StartTime, ev.BattleStartTime);
            Assert.Equal(ev.battleTimeList[2].EndTime, ev.BattleEndTime);
        }

        [Fact]
        public void TheRaidResultsMergedPowerAddsEveryBonusOfBothSides()
        {
            var deck = Reply<uRaidbossAttackResultDamageData>(D(
                "attackValues", D("Base", 1000, "weakBonus", 100, "passiveBonus", 50, "extraBonus", 5, "total", 1200),
                "defenseValues", D("Base", 500, "skillBonus", 40, "passiveBonus", 30, "total", 600)));

            var merged = deck.mergeValues;
            // passiveBonus merges as 50 + 30 = 80, the one bonus that both sides carry.
            Assert.Equal(80, merged.passiveBonus);
            // "Other" is what the total holds beyond the named bonuses, on each side and merged alike.
            Assert.Equal(deck.attackValues.otherBonus + deck.defenseValues.otherBonus, merged.otherBonus);
        }

        [Fact]
        public void AGuildBattlesMembersAreMarkedWithEachMvpTheyWon()
        {
            TestScene.StartMain();
            masterDataManager.Instance.UserTeamInfo = new uTeamInfo { teamData = new uTeamData { teamId = 7 } };
            // Each MVP field holds a user id: user a holds the total and front MVPs, and user b
            // the back, revenge and over-drive MVPs.
            Func<int, int, int, Dictionary<string, object>> team = (id, a, b) => D("teamId", id,
                "totalMvp", a, "frontMvp", a, "backMvp", b, "revengeMvp", b, "overDriveMvp", b,
                "teamStatus", D("memberList", L(D("userId", a), D("userId", b))));

            // Enemy team 8 comes first in the list, so the player's team, id 7 from UserTeamInfo,
            // must be found by its id and not by its position.
            var detail = Reply<uGuildbattleHistoryDetail>(D("historyDetail", L(team(8, 21, 22), team(7, 11, 12))));

            var mine = detail.MyTeamResult.teamStatus.memberList;
            // User 12 is the player's back and over-drive MVP, while user 11 is not marked as
            // over-drive MVP.
            Assert.True(mine[1].IsOverDriveMvp && mine[1].IsBackMvp && !mine[1].IsEnemy);
            Assert.False(mine[0].IsOverDriveMvp);
            Assert.True(detail.VsTeamResult.teamStatus.memberList[1].IsOverDriveMvp);
            Assert.True(detail.VsTeamResult.teamStatus.memberList[1].IsEnemy);
        }

        /// <summary>The main scene with three of the player's cards, as the card list reply leaves them.</summary>
        static void StartWithCards()
        {
            TestScene.StartMain();
            var m = masterDataManager.Instance;
            m.MasterCardList = new List<CardData>();
            m.UserCardList = new uUserCardList { userCardList = new List<uUserCard>() };
            // Card i has id 100 + i, cost i and physical value 10 * i, so the three cards cost 1,
            // 2 and 3 and carry 10, 20 and 30.
            for (int i = 1; i <= 3; i++)
            {
                m.MasterCardList.Add(new CardData { CardId = 100 + i, Cost = i, EvolutionStep = 1 });
                m.UserCardList.userCardList.Add(new uUserCard { userCardId = i, cardId = 100 + i, originalPhysicalValue = 10 * i });
            }
        }

        [Fact]
        public void ALeaderChangeSwapsTheCardIntoTheFirstSlotAndReportsIt()
        {
            StartWithCards();
            var deck = Reply<uUserAttackCardDeck>(D("userCardIdList", L(1, 2, 3)));

            // Making card 3 the leader swaps it with card 1 at index 0 and leaves card 2 in place;
            // the physical total stays 10 + 20 + 30 = 60.
            Assert.True(deck.changeMainCard(3));
            Assert.Equal(new[] { 3, 2, 1 }, deck.userCardIdList.GetRange(0, 3).ToArray());
            Assert.Equal(3, deck.cards[0].userCardId);
            Assert.Equal(60, deck.phisicalValue);
            // Card 9 is not in the deck, so changeMainCard returns false.
            Assert.False(deck.changeMainCard(9));
        }

        [Fact]
        public void ABulkSetFillsOnlyTheSlotsTheDeckHas()
        {
            StartWithCards();
            // A two-slot deck given all three cards takes only the first two, so its cost is 1 + 2
            // = 3.
            var deck = new uUserAttackCardDeck { userCardIdList = new List<int> { 0, 0 }, cards = new List<uUserCard> { null, null } };

            deck.setUserCardList(masterDataManager.Instance.UserCardList.userCardList);

            Assert.Equal(new[] { 1, 2 }, deck.userCardIdList.ToArray());
            Assert.Equal(3, deck.deckCost);
        }

        [Fact]
        public void ACardAlreadyInTheDeckMovesToAnEmptySlotAndLeavesItsOldOne()
        {
            StartWithCards();
            var deck = Reply<uUserAttackCardDeck>(D("userCardIdList", L(1, 2, 0)));

            // Card 1 already sits in slot 0 and slot 2 is empty, so it moves to slot 2 and slot 0
            // becomes 0; the cost stays 1 + 2 = 3.
            Assert.True(deck.AddUserCard(1));

            Assert.Equal(new[] { 0, 2, 1 }, deck.userCardIdList.GetRange(0, 3).ToArray());
            Assert.Equal(3, deck.deckCost);
        }

        [Fact]
        public void AGuildBattleStatusIsBuiltWhenAnEnemyMemberComesWithoutItsProfile()
        {
            TestScene.StartMain();
            var info = Reply<APISocketCallbackGvGInfo>(D("guildbattleInfo", L(
                D("teamStatus", D("teamId", 7, "memberList", L())),
                D("teamStatus", D("teamId", 8, "memberList", L(D("userId", 21), D("userId", 22)))))));
            var mine = new uTeamInfo { teamData = new uTeamData { teamId = 7 }, memberList = new List<uTeamMemberList>() };
            // The enemy's member list from the player's side holds only user 21, while the reply
            // lists users 21 and 22.
            var vs = new uTeamInfo { teamData = new uTeamData { teamId = 8 }, memberList = new List<uTeamMemberList> { new uTeamMemberList { userId = 21 } } };

            var status = new GVGStatus(mine, vs, info, null);

            Assert.Equal(8, status.VsTeamId);
            // The status still builds, taking the enemy team id 8 from the reply, and VsMembers
            // comes out empty.
            Assert.Empty(status.VsMembers);
        }

        [Fact]
        public void AGuildBattleEntryReplyOutsideTheQualifyingPeriodLoads()
        {
            TestScene.StartMain();
            masterDataManager.Instance.UserTeamInfoSimple = new uTeamInfoSimple { teamData = new uTeamDataSimple() };

            // A reply carrying only todayUserBattleCnt, with no selection history, still loads and
            // leaves SelectionBattleHistory empty.
            var entry = Reply<uGuildbattleEntryInfo>(D("todayUserBattleCnt", 0));

            Assert.Empty(entry.SelectionBattleHistory);
        }

        [Fact]
        public void EmptyConstantValuesLeaveTheConstantsAfterThemApplied()
        {
            TestScene.StartMain();
            var consts = Reply<uDataBaseUnityConst>(D(
                "fmoonFirstExtraRewardId", D("unityValue", ""),
                "undeleteLabels", D("unityValue", ""),
                "autoDeleteLabels", D("unityValue", "[\"ui_top\"]")));

            consts.PostProc("MA0902");

            // The empty value leaves undeleteLabels empty, and the JSON list that follows still
            // gives autoDeleteLabels its one label.
            Assert.Empty(masterDataManager.Instance.undeleteLabels);
            Assert.Equal(new[] { "ui_top" }, masterDataManager.Instance.autoDeleteLabels.ToArray());
        }
    }
}
