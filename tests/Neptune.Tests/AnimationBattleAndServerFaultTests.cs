using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended along the animation takes, the battle managers and the server access.</summary>
    public class AnimationBattleAndServerFaultTests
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

        static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        static bool Sounding(AudioSource[] sources, string clip)
        {
            return sources.Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);
        }

        [Fact]
        public void MyPageTapAttackPlaysTheSoundAndVoiceOfTheMoveItStarts()
        {
            // The home staging take of the Player's scene, with the avatar's skeleton loaded (as SetAvatar does).
            TestScene.StartMain();
            var character = RsSingleton<AnimatorManager>.Instance.GetTake(AnimatorManager.TAKE_NAME.TOP).transform.Find("_Character").gameObject;
            var skeleton = character.GetComponent<SkeletonAnimation>();
            skeleton.skeletonDataAsset = new SkeletonDataAsset();
            skeleton.Reset();
            // The SE player as its prefab holds it; the player's main job and the battle sounds of its avatar.
            UnityEngine.Object.Destroy(RsSingleton<SePlayer>.Instance.gameObject);
            var player = new GameObject("SePlayer");
            for (int i = 0; i < 4; i++) Child(player, "Source" + i).AddComponent<AudioSource>();
            Set(UnityEngine.Object.FindObjectOfType<SoundManager>(), "_SePlayer", player.AddComponent<SePlayer>());
            var sources = player.GetComponentsInChildren<AudioSource>();
            new uJobList { userJobList = new System.Collections.Generic.List<uJobListData> { new uJobListData { jobAvatarId = 7, equipFlg = 1 } } }.PostProc("JB0001");
            masterDataManager.Instance.MasterBattleSEList = new[] { "attack_00", "attack_01", "skill_pose", "vo_attack_00", "vo_attack_01", "vo_attack_02" }
                .Select(kind => new BattleSEData { AvatarId = 7, Kindname = kind, Filename = "Sounds/se_" + kind }).ToList();
            Engine.Run(2);

            // The first tap starts attack_00 and sounds attack_00 with its voice, not the next move's.
            var top = (AnimatorTakeTop)RsSingleton<AnimatorManager>.Instance.GetTake(AnimatorManager.TAKE_NAME.TOP);
            top.AnimationAttack();
            Assert.Equal("attack_00", character.GetComponent<SkeletonAnimation>().AnimationName);
            TestScene.RunUntil(() => Sounding(sources, "se_attack_00"), 10);
            Assert.True(Sounding(sources, "se_vo_attack_00"));
            Assert.False(Sounding(sources, "se_attack_01"));
        }

        [Fact]
        public void AFullMoonSaveOfAFoundMineGoesToTheMineActivity()
        {
            // The shared full moon save picks its activity from the current quest action, as the
            // dedicated mine save and the other quests' saves do for a found mine.
            TestScene.StartMain();
            masterDataManager.questWork.QuestActionType = uQuestExecutionDataBase.eQuestActionType.MINE_APPEAR;
            Assert.Equal("FQ0071", new APIRequestFullMoonQuestSave().activityId);
        }

        [Fact]
        public void AMineFoundInAnErrandQuestIsSavedWithTheQuestHash()
        {
            // Every quest save carries the hash of the quest execution, as the full moon and
            // mine-before saves of a found mine and the errand's other saves do.
            TestScene.StartMain();
            var battle = RsSingleton<BattleManager>.Instance;
            battle.questType = BattleManager.QUEST_TYPE.ERRAND;
            Set(battle, "m_questExecutionData", new uQuestExecutionDataBase
            {
                questId = 5, hash = "h123", stepList = new List<uQuestActionStepListData>(),
                action = new List<uQuestActionData> { new uQuestActionData { worldQuestId = 9 } },
            });
            using (var server = new LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } }))
            {
                battle.AccessMineAppear();
                TestScene.RunUntil(() => { lock (server.Forms) return server.Forms.Count > 0; }, 300);
                Assert.Contains("\"RQ0071\"", server.Forms[0]["activityList"]);
                Assert.Contains("\"hash\":\"h123\"", server.Forms[0]["activityList"]);
            }
        }

        [Fact]
        public void TheQuestScreenIsNotRequestedAgainWhileTheOldOneIsStillHiding()
        {
            // The quest's start waits while a quest screen of the same name is being hidden or
            // destroyed: both states are listed as ones to wait for.
            TestScene.StartMain();
            var old = new GameObject("Quest/UIScreenQuestBattle").AddComponent<UIScreen>();
            typeof(RsGUIManager).GetProperty("_orderedScreenList", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, new List<UIScreen> { old });
            old.IsStatePaused = true;
            var state = typeof(UIBase).GetField("sm", Fields).GetValue(old);
            var current = state.GetType().BaseType.GetField("mCurrentState", Fields);
            current.SetValue(state, UIBase.UIState.Hide);
            var requested = new List<string>();
            Func<string, bool> record = id => { requested.Add(id); return true; };
            RsGUIManager.OnValidRequest += record;
            try
            {
                var proc = Activator.CreateInstance(typeof(BattleManager).GetNestedType("ProcInit", BindingFlags.NonPublic), new object[] { RsSingleton<BattleManager>.Instance });
                var start = (System.Collections.IEnumerator)proc.GetType().GetMethod("CreateUIScreen").Invoke(proc, new object[] { null });
                start.MoveNext();
                start.MoveNext();
                Assert.Empty(requested);
                current.SetValue(state, UIBase.UIState.Idle);
                start.MoveNext();
                Assert.Equal(new[] { "Quest/UIScreenQuestBattle" }, requested);
            }
            finally { RsGUIManager.OnValidRequest -= record; }
        }

        [Fact]
        public void ACardLimitRewardIconLoadsTheIconArt()
        {
            // The reward icon of a card limit raise loads the icon art, as LoadAsync and the
            // other limit categories' icons do; the image art is for the image only.
            TestScene.StartMain();
            var icon = new GameObject("Icon").AddComponent<UITexture>();
            var image = new GameObject("Image").AddComponent<UITexture>();
            AssetSupport.LoadIconAsync(icon, masterDataManager.eAssetCategory.CARD_LIMIT, 0);
            AssetSupport.LoadImageAsync(image, masterDataManager.eAssetCategory.CARD_LIMIT, 0);
            TestScene.RunUntil(() => icon.mainTexture != null && image.mainTexture != null, 10);
            Assert.Equal("RewardDeckAdd_I", icon.mainTexture.name);
            Assert.Equal("RewardDeckAdd", image.mainTexture.name);
        }

        [Fact]
        public void TheFirstRaidBossAppearanceStartsTheCraneAtTheBossStartOffset()
        {
            // The first appearance lowers the crane from the boss's start offset (sx, sy) over its
            // time offset t, both read from the boss's master data, as the later appearances read them.
            TestScene.StartMain();
            masterDataManager.Instance.MasterRaidbossList = new List<RaidbossData>
            {
                new RaidbossData { RaidbossId = 7, raidBossJson = new RaidBossJson { sx = 3f, sy = 4f, t = 0.5f } },
            };
            masterDataManager.AnimationRaidBattleData.RaidBossId = 7;
            // The battle take as its prefab holds it, with the objects this sequence moves.
            var holder = new GameObject("Battle");
            holder.SetActive(false);
            var take = holder.AddComponent<AnimatorTakeBattle>();
            Set(take, "m_battleMode", Enum.Parse(typeof(AnimatorTakeBattle).GetNestedType("BattleMode", BindingFlags.NonPublic), "Raid"));
            var enemy = Child(holder, "RaidEnemy");
            enemy.AddComponent<SkeletonAnimation>();
            Set(take, "_RaidEnemy", enemy);
            foreach (var name in new[] { "_SpriteBlack", "_RaidBlackBack" })
            {
                var sprite = Child(holder, name);
                sprite.AddComponent<SpriteRenderer>();
                Set(take, name, sprite);
            }
            foreach (var name in new[] { "_CameraMAIN", "_CranePosition", "_CraneAngleX", "_CraneAngleY" }) Set(take, name, Child(holder, name));
            typeof(AnimatorTakeBattle).GetMethod("RaidCodeView_RaidAppear1st", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(take, null);
            Assert.Equal(new Vector3(55f, 13f, -4f), holder.transform.Find("_CranePosition").localPosition);
        }

        [Fact]
        public void AnEventEndErrorFreesItsAccessSlot()
        {
            // E-AL23 (the event has ended) reaches the caller's error callback; its access slot is then free for the next request.
            TestScene.StartMain();
            using (new LoopbackServer(form => new Dictionary<string, object> {
                { "venus_status", (int)APIRequestResult.STATUS.ERROR }, { "subject", "E-AL23" }, { "message", "the event has ended" } }))
            {
                APIError error = null;
                APIAgent.Instance.Access<APIResponseBase>(new APIRequestUserStatus(), r => { }, e => error = e);
                TestScene.RunUntil(() => error != null);
                Engine.Run(2);
                Assert.Equal(APIError.ERROR_TYPE.EVENT_END, error.type);
                Assert.Equal(0, APIAgent.Instance.GetActiveAccessNum());
            }
        }

        [Fact]
        public void AnEmptyPostEntryIsSkippedAndTheRestOfTheRequestIsSent()
        {
            // A post list entry with no request is passed over: the main request and the other posts
            // go out in one access, and their answer reaches the caller (the server time's, read against the local save).
            TestScene.StartMain();
            RsSingleton<SaveDataManager>.Instance.Load();
            TestScene.RunUntil(() => RsSingleton<SaveDataManager>.Instance.IsLoaded);
            using (var server = new LoopbackServer())
            {
                bool answered = false;
                APIAgent.Instance.Access<APIResponseBase>(new APIRequestUserStatus(), r => answered = true, e => { },
                    new List<APIAccessRequestUnit> { new APIAccessRequestUnit(), new APIAccessRequestUnit(new APIRequestSystemGetTime()) });
                TestScene.RunUntil(() => answered, 300);
                Assert.Contains("\"020001\"", server.Forms[0]["activityList"]);
                Assert.Contains("\"000500\"", server.Forms[0]["activityList"]);
            }
        }

        [Fact]
        public void ASkipRunsTheCompletionItWasGiven()
        {
            // A skip restarts the playing take with the skip's completion, which runs when the take ends.
            TestScene.StartMain();
            AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.TOP, () => { });
            bool skipped = false;
            AnimatorManager.ExecuteSkip(AnimatorManager.TAKE_NAME.TOP, () => skipped = true);
            RsSingleton<AnimatorEditorController>.Instance.EndTakeName = "Top";
            Engine.Run(1);
            Assert.True(skipped);
        }
    }
}
