using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The story scripts (TalkManager and its UITalkMain) and the sound (SoundManager, BgmPlayer, SePlayer).</summary>
    public class TalkAndSoundTests
    {
        /// <summary>
        /// DeclaredOnly keeps each lookup to one type, and Field walks the base types itself,
        /// because GetField never returns a base class's private field.
        /// </summary>
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Fields);
                if (f != null) return f;
            }
            // Thrown when no type in the chain declares the name, so a renamed field fails the
            // test at that name.
            throw new ArgumentException(name);
        }
        static void Set(object target, string name, object value) { Field(target.GetType(), name).SetValue(target, value); }
        static T Get<T>(object target, string name) { return (T)Field(target.GetType(), name).GetValue(target); }

        static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        /// <summary>The UI prefab that RsGUIManager.CreateUI loads by this id.</summary>
        static GameObject UIPrefab(string id) { return (GameObject)Resources.Load("UI/Common/" + id); }

        static void StartMain() { TestScene.StartMain(); }

        // ---- talk ----

        /// <summary>
        /// The main scene with what the talk's prefabs hold: TalkManager's UITalkMain; the event's
        /// master data (messages and commands) as its asset would hold them; a talk started on a point under the UI root.
        /// </summary>
        static List<int> StartTalk(List<TalkMessageData> messages, List<TalkCommandData> commands, Action morePrefabs = null,
            TalkManager.REMAIN_TYPE remain = TalkManager.REMAIN_TYPE.RESET)
        {
            StartMain();
            morePrefabs?.Invoke();
            // Prefab setup runs after the main scene exists but before the talk starts, so the
            // talk loads the altered prefabs.
            Set(TalkManager.Instance, "TalkMainPrefab", Resources.Load<UITalkMain>("Talk/UITalkMain"));

            var master = Resources.Load<TalkMasterData>("MasterData/TalkData/evt_test");
            // The lists are written into the loaded asset, which SetEventData then finds by the
            // same id.
            master.messageList = messages;
            master.commandList = commands;
            var basePoint = Child(UnityEngine.Object.FindObjectOfType<UIRoot>().gameObject, "TalkBase");
            var ended = new List<int>();
            TalkManager.Instance.SetEventData(basePoint.transform, "evt_test");
            // Each end of the talk adds the int it is handed: 0 for a plain end, or the picked
            // choice's index.
            TalkManager.Instance.StartTalk("G1", ended.Add, TalkCommand.POSITION.CENTER_BOTTOM, remain);
            return ended;
        }

        static TalkMessageData Message(string group, int id, string title, string text)
        {
            return new TalkMessageData { groupId = group, messageId = id, title = title, charaId = "0", message = text };
        }

        static TalkCommandData Command(string group, TalkCommand.TYPE type, params string[] args)
        {
            var c = new TalkCommandData { groupId = group, commandType = type };
            // Arguments fill arg1, arg2, … in order; more arguments than the type has fields
            // throws from Field.
            for (int i = 0; i < args.Length; i++) Set(c, "arg" + (i + 1), args[i]);
            return c;
        }

        static string Text(string label) { return Get<UILabel>(TalkManager.Instance.TalkWindow, label).text; }

        /// <summary>A tap on the talk window once the page has been shown a moment (a tap while typing shows the page at once).</summary>
        static void Tap()
        {
            Engine.Run(3);
            TalkManager.Instance.TalkWindow.gameObject.SendMessage("OnClick_Input");
        }

        [Fact]
        public void TalkTypesItsTextWaitsOnCommandsAndPagesAndEndsOnTheLastTap()
        {
            var ended = StartTalk(
                new List<TalkMessageData> { Message("G1", 1, "[#NOAH]", "Hi[W1]yo\\pNext"), Message("G1", 2, "0", "End") },
                new List<TalkCommandData> { Command("W1", TalkCommand.TYPE.WAIT, "0.5") });

            // The title's macro is the character's name; the text is typed a letter a frame up to the wait command.
            TestScene.RunUntil(() => TalkManager.Instance.TalkWindow != null && Text("m_LabelMessageOnName") == "Hi", 10);
            Assert.Equal("ノア", Text("m_LabelOnName"));
            // Ten frames fall inside the 0.5 second wait, so the text stays "Hi".
            Engine.Run(10);
            Assert.Equal("Hi", Text("m_LabelMessageOnName"));
            TestScene.RunUntil(() => Text("m_LabelMessageOnName") == "Hiyo", 20);

            // The page break waits for a tap; the next message, with no name, goes to the nameless window.
            Engine.Run(30);
            Assert.Equal("Hiyo", Text("m_LabelMessageOnName"));
            Tap();
            TestScene.RunUntil(() => Text("m_LabelMessageOnName") == "Next", 10);
            Tap();
            TestScene.RunUntil(() => Text("m_LabelMessageOffName") == "End", 10);
            // The last page is shown but the talk ends only at the tap after it.
            Assert.Empty(ended);
            Tap();
            Assert.Equal(new[] { 0 }, ended);
            Assert.True(TalkManager.Instance.GetIsEnd());
            Assert.Null(TalkManager.Instance.TalkWindow);
        }

        [Fact]
        public void InputWaitRefusesTapsInItsFirstHalfSecondAndGoesOnAtATap()
        {
            StartTalk(new List<TalkMessageData> { Message("G1", 1, "0", "Hi[I]yo") },
                new List<TalkCommandData> { Command("I", TalkCommand.TYPE.WAIT_INPUT) });
            TestScene.RunUntil(() => TalkManager.Instance.TalkWindow != null && Text("m_LabelMessageOffName") == "Hi", 10);
            // This tap falls in the first half second and is refused, so the text is still "Hi"
            // twenty frames later.
            Tap();
            Engine.Run(20);
            Assert.Equal("Hi", Text("m_LabelMessageOffName"));
            Tap();
            TestScene.RunUntil(() => Text("m_LabelMessageOffName") == "Hiyo", 10);
        }

        /// <summary>A stop dialog whose text holds a "[" with no "]" shows it as a letter and types on (run on a thread of its own, so a frame that never ends fails).</summary>
        [Fact]
        public void StopDialogTypesAnUnclosedBracketAsALetter()
        {
            StartTalk(new List<TalkMessageData> { Message("G1", 1, "0", "[D]"), Message("G2", 1, "0", "5[6") },
                new List<TalkCommandData> { Command("D", TalkCommand.TYPE.TEXT_DIALOG_LOAD, "TD", "G2", "0", "0", "24", "0", "10", "0") });
            string shown = null;
            var run = new System.Threading.Thread(() =>
            {
                TestScene.RunUntil(() => UnityEngine.Object.FindObjectOfType<UIPartsTalkTextDialog>() != null, 10);
                var dialog = UnityEngine.Object.FindObjectOfType<UIPartsTalkTextDialog>();
                Engine.Run(60);
                shown = Get<UILabel>(dialog, "labelMessage").text;
            }) { IsBackground = true };
            run.Start();
            // Twenty seconds bounds the run; a hang fails here instead of blocking the suite.
            Assert.True(run.Join(20000));
            Assert.Equal("5[6", shown);
        }

        [Fact]
        public void NextEventAndNextMessageGoOnUntappedAndMacrosAndMusicCommandsApply()
        {
            var ended = StartTalk(
                new List<TalkMessageData> { Message("G1", 1, "0", "[#FRIEND][E]"), Message("G1", 2, "0", "[M]Two[N]\\pThree") },
                new List<TalkCommandData> {
                    Command("E", TalkCommand.TYPE.NEXT_EVENT), Command("N", TalkCommand.TYPE.NEXT_MESSAGE, "0.3"),
                    Command("M", TalkCommand.TYPE.BGM_PLAY, "_BGM004") });
            // Added before any frame runs, so [#FRIEND] is replaced when it is typed.
            TalkManager.Instance.AddMacro("FRIEND", "Bob");
            TestScene.RunUntil(() => TalkManager.Instance.TalkWindow != null && Text("m_LabelMessageOffName") == "Bob", 10);
            TestScene.RunUntil(() => Text("m_LabelMessageOffName") == "Two", 10);
            // BGM_PLAY runs as the typing reaches it, before "Two" is shown.
            Assert.Equal("Sounds/omega_bgm_04", SoundManager.GetBgmPlayName());
            // Five frames fall inside NEXT_MESSAGE's 0.3 seconds, so "Two" is still shown.
            Engine.Run(5);
            Assert.Equal("Two", Text("m_LabelMessageOffName"));
            TestScene.RunUntil(() => Text("m_LabelMessageOffName") == "Three", 20);
            // Neither NEXT_EVENT nor NEXT_MESSAGE needed a tap, and "Three" still waits for one.
            Assert.Empty(ended);
        }

        [Fact]
        public void TapWhileTypingStopsAtACharacterStillLoadingAndTheTextGoesOnOnceItHasLoaded()
        {
            StartTalk(new List<TalkMessageData> { Message("G1", 1, "0", "ab[C]cd") },
                new List<TalkCommandData> { Command("C", TalkCommand.TYPE.SPINE_LOAD, "NOAH", "1", "0", "0", "100", "100", "10") });
            // Added before any frame runs; the load finds the skeleton by avatar id 1 once the
            // typing reaches [C].
            masterDataManager.Instance.MasterAvatarSkeletonList.Add(new AvatarSkeletonData { AvatarId = 1, Filename = "noah" });
            TestScene.RunUntil(() => TalkManager.Instance.TalkWindow != null && Text("m_LabelMessageOffName") == "a", 10);

            // The tap shows the page at once up to the character, whose load takes frames (on a thread of its own, so that a hang fails).
            var tap = new System.Threading.Thread(() => TalkManager.Instance.TalkWindow.gameObject.SendMessage("OnClick_Input")) { IsBackground = true };
            tap.Start();
            Assert.True(tap.Join(3000), "the tap never came back");
            // The tap shows the text only up to the command, not past it.
            Assert.Equal("ab", Text("m_LabelMessageOffName"));
            TestScene.RunUntil(() => Text("m_LabelMessageOffName") == "abcd", 20);
        }

        [Theory]
        [InlineData(TalkCommand.TYPE.PICKUP_LOAD, true)]
        [InlineData(TalkCommand.TYPE.PICKUP_NOBLACK_LOAD, false)]
        public void SpotlightBlacksOutAroundItsFrameUnlessItIsTheNoBlackOne(TalkCommand.TYPE type, bool black)
        {
            StartTalk(new List<TalkMessageData> { Message("G1", 1, "0", "[P]Look") },
                new List<TalkCommandData> { Command("P", type, "SPOT", "100", "100", "0", "0", "0.2", "10", "0") });
            TestScene.RunUntil(() => UnityEngine.Object.FindObjectOfType<UIPartsTalkPickUp>() != null, 10);
            // The mask is active only for PICKUP_LOAD.
            Assert.Equal(black, Get<GameObject>(UnityEngine.Object.FindObjectOfType<UIPartsTalkPickUp>(), "objBlackMask").activeSelf);
        }

        [Fact]
        public void TalkLeftWithoutCollidersEndsByItselfAfterItsLastMessageAndStaysShown()
        {
            var ended = StartTalk(new List<TalkMessageData> { Message("G1", 1, "0", "One"), Message("G1", 2, "0", "Two") },
                new List<TalkCommandData>(), null, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX);
            TestScene.RunUntil(() => TalkManager.Instance.TalkWindow != null && Text("m_LabelMessageOffName") == "One", 10);
            Engine.Run(10);
            Assert.Empty(ended);
            Tap();
            // One tap moves to "Two", and the talk then ends without another.
            TestScene.RunUntil(() => ended.Count == 1, 10);
            Assert.Equal("Two", Text("m_LabelMessageOffName"));
            Assert.True(TalkManager.Instance.TalkWindow.gameObject.activeInHierarchy);
            // The window stays shown but its input collider is off, so it takes no more taps.
            Assert.False(Get<BoxCollider>(TalkManager.Instance.TalkWindow, "m_InputCollider").enabled);
        }

        /// <summary>The tutorial's choice buttons, as their prefab holds them.</summary>
        static void ChoicePrefabs()
        {
            var choices = UIPrefab("UIPartsTutorialSelectionBtn");
            // Three buttons against two choices, so the third must be hidden.
            var buttons = Enumerable.Range(0, 3).Select(i => Child(choices, "Button" + i).AddComponent<UIButtonTween>()).ToArray();
            Set(choices.GetComponent<UIPartsTutorialSelectionBtn>(), "buttonList", buttons);
            Set(choices.GetComponent<UIPartsTutorialSelectionBtn>(), "labelList", buttons.Select(b => b.gameObject.AddComponent<UILabel>()).ToArray());
        }

        /// <summary>The choice buttons' labels, once the talk shows them.</summary>
        static UILabel[] Choices()
        {
            TestScene.RunUntil(() => UnityEngine.Object.FindObjectOfType<UIPartsTutorialSelectionBtn>() != null, 20);
            return Get<UILabel[]>(UnityEngine.Object.FindObjectOfType<UIPartsTutorialSelectionBtn>(), "labelList");
        }

        /// <summary>A press on a choice button: what the button calls once its press has played.</summary>
        static void Choose(int index)
        {
            Engine.Run(3);
            // The button's callback is run directly, as its press would once played.
            EventDelegate.Execute(Get<UIButtonTween[]>(UnityEngine.Object.FindObjectOfType<UIPartsTutorialSelectionBtn>(), "buttonList")[index].CallbackOnClick);
        }

        [Fact]
        public void ChoiceRunsThePickedMessagesJumpAndHandsItsIndexToTheEnd()
        {
            var ended = StartTalk(
                new List<TalkMessageData> {
                    Message("G1", 1, "0", "Which?[SEL]"), Message("G1", 2, "0", "Left way"),
                    Message("SELECT", 1, "Left", ""), Message("SELECT", 2, "Right", "[J]"), Message("R", 1, "0", "Right way") },
                new List<TalkCommandData> { Command("SEL", TalkCommand.TYPE.SELECT, "1,2"), Command("J", TalkCommand.TYPE.GRP_JUMP, "R", "1") },
                ChoicePrefabs);

            var labels = Choices();
            Assert.Equal(new[] { "Left", "Right" }, labels.Take(2).Select(l => l.text));
            Assert.False(labels[2].gameObject.activeSelf);
            Choose(1);

            TestScene.RunUntil(() => Text("m_LabelMessageOffName") == "Right way", 30);
            Tap();
            // The end gets 1, the index of the right-hand choice.
            Assert.Equal(new[] { 1 }, ended);
        }

        [Fact]
        public void RandomChoiceDrawsAnOpenTalkAndSavesItAsTheDaysPick()
        {
            // Of the random talks, the first asks more opened talks than there are; the third is not open again until tomorrow.
            var random = new[] { Message("RANDOM", 1, "Locked", ""), Message("RANDOM", 2, "Open", ""), Message("RANDOM", 3, "Shut", "") };
            // No talk has been opened yet, so one that asks for one opened talk stays locked.
            random[0].openCountSelect = 1;
            random[1].openNextInterval = 1;
            StartTalk(new List<TalkMessageData> { Message("G1", 1, "0", "Today[SEL]") }.Concat(random).ToList(),
                new List<TalkCommandData> { Command("SEL", TalkCommand.TYPE.SELECT, "RANDOM") }, ChoicePrefabs);
            var save = RsSingleton<TalkSaveDataManager>.Instance;
            // Set before the first frame, so the draw sees the third talk shut until tomorrow.
            save.GetCheckTalkNextOpenTime(random[2]).nextOpenTime = DateTime.Now.AddDays(1).ToBinary();

            // Only the open talk is drawn, onto the first button.
            Assert.Equal("Open", Choices()[0].text);
            Choose(0);
            TestScene.RunUntil(() => TalkManager.Instance.GetIsEnd(), 30);

            // Saved: it is the day's pick, closed until its next open time, counted as opened.
            save.SetEventId("evt_test");
            // 2 is the message id of the day's pick.
            Assert.Equal(2, save.CheckRandomTalkRead());
            Assert.Equal(1, save.GetTalkOpenCountSum());
            Assert.Null(save.GetCheckTalkNextOpenTime(random[1]));
        }

        [Fact]
        public void ShakeCommandShakesTheWindowByItsRangesForItsTime()
        {
            // MSG_SHAKE's arguments: time, then the x and y ranges.
            StartTalk(
                new List<TalkMessageData> { Message("G1", 1, "0", "[S]Whoa") },
                new List<TalkCommandData> { Command("S", TalkCommand.TYPE.MSG_SHAKE, "0.5", "10", "20") });
            TestScene.RunUntil(() => TalkManager.Instance.TalkWindow != null && Text("m_LabelMessageOffName") == "W", 10);
            var animation = Get<GameObject>(TalkManager.Instance.TalkWindow, "m_ObjAnimation");
            Assert.NotNull(animation.GetComponent<iTween>());
            float widest = 0f;
            // Sample the x offset once a frame for 20 frames; the x range of 10 bounds it.
            for (int i = 0; i < 20; i++, Engine.Frame()) widest = Math.Max(widest, Math.Abs(animation.transform.localPosition.x));
            Assert.InRange(widest, 2f, 10f);
            // The shake's 0.5 seconds are over, so its iTween has been removed.
            Assert.Null(animation.GetComponent<iTween>());
        }

        // ---- sound ----

        static AudioSource[] BgmSources() { return RsSingleton<BgmPlayer>.Instance.GetComponents<AudioSource>(); }

        static AudioSource Sounding(AudioSource[] sources, string clip)
        {
            return sources.SingleOrDefault(s => s.isPlaying && s.clip != null && s.clip.name == clip);
        }

        [Fact]
        public void BgmPlaysAtTheSetVolumesAndCrossFadesToTheNextTrack()
        {
            StartMain();
            SoundManager.SetBgmVolume(0.5f);
            SoundManager.SetMasterVolume(0.8f);
            SoundManager.BgmPlay(SoundManager.BGM_ID._BGM001);
            TestScene.RunUntil(() => Sounding(BgmSources(), "omega_bgm_01") != null, 10);
            // One more frame for the volumes to reach the source.
            Engine.Run(1);
            // Music volume times master volume: 0.5 × 0.8 = 0.4.
            Assert.Equal(0.4f, Sounding(BgmSources(), "omega_bgm_01").volume, 3);

            // The old track fades out over the fade time and stops; the new one fades in to its full volume.
            SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM002, 1f);
            Engine.Run(10);
            var old = Sounding(BgmSources(), "omega_bgm_01");
            var next = Sounding(BgmSources(), "omega_bgm_02");
            // Ten frames into the one second fade, both tracks sit between silence and 0.4.
            Assert.InRange(old.volume, 0.01f, 0.39f);
            Assert.InRange(next.volume, 0.001f, 0.39f);
            // 25 more frames take the fade past its one second.
            Engine.Run(25);
            Assert.Null(Sounding(BgmSources(), "omega_bgm_01"));
            Assert.Equal(0.4f, next.volume, 3);
            Assert.Equal("Sounds/omega_bgm_02", SoundManager.GetBgmPlayName());

            SoundManager.BgmStop(0.5f);
            TestScene.RunUntil(() => !SoundManager.IsBgmPlay(), 20);
            Assert.Null(Sounding(BgmSources(), "omega_bgm_02"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MasterOrMusicVolumeReachesThePlayingMusicOnTheNextFrame(bool master)
        {
            StartMain();
            SoundManager.BgmPlay(SoundManager.BGM_ID._BGM001);
            TestScene.RunUntil(() => Sounding(BgmSources(), "omega_bgm_01") != null, 10);
            Engine.Run(1);
            if (master) SoundManager.SetMasterVolume(0.25f); else SoundManager.SetBgmVolume(0.25f);
            Engine.Run(1);
            // The other volume is left at 1, so 0.25 × 1 = 0.25 either way.
            Assert.Equal(0.25f, Sounding(BgmSources(), "omega_bgm_01").volume, 3);
        }

        [Fact]
        public void MusicByAKeyThatNamesNoTrackLeavesThePlayingMusicOn()
        {
            StartMain();
            masterDataManager.Instance.MasterSimpleBgmList.Add(new SimpleBgmData { Key = "TOWN", Value = "omega_bgm_05" });
            SoundManager.BgmPlay(SoundManager.BGM_ID._BGM001);
            Engine.Run(5);
            // A key with no entry in MasterSimpleBgmList changes nothing; the volume stays 1, both
            // volumes being left at 1.
            SoundManager.BgmCrossFadeSimple("NO_SUCH_KEY");
            Engine.Run(40);
            Assert.Equal("Sounds/omega_bgm_01", SoundManager.GetBgmPlayName());
            Assert.Equal(1f, Sounding(BgmSources(), "omega_bgm_01").volume, 3);

            SoundManager.BgmCrossFadeSimple("TOWN");
            Engine.Run(40);
            Assert.NotNull(Sounding(BgmSources(), "omega_bgm_05"));
            Assert.Null(Sounding(BgmSources(), "omega_bgm_01"));
        }

        /// <summary>The SE player as its prefab holds it: its AudioSources, one for each sound that may play at once.</summary>
        static AudioSource[] SePlayerWithSources(int count)
        {
            // Destroy takes effect at the end of the frame, so the frame run below removes the old
            // player before the new one is used.
            UnityEngine.Object.Destroy(RsSingleton<SePlayer>.Instance.gameObject);
            var go = new GameObject("SePlayer");
            for (int i = 0; i < count; i++) Child(go, "Source" + i).AddComponent<AudioSource>();
            // SoundManager plays SEs through this field, so the new player must be set here.
            Set(UnityEngine.Object.FindObjectOfType<SoundManager>(), "_SePlayer", go.AddComponent<SePlayer>());
            Engine.Run(1);
            // The parent holds no AudioSource, so this returns exactly count sources.
            return go.GetComponentsInChildren<AudioSource>();
        }

        [Fact]
        public void SePlaysOnAFreeSourceOnceAnInstantAtTheSeVolumeAndIsDroppedWhenAllAreBusy()
        {
            StartMain();
            var sources = SePlayerWithSources(2);
            SoundManager.SetSeVolume(0.5f);
            // Cached ahead so that SePlay finds the clip and sounds at once.
            SoundManager.SeAddAudioClipCache(SoundManager.SE_ID._ACCEPT);
            Engine.Run(2);

            // A cached SE sounds at once, and the same SE asked for twice in an instant sounds once.
            uint accept = SoundManager.SePlay(SoundManager.SE_ID._ACCEPT);
            Assert.NotNull(Sounding(sources, "se_kettei"));
            // The repeated SE is dropped; the cancel SE takes the second source.
            SoundManager.SePlay(SoundManager.SE_ID._ACCEPT);
            SoundManager.SePlay(SoundManager.SE_ID._CANCEL);
            SoundManager.SePlay(SoundManager.SE_ID._gacha_item);
            Engine.Run(2);
            // SE volume times master volume, left at 1: 0.5 × 1 = 0.5.
            Assert.Equal(0.5f, Sounding(sources, "se_kettei").volume, 3);
            Assert.NotNull(Sounding(sources, "se_cancel"));
            // Five more frames show the gacha SE was dropped, not queued, while both sources were
            // busy.
            Engine.Run(5);
            Assert.Null(Sounding(sources, "se_gacha_item"));

            // SePlay's returned id stops that sound and frees its source for the next SE.
            SoundManager.SeStop(accept);
            Assert.Null(Sounding(sources, "se_kettei"));
            SoundManager.SePlay(SoundManager.SE_ID._gacha_item);
            Engine.Run(2);
            Assert.NotNull(Sounding(sources, "se_gacha_item"));
        }
    }
}
