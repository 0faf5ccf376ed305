using Xunit;

namespace Neptune.Tests
{
    /// <summary>The jobs of my page and its menus, and of the profile and settings, run from the title with the Player's commands.</summary>
    public class JobsMyPageTests
    {
        [Fact]
        public void FromTheTitleToMyPageItsStatusScreensAndBack()
        {
            using (var server = TestScene.Boot())
            {
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 400\nclick UIDialogWebView.OnClick_BackButton\nwait 100\n"
                    + "click UIFaceFooter.OnClick_MyStatus\nwait 200\nclick UIScreenMyStatus.OnClick_Ability\nwait 200\n"
                    + "click UIScreenStatusAbility.OnClick_BackButton\nwait 200\nclick UIPartsCommonBack.OnClick_back\nwait 200\n");
                Assert.Contains("[Player] screen UIScreenLoginBonus\n", printed);
                Assert.Contains("[Player] dialog UIDialogWebView\n", printed);
                Assert.Matches("screen UIScreenMyPage(.|\n)*screen UIScreenMyStatus(.|\n)*screen UIScreenStatusAbility(.|\n)*screen UIScreenMyStatus(.|\n)*screen UIScreenMyPage", printed);
                Assert.DoesNotContain("Exception", printed);
                // My page's own requests, and the header shows the player that the user status reply names.
                Assert.Contains(server.Forms, form => form["activityList"].Contains("\"000600\""));
                var header = UIFaceHeader.Instance.viewUserSummary;
                Assert.Equal(new[] { "Player", "20" }, new[] { header.UserName.text, header.Level.text });
            }
        }
    }
}
