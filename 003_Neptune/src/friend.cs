using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// 友人申請リクエストクラス
/// </summary>
public class APIRequestFriendApplication : APIRequestBase
{
	// パラメータ
	public int targetUserId;
    /// <summary>
    /// Sent as an int flag with the target user.
    /// </summary>
    public int check;

	// コンストラクタ
	public APIRequestFriendApplication()
	{
	}
	
	/// <summary>
	/// アクティビティID
	/// </summary>
	override public string activityId {
		get { return "030101"; }
	}

	/// <summary>
	/// レスポンスタイプ
	/// </summary>
	override public Type responseType {
		get { return typeof(APIResponseFriendApplication); }
	}
}

/// <summary>
/// 申請レスポンス
/// </summary>
public class APIResponseFriendApplication : APIResponseBase
{
	public uFriendInfoData friendInfo;

    public override void PostProc(string activityId)
    {
        // Runs after every successful application, so social listeners refresh even when
        // friendInfo is empty.
        SocialEventManager.ExecuteSocialDataChange();
    }
}

/// <summary>
/// 友人申請取消リクエストクラス
/// </summary>
public class APIRequestFriendApplicationCancel : APIRequestBase
{
    // パラメータ
    public List<object> targetUserId;

    // コンストラクタ
    public APIRequestFriendApplicationCancel()
	{
	}
	
	/// <summary>
	/// アクティビティID
	/// </summary>
	override public string activityId {
        // targetUserId is a list, so one call can cancel applications to several users.
        get { return "030103"; }
	}

	/// <summary>
	/// レスポンスタイプ
	/// </summary>
	override public System.Type responseType {
		get { return typeof(uFriendInfo); }
	}
}

/// <summary>
/// 友人申請許可リクエストクラス
/// </summary>
public class APIRequestFriendApplicationDecision : APIRequestBase
{
	// パラメータ
	public List<object> targetUserId;
	/// <summary>
	/// Accept-or-reject value, applied to every user in targetUserId.
	/// </summary>
	public int decide;
	
	// コンストラクタ
	public APIRequestFriendApplicationDecision()
	{
	}
	
	/// <summary>
	/// アクティビティID
	/// </summary>
	override public string activityId {
        get { return "030102"; }
	}

	/// <summary>
	/// レスポンスタイプ
	/// </summary>
	override public System.Type responseType {
		get { return typeof(uFriendInfo); }
	}
}

/// <summary>
/// 友人申請リスト取得リクエストクラス
/// </summary>
public class APIRequestFriendApplicationList : APIRequestBase
{
	// コンストラクタ
	public APIRequestFriendApplicationList()
	{
	}

    /// <summary>
    /// アクティビティID
    /// </summary>
    override public string activityId {
        get { return "030002"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uFriendList); }
	}
}

/// <summary>
/// 絶交リクエストクラス
/// </summary>
public class APIRequestFriendBreak : APIRequestBase
{
	// リクエストパラメータ
	public int targetUserId;
	
	// コンストラクタ
	public APIRequestFriendBreak()
	{
	}

	/// <summary>
	/// アクティビティID
	/// </summary>
	override public string activityId {
        get { return "030104"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return null; }
	}
}

/// <summary>
/// フレンド紹介キャンペーン許可(＝紹介人表示)の投げタイミングが難しいのでGetしてしまう用のリクエストクラス
/// </summary>
public class APIRequestFriendCampaignApplication : APIRequestBase
{
    // リクエストパラメータ
    public int targetUserId;
    
    // コンストラクタ
    public APIRequestFriendCampaignApplication()
    { }

    /// <summary>
    /// アクティビティID
    /// </summary>
    override public string activityId
    {
        get { return "030111"; }
    }

    // レスポンスタイプ
    override public System.Type responseType
    {
        get { return typeof(uFriendCampaignApplication); }
    }
}

/// <summary>
/// フレンド紹介キャンペーンの残り紹介リミットカウント取得リクエストクラス
/// </summary>
public class APIRequestFriendCampaignApplicationCount : APIRequestBase
{
    // コンストラクタ
    public APIRequestFriendCampaignApplicationCount()
    { }

    /// <summary>
    /// アクティビティID
    /// </summary>
    override public string activityId
    {
        get { return "030114"; }
    }

    // レスポンスタイプ
    override public System.Type responseType
    {
        get { return typeof(uFriendCampaignApplicationCount); }
    }
}

/// <summary>
/// フレンド紹介キャンペーンの紹介リミットカウント取得リクエストクラス
/// </summary>
public class APIRequestFriendCampaignApplicationLimit : APIRequestBase
{
    // コンストラクタ
    public APIRequestFriendCampaignApplicationLimit()
    { }

    /// <summary>
    /// アクティビティID
    /// </summary>
    override public string activityId
    {
        get { return "030113"; }
    }

    // レスポンスタイプ
    override public System.Type responseType
    {
        get { return typeof(uFriendCampaignApplicationLimit); }
    }
}

/// <summary>
/// フレンド紹介キャンペーン検索リクエストクラス
/// </summary>
public class APIRequestFriendCampaignSearch : APIRequestBase
{
    // コンストラクタ
    public APIRequestFriendCampaignSearch()
    { }

    /// <summary>
    /// アクティビティID
    /// </summary>
    override public string activityId
    {
        get { return "030112"; }
    }
    
    // レスポンスタイプ
    override public System.Type responseType
    {
        get { return typeof(uFriendCampaignSearch); }
    }
}

/// <summary>
/// 友人情報取得リクエストクラス
/// 引数なしの場合 → 自分の情報取得
///          ありの場合 → 友人の情報取得
/// </summary>
public class APIRequestFriendInfo : APIRequestBase
{
    /// <summary>
    /// Nullable on purpose. When it is left null the server returns the caller's own info, and when
    /// it is set it returns that friend's info.
    /// </summary>
    public int? targetUserId;
	
	// コンストラクタ
	public APIRequestFriendInfo()
	{
	}
	
	/// <summary>
	/// アクティビティID
	/// </summary>
	override public string activityId {
        get { return "030004"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uFriendInfo); }
	}
}

/// <summary>
/// 招待コード入力リクエストクラス
/// </summary>
public class APIRequestFriendInvitedCodeInput : APIRequestBase
{
	// パラメータ
    public int friendInviteCode;
	
	// コンストラクタ
	public APIRequestFriendInvitedCodeInput()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "030402"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get {
			return typeof(APIResponseFriendInvitedCodeInput);
		}
	}
}

/// <summary>
/// 招待コード入力リクエスト
/// </summary>
public class APIResponseFriendInvitedCodeInput : APIResponseBase
{
	public string	title;
	public string	message;
    /// <summary>
    /// Per the server: 1 means success, 2 means the status change failed.
    /// </summary>
    public int status;     // 1：成功 2:ステータス変更失敗


    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.FriendInvitedCodeInput = this;
		// Logs the stored copy, which is this same object.
		masterDataManager.Instance.FriendInvitedCodeInput.DumpLog();
    }
}

/// <summary>
/// 招待した数取得リクエストクラス
/// </summary>
public class APIRequestFriendInvitedCount : APIRequestBase
{
	// コンストラクタ
	public APIRequestFriendInvitedCount()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "030403"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get {
			return typeof(APIResponseFriendInvitedCount);
		}
	}
}

/// <summary>
/// 友達を招待した人数
/// </summary>
public class APIResponseFriendInvitedCount : APIResponseBase
{
	public int friendInviteNum;

    public override void PostProc(string activityId)
    {
        // Only the latest count is kept on the shared manager.
        masterDataManager.Instance.FriendInvitedCount = this;
    }
}

/// <summary>
/// 招待URL作成リクエストクラス
/// </summary>
public class APIRequestFriendInvitedCreateUrl : APIRequestBase
{
	// コンストラクタ
	public APIRequestFriendInvitedCreateUrl()
	{
    }
	
	// アクティビティID
	override public string activityId {
		get { return "030401"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get {
			return typeof(APIResponseFriendInvitedCreateUrl);
		}
	}
}

/// <summary>
/// 招待URL作成
/// </summary>
public class APIResponseFriendInvitedCreateUrl : APIResponseBase
{
	public string	inviteUrl;
	public string	inviteTitle;
	public string	inviteMessage;

    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.FriendInvitedCreateUrl = this;
		masterDataManager.Instance.FriendInvitedCreateUrl.DumpLog();
    }
}

/// <summary>
/// 自分と他のユーザ IDの依存関係有無取得リクエストクラス
/// </summary>
public class APIRequestFriendInvitedStatus : APIRequestBase
{    // コンストラクタ
	public APIRequestFriendInvitedStatus()
	{
    }
	
	// アクティビティID
	override public string activityId {
		get { return "030405"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseFriendInvitedStatus); }
	}
}

/// <summary>
/// 自分と他のユーザの依存関係有無
/// </summary>
public class APIResponseFriendInvitedStatus : APIResponseBase
{
    /// <summary>
    /// 0 or 1. The fields below follow the server's codes given in their comments.
    /// </summary>
    public int isDependent;     // 0 依存してない 1 依存してる
    public int isInviteReward;     // 0 未承認 1 承認
    /// <summary>
    /// 2 means neither invite source matched.
    /// </summary>
    public int inviteType;      // 0 友達から 1 自分のリンクから 2 一致なし

    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.FriendInvitedStatus = this;
    }
}

/// <summary>
/// 友人一覧取得リクエストクラス
/// </summary>
public class APIRequestFriendList : APIRequestBase
{
	// コンストラクタ
	public APIRequestFriendList()
	{
	}
	
	/// <summary>
	/// アクティビティID
	/// </summary>
	override public string activityId {
        get { return "030001"; }
    }
	
	// レスポンスタイプ
	override public System.Type responseType {
        get { return typeof(uFriendList); }
	}
}

/// <summary>
/// 友人通知リクエストクラス
/// </summary>
public class APIRequestFriendPushNotify : APIRequestBase
{
	// リクエストパラメータ
	public List<object> targetUserIds;
	/// <summary>
	/// One comment is sent to all users in targetUserIds.
	/// </summary>
	public string comment;
	
	// コンストラクタ
	public APIRequestFriendPushNotify()
	{
	}

    /// <summary>
    /// アクティビティID
    /// </summary>
    override public string activityId {
        // Paid notify, 021502. The free variant below uses 021501 with the same fields.
        get { return "021502"; }
    }
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return null; }
	}
}

/// <summary>
/// 友人通知フリーリクエストクラス
/// </summary>
public class APIRequestFriendPushNotifyFree : APIRequestBase
{
	// リクエストパラメータ
	public List<object> targetUserIds;
	public string comment;
	
	// コンストラクタ
	public APIRequestFriendPushNotifyFree()
	{
	}

    /// <summary>
    /// アクティビティID
    /// </summary>
    override public string activityId {
        get { return "021501"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return null; }
	}
}

/// <summary>
/// サーチリクエストクラス
/// </summary>
public class APIRequestFriendSearchRecommend : APIRequestBase
{
	// パラメータ
	public int searchUserNum;
	
	// コンストラクタ
	public APIRequestFriendSearchRecommend()
	{
	}
	
	/// <summary>
	/// アクティビティID
	/// </summary>
	override public string activityId {
        get { return "030203"; }
	}

	/// <summary>
	/// レスポンスタイプ
	/// </summary>
	override public System.Type responseType {
		get { return typeof(uFriendSearch); }
	}
}

/// <summary>
/// IDサーチリクエストクラス
/// </summary>
public class APIRequestFriendSearchUserCode : APIRequestBase
{
	// パラメータ
	public string userCode;
	
	// コンストラクタ
	public APIRequestFriendSearchUserCode()
	{
	}
	
	/// <summary>
	/// アクティビティID
	/// </summary>
	override public string activityId {
        get { return "030201"; }
	}
	
	/// <summary>
	/// レスポンスタイプ
	/// </summary>
	override public System.Type responseType {
		get { return typeof(uFriendSearch); }
	}
}

/// <summary>
/// アカウント名サーチリクエストクラス
/// </summary>
public class APIRequestFriendSearchUserName : APIRequestBase
{
	// パラメータ
	public string nickname;
	/// <summary>
	/// Both paging values are nullable, so they can be left unset and the server's defaults apply.
	/// </summary>
	public int? offset;
	public int? limit;
	
	// コンストラクタ
	public APIRequestFriendSearchUserName()
	{
	}
	
	/// <summary>
	/// アクティビティID
	/// </summary>
	override public string activityId {
        // All three search requests share the reply type uFriendSearch.
        get { return "030204"; }
	}
	
	/// <summary>
	/// レスポンスタイプ
	/// </summary>
	override public System.Type responseType {
		get { return typeof(uFriendSearch); }
	}
}

/// <summary>
/// 友人未承認リスト取得リクエストクラス
/// </summary>
public class APIRequestFriendUnaprovedList : APIRequestBase
{
	// コンストラクタ
	public APIRequestFriendUnaprovedList()
	{
	}

    /// <summary>
    /// アクティビティID
    /// </summary>
    override public string activityId {
        get { return "030003"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uFriendList); }
	}
}
