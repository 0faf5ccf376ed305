/*
 * Tests of the guild screens that drive the game through TestScene.Commands scripts of clicks,
 * taps, typed text, waits and label reads, then check two things: the printed log, and the
 * activity lists the game posted to the loopback server. Each test boots with one server reply
 * folder. The "replies" command swaps that folder partway through a script, so each step of a flow
 * (joined, left, launched) gets the server state it needs. Two tests write a temporary folder
 * holding a single reply file, to force one answer. Before every test, the constructor clears
 * UIButtonTween's click state, so buttons respond at once.
 */
using System.Linq;
using System.Reflection;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The guild job from the title, as the Player runs it: my page's guild button, then the guild's screens.</summary>
    public class JobsGuildTests
    {
        /// <summary>
        /// Shared script prefix that goes from the title to the guild top through my page's guild
        /// button; tests append their own steps to it.
        /// </summary>
        const string ToGuild = "click UIScreenTop.OnClick_Start\nwait 600\nclick UIPartsMypageGuildButton.OnClick_GuildButton\nwait 300\n";

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test in the
        /// class.
        /// </summary>
        public JobsGuildTests()
        {
            // A fresh program: an earlier test's click, on its own clock, does not block this one's buttons.
            UIButtonTween.lastButtonClicked = 0;
            // The field is private, so it is reached by reflection. If it were renamed, GetField
            // would return null and SetValue would throw, and every test here would fail at
            // construction.
            typeof(UIButtonTween).GetField("GlobalLastClickedTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        }

        /// <summary>The activity lists the game posted that name the activity.</summary>
        static string Sent(Server.LoopbackServer server, string activityId)
        {
            // Forms is filled from the server's threads, hence the lock. Matching the id in quotes
            // picks activity lists that carry it as a JSON key. If none match, the result is empty
            // and the caller's Assert.Contains fails.
            lock (server.Forms) return string.Join("\n", server.Forms.Select(f => f["activityList"]).Where(a => a.Contains("\"" + activityId + "\"")));
        }

        /// <summary>The server's reply folder of that name, for the replies command: the data it holds after a step.</summary>
        static string Folder(string name)
        {
            // Climbs from the test binary's folder until a folder holding stubs/Server is found.
            // TrimEnd matters because GetDirectoryName of "/a/b/" returns "/a/b", so without the
            // trim the loop would never climb; with it, "/a/b/" becomes "/a".
            var root = System.AppContext.BaseDirectory;
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(root, "stubs", "Server"))) root = System.IO.Path.GetDirectoryName(root.TrimEnd(System.IO.Path.DirectorySeparatorChar));
            // Only builds the path; the folder is read later, when a script's "replies" command
            // names it.
            return System.IO.Path.Combine(root, "stubs", "Server", name);
        }

        [Fact]
        public void AGuildMasterSeesTheMembersAppointsASubMasterAcceptsAnApplicantAndReadsTheRanking()
        {
            // The master's flow, with every reply taken from the guild-member folder: member list,
            // appointing a sub master, ranking, then approving an applicant.
            using (var server = TestScene.Boot("stubs/Server/replies-guild-member"))
            {
                // The "tap closeButton" and "tap yesButton" steps answer the message dialogs that
                // the role change and the approval open. Each "read mainLabel" records that
                // dialog's text before it closes.
                var printed = TestScene.Commands(ToGuild + "read labelTeamMasterName\nclick UIScreenGuildTop.OnClick_GuildMember\nwait 200\nread Label_UserName\nclick UIDialogGuildMember.OnClick_BackButton\nwait 100\n"
                    + "click UIScreenGuildTop.OnClick_GuildTopMenu\nwait 200\nclick UIDialogGuildTopMenu.OnClick_GuildPostLilst\nwait 200\nclick UIPartsGuildPostList.OnClick_SelectBtn\nwait 200\n"
                    + "click UIPartsGuildPostMember.OnClick_SelectBtn\nwait 100\nclick UIDialogGuildRoleSetConfirm.OnClick_ChangeButton\nwait 100\nread mainLabel\ntap closeButton\nwait 100\n"
                    + "click UIDialogGuildPostList.OnClick_BackButton\nwait 100\nclick UIDialogGuildTopMenu.OnClick_Ranking\nwait 300\nread Label_Name1\nread Label_RankOrder\n"
                    + "click UIDialogCommonRanking.OnClick_BackButton\nwait 100\nclick UIDialogGuildTopMenu.OnClick_BackButton\nwait 100\n"
                    + "click UIScreenGuildTop.OnClick_GuildManagement\nwait 200\nclick UIDialogGuildMasterMenu.OnClick_Apply\nwait 200\nclick UIPartsGuildApplyCommon.OnClick_ApplyOK\nwait 100\ntap yesButton\nwait 100\nread mainLabel\n");
                Assert.Contains("screen Guild/UIScreenGuildTop", printed);
                Assert.Contains("labelTeamMasterName: Player", printed);
                // One read prints every matching label on its own "[Player]   " line, so this pins
                // the three members' order as well as their presence.
                Assert.Contains("Label_UserName: Player\n[Player]   Label_UserName: Kai\n[Player]   Label_UserName: Lena", printed);
                Assert.Contains("mainLabel: [ff9900]Lena[-]さんに\n[ff9900]Sub master[-]を\n任命しました", printed);
                // Sent narrows the forms to those posting TM0022, so the exact request body,
                // including the check flag, is compared.
                Assert.Contains("\"TM0022\":{\"teamId\":9100,\"userId\":9102,\"teamRoleId\":3,\"check\":0}", Sent(server, "TM0022"));
                Assert.Contains("Label_Name1: Dawn Knights", printed);
                Assert.Contains("Label_RankOrder: [ffff00]2[-]位", printed);
                Assert.Contains("mainLabel: 承認しました", printed);
                // The approval posts the applicant's id inside an array, with decide set to 1.
                Assert.Contains("\"userId\":[9104],\"decide\":1", Sent(server, "TM0007"));
            }
        }

        [Fact]
        public void APlayerWithNoGuildSeesTheGuildInformationSearchesByNameThenLaunchesAGuildAfterAnEmptyName()
        {
            // Starts with no guild. The banner reply folder makes the social banner open the guild
            // information screen.
            using (var server = TestScene.Boot("stubs/Server/replies-banner-guild-information"))
            {
                // The guild information screen, which a social banner opens (screen 9001): no guild, so no member search.
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 600\nclick UIScreenMyPage.OnClick_Social\nwait 600\nclick UIPartsBannerSocialBase.OnClick_Banner\nwait 300\n"
                    + "read labelSubTitleGuildName\nclick UIScreenGuildInformationTop.OnClick_SearchMember\nwait 60\nread mainLabel\ntap closeButton\nwait 60\nclick UIScreenGuildInformationTop.OnClick_BackButton\nwait 600\n"
                    + "click UIPartsMypageGuildButton.OnClick_GuildButton\nwait 300\nread labelTeamName\nclick UIDialogMypageNoGuildData.OnClick_SearchGuild\nwait 100\n"
                    + "type Input_GuildName Owls\nclick UIDialogGuildInfoSearchGuild.OnClick_Search\nwait 200\nread labelTitle\nread labelTeamName\n"
                    + "click UIDialogGuildSearchResult.OnClick_BackButton\nwait 100\nclick UIDialogGuildInfoSearchGuild.OnClick_BackButton\nwait 100\n"
                    + "click UIDialogMypageNoGuildData.OnClick_CreateGuild\nwait 100\ntype inputUserName\nclick UIDialogGuildMake.OnClick_GuildOk\nwait 60\nread mainLabel\ntap closeButton\nwait 60\n"
                    + "type inputUserName Morning Star\nclick UIDialogGuildMake.OnClick_GuildOk\nwait 60\nclick UIDialogGuildMake.OnClick_ConfirmOk\n"
                    + "replies " + Folder("replies-guild-member") + "\nwait 300\nread labelTeamName\n");
                Assert.Contains("screen Guild/UIScreenGuildInformationTop", printed);
                Assert.Contains("labelSubTitleGuildName: [cccccc]無所属[-]", printed);
                Assert.Contains("mainLabel: ギルドに所属していない方は\nギルドメンバーを探せません", printed);
                // The two team names must come out on adjacent printed lines, in this order.
                Assert.Contains("labelTeamName: Dawn Knights\n[Player]   labelTeamName: Silver Owls", printed);
                // The name search is posted as TM0019, carrying the typed "Owls" with
                // searchField_4 at 0.
                Assert.Contains("\"search\":{\"searchField_4\":0,\"teamName\":\"Owls\"}", Sent(server, "TM0019"));
                Assert.Contains("labelTitle: ギルド検索結果", printed);
                Assert.Contains("mainLabel: ギルド名が入力されていません", printed);
                Assert.Contains("\"TM0002\":{\"teamName\":\"Morning Star\"", Sent(server, "TM0002"));
                Assert.Contains("screen Guild/UIScreenGuildTop", printed);
                Assert.Contains("labelTeamName: Morning Star", printed);
            }
        }

        [Fact]
        public void APlayerJoinsTheGuildThatScoutedThemAndLeavesIt()
        {
            // The scout folder supplies the scouting guild. Later steps swap to the joined and
            // then the left folders, each before the tap that triggers the next request.
            using (var server = TestScene.Boot("stubs/Server/replies-guild-scout"))
            {
                // Each "replies" line sits just before the tap that sends the request needing the
                // new state: joined before closing the join message, left before confirming the
                // retire.
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 600\nclick UIScreenMyPage.OnClick_Social\nwait 600\nclick UIScreenSocialTop.OnClick_ScoutGuildBtn\nwait 100\n"
                    + "read labelTeamName\nclick UIPartsGuildListItem.OnClick_Join\nwait 100\ntap yesButton\nwait 100\nread mainLabel\n"
                    + "replies " + Folder("replies-guild-joined") + "\ntap closeButton\nwait 300\nread labelTeamMasterName\n"
                    + "click UIScreenGuildTop.OnClick_GuildManagement\nwait 200\nclick UIDialogGuildMasterMenu.OnClick_Retire\nwait 100\nread mainLabel\n"
                    + "replies " + Folder("replies-guild-left") + "\ntap yesButton\nwait 100\nread mainLabel\n");
                Assert.Contains("labelTeamName: Silver Owls", printed);
                Assert.Contains("\"TM0032\":{\"teamId\":9002,\"check\":0,\"decide\":1}", Sent(server, "TM0032"));
                Assert.Contains("mainLabel: Silver Owlsに\n加入しました", printed);
                Assert.Contains("screen Guild/UIScreenGuildTop", printed);
                Assert.Contains("labelTeamMasterName: Sora", printed);
                Assert.Contains("脱退してよろしいですか？", printed);
                // The retire request carries the guild's teamId with userId 0 and check 0.
                Assert.Contains("\"TM0008\":{\"teamId\":9002,\"userId\":0,\"check\":0}", Sent(server, "TM0008"));
                Assert.Contains("mainLabel: 脱退しました", printed);
            }
        }

        [Fact]
        public void AGuildMemberReadsTheChatSendsAMessageThatComesBackAsTheirOwnAndDeletesIt()
        {
            using (TestScene.Boot("stubs/Server/replies-guild-member"))
            {
                // Reads the chat before and after sending, so the new post's place in the list can
                // be checked.
                var printed = TestScene.Commands(ToGuild + "click UIScreenGuildTop.OnClick_Chat\nwait 200\nread labelComment\n"
                    + "type input Hello everyone\nclick UIPartsTabChat.OnClick_SubmitButton\nwait 60\nread labelComment\n");
                // The members' posts, the oldest first (Lena's is a stamp).
                Assert.Contains("labelComment: Good morning, guild!\n[Player]   labelComment: \n[Player]   labelComment: Raid at nine?\n[Player]   labelComment: Count me in\n[Player] >", printed);
                // Text posts go over the battle socket's WS0101 with messageType "1", not as an
                // activity list.
                Assert.Contains("[Server] socket WS0101 {\"messageType\":\"1\",\"comment\":\"Hello everyone\"}", printed);
                // The sent text comes back appended right after the newest existing post.
                Assert.Contains("labelComment: Count me in\n[Player]   labelComment: Hello everyone", printed);
                // The post came back as the player's own: the barrier that the send raised is down.
                Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType(typeof(UIBarrier)).Cast<UIBarrier>(), b => b.barrierType == UIBarrier.BarrierType.Forefront && b.gameObject.activeInHierarchy);
                // Only the player's own post carries a delete button, so this tap reaches that one
                // item.
                printed = TestScene.Commands("tap Button_DeleteComment\nwait 60\nread labelComment\n");
                Assert.Contains("UIPartsChatItemSelf/Button_DeleteComment", printed);
                // Deletion is sent as WS0102, naming the post by its teamBbsId.
                Assert.Contains("[Server] socket WS0102 {\"teamBbsId\":\"9005\"}", printed);
                // Gone from the list.
                Assert.EndsWith("labelComment: Count me in\n", printed);
            }
        }

        [Fact]
        public void TheChatSendsNoEmptyMessageAndShowsAStampAsThePlayersOwn()
        {
            using (TestScene.Boot("stubs/Server/replies-guild-member"))
            {
                // "type input" with no text, then submit, tries an empty message. The stamp
                // picker's Button_Select then posts a stamp.
                var printed = TestScene.Commands(ToGuild + "click UIScreenGuildTop.OnClick_Chat\nwait 200\ntype input\nclick UIPartsTabChat.OnClick_SubmitButton\nwait 60\n"
                    + "click UIPartsTabChat.OnClick_StampButton\nwait 30\ntap Button_Select\nwait 60\nread UIPartsChatItemSelfStamp/labelUserName\n");
                // The empty message is not sent: the one post is the stamp.
                Assert.Single(printed.Split("\n"), l => l.Contains("[Server] socket WS0101"));
                // A stamp goes as messageType "2", unlike the "1" of text. The Single assertion
                // above shows it is the only WS0101 sent.
                Assert.Contains("[Server] socket WS0101 {\"messageType\":\"2\",\"comment\":\"9002\"}", printed);
                Assert.Contains("UIPartsChatItemSelfStamp/labelUserName: Player", printed);
            }
        }

        [Fact]
        public void TheRaidAndEventRankingsShowTheirPagesAndTheGuildRankingOffersAGuildToAPlayerWithout()
        {
            // No folder argument, so the boot's default replies answer every request here.
            using (var server = TestScene.Boot())
            {
                // Walks four rankings in turn from my page's ranking button. Only the last one,
                // the guild total, is left open so its dialog can be inspected afterwards.
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 600\nclick UIScreenMyPage.OnClick_RankingButton\nwait 200\n"
                    + "click UIDialogRankingTop.OnClick_RankingRaidPersonalDamage\nwait 300\nread Label_Name1\nread Label_Name3\nread Label_RankOrder\n"
                    + "click UIDialogCommonRanking.OnClick_NearMyTeam\nwait 200\nclick UIDialogCommonRanking.OnClick_RefreashRanking\nwait 200\nclick UIDialogCommonRanking.OnClick_BackButton\nwait 100\n"
                    + "click UIDialogRankingTop.OnClick_RankingMetalRushPt\nwait 300\nread Label_Name1\nclick UIDialogCommonRanking.OnClick_BackButton\nwait 100\n"
                    + "click UIDialogRankingTop.OnClick_RankingMetalRushDamage\nwait 300\nread Label_Name4\nclick UIDialogCommonRanking.OnClick_BackButton\nwait 100\n"
                    + "click UIDialogRankingTop.OnClick_RankingGvgGuildTotal\nwait 300\nclick UIDialogCommonRanking.OnClick_NearMyTeam\nwait 100\n");
                Assert.Contains("Label_Name1: Kai", printed);
                Assert.Contains("Label_Name3: Lena", printed);
                Assert.Contains("Label_RankOrder: [ffff00]2[-]位", printed);
                // The first page (20 from the top), the next page as the list's end shows, the page around the
                // player's own rank (50), and the top again.
                var pages = Sent(server, "RB0305");
                Assert.Contains("\"RB0305\":{\"eventId\":9001,\"leagueId\":9001,\"offset\":0,\"limit\":20}", pages);
                // The later page asks from offset 3 with a limit of 200.
                Assert.Contains("\"offset\":3,\"limit\":200", pages);
                Assert.Contains("\"limit\":50", pages);
                Assert.Contains("Label_Name1: Lena", printed);
                // The Metal Rush points ranking is requested as IQ0201, keyed by worldId.
                Assert.Contains("\"IQ0201\":{\"worldId\":9001", Sent(server, "IQ0201"));
                Assert.Contains("Label_Name4: Player", printed);
                var ranking = UnityEngine.Object.FindObjectOfType<UIDialogCommonRanking>();
                // Go_NoGuild is private and read by reflection. activeSelf checks the object's own
                // flag, regardless of its parents.
                Assert.True(((UnityEngine.GameObject)typeof(UIDialogCommonRanking).GetField("Go_NoGuild", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ranking)).activeSelf);
            }
        }

        /// <summary>
        /// Same two Metal Rush rankings as above, but the player's own row is forced empty.
        /// </summary>
        [Fact]
        public void TheMetalRushRankingsShowTheirPagesToAPlayerWithNoEntryInTheWorld()
        {
            // The player's own row comes back empty: no entry in the world.
            var replies = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "neptune-tests", System.Guid.NewGuid().ToString("N"));
            // A new GUID folder for each run, so runs never share or overwrite each other's reply
            // files.
            System.IO.Directory.CreateDirectory(replies);
            // The file is named after the activity id it answers. Here IQ0202 returns an empty
            // ranking list.
            System.IO.File.WriteAllText(System.IO.Path.Combine(replies, "IQ0202.json"), "{\"ranking\": []}");
            using (TestScene.Boot(replies))
            {
                var printed = TestScene.Commands("click UIScreenTop.OnClick_Start\nwait 600\nclick UIScreenMyPage.OnClick_RankingButton\nwait 200\n"
                    + "click UIDialogRankingTop.OnClick_RankingMetalRushPt\nwait 300\nread Label_Name1\nclick UIDialogCommonRanking.OnClick_BackButton\nwait 100\n"
                    + "click UIDialogRankingTop.OnClick_RankingMetalRushDamage\nwait 300\nread Label_Name4\n");
                Assert.Contains("Label_Name1: Lena", printed);
                // Row four still reads Player even though the player's own row came back empty.
                Assert.Contains("Label_Name4: Player", printed);
            }
        }

        [Fact]
        public void TheGoldLeaguesRankDetailShowsTheGuildPointsThatKeepTheRank()
        {
            // A guild at rank 4 (gold): 1,500 points go up a rank, 600 keep it.
            var replies = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "neptune-tests", System.Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(replies);
            // Rank-up needs 10th place, 1,500 points and 25 members; keeping the rank needs 50th,
            // 600 and 15.
            System.IO.File.WriteAllText(System.IO.Path.Combine(replies, "TM0040.json"), "{\"teamRank\": 4, \"rank\": 12, \"point\": 900, \"type\": 1, \"memberCnt\": 20, "
                + "\"rankUpNeedRank\": 10, \"rankUpNeedPoint\": 1500, \"rankUpNeedMember\": 25, \"rankKeepNeedRank\": 50, \"rankKeepNeedPoint\": 600, \"rankKeepNeedMember\": 15}");
            // Boots from the member folder, so the route to the guild top works. The temporary
            // folder is swapped in only after the guild top is reached, just before the rank
            // dialog asks TM0040.
            using (TestScene.Boot("stubs/Server/replies-guild-member"))
            {
                var printed = TestScene.Commands(ToGuild + "replies " + replies + "\nclick UIScreenGuildTop.OnClick_GRank\nwait 200\nread Label_NextRankingNum1\nread Label_LineGuildPointNum1\nread Label_LineMemberNum1\n");
                Assert.Contains("[Player] dialog Guild/UIDialogGuildCurrentGRank", printed);
                // The trailing "\n" pins exact values. Here 10 is rankUpNeedRank, and a value such
                // as "100" would not match.
                Assert.Contains("Label_NextRankingNum1: 10\n", printed);
                // The point line shows rankKeepNeedPoint, 600, and not rankUpNeedPoint, 1500;
                // likewise the member line below shows 15, not 25.
                Assert.Contains("Label_LineGuildPointNum1: 600\n", printed);
                Assert.Contains("Label_LineMemberNum1: 15\n", printed);
            }
        }
    }
}
