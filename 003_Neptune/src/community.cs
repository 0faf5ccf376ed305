/*
 * Declares four community board requests, each pairing a fixed activity id with the response class
 * it names; only the detail and write requests declare parameters, as public fields.
 */
using System;

/// <summary>
/// APIリクエストクラス
/// </summary>
public class APIRequestCommunityDetail : APIRequestBase
{
	// パラメータ
	public int threadId;
	/// <summary>
	/// page has no default, so it stays 0 unless the caller sets it, the same as threadId above.
	/// </summary>
	public int page;

	// コンストラクタ
	public APIRequestCommunityDetail()
	{
	}

	// アクティビティID
	override public string activityId {
		get { return "CO0003"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uCommunityBbsInfo); }
	}
}

/// <summary>
/// APIリクエストクラス
/// </summary>
public class APIRequestCommunityList : APIRequestBase
{
	// コンストラクタ
	public APIRequestCommunityList()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// The list request declares no parameter fields of its own.
		get { return "CO0002"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uCommunityBbsList); }
	}
}

/// <summary>
/// APIリクエストクラス
/// </summary>
public class APIRequestCommunityNewComment : APIRequestBase
{
	// コンストラクタ
	public APIRequestCommunityNewComment()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "CO0005"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uCommunityBbsNewCommentList); }
	}
}

/// <summary>
/// APIリクエストクラス
/// </summary>
public class APIRequestCommunityWrite : APIRequestBase
{
	// パラメータ
	public int threadId;
	public int messageType;
	/// <summary>
	/// comment stays null unless set; nothing here checks messageType's range or comment's length.
	/// </summary>
	public string comment;

	// コンストラクタ
	public APIRequestCommunityWrite()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "CO0001"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uCommunityBbsWrite); }
	}
}
