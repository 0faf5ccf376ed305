using System.Linq;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The story's jobs, from the title as the player taps: my page, the world select's story button, the story top.</summary>
    public class JobsStoryTests
    {
        const string ToStoryTop = "click UIScreenTop.OnClick_Start\nwait 900\nclick UIScreenMyPage.OnClick_Quest\nwait 300\n"
            + "read storyLabel\nclick UIDialogWorldSelect.OnClick_StoryButton\nwait 600\n";

        /// <summary>The tap on a story movie's skip button and the confirmation (the movie's scene is not there, so it plays on).</summary>
        const string Skip = "tap Skip\nwait 60\nclick UIDialogTutorialSkip.OnClick_Skip\nwait 300\n";

        /// <summary>Each of the lines is printed, in this order.</summary>
        static void InOrder(string printed, params string[] lines)
        {
            int at = 0;
            foreach (var line in lines)
            {
                at = printed.IndexOf(line, at);
                Assert.True(at >= 0, "not printed in order: " + line);
            }
        }

        static bool Sent(Server.LoopbackServer server, string activity)
        {
            lock (server.Forms) return server.Forms.Any(f => f["activityList"].Contains(activity));
        }

        [Fact]
        public void FirstEpisodePlaysTheAreasOpeningThenTheEpisodeAndStartsTheMission()
        {
            using (var server = TestScene.Boot())
            {
                var printed = TestScene.Commands(ToStoryTop + "read m_LabelMessageLobby\nclick UIScreenStoryTop.OnClick_Quest\nwait 600\n"
                    + Skip + Skip + "wait 300\n" + Skip + "wait 300\n");

                // The world select names the current stage; the story top's navigator speaks one of its lines.
                Assert.Contains("storyLabel: サクラ Chapter 1", printed);
                Assert.Matches("m_LabelMessageLobby: (Welcome back, Player|The library|Every book|Shall we go on)", printed);
                // The area's opening, then the chosen NPC's title card and the episode, then the stage select again.
                InOrder(printed, "screen Story/UIScreenStoryTop", "screen Story/UIScreenStoryEzTimeline", "Scene 'story_5001'",
                    "screen UIScreenStory", "Scene 'story_5002'", "screen Story/UIScreenStorySelectTop",
                    "screen Story/UIScreenStoryEzTimeline", "Scene 'story_5001'", "dialog UIDialogNotice",
                    "screen Story/UIScreenStoryTop");
                Assert.True(Sent(server, "\"SQ0005\":{\"stageId\":5001}"));
                Assert.True(Sent(server, "\"SQ0003\":{\"missionId\":5001}"));
            }
        }

        [Fact]
        public void StagesLastEpisodeClearsTheStageShowsItsRewardAndTalksWithAChoice()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-story-epilogue"))
            {
                var printed = TestScene.Commands(ToStoryTop + "click UIScreenStoryTop.OnClick_Quest\nwait 600\n" + Skip
                    + "wait 600\nread Label_ItemName\nclick UIDialogCommonReward.OnClick_BackButton\n");
                // The reward talk starts once the server has the talk event's end: its first line, typed out.
                TestScene.RunUntil(() => UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>()
                    .Any(l => l.name == "m_LabelMessageFace" && l.text == "You have read Sakura's first chapter to its end!"), 1200);
                printed += TestScene.Commands("wait 30\nclick UIPartsTalkWindow.OnClick_Input\nwait 100\nread m_LabelMessageFace\n"
                    + "click UIPartsTalkWindow.OnClick_Input\nwait 100\nread Choice1\ntap Choice0\nwait 200\n"
                    + "read m_LabelMessageFace\nclick UIPartsTalkWindow.OnClick_Input\nwait 600\n");

                InOrder(printed, "screen Story/UIScreenStoryEzTimeline", "screen Story/UIScreenStoryClear",
                    "screen Story/UIScreenStoryClearReward", "dialog UIDialogCommonReward", "Label_ItemName: 5,000マナ",
                    "m_LabelMessageFace: Thank you for walking with me this far.", "Choice1: Another time",
                    "m_LabelMessageFace: Then the road east is waiting for us.", "screen Story/UIScreenStoryTop");
                Assert.True(Sent(server, "\"SQ0003\":{\"missionId\":5002}"));
                Assert.True(Sent(server, "\"TU0101\":{\"talkEventId\":1}"));
            }
        }

        [Fact]
        public void SakurasTalkGivesHerCardOnTheClearRewardScreen()
        {
            using (TestScene.Boot("stubs/Server/replies-chara-event"))
            {
                var printed = TestScene.Commands(ToStoryTop + "read m_LabelMessageFace\nclick UIPartsTalkWindow.OnClick_Input\nwait 300\nread Label_ItemName\n");
                InOrder(printed, "m_LabelMessageFace: Thank you for reading my story. Please keep this.",
                    "screen Story/UIScreenStoryClearReward", "dialog UIDialogCommonReward", "Label_ItemName: Sakura's Blade");
                Assert.DoesNotContain("Exception", printed);
            }
        }
    }
}
