using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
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

        /// <summary>Points the game's server URLs (NEPTUNE_SERVER) at a loopback listener that answers every call
        /// with an empty success and keeps the activity lists sent; dispose to stop it.</summary>
        sealed class Server : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly List<string> Sent = new List<string>();

            public Server()
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                listener.Prefixes.Add(url);
                listener.Start();
                Environment.SetEnvironmentVariable("NEPTUNE_SERVER", url);
                var reply = new MsgPack.BoxingPacker().Pack(new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } });
                Task.Run(async () =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext c;
                        try { c = await listener.GetContextAsync(); } catch { return; }
                        foreach (var pair in new System.IO.StreamReader(c.Request.InputStream).ReadToEnd().Split('&'))
                            if (pair.StartsWith("activityList=")) lock (Sent) Sent.Add(WebUtility.UrlDecode(pair.Substring(13)));
                        c.Response.OutputStream.Write(reply, 0, reply.Length);
                        c.Response.Close();
                    }
                });
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("NEPTUNE_SERVER", null);
                listener.Stop();
            }
        }

        [Fact]
        public void MyPageTapAttackPlaysTheSoundAndVoiceOfTheMoveItStarts()
        {
            // The home staging take as its prefab holds it under the animator manager, with the avatar's skeleton.
            GameObject character = null;
            TestScene.StartMain(() =>
            {
                var take = Child(UnityEngine.Object.FindObjectOfType<AnimatorManager>().gameObject, "Top");
                character = Child(take, "Character");
                var skeleton = character.AddComponent<SkeletonAnimation>();
                skeleton.skeletonDataAsset = new SkeletonDataAsset();
                Set(take.AddComponent<AnimatorTakeTop>(), "_Character", character);
            });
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
            using (var server = new Server())
            {
                battle.AccessMineAppear();
                TestScene.RunUntil(() => { lock (server.Sent) return server.Sent.Count > 0; }, 300);
                Assert.Contains("\"RQ0071\"", server.Sent[0]);
                Assert.Contains("\"hash\":\"h123\"", server.Sent[0]);
            }
        }
    }
}
