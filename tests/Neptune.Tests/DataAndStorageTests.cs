/*
 * Tests loading of master data, the encrypted local save and the per-event talk save, the card
 * growth curves and the sorted user card lists. The master tables and the save manager are static
 * or singleton state shared by every test. For that reason PutMaster puts assets into the engine's
 * Resources cache and later takes them out again, and the last test sets the attack filter back to
 * its full value. Saves are written on a worker thread, so SaveLocal runs frames with short sleeps
 * in between until the manager reports that the write has finished. Loads are followed only by
 * running frames until IsLoaded is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    public class DataAndStorageTests
    {
        static SaveDataManager Saves { get { return RsSingleton<SaveDataManager>.Instance; } }
        static masterDataManager Masters { get { return masterDataManager.Instance; } }

        /// <summary>Places a master data asset where the game loads it from ("MasterData/NAME", asked for as a ScriptableObject).</summary>
        static void PutMaster(string name, ScriptableObject asset)
        {
            // Resources keeps loaded assets in a private static dictionary keyed by a (path, type)
            // tuple; the game asks for master tables as ScriptableObject, so the entry has to use
            // that type.
            var loaded = (System.Collections.IDictionary)typeof(Resources).GetField("loaded", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Null removes the entry, so the next load finds the asset that ships with the game
            // again.
            if (asset == null) loaded.Remove(("MasterData/" + name, typeof(ScriptableObject)));
            else loaded[("MasterData/" + name, typeof(ScriptableObject))] = asset;
        }

        static CardData Card(int id, int series, CardData.eCardRare rare, bool kira = false)
        {
            // EvolutionStep 1 marks each test card as a first-step card.
            return new CardData { CardId = id, CardSeriesId = series, Rare = rare, KiraFlg = kira, EvolutionStep = 1 };
        }

        /// <summary>Loads the local data as the logo screen does and waits until it is there.</summary>
        static void LoadLocal()
        {
            Saves.Load();
            TestScene.RunUntil(() => Saves.IsLoaded);
        }

        static void SaveLocal()
        {
            Saves.Save();
            RunUntilDone(() => !Saves.IsSaveing);
        }

        /// <summary>Runs frames until the condition holds, letting the worker thread's time pass between them.</summary>
        static void RunUntilDone(Func<bool> condition)
        {
            // At most 500 frames with a 2 ms sleep after each, so the wait is about one second
            // plus frame time before the assertion fails.
            for (int i = 0; i < 500 && !condition(); i++) { Engine.Frame(); System.Threading.Thread.Sleep(2); }
            Assert.True(condition(), "not done in time");
        }

        [Fact]
        public void AllMastersLoadThenTheWaitersRunAndLookupsFindTheRows()
        {
            TestScene.StartMain();
            var cards = new CardMasterData();
            cards.list.Add(Card(101, 10, CardData.eCardRare.STAR3));
            // Card 102 is the kira copy in series 10, and 101 is its plain counterpart.
            cards.list.Add(Card(102, 10, CardData.eCardRare.STAR3, kira: true));
            PutMaster("card_m", cards);
            var series = new CardSeriesMasterData();
            series.list.Add(new CardSeriesData { CardSeriesId = 10, CardName = "sword" });
            PutMaster("card_series_m", series);

            bool waited = false;
            // The waiter is registered before the load starts and records IsLoadEnd at the moment
            // it runs, so waited is true only if it ran after all tables had finished loading.
            masterDataManager.WaitForLoadMaster(masterDataManager.LoadMasterType.ALL, () => waited = masterDataManager.IsLoadEnd(masterDataManager.LoadMasterType.ALL));
            Masters.LoadAllMaster();
            TestScene.RunUntil(() => waited, 2000);
            // The tests that follow load the shipped tables again, whose rows the replies' cards are read against.
            PutMaster("card_m", null);
            PutMaster("card_series_m", null);

            // The card's name is taken from its series row: card 102 is in series 10, whose name
            // is "sword".
            Assert.Equal("sword", Masters.GetCardData(102).Name);
            // The normal card of the kira 102 is 101, the other card in the same series that is
            // not kira.
            Assert.Equal(101, Masters.GetNormalCardData(102).CardId);
            // The shipped tables again for the tests after this one (the replies' cards are rows of the shipped table).
            PutMaster("card_m", null);
            PutMaster("card_series_m", null);
        }

        /// <summary>The set-up loads the master data that ships with the game: every table stores its list,
        /// and the blocker builds its screens from the shipped rows.</summary>
        [Fact]
        public void SetUpLoadsEveryShippedTable()
        {
            TestScene.StartMain();
            // These are the public list fields of the master manager; the references are stored
            // before the load so the test can tell which lists were replaced.
            var lists = typeof(masterDataManager).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => typeof(IList).IsAssignableFrom(f.FieldType)).ToList();
            var before = lists.Select(f => f.GetValue(Masters)).ToList();
            bool done = false;
            using (new LoopbackServer())
            {
                RsSingleton<SetUpManager>.Instance.StartSetUp(null, () => done = true);
                TestScene.RunUntil(() => done, 2000);
            }

            var settings = (IList)typeof(masterDataManager).GetField("MasterSettings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Masters);
            // Each entry in the private MasterSettings has to replace exactly one list, so the
            // number of changed references equals the number of settings.
            Assert.Equal(settings.Count, lists.Where((f, i) => !ReferenceEquals(f.GetValue(Masters), before[i])).Count());
            // A screen whose content id the server lists as closed is blocked, by the name the shipped row gives it.
            RsGUIBlocker.Instance.RegisterBlockList("Gacha/UIScreenGachaTop");
            Assert.False(RsGUIBlocker.Instance.IsBlockGUI("Gacha/UIScreenGachaTop"));
            Assert.True(RsGUIBlocker.Instance.IsBlockGUI("Guild/UIScreenGuildTop"));
        }

        [Fact]
        public void LocalDataSavedOnTheWorkerThreadLoadsBackEncrypted()
        {
            TestScene.StartMain();
            LoadLocal();
            // A non-default sound volume, a tutorial progress and one banner flag are set so that
            // each kind of saved value is checked again after the reload.
            var sound = Saves.GetSoundConfig();
            sound.isInit = true; sound.seVolume = 0.25f; sound.bgmVolume = 0.75f; sound.masterVolume = 1f;
            Saves.SetSoundConfig(sound);
            Saves.SetTutorialProgress(7);
            Saves.SetNewEventBannerFlag(33, true);
            SaveLocal();
            // The file is named by the hash of the record's name; the packed field names are not readable in it.
            var file = Path.Combine(Saves.GetFilePath(), Neptune.Common.NpHash.GetHashString("LocalSaveData", Neptune.Common.NpHashMode.Sha1));
            // The file's raw bytes, read as ASCII, must not contain a field name that is present
            // in the record.
            Assert.DoesNotContain("tutorialProgress", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(file)));

            // The second load reads the file that was just written, so the values must come back
            // from the encrypted file.
            LoadLocal();
            Assert.Equal(7, Saves.GetTutorialProgress());
            Assert.Equal(0.75f, Saves.GetSoundConfig().bgmVolume);
            Assert.True(Saves.GetNewEventBannerFlag(33));
            // Flags are kept per banner id: setting 33 leaves 32 unset.
            Assert.False(Saves.GetNewEventBannerFlag(32));
        }

        [Fact]
        public void AnUnreadableSaveFileGivesAFreshRecordAfterItsRetries()
        {
            TestScene.StartMain();
            var folder = Saves.GetFilePath();
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, Neptune.Common.NpHash.GetHashString("LocalSaveData", Neptune.Common.NpHashMode.Sha1));
            // Three bytes cannot be a valid saved record, so every attempt to read the file fails.
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });

            Saves.Load();
            // The load does not finish on the same call; it keeps retrying over the next frames.
            Assert.False(Saves.IsLoaded);
            TestScene.RunUntil(() => Saves.IsLoaded, 10);
            // Once the retries are used up, the manager builds a new record at the current
            // DATA_VERSION with tutorial progress 0.
            Assert.Equal(SaveDataManager.DATA_VERSION, Saves.localSaveData.version);
            Assert.Equal(0, Saves.GetTutorialProgress());
        }

        [Fact]
        public void TalkOpenIsSavedUnderItsEventAndReadBack()
        {
            TestScene.StartMain();
            var talk = RsSingleton<TalkSaveDataManager>.Instance;
            talk.SetEventId("evt_talk_001");
            talk.OpenMessage(new TalkMessageData { groupId = "RANDOM_SELECT", messageId = 5, openNextInterval = 2 });
            // Close writes the talk data for the current event so that it can be read back after
            // SetEventId.
            talk.Close();

            talk.SetEventId("evt_talk_001");
            // The message opened in the RANDOM_SELECT group is reported as read by its id, 5.
            Assert.Equal(5, talk.CheckRandomTalkRead());
            Assert.Equal(1, talk.GetTalkOpenCountSum());
            // The draw checks the message by its id in the RANDOM group: it opens again only after its interval.
            Assert.Null(talk.GetCheckTalkNextOpenTime(new TalkMessageData { groupId = "RANDOM", messageId = 5 }));
            Assert.NotNull(talk.GetCheckTalkNextOpenTime(new TalkMessageData { groupId = "RANDOM", messageId = 6 }));
            // Another event has a file of its own.
            talk.Close();
            talk.SetEventId("evt_talk_002");
            // The new event's file starts with no opened messages.
            Assert.Equal(0, talk.Load().openCountSum);
        }

        [Theory]
        [InlineData(CardData.eCardGrowType.PRECOCIOUS)]
        [InlineData(CardData.eCardGrowType.NORMAL)]
        [InlineData(CardData.eCardGrowType.MATURE_LATE)]
        public void EveryGrowthCurveRunsFromTheFirstValueAtLevelOneToTheMaximumAtTheTop(CardData.eCardGrowType grow)
        {
            TestScene.StartMain();
            // Level 1 gives the first value, 100, and level 50 gives the maximum, 1000, on every
            // curve.
            Assert.Equal(100, Masters.GetCardStatusValue(1, 1, 50, 100, 1000, grow));
            Assert.Equal(1000, Masters.GetCardStatusValue(50, 1, 50, 100, 1000, grow));
            int middle = Masters.GetCardStatusValue(25, 1, 50, 100, 1000, grow);
            int linear = Masters.GetCardStatusValue(25, 1, 50, 100, 1000, CardData.eCardGrowType.NORMAL);
            // At level 25 an early-growing curve lies above the linear one and a late-growing
            // curve below it; NORMAL checks only the two end points.
            if (grow == CardData.eCardGrowType.PRECOCIOUS) Assert.True(middle > linear);
            if (grow == CardData.eCardGrowType.MATURE_LATE) Assert.True(middle < linear);
        }

        [Fact]
        public void TheCardListKeepsTheKindAndFilterAskedForInTheOrderAskedFor()
        {
            TestScene.StartMain();
            Masters.MasterCardSeriesList = new List<CardSeriesData> {
                new CardSeriesData { CardSeriesId = 10, CardKindId = CardSeriesData.eCardKind.ATTACK, Attribute = CardSeriesData.eCardAttribute.FIRE, CardTypeId = CardSeriesData.eCardType.FIGHTER },
                new CardSeriesData { CardSeriesId = 11, CardKindId = CardSeriesData.eCardKind.ATTACK, Attribute = CardSeriesData.eCardAttribute.ICE, CardTypeId = CardSeriesData.eCardType.MAGIC },
                new CardSeriesData { CardSeriesId = 12, CardKindId = CardSeriesData.eCardKind.DEFENSE, Attribute = CardSeriesData.eCardAttribute.FIRE, CardTypeId = CardSeriesData.eCardType.FIGHTER },
            };
            Masters.MasterCardList = new List<CardData> { Card(101, 10, CardData.eCardRare.STAR3), Card(111, 11, CardData.eCardRare.STAR5), Card(121, 12, CardData.eCardRare.STAR3) };
            var mine = new uUserCardList { userCardList = new List<uUserCard>() };
            // Each triple is a user card id, a master card id and a level; cardData links the user
            // card to the master row.
            foreach (var c in new[] { new[] { 1, 101, 5 }, new[] { 2, 111, 9 }, new[] { 3, 101, 7 }, new[] { 4, 121, 3 } })
                mine.userCardList.Add(new uUserCard { userCardId = c[0], cardId = c[1], level = c[2], cardData = Masters.GetCardData(c[1]) });
            mine.PostProc(null);

            // all sets 15 filter bits; noIce clears bit 0x02, which removes the ICE card 111 (user
            // card 2).
            const int all = 0x7FFF, noIce = all & ~0x02;
            masterDataManager.SetUserCardListSort(CardData.eCardKind.ATTACK, false, all, (int)GameGlobalVariable.SelectedSortType.TypeLv, true);
            // With true the attack cards come out in levels 9, 7, 5; all three are attack cards of
            // series 10 and 11.
            Assert.Equal(new[] { 2, 3, 1 }, masterDataManager.userAttackCardListSort.ConvertAll(x => x.userCardId));
            masterDataManager.SetUserCardListSort(CardData.eCardKind.ATTACK, false, noIce, (int)GameGlobalVariable.SelectedSortType.TypeLv, false);
            // With false and ice filtered out, the remaining attack cards come out in levels 5, 7.
            Assert.Equal(new[] { 1, 3 }, masterDataManager.userAttackCardListSort.ConvertAll(x => x.userCardId));
            // Only user card 4 is a DEFENSE card (series 12), so the defense list holds just that
            // card.
            Assert.Equal(new[] { 4 }, masterDataManager.userDefenseCardListSort.ConvertAll(x => x.userCardId));
            // The filter is the session's (static): the tests after this one list every card again (an ice card too).
            masterDataManager.attackCardSortBitDisplay = all;
        }
    }
}
