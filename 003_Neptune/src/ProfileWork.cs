/// <summary>
/// A subclass of RsSingleton that holds profile and social-screen state: search filters, flags,
/// message counts and lists of user ids and profiles. The private backing fields are exposed
/// through properties whose getters and setters only read and write the field, with no checks or
/// notifications. Nothing here clears this state, so each value stays until a caller overwrites it.
/// </summary>
public class ProfileWork : RsSingleton<ProfileWork>
{
    public System.Collections.Generic.LinkedList<uUserProfile> userIdList = new System.Collections.Generic.LinkedList<uUserProfile>();
    private string _userComment = string.Empty;
    /// <summary>
    /// Both target user ids start at -1 rather than 0, and their setters accept any value.
    /// </summary>
    private int _targetUserId = -1;
    private int _messageListTargetUserId = -1;
    private int _favoriteCardArmUid;
    private int _favoriteCardProtectUid;
    private string _applyMessage = string.Empty;
    private string _userName = string.Empty;
    public int socialSearchFriendRank;
    public int socialSearchFriendBattlePower;
    public int socialSearchFriendLeague;
    public int socialSearchFriendRaid;
    public string socialSearchFriendName;
    public int socialSearchFriendEmptySeat;
    public System.Collections.Generic.LinkedList<int> currentProfileUserIds = new System.Collections.Generic.LinkedList<int>();
    public bool isAllMessageType = true;
    public bool isChangeStatus;
    /// <summary>
    /// Unlike userIdList and currentProfileUserIds, viewHistory has no initialiser and stays null
    /// until it is assigned, so a caller must create it before adding entries.
    /// </summary>
    public System.Collections.Generic.List<profileHistory> viewHistory;
    public bool isBackRequest;
    public int newMessageCnt;
    public bool isFriendApply;
    public bool isRookieFriendApply;
    public bool isTimelineOpen;
    public bool isReloadSocialTop;

    public string UserComment
    {
        get { return this._userComment; }
        set { this._userComment = value; }
    }

    public int TargetUserId
    {
        get { return this._targetUserId; }
        set { this._targetUserId = value; }
    }

    public int MessageListTargetUserId
    {
        get { return this._messageListTargetUserId; }
        set { this._messageListTargetUserId = value; }
    }

    public int FavoriteCardArmUid
    {
        get { return this._favoriteCardArmUid; }
        set { this._favoriteCardArmUid = value; }
    }

    public int FavoriteCardProtectUid
    {
        get { return this._favoriteCardProtectUid; }
        set { this._favoriteCardProtectUid = value; }
    }

    public string ApplyMessage
    {
        get { return this._applyMessage; }
        set { this._applyMessage = value; }
    }

    public string UserName
    {
        get { return this._userName; }
        set { this._userName = value; }
    }
}
