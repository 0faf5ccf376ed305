/*
 * Runs two checks against the main scene's shared master data singleton. The first is the
 * colosseum defence total, read from the deck that the deck info names as the battle league's
 * defence deck. The second is the masking of a forbidden word whose text holds a regex sign. Each
 * test restarts the main scene and then sets its own lists on the singleton.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults found in the shared helpers, data rows and the smaller managers and effects.</summary>
    public class CommonFaultTests
    {
        static masterDataManager Masters { get { return masterDataManager.Instance; } }

        [Fact]
        public void ColosseumTotalTakesTheDefenceDeckChosenForTheBattleLeague()
        {
            TestScene.StartMain();
            Masters.UserJobList = new uJobList { userJobList = new List<uJobListData> { new uJobListData { jobId = 1, equipFlg = 0x03, jobAvatarId = 5, pvpAvatarId = 5 } } };
            Masters.UserJobAvatarList = new uJobAvatarList { userJobAvatar = new List<uJobAvatarListData>() };
            Masters.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { jobMasterBonus = new ValueMisc(), levelUpBonus = new ValueMisc() } };
            var decks = new uUserCardDeckInfo
            {
                userCardDeckSetList = new List<uUserCardDeckSet>(),
                battleTowerAttackDeckNum = uUserCardDeckSet.DECK_NUM.REGULAR_1,
                battleTowerDefenseDeckNum = uUserCardDeckSet.DECK_NUM.REGULAR_2,
            };
            // The deck info is stored first; the cards then go on the deck that getUserCardDeck
            // returns for REGULAR_2, the one named for defence, while attack uses REGULAR_1.
            Masters.UserCardDeckInfo = decks;
            decks.getUserCardDeck(uUserCardDeckSet.DECK_NUM.REGULAR_2, uUserCardDeck.DECK_KIND.DEFENSE).cards = new List<uUserCard> { new uUserCard { originalPhysicalValue = 300, originalMagicValue = 40 } };
            // A single MYSET category with an empty Support data list, so the expected defence is
            // just the card's own 300 physical and 40 magic.
            masterDataManager.CurrentColosseumUserAbility.AbilityCategoryList = new List<CollectionUserAbilityCategory>
            {
                new CollectionUserAbilityCategory
                {
                    Category = CollectionUserAbilityCategory.CATEGORY.MYSET,
                    AbilityTypeList = new List<CollectionUserAbilityType> { new CollectionUserAbilityType { Type = AbilityData.eType.Support, DataList = new List<CollectionUserAbilityData>() } },
                },
            };

            ValueMisc total = ValueMisc.CurrentTotalValueMisc(true);

            Assert.Equal(300, total.physicalDefense);
            Assert.Equal(40, total.magicDefense);
        }

        [Fact]
        public void AnNgWordWithARegexSignMasksOnlyThatWord()
        {
            TestScene.StartMain();
            Masters.MasterNgWordList = new List<NgWordData> { new NgWordData { Word = "a.b" } };

            // "a.b" becomes three asterisks while "axb" stays as it is, so the dot is matched
            // literally, not as any character.
            Assert.Equal("*** axb", InputMessageController.CorrectStringForNgWord("a.b axb"));
        }
    }
}
