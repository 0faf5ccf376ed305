/*
 * Holds guild state that outlives a single screen and is reached through the
 * RsSingleton<GuildWork> base. This covers the player's own team, the guild or member being
 * viewed, shop and role selections, search conditions, list refresh modes and greeting settings.
 * One screen writes a value and a later screen reads it, so fields such as ListTeamId,
 * TargetUserId or the CurrentShop selections only mean something after the screen that sets them
 * has run. Four data properties create an empty object on first read, so their getters never
 * return null; the two history lists do not. Most int setters drop negative values and keep the
 * previous one.
 */
using System;

using UnityEngine;

/// <summary>
/// ギルドで使用する情報を保持するクラス
/// </summary>
public class GuildWork : RsSingleton<GuildWork>
{
    /// <summary>
    /// ギルド検索種類
    /// </summary>
    public enum GuildSearchType
    {
        // 条件 (1)
        NARROR = 1,

        // 名称 (2)
        NAME,
        
        // 参加可能 (3)
        TUTORIAL,
        
        // 初めてのギルド向き (4)
        NEWGUILD
    };

    /// <summary>
    /// メンバー検索種類
    /// </summary>
    public enum MemberSearchType
    {
        // 条件 (1)
        NARROR = 1,

        // ID (2)
        NAME,

        // 募集 (3)
        TUTORIAL,

        // 初めて募集する人にオススメ (4);
        NEWMEMBER,
    };

    /// <summary>
    /// リストの更新方法のタイプ
    /// </summary>
    public enum UpdateType
    {
        /// <summary>
        /// UPDATE_TYPE_INIT is 0, the default of an unassigned enum field, so both list update
        /// types start as INIT until a screen assigns another value. FROM_OTHER and APPEND follow
        /// as 1 and 2.
        /// </summary>
        UPDATE_TYPE_INIT = 0,
        UPDATE_TYPE_FROM_OTHER,         ///< Type1以外での画面遷移、再取得など
        UPDATE_TYPE_APPEND,             ///< 一覧で選択し、リストスクロールによる追加APIの実行
    }

    /// <summary>
    /// ギルドの報酬グレード
    /// </summary>
    public enum eGuildRewardGrade
    {
        [RsEnumAlias("ブロンズ")]
        BRONZ = 1,

        [RsEnumAlias("シルバー")]
        SILVER = 2,

        [RsEnumAlias("ゴールド")]
        GOLD = 3,

        [RsEnumAlias("プラチナ")]
        PLATINA = 4,
    }

    /// <summary>
    /// ギルドメンバー一覧チップメニュー
    /// </summary>
    public enum eGuildMemberMenu
    {
        /// <summary>
        /// メンバーメニュー表示
        /// </summary>
        MEMBER = 1,

        /// <summary>
        /// ランク管理メニュー表示
        /// </summary>
        RANK = 2,

        /// <summary>
        /// 招待中メニュー表示
        /// </summary>
        INVITE = 3,

        /// <summary>
        /// 申請中メニュー表示
        /// </summary>
        APPLY = 4,
    }

    /// <summary>
    /// ギルド購入アイテムの種類
    /// </summary>
    public enum eShopItemType
    {
        /// <summary>
        /// 一般または不正な値
        /// </summary>
        NONE = 0,

        /// <summary>
        /// 役職
        /// </summary>
        ROLE,

        /// <summary>
        /// メンバー
        /// </summary>
        MEMBER,

        /// <summary>
        /// 特別枠
        /// </summary>
        SPECIAL,
    }

    // 自分が所属しているギルドの情報
    private uTeamInfo _teamInfo;

    // 現在選択中のギルドの情報
    private GuildGoodData _currentGoodData;

    // 詳細メンバー情報
    private uTeamUserRecruitData _guildMemberData;

    // 詳細ギルド情報
    private uTeamRecruitData _guildData;

    // ギルドバトル戦歴データ
    private uGuildbattleHistoryList _guildbattleHistoryList;

    // セレクションデータ
    private uGuildbattleHistoryList _selectionHistoryList;

    // ギルド一覧の更新タイプ
    private UpdateType _guildListUpdateType;

    // ギルドメンバー一覧の更新タイプ
    private UpdateType _memberListUpdateType;

    // 貢献度
    private int _ownedGP;

    // ギフト設定: 雰囲気
    private int _moodType;

    // ギフト設定： 戦闘時間
    private int _battleType;

    // ギフト設定： 加入条件
    private int _needPromise;

    // ギフト設定： 初心者歓迎
    private int _newWelcome;

    // ギフト設定： 自動挨拶
    private string _comment = string.Empty;

    // ギフト設定： デフォルト自動挨拶
    private string _defaultcomment = string.Empty;

    // ギフト設定： ユーザー挨拶
    private string _userComment = string.Empty;

    // ギフト設定 MemberInvite： ギルド名
    private string _guildName = string.Empty;

    // 選択ギルド設定画面の更新用
    public int ListTeamId;

    // 現在選択中の役職ギルドショップ一覧データ
    public GuildWork.eShopItemType CurrentSelectShopType;

    // 現在選択中の役職データ
    public uTeamStorePurchasableRoleData CurrentShopRoleData;

    //　現在選択中のメンバーデータ
    public uTeamStorePurchasableMemberData CurrentShopMemberData;

    //　現在選択中の効果データ
    public uTeamStorePurchasableEffectData CurrentShopEffectData;

        // 購入を選択したかどうか
    public bool IsBuyedItem;

    // 現在選択中の変更役職データ
    public TeamRoleData CurrentSelectChangeRoleData;

    // 所属ギルド
    public uTeamMemberList currentChangeMemberData;

    // 変更するメンバー
    public uTeamMemberList targetChangeMemberData;

    // 遷移先のユーザーID
    private int _targetUserId;

    // 遷移先のモード
    private int _detailResultId;

    // ギルド検索条件
    private GuildSearchCond _guildSearchCond = new GuildSearchCond();
    /// <summary>
    /// Only a getter is exposed, so the same GuildSearchCond instance lives as long as the
    /// singleton. Screens edit its fields in place and reset them with Clear rather than replacing
    /// the object.
    /// </summary>
    public GuildSearchCond guildSearchCond { get { return _guildSearchCond; } }

    // 一番最初のギルドバトルのgdId
    public int selectedFirstGuildBattleId = 0;

    // 二番目のギルドバトルのgdId
    public int selectedSecondGuildBattleId = 0;

    // メンバー検索種類
    private MemberSearchCond _memberSearchCond = new MemberSearchCond();
    /// <summary>
    /// Same arrangement as guildSearchCond: one MemberSearchCond, edited in place and reset through
    /// Clear.
    /// </summary>
    public MemberSearchCond memberSearchCond { get { return _memberSearchCond; } }

    // ギルドメンバー一覧画面の表示
    public eGuildMemberMenu guildMemberMenu = eGuildMemberMenu.MEMBER;

    // ギルド挨拶時間帯選択の初回ロール
    public bool isSelectChangeTimeFirst = true;

    // 初回遷移条件
    private int _firstBattle;

    // トロフィー表示切替設定
    private TrophySortSettingData _trophySortSettingData = new TrophySortSettingData();
    /// <summary>
    /// A newly constructed TrophySortSettingData has every flag false and sortType at its default
    /// value. Callers need its Clear before they can rely on every filter being on.
    /// </summary>
    public TrophySortSettingData TrophySortSettingData
    {
        get { return _trophySortSettingData; }
    }

    // ギルド名称
    private string _leagueName = string.Empty;

    // 残念だったトロフィー
    private string _trophy = string.Empty;

    // ギルドマイページから遷移したのかどうか
    public bool IsVisitLeave;

    /// <summary>
    /// 推薦表示されているかどうか
    /// </summary>
    public bool isRecommendSearch;

    /// <summary>
    /// ギルドTOPから戻ってきたかどうか
    /// </summary>
    public bool IsBackMypage;

    /// <summary>
    /// チームデータ(getMyTeamAPI)
    /// </summary>
    public uTeamInfo TeamInfo
    {
        set { _teamInfo = value; }
        // Lazy creation: a null, including one passed to the setter, is replaced by an empty
        // uTeamInfo on the next read. Callers therefore never see null here and cannot use null to
        // mean not loaded.
        get
        {
            if (_teamInfo == null)
            {
                _teamInfo = new uTeamInfo();
            }
            return _teamInfo;
        }
    }

    /// <summary>
    /// 所属ギルド
    /// </summary>
    public GuildGoodData CurrentGoodData
    {
        set
        {
            _currentGoodData = value;
        }
        get
        {
            if (_currentGoodData == null)
            {
                _currentGoodData = new GuildGoodData();
            }
            return _currentGoodData;
        }
    }

    /// <summary>
    /// メンバー一覧データ
    /// </summary>
    public uTeamUserRecruitData GuildMemberData
    {
        set
        {
            _guildMemberData = value;
        }
        get
        {
            if (_guildMemberData == null)
            {
                _guildMemberData = new uTeamUserRecruitData();
            }
            return _guildMemberData;
        }
    }

    /// <summary>
    /// ギルド詳細データ
    /// </summary>
    public uTeamRecruitData GuildData
    {
        set
        {
            _guildData = value;
        }
        get
        {
            if (_guildData == null)
            {
                _guildData = new uTeamRecruitData();
            }
            return _guildData;
        }
    }

    /// <summary>
    /// ギルドバトル戦歴データ
    /// </summary>
    public uGuildbattleHistoryList GuildbattleHistoryList
    {
        set
        {
            _guildbattleHistoryList = value;
        }
        get
        {
            // Unlike the team and guild properties, no empty object is created here. This returns
            // null until a history list has been assigned, so readers must check for null.
            return _guildbattleHistoryList;
        }
    }

    /// <summary>
    /// セレクション戦歴データ
    /// </summary>
    public uGuildbattleHistoryList SelectionHistoryList
    {
        set
        {
            _selectionHistoryList = value;
        }
        get
        {
            // Also returns null until a list has been assigned.
            return _selectionHistoryList;
        }
    }

    /// <summary>
    /// ギルド一覧の更新方法のタイプ取得
    /// </summary>
    public UpdateType GuildListUpdateType
    {
        get { return _guildListUpdateType; }
        set { _guildListUpdateType = value; }
    }

    /// <summary>
    /// ギルドメンバー一覧の更新方法のタイプ取得
    /// </summary>
    public UpdateType MemberListUpdateType
    {
        get { return _memberListUpdateType; }
        set { _memberListUpdateType = value; }
    }

    /// <summary>
    /// 貢献度
    /// </summary>
    public int OwnedGP
    {
        get
        {
            return _ownedGP;
        }
        set
        {
            // Negative values are dropped silently: setting -5 after 120 leaves OwnedGP at 120.
            // Zero is accepted.
            if (value >= 0)
            {
                _ownedGP = value;
            }
        }
    }

    /// <summary>
    /// ギフト設定(雰囲気)
    /// </summary>
    public int MoodType
    {
        get
        {
            return _moodType;
        }
        set
        {
            // MoodType, BattleType, NeedPromise and NewWelcome all share this guard, so a negative
            // setting leaves the previous value in place.
            if (value >= 0)
            {
                _moodType = value;
            }
        }
    }

    /// <summary>
    /// ギフト設定(戦闘時間)
    /// </summary>
    public int BattleType
    {
        get
        {
            return _battleType;
        }
        set
        {
            if (value >= 0)
            {
                _battleType = value;
            }
        }
    }

    /// <summary>
    /// ギフト設定(加入条件)
    /// </summary>
    public int NeedPromise
    {
        get
        {
            return _needPromise;
        }
        set
        {
            if (value >= 0)
            {
                _needPromise = value;
            }
        }
    }

    /// <summary>
    /// ギフト設定(初心者歓迎)
    /// </summary>
    public int NewWelcome
    {
        get
        {
            return _newWelcome;
        }
        set
        {
            if (value >= 0)
            {
                _newWelcome = value;
            }
        }
    }

    /// <summary>
    /// ギフト設定(自動挨拶)
    /// </summary>
    public string Comment
    {
        get
        {
            return _comment;
        }
        set
        {
            // The backing fields start as string.Empty, but no null check is made here, so
            // assigning null makes Comment return null.
            _comment = value;
        }
    }

    /// <summary>
    /// ギフト設定(自動挨拶デフォルト)
    /// </summary>
    public string DefaultComment
    {
        get
        {
            return _defaultcomment;
        }
        set
        {
            _defaultcomment = value;
        }
    }

    /// <summary>
    /// ギフト設定(ユーザー挨拶)
    /// </summary>
    public string UserComment
    {
        get
        {
            return _userComment;
        }
        set
        {
            _userComment = value;
        }
    }

    /// <summary>
    /// ギフト設定MemberInvite(ギルド名)
    /// </summary>
	public string GuildName
    {
        get
        {
            return _guildName;
        }
        set
        {
            _guildName = value;
        }
    }

    /// <summary>
    /// 残念だった(トロフィー)
    /// </summary>
    public string Trophy
    {
        get
        {
            return _trophy;
        }
        set
        {
            _trophy = value;
        }
    }

    /// <summary>
    /// ギルド名称
    /// </summary>
    public string LeagueName
    {
        get
        {
            return _leagueName;
        }
        set
        {
            _leagueName = value;
        }
    }

    /// <summary>
    /// 遷移先のユーザーID
    /// </summary>
    public int TargetUserId
    {
        set
        {
            // A negative user id is ignored and the last valid id stays. A screen reading
            // TargetUserId can therefore get a value left over from an earlier transition.
            if (value >= 0)
            {
                _targetUserId = value;
            }
        }
        get
        {
            return _targetUserId;
        }
    }

    /// <summary>
    /// 遷移先のモードを格納
    /// </summary>
    public int DetailResultId
    {
        set
        {
            // Same guard as TargetUserId. The stored mode starts at 0.
            if (value >= 0)
            {
                _detailResultId = value;
            }
        }
        get
        {
            return _detailResultId;
        }
    }

    /// <summary>
    /// 初回遷移条件
    /// </summary>
    public int FirstBattle
    {
        get
        {
            return _firstBattle;
        }
        set
        {
            // The only int property here with no negative check: any value, including one below
            // zero, is stored.
            _firstBattle = value;
        }
    }
}

/// <summary>
/// ギルド検索条件
/// </summary>
[Serializable]
public class GuildSearchCond
{
    /// <summary>
    /// guildSearchType selects the GuildWork.GuildSearchType mode. The int fields hold keys from
    /// the GuildConst lists, and Clear sets most of them to 0, the key those lists give to the
    /// optional default entry.
    /// </summary>
    public GuildWork.GuildSearchType guildSearchType;
    public int autoAccept;
    public int guildLeagueId;
    public int battleStartTime;
    public int emptySeat;
    public int welcomoRookie;
    public int strength;
    public int eventPace;
    public int gvgPace;
    public int chatPace;
    public string guildName;

    public GuildSearchCond()
    {
    }

    public void Clear()
    {
        // Clear resets the filter values only and leaves guildSearchType as it was. autoAccept
        // goes back to NONE, which is 0.
        autoAccept = (int)GuildConst.eAutoAccept.NONE;
        guildLeagueId = 0;
        battleStartTime = 0;
        emptySeat = 0;
        // welcomoRookie is reset to eWelcomeRookie.OFF, which is 2, not 0, so a cleared condition
        // still carries an explicit OFF choice.
        welcomoRookie = (int)GuildConst.eWelcomeRookie.OFF;
        strength = 0;
        eventPace = 0;
        gvgPace = 0;
        chatPace = 0;
        guildName = string.Empty;
    }
}

/// <summary>
/// メンバー検索条件
/// </summary>
[Serializable]
public class MemberSearchCond
{
    public GuildWork.MemberSearchType memberSearchType;
    public int gvgPace;
    public int eventPace;
    public int playTime;
    public int statusRange;
    public int isIndependent;
    public string userCode;

    public MemberSearchCond()
    {
    }

    public void Clear()
    {
        // Only the five filters are reset. memberSearchType and userCode keep their previous
        // values, so the last entered user code survives Clear.
        gvgPace = 0;
        eventPace = 0;
        playTime = 0;
        statusRange = 0;
        isIndependent = 0;
    }
}

/// <summary>
/// トロフィー表示切替設定
/// </summary>
[Serializable]
public class TrophySortSettingData
{
    public bool gradePlatina;
    public bool gradeGold;
    public bool gradeSilver;
    public bool gradeBronze;
    public bool typeRareRaid;
    public bool typeGuildBattle;
    public bool typeSelection;
    public bool typeSubjugation;
    public TrophySortType sortType;

    public void Clear()
    {
        // Turns every grade and type filter on and sorts by TypeGetDateDesc, which gives the full
        // default view.
        this.gradePlatina = true;
        this.gradeGold = true;
        this.gradeSilver = true;
        this.gradeBronze = true;
        this.typeRareRaid = true;
        this.typeGuildBattle = true;
        this.typeSelection = true;
        this.typeSubjugation = true;
        this.sortType = TrophySortType.TypeGetDateDesc;
    }
}
