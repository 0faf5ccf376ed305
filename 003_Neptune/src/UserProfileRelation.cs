/// <summary>
/// Builds a bit set describing how the viewed profile relates to the logged-in player. Relation
/// clears applyStatus and returns 0 when the profile has no user data. Otherwise it ORs in the
/// self, guild membership, library and raid bits, and adds the friend, blacklist, greeting and
/// GUILD_ bits only when the profile is not the player's own. The result is kept in applyStatus and
/// also returned as an int.
/// </summary>
public class UserProfileRelation
{
    public enum eApplyStatusFlgs
    {
        NONE = 0x0,
        //ビットフラグ構成 左から
        SELF_PRORILE = 1 << 0,
        BELONG_GUILD = 1 << 1,
        CAN_SEND_YALE = 1 << 2,
        CAN_INVITE_GUILD = 1 << 3,
        IS_BLACKLIST_USER = 1 << 4,
        IS_FRIEND = 1 << 5,
        IS_NOT_FRIEND = 1 << 6,
        IS_FRIEND_APPLYING = 1 << 7,
        IS_FRIEND_APPLIED = 1 << 8,
        NO_FREE_FRIEND_MY = 1 << 9,
        NO_FREE_FRIEND_YOUR = 1 << 10,
        NO_APPLICATION = 1 << 11,
        NO_APPLICATION_APPROVAL = 1 << 12,
        GUILD_SELF_TEAM = 1 << 13,          //自分のギルド
        GUILD_ISAPPLYING = 1 << 14,         //自分が申請中のギルド
        GUILD_TARGET_ADMIN = 1 << 15,       //対象の長官はスカウト送信NG
        GUILD_SCOUT_OFF = 1 << 16,          //対象はスカウト受信NG
        GUILD_TARGETUSER_APPLYING = 1 << 17, //対象が申請中のギルド
        GUILD_SELF_NO_TEAM = 1 << 18,          //自分の所属するギルドがない
        GUILD_SELFTEAM_LIMIT = 1 << 19,       //自分のギルドが人数上限
        IS_OPEN_LIBRARY = 1 << 20,            //情報を開示するか
        IS_CURRENT_RAID = 1 << 21,  //レイド戦開催中か
    }
    /// <summary>
    /// Holds the flags from the last Relation call; each call rebuilds it from NONE.
    /// </summary>
    public eApplyStatusFlgs applyStatus;

    /// <summary>
    /// Every read goes to the master data profile; assigning does nothing.
    /// </summary>
    uUserProfile profile
    {
        get{ return masterDataManager.Instance.UserProfile; }
        set{}
    }


    /// <summary>
    /// Example: one's own profile in a team, with the library public and no raid progress, returns
    /// 1 + 2 + 1048576 = 1048579.
    /// </summary>
    public int Relation(int userId = 0)
    {
        applyStatus = eApplyStatusFlgs.NONE;

        // Without user data no bits are set and 0 is returned.
        if (profile.userData == null) return (int)applyStatus;


        //自分か
        applyStatus |= profile.userData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId ? eApplyStatusFlgs.SELF_PRORILE : 0;

        //どこかに所属しているか
        applyStatus |= profile.teamData.teamId > 0 ? eApplyStatusFlgs.BELONG_GUILD : 0;

        //図鑑情報を公開しているか
        applyStatus |= profile.publishLibrary == 1 ? eApplyStatusFlgs.IS_OPEN_LIBRARY : 0;

        //レイド戦開催中か
        applyStatus |= profile.userData.raidbossProgressData != null ? eApplyStatusFlgs.IS_CURRENT_RAID : 0;

        // Everything below applies only to other users' profiles, so a self profile never carries
        // friend, blacklist, greeting or GUILD_ bits.
        if ((applyStatus & eApplyStatusFlgs.SELF_PRORILE) == 0)
        {
            //自分ではない場合は相手のユーザー情報から判定
            //ブラックユーザー
            applyStatus |= profile.isBlackList == 1 ? eApplyStatusFlgs.IS_BLACKLIST_USER : 0;

            //相手のフレンドとか
            applyStatus |= profile.isGreet == 1 ? eApplyStatusFlgs.CAN_SEND_YALE : 0;
            applyStatus |= profile.teamCanInvite == 1 ? eApplyStatusFlgs.CAN_INVITE_GUILD : 0;
            // Each line tests friendStatus against one member and adds only the bit named for it.
            applyStatus |= profile.friendStatus == uUserProfile.FriendStatus.Friend ? eApplyStatusFlgs.IS_FRIEND : 0;
            applyStatus |= profile.friendStatus == uUserProfile.FriendStatus.Stranger ? eApplyStatusFlgs.IS_NOT_FRIEND : 0;
            applyStatus |= profile.friendStatus == uUserProfile.FriendStatus.Applying ? eApplyStatusFlgs.IS_FRIEND_APPLYING : 0;
            applyStatus |= profile.friendStatus == uUserProfile.FriendStatus.Applied ? eApplyStatusFlgs.IS_FRIEND_APPLIED : 0;
            applyStatus |= profile.friendStatus == uUserProfile.FriendStatus.NO_FREE_FRIEND_MY ? eApplyStatusFlgs.NO_FREE_FRIEND_MY : 0;
            applyStatus |= profile.friendStatus == uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR ? eApplyStatusFlgs.NO_FREE_FRIEND_YOUR : 0;
            applyStatus |= profile.friendStatus == uUserProfile.FriendStatus.NO_APPLICATION ? eApplyStatusFlgs.NO_APPLICATION : 0;
            applyStatus |= profile.friendStatus == uUserProfile.FriendStatus.NO_APPLICATION_APPROVAL ? eApplyStatusFlgs.NO_APPLICATION_APPROVAL : 0;
            applyStatus |= profile.teamMember != 0 ? eApplyStatusFlgs.GUILD_SELF_TEAM : 0;
            if (masterDataManager.Instance.UserTeamSolicitationMember != null)
            {
                // The solicitation lookup runs only when that list is loaded; otherwise
                // GUILD_ISAPPLYING stays clear.
                applyStatus |= masterDataManager.Instance.GetUserTeamSolicitationMember(profile.userData.userId) != null ?
                                eApplyStatusFlgs.GUILD_ISAPPLYING : 0;
            }
            applyStatus |= profile.isMasterOrExecutive ? eApplyStatusFlgs.GUILD_TARGET_ADMIN : 0;
            applyStatus |= profile.isUserRecruit == false ? eApplyStatusFlgs.GUILD_SCOUT_OFF : 0;
            // This is the complement of the CAN_INVITE_GUILD test above, so for another user's
            // profile exactly one of the two bits is set.
            applyStatus |= profile.teamCanInvite != 1 ? eApplyStatusFlgs.GUILD_TARGETUSER_APPLYING : 0;
            applyStatus |= masterDataManager.Instance.UserStatus.playerInfo.teamId < 1 ? eApplyStatusFlgs.GUILD_SELF_NO_TEAM : 0;

            //人数オーバー(自分のギルド)
            if (masterDataManager.Instance.UserStatus.playerInfo.teamId > 0 
                && masterDataManager.Instance.UserTeamInfo != null
                && masterDataManager.Instance.UserTeamInfo.teamData != null)
            {
                // Only an exact match sets the limit bit: 30 of 30 members sets it, while 29 of 30
                // does not.
                if (masterDataManager.Instance.UserTeamInfo.teamData.maxMemberNum == masterDataManager.Instance.UserTeamInfo.teamData.memberCount)
                {
                    applyStatus |= eApplyStatusFlgs.GUILD_SELFTEAM_LIMIT;
                }
            }
        }

        return (int)applyStatus;
    }

    /// <summary>
    /// 判定する内容 (Relation reads the stored profile whatever is passed)
    /// </summary>
    public enum eContentFlgs
    {
        FRIEND = 1 << 0,
    }
}
