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
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 400\n");
                // The campaign page that opens on my page asks for the way to my status, as a web page's action does.
                UnityEngine.Object.FindObjectOfType<UIDialogWebView>().GetComponentInChildren<UIWebView>().OnActionEvent("{\"np_action\":\"reqscreen\",\"param1\":\"UIScreenGoStatus\"}");
                printed += TestScene.Commands("wait 300\nclick UIScreenMyStatus.OnClick_Ability\nwait 200\nclick UIScreenStatusAbility.OnClick_BackButton\nwait 200\n"
                    + "click UIPartsCommonBack.OnClick_back\nwait 300\nclick UIFaceFooter.OnClick_MyStatus\nwait 200\nclick UIPartsCommonBack.OnClick_back\nwait 200\n");
                Assert.Contains("[Player] screen UIScreenLoginBonus\n", printed);
                Assert.Contains("[Player] dialog UIDialogWebView\n", printed);
                Assert.Matches("screen UIScreenMyPage(.|\n)*screen UIScreenGoStatus\n(.|\n)*screen UIScreenMyStatus(.|\n)*screen UIScreenStatusAbility(.|\n)*"
                    + "screen UIScreenMyStatus(.|\n)*screen UIScreenMyPage(.|\n)*screen UIScreenMyStatus(.|\n)*screen UIScreenMyPage", printed);
                Assert.DoesNotContain("Exception", printed);
                // My page's own requests, and the header shows the player that the user status reply names.
                Assert.Contains(server.Forms, form => form["activityList"].Contains("\"000600\""));
                var header = UIFaceHeader.Instance.viewUserSummary;
                Assert.Equal(new[] { "Player", "20" }, new[] { header.UserName.text, header.Level.text });
            }
        }

        [Fact]
        public void ProfileRenameWithAnEmptyNameFirstThenCommentThenSoundVolumesKeptInTheSaveData()
        {
            using (var server = TestScene.Boot())
            {
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 400\nclick UIDialogWebView.OnClick_BackButton\nwait 100\n"
                    + "click UIScreenMyPage.OnClick_ProfileButton\nwait 200\nclick UIDialogCommonProfile.OnClick_ChangeUserName\nwait 60\n"
                    + "type inputUserName Aria\ntype inputUserName \ntap toggleEnable\ntype inputUserName Aria\ntap toggleEnable\nwait 60\n"
                    + "click UIDialogProfileChangeUserNameConfirm.OnClick_ChangeUserName\nwait 100\nread mainLabel\ntap closeButton\nwait 60\n"
                    + "click UIDialogCommonProfile.OnClick_ChangeComment\nwait 60\ntype inputComment Hi there\nclick UIDialogProfileCommentEdit.OnClick_Post\nwait 100\n"
                    + "tap closeButton\nwait 60\nread labelComment\nclick UIDialogCommonProfile.OnClick_BackButton\nwait 60\n"
                    + "click UIFaceFooter.OnClick_Menu\nwait 100\nclick UIDialogMenu.OnClick_Settings\nwait 100\nclick UIDialogSetting.OnClick_Sound\nwait 100\n"
                    + "click UIDialogSettingSound.OnClick_OffBgmButton\nclick UIDialogSettingSound.OnClick_MaxSeButton\nclick UIDialogSettingSound.OnClick_BackButton\nwait 60\n");
                // An empty name turns the confirm button off; the typed name is sent, and the comment shows once posted.
                Assert.Contains("> tap toggleEnable\n[Player]   nothing to press", printed);
                Assert.Contains(server.Forms, form => form["activityList"].Contains("\"020003\"") && form["activityList"].Contains("Aria"));
                Assert.Contains("mainLabel: ユーザー名が変更されました\n", printed);
                Assert.Contains("labelComment: Hi there\n", printed);
                Assert.DoesNotContain("Exception", printed);
                // The volumes, read back from the save data on disk.
                var save = RsSingleton<SaveDataManager>.Instance;
                save.Load();
                TestScene.RunUntil(() => save.IsLoaded);
                var sound = save.GetSoundConfig();
                Assert.Equal(new[] { 0f, 1f, 1f }, new[] { sound.bgmVolume, sound.seVolume, sound.masterVolume });
            }
        }
    }
}
