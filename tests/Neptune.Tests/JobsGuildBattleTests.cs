using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The guild battle job, from the title's start through the Player's commands against the server's reply files (the battle's socket too).</summary>
    public class JobsGuildBattleTests
    {
        static string Activities(Server.LoopbackServer server) { lock (server.Forms) return string.Join("\n", server.Forms.Select(f => f["activityList"])); }

        /// <summary>Runs frames until the condition holds (the socket's answers come in real time); answers what was printed meanwhile.</summary>
        static string Until(Func<bool> condition)
        {
            var printed = new StringWriter();
            var synchronized = TextWriter.Synchronized(printed);
            var console = Console.Out;
            Console.SetOut(synchronized);
            try { TestScene.RunUntil(condition, 1200); }
            finally { Console.SetOut(console); }
            lock (synchronized) return printed.ToString();
        }

        static bool Shown<T>() where T : UIDialog
        {
            var dialog = (T)UnityEngine.Object.FindObjectOfType(typeof(T));
            return dialog != null && dialog.isShown;
        }

        /// <summary>From the title to the open battle that my page notices, its animations skipped in the battle's menu, as a
        /// player may (an action's result shows at once); answers what was printed.</summary>
        static string ToTheBattle()
        {
            var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 400\nclick UIDialogWebView.OnClick_BackButton\nwait 600\n"
                + "read ownNameLabel\nread enemyNameLabel\nclick UIAnimationGuildBattleOpenEffect.OnClick_ToGuild\n");
            printed += Until(() => UIScreenGuildBattle.CurrentTake == AnimatorManager.TAKE_NAME.GVGTOP);
            return printed + TestScene.Commands("click UIScreenGuildBattle.OnClick_BattleMenu\nwait 30\nclick UIDialogGVGBattleMenu.OnChange_SkipSetting\n"
                + "click UIDialogGVGBattleMenu.OnClick_BackButton\nwait 30\n");
        }

        /// <summary>The normal attack on the target list's last row, Bram; answers what was printed until its result shows (and its
        /// animation has played, which its OK button waits for).</summary>
        static string Attack()
        {
            return TestScene.Commands("click UIScreenGuildBattle.OnClick_BattleUserList\nwait 60\nclick UIPartsGVGTargetItem.OnClick_Self\n")
                + Until(() => Shown<UIDialogGVGAttackResult>()) + TestScene.Commands("wait 60\n");
        }

        [Fact]
        public void TheOpenBattleShowsItsInfoAnAttackOnATargetShowsItsResultAndTheLiveListItsEvents()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-guild-battle"))
            {
                // My page notices the open battle (its opening effect: the two guilds, the enemy's info asked by its teamId);
                // the battle's socket asks its info.
                var battle = ToTheBattle() + TestScene.Commands("read labelMyTeamName\nread labelEnemyTeamName\nread labelMyTeamPoint\nread labelEnemyTeamPoint\n");
                Assert.Contains("ownNameLabel: Iron Lions", battle);
                Assert.Contains("enemyNameLabel: Red Foxes", battle);
                Assert.Contains("\"TM0001\":{\"teamId\":10200}", Activities(server));
                Assert.Contains("[Player] screen UIScreenGuildBattle", battle);
                Assert.Contains("[WebSocket] connected to ws://127.0.0.1:", battle);
                Assert.Contains("[Server] socket WS0204 {\"guildbattleId\":\"10001\"}", battle);
                Assert.Contains("labelMyTeamName: Iron Lions", battle);
                Assert.Contains("labelEnemyTeamName: Red Foxes", battle);
                Assert.Contains("labelMyTeamPoint: 1,200", battle);
                Assert.Contains("labelEnemyTeamPoint: 950", battle);

                var attack = Attack() + TestScene.Commands("read Label_MainMessageWithRank\nread Label_PointTotal\nclick UIDialogGVGAttackResult.OnClick_BackButton\n")
                    + Until(() => UnityEngine.Object.FindObjectOfType(typeof(UIDialogGVGAttackResult)) == null) + TestScene.Commands("read labelMyTeamPoint\n");
                Assert.Contains("[Player] dialog Guild/UIDialogGVGTargetList", attack);
                Assert.Contains("[Server] socket WS0201 {\"guildbattleId\":\"10001\",\"abilityId\":\"1\",\"targetUserId\":\"10203\"}", attack);
                Assert.Contains("Label_MainMessageWithRank: [ff8a00]Bram[-]に攻撃！", attack);
                Assert.Contains("Label_PointTotal: +35", attack);
                Assert.Contains("labelMyTeamPoint: 1,235", attack);
                // The barrier that the attack raised came down as its result showed: the player can touch the battle again.
                Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType(typeof(UIBarrier)).Cast<UIBarrier>(), b => b.barrierType == UIBarrier.BarrierType.Forefront && b.gameObject.activeInHierarchy);

                var live = TestScene.Commands("click UIScreenGuildBattle.OnClick_LiveList\n")
                    + Until(() => UnityEngine.Object.FindObjectsOfType(typeof(UIPartsGVGLiveItem)).Length > 2) + TestScene.Commands("read listLabel_Message0/UILabel\n");
                Assert.Contains("[Server] socket WS0205 {\"guildbattleId\":\"10001\",\"historyType\":\"1\"}", live);
                Assert.Contains("[ff8a00]Vex[-]が[ff8a00]Rin[-]に攻撃！\n勲章を[00ffff]25個[-]奪った！", live);
                Assert.DoesNotContain("[WebSocket] no connection", battle + attack + live);
            }
        }

        [Fact]
        public void WithTheAnimationOnAnAbilityAndAnAttackPlayTheBattleTakeThenShowTheirResults()
        {
            using (TestScene.Boot("stubs/Server/replies-guild-battle"))
            {
                // A new player's skip setting is off: the battle's first action, Flame Lance on Bram, plays the take with the
                // ability's skill scene, then its result shows.
                TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 400\nclick UIDialogWebView.OnClick_BackButton\nwait 600\nclick UIAnimationGuildBattleOpenEffect.OnClick_ToGuild\n");
                Until(() => UIScreenGuildBattle.CurrentTake == AnimatorManager.TAKE_NAME.GVGTOP);
                TestScene.Commands("click UIScreenGuildBattle.OnClick_UseAbilityList\n");
                Until(() => UnityEngine.Object.FindObjectsOfType(typeof(UIPartsGVGAbilityItem)).Any(i => i.name == "PartsPrefab(Clone)"));
                var ability = TestScene.Commands("click PartsPrefab(Clone)#1/UIPartsGVGAbilityItem.OnClick_SelectButton\nwait 30\nclick UIPartsGVGTargetItem.OnClick_Self\n")
                    + Until(() => UIScreenGuildBattle.CurrentTake == AnimatorManager.TAKE_NAME.BATTLE) + Until(() => Shown<UIDialogGVGAttackResult>())
                    + TestScene.Commands("wait 60\nread Label_MainMessageWithRank\nread Label_PointTotal\nclick UIDialogGVGAttackResult.OnClick_BackButton\n");
                Assert.Contains("[Server] socket WS0201 {\"guildbattleId\":\"10001\",\"abilityId\":\"10402\",\"targetUserId\":\"10203\"}", ability);
                Assert.Contains("Label_MainMessageWithRank: [ff8a00]Bram[-]に\n[ff8a00]Flame Lance[-]発動！", ability);
                Assert.Contains("Label_PointTotal: +60", ability);

                // Then the normal attack plays its take and shows its result, which stays while the player reads it (the socket
                // kept past the game's idle time); back on the battle, its points are added.
                Until(() => UnityEngine.Object.FindObjectOfType(typeof(UIDialogGVGAttackResult)) == null);
                var attack = TestScene.Commands("click UIScreenGuildBattle.OnClick_BattleUserList\nwait 30\nclick UIPartsGVGTargetItem.OnClick_Self\n")
                    + Until(() => UIScreenGuildBattle.CurrentTake == AnimatorManager.TAKE_NAME.BATTLE) + Until(() => Shown<UIDialogGVGAttackResult>())
                    + TestScene.Commands("wait 300\nread Label_MainMessageWithRank\nclick UIDialogGVGAttackResult.OnClick_BackButton\n")
                    + Until(() => UnityEngine.Object.FindObjectOfType(typeof(UIDialogGVGAttackResult)) == null) + TestScene.Commands("read labelMyTeamPoint\n");
                Assert.Contains("[Server] socket WS0201 {\"guildbattleId\":\"10001\",\"abilityId\":\"1\",\"targetUserId\":\"10203\"}", attack);
                Assert.Contains("Label_MainMessageWithRank: [ff8a00]Bram[-]に攻撃！", attack);
                Assert.Contains("labelMyTeamPoint: 1,235", attack);
            }
        }

        [Fact]
        public void AnAttackWithTooLittleGbpLeftAsksForTheRecoveryFirstAndIsSentOnceItIsRecovered()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-guild-battle"))
            {
                // The first attack's answer leaves 10 GBP; the next normal attack costs 20.
                ToTheBattle();
                Attack();
                TestScene.Commands("click UIDialogGVGAttackResult.OnClick_BackButton\n");
                Until(() => UnityEngine.Object.FindObjectOfType(typeof(UIDialogGVGAttackResult)) == null);
                var refused = TestScene.Commands("click UIScreenGuildBattle.OnClick_BattleUserList\nwait 60\nclick UIPartsGVGTargetItem.OnClick_Self\n")
                    + Until(() => Shown<UIDialogRecovery>()) + TestScene.Commands("read labelTitle\nread LabelPointNow\n");
                Assert.Contains("[Player] dialog QuestUI/UIDialogRecovery", refused);
                Assert.Contains("labelTitle: BPが不足しています", refused);
                Assert.Contains("LabelPointNow: 10", refused);
                Assert.DoesNotContain("socket WS0201", refused);

                // The elixir fills the GBP (WS0301), and the attack goes.
                var recovered = TestScene.Commands("click UIDialogRecovery.OnClick_Recovery\n") + Until(() => Shown<UIDialogMsg>()) + TestScene.Commands("read mainLabel\nclick UIDialogMsg.OnClick_OKButton\n")
                    + Until(() => Shown<UIDialogGVGAttackResult>());
                Assert.Contains("[Server] socket WS0301", recovered);
                Assert.Contains("mainLabel: BPが全回復しました", recovered);
                Assert.Contains("[Server] socket WS0201 {\"guildbattleId\":\"10001\",\"abilityId\":\"1\",\"targetUserId\":\"10203\"}", recovered);
            }
        }

        [Fact]
        public void TheNextEnemysFormationSwapsTwoMembersTheGuildTopShowsTheLastResultAndTheBattleIsNotOpenYet()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-guild-battle-matched"))
            {
                var formation = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 400\nclick UIDialogWebView.OnClick_BackButton\nwait 600\nread battleStartLabel\n"
                    + "click UIDialogGuildBattleNextEnemy.OnClick_NextFormationDisp\nwait 300\nclick UIDialogGuildNextFormation.OnClick_ChangeFormation\nwait 30\n"
                    + "tap gridFrontMember/UIPartsGVGFormationUser/buttonObj\nwait 30\ntap gridBackMember/UIPartsGVGFormationUser/buttonObj\nwait 30\n"
                    + "click UIDialogGuildNextFormation.OnClick_ConfirmFormation\nwait 30\nread mainLabel\ntap noButton\nwait 30\n");
                Assert.Contains("[Player] dialog UIDialogGuildBattleNextEnemy", formation);
                Assert.Contains("battleStartLabel: 12:30開戦", formation);
                Assert.Contains("[Player] dialog Guild/UIDialogGuildNextFormation", formation);
                Assert.Contains("mainLabel: Ayaと\nKaiを\n入れ替えますが、よろしいですか？", formation);
                // Said no: nothing is changed.
                Assert.DoesNotContain("GG0007", Activities(server));

                TestScene.Commands("tap gridFrontMember/UIPartsGVGFormationUser/buttonObj\nwait 30\ntap gridBackMember/UIPartsGVGFormationUser/buttonObj\nwait 30\n"
                    + "click UIDialogGuildNextFormation.OnClick_ConfirmFormation\nwait 30\ntap yesButton\nwait 100\n");
                Assert.Contains("\"GG0007\":{\"userId1\":10108,\"userId2\":10112}", Activities(server));

                var result = TestScene.Commands("click UIDialogGuildNextFormation.OnClick_BackButton\nwait 100\nclick UIDialogGuildBattleNextEnemy.OnClick_BackButton\nwait 100\n"
                    + "click UIPartsMypageGuildButton.OnClick_GuildButton\nwait 300\nread mainLabel\ntap yesButton\nwait 300\nread Label_VsTeamGuildName\nread Label_MyTeamGetGP\n");
                Assert.Contains("[Player] screen Guild/UIScreenGuildTop", result);
                Assert.Contains("mainLabel: ギルドバトルの結果がでました", result);
                Assert.Contains("[Player] dialog Guild/UIDialogGVGTeamResult", result);
                Assert.Contains("Label_VsTeamGuildName: Red Foxes", result);
                Assert.Contains("Label_MyTeamGetGP: +120", result);

                // The battle is not open yet: the guild top's battle button says so.
                var early = TestScene.Commands("click UIDialogGVGTeamResult.OnClick_BackButton\nwait 200\nclick UIScreenGuildTop.OnClick_BattleButton\nwait 60\nread mainLabel\n");
                Assert.Contains("mainLabel: 開戦までしばらくお待ちください", early);
            }
        }
    }
}
