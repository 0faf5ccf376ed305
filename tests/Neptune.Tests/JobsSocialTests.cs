/*
 * Runs the social screens end to end. Each test boots the game against a loopback server with a
 * chosen reply set and gives the Player a command script that starts at the title. It then checks
 * two things: the lines the Player printed (screens, label reads, platform calls) and the activity
 * lists the game posted. xUnit builds a new instance for each test, so the constructor resets the
 * button tween's click state before every test.
 */
using System.Linq;
using System.Reflection;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The social jobs from the title, as the Player runs them: friends, rewards, device bridges.</summary>
    public class JobsSocialTests
    {
        const string ToMyPage = "click UIScreenTop.OnClick_Start\nwait 600\n";

        /// <summary>
        /// Both fields are static, so a value left by an earlier test in the same process would
        /// still hold here. The private one can only be reached by reflection.
        /// </summary>
        public JobsSocialTests()
        {
            // A fresh program: an earlier test's click, on its own clock, does not block this one's buttons.
            UIButtonTween.lastButtonClicked = 0;
            // If this field were renamed, GetField would return null and this line would throw,
            // failing every test in the class before it runs.
            typeof(UIButtonTween).GetField("GlobalLastClickedTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        }

        /// <summary>The activity lists the game posted that name the activity.</summary>
        static string Sent(Server.LoopbackServer server, string activityId)
        {
            // The lock keeps Forms from changing while the server thread may still add to it.
            // Joining every match with newlines keeps all posts of one activity. For example, the
            // single receive and the receive-all (both PR0002) can each be found in one string.
            lock (server.Forms) return string.Join("\n", server.Forms.Select(f => f["activityList"]).Where(a => a.Contains("\"" + activityId + "\"")));
        }

        [Fact]
        public void FriendsAreListedRemovedAcceptedSearchedAndAskedFromTheSocialTop()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-friend-search"))
            {
                // The script reads the friend count, then deletes a friend with confirmation,
                // approves an unapproved request, and searches by ID 3005 and applies. Each read
                // prints its label for the asserts below.
                var printed = TestScene.Commands(ToMyPage + "click UIScreenMyPage.OnClick_Social\nwait 600\nread labelFriendNumAll\n"
                    + "click UIScreenSocialTop.OnClick_FriendListButton\nwait 100\nread labelName\nclick UIPartsFriendList.Button_FriendDelete\nwait 100\nread mainLabel\ntap yesButton\nwait 100\nread mainLabel\ntap closeButton\nwait 100\n"
                    + "click UIDialogFriend.OnClick_BackButton\nwait 100\nclick UIScreenSocialTop.Oclick_FriendListUnapprovedButton\nwait 100\nclick UIPartsFriendList.Button_UnApprovedOk\nwait 100\ntap yesButton\nwait 100\nread mainLabel\ntap closeButton\nwait 100\n"
                    + "click UIDialogFriend.OnClick_BackButton\nwait 100\nclick UIScreenSocialTop.OnClick_FriendSearchAllButton\nwait 100\nclick UIDialogSocialFriendRelevance.OnClick_FriendSearchIDButton\nwait 100\n"
                    + "type TextInput2 3005\nclick UIDialogFriendSearch.OnClick_Search\nwait 200\nread labelName\nclick UIDialogFriendSearch.OnClick_Apply\nwait 100\ntap yesButton\nwait 100\nread mainLabel\n");
                Assert.Contains("labelFriendNumAll: 2/30", printed);
                // The two names must print on consecutive read lines, which fixes the row order,
                // Aria before Bruno.
                Assert.Contains("labelName: Aria\n[Player]   labelName: Bruno", printed);
                Assert.Contains("mainLabel: Bruno: remove from your friends?", printed);
                Assert.Contains("mainLabel: The friend was removed.", printed);
                Assert.Contains("mainLabel: You are now friends.", printed);
                Assert.Contains("labelName: Emil", printed);
                Assert.Contains("mainLabel: Your friend request was sent.", printed);
                // Removing targets user 3002, and approving posts decide 1. The search sends the
                // typed 3005 as the zero-padded code 00003005, and the request targets 3005.
                Assert.Contains("\"030104\":{\"targetUserId\":3002}", Sent(server, "030104"));
                Assert.Contains("\"decide\":1", Sent(server, "030102"));
                Assert.Contains("\"userCode\":\"00003005\"", Sent(server, "030201"));
                Assert.Contains("\"030101\":{\"targetUserId\":3005", Sent(server, "030101"));
            }
        }

        /// <summary>The unapproved list's row shows the approve and refuse buttons, the button set of its list, not
        /// the friend search's apply button.</summary>
        [Fact]
        public void TheUnapprovedListsRowShowsItsOwnButtons()
        {
            using (var server = TestScene.Boot())
            {
                // This boot uses the default replies, and the script stops on the unapproved list.
                TestScene.Commands(ToMyPage + "click UIScreenMyPage.OnClick_Social\nwait 600\nclick UIScreenSocialTop.Oclick_FriendListUnapprovedButton\nwait 100\n");
                var row = UnityEngine.Object.FindObjectOfType<UIPartsFriendList>();
                // Toggle_Btns is private, so it is read by reflection. Its index is the button set
                // the row chose.
                var buttons = (UICompositeToggle)typeof(UIPartsFriendList).GetField("Toggle_Btns", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(row);
                Assert.Equal((int)UIPartsFriendList.BUTTON_TYPE.UNAPPROVED, buttons.indexValue);
            }
        }

        [Fact]
        public void PresentsMissionsNoticesAndACampaignBannerGiveTheirResults()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-banner-campaign"))
            {
                // Steps in order: a single present receive, then receive-all, then a normal
                // mission reward, the notice menu, and finally the social top's campaign banner.
                var printed = TestScene.Commands(ToMyPage + "click UIScreenMyPage.OnClick_Present\nwait 300\nread labelItemName\nclick UIPartsPresent.OnClick_Receive\nwait 200\nread LabelMessage\n"
                    + "click UIDialogPresentBoxReceiveConfirm.OnClick_BackButton\nwait 100\nclick UIDialogPresentBox.OnClick_ReceiveAll\nwait 200\nclick UIDialogPresentBoxReceiveConfirm.OnClick_BackButton\nwait 100\nclick UIDialogPresentBox.OnClick_BackButton\nwait 100\n"
                    + "click UIScreenMyPage.OnClick_NormalMission\nwait 300\nclick UIPartsMissionNormal.OnClick_Self\nwait 200\nread Label_ItemName\nclick UIDialogCommonReward.OnClick_BackButton\nwait 100\nclick UIDialogMissionTop.OnClick_BackButton\nwait 100\n"
                    + "click UIScreenMyPage.OnClick_ClosePopUpDialog\nwait 200\nread label\nclick UIDialogNoticeMenu.OnClick_BackButton\nwait 100\n"
                    + "click UIScreenMyPage.OnClick_Social\nwait 600\nclick UIPartsBannerSocialBase.OnClick_Banner\nwait 300\n");
                Assert.Contains("labelItemName: マナ x1000\n[Player]   labelItemName: ブルークリスタル x50", printed);
                Assert.Contains("LabelMessage: 2件のプレゼントを受け取りました", printed);
                // The single receive posts only 3002 with type 2, and receive-all posts both ids
                // with type 1. Both checks pass only because Sent keeps every PR0002 post.
                Assert.Contains("\"receiveType\":2,\"receiveIds\":[3002]", Sent(server, "PR0002"));
                Assert.Contains("\"receiveType\":1,\"receiveIds\":[3001,3002]", Sent(server, "PR0002"));
                Assert.Contains("Label_ItemName: 5,000マナ", printed);
                Assert.Contains("\"MI0102\":{\"missionId\":3001}", Sent(server, "MI0102"));
                // The notice label reads 2 and then 1 on consecutive lines, in that order.
                Assert.Contains("label: 2\n[Player]   label: 1", printed);
                Assert.Contains("[Player] screen UIScreenCampaign", printed);
            }
        }

        [Fact]
        public void InviteCopiesSharesAndTakesACodeBackByLinkAndThePausedAppAsksForItsPush()
        {
            using (var server = TestScene.Boot("stubs/Server/replies-ap-recovering"))
            {
                var printed = TestScene.Commands(ToMyPage + "pause\nwait 10\nresume\nwait 10\n"
                    + "click UIScreenMyPage.OnClick_ClosePopUpDialog\nwait 200\nclick UIDialogNoticeMenu.OnClick_Information\nwait 200\nread labelTitle\nclick UIDialogWebView.OnClick_BackButton\nwait 100\nclick UIDialogNoticeMenu.OnClick_BackButton\nwait 100\n"
                    + "click UIScreenMyPage.OnClick_Social\nwait 600\nclick UIScreenSocialTop.OnClick_TestFriendInvited\nwait 200\nread Label_PossibleNum\n"
                    + "click UIDialogFriendInvitedGetBlueCrystal.OnClick_CopyUserCode\nwait 60\ntap closeButton\nwait 60\nclick UIDialogFriendInvitedGetBlueCrystal.OnClick_TwitterBtn\nwait 10\n"
                    + "click UIDialogFriendInvitedGetBlueCrystal.OnClick_LineBtn\nwait 60\nread mainLabel\ntap closeButton\nwait 60\n"
                    + "click UIDialogFriendInvitedGetBlueCrystal.OnClick_CodeInputBtn\npause\nwait 10\nresume neptune://invite?code=30023002\nwait 100\n");
                // The delay and text come from the ap-recovering reply set this test boots with.
                Assert.Contains("NpPush local notification in 3600s: Your AP is full again.", printed);
                Assert.Contains("NpWebView Open http://live.example/information/InformationList/?category=1", printed);
                Assert.Contains("labelTitle: お知らせ", printed);
                Assert.Contains("Label_PossibleNum: 4", printed);
                // The copy button goes through an Android clipboard call, and the Player prints
                // its arguments, here the user code 30013001.
                Assert.Contains("setPrimaryClip(android.content.ClipData.newPlainText(simple text, 30013001))", printed);
                // The share text and link are URL-encoded into the tweet intent.
                Assert.Contains("[Player] open URL http://twitter.com/intent/tweet?text=Join+me+in+the+game!http%3a%2f%2finvite.example%2fi%2f3001300102", printed);
                // The LINE button shows a dialog whose mainLabel is read before the close tap.
                Assert.Contains("インストールされていません", printed);
                Assert.Contains("[Player] open URL http://invite.example/codeInput/", printed);
                // The code from the resume link reaches the server as a number in 030402.
                Assert.Contains("\"030402\":{\"friendInviteCode\":30023002}", Sent(server, "030402"));
            }
        }
    }
}
