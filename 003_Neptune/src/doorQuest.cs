/*
 * Declares the door quest requests. Fetch, reward and skill-check requests extend APIRequestBase
 * and name their own response classes; clear, AP, level-up and point requests extend
 * APIRequestQuestSaveBase and carry actionData fields. Level-up is the only save request
 * overriding responseType, returning null.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 扉クエスト取得リクエストクラス
/// </summary>
public class APIRequestDoorQuest : APIRequestBase
{
	// コンストラクタ
	public APIRequestDoorQuest()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "DQ0001"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uDoorQuest); }
	}
}

/// <summary>
/// 扉クエストクリアリクエストクラス
/// </summary>
public class APIRequestDoorQuestClear : APIRequestQuestSaveBase
{
	// 開いた扉のID
	public int actionData1;
	
	// コンストラクタ
	public APIRequestDoorQuestClear()
	{
	}
	
	// クエストリストアクティビティID
	public override string activityId
	{
		// Clear and the AP request below have the same single actionData1 field and differ only in
		// activity id.
		get { return "DQ0024"; }
	}
}

/// <summary>
/// 扉クエストAP回復リクエストクラス
/// </summary>
public class APIRequestDoorQuestEmptyAP : APIRequestQuestSaveBase
{
	// 開いた扉ID
	public int actionData1;
	
	// コンストラクタ
	public APIRequestDoorQuestEmptyAP()
	{
	}
	
	// クエストリストアクティビティID
	public override string activityId
	{
		get { return "DQ0021"; }
	}
}

/// <summary>
/// スキルが実行可能か
/// </summary>
public class APIRequestDoorQuestExecEmulate : APIRequestBase
{
	// パラメータ
	public int questId;

	// コンストラクタ
	public APIRequestDoorQuestExecEmulate()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// questId is the only parameter and is 0 unless set.
		get { return "DQ0011"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uDoorQuestExecEmulate); }
	}
}

/// <summary>
/// 扉クエストレベルアップリクエストクラス
/// </summary>
public class APIRequestDoorQuestLevelUP : APIRequestQuestSaveBase
{
	// パラメータ
	public int actionData1;
	
	// コンストラクタ
	public APIRequestDoorQuestLevelUP()
	{
	}

	// アクティビティID
	override public string activityId {
		get { return "DQ0022"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return null; }
	}
}

/// <summary>
/// APIリクエストクラス
/// </summary>
public class APIRequestDoorQuestPt : APIRequestQuestSaveBase
{
	// パラメータ
	public List<uDoorQuestRewardList> rewardList = new List<uDoorQuestRewardList>();
	/// <summary>
	/// rewardList starts as an empty list, so it is never null unless reassigned; the int fields
	/// start at 0.
	/// </summary>
	public int actionData1;
	public int actionData2;
	
	// コンストラクタ
	public APIRequestDoorQuestPt()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// No responseType override, so it comes from APIRequestQuestSaveBase or a class above it.
		get { return "DQ0062"; }
	}
}

/// <summary>
/// 扉クエスト獲得報酬取得リクエストクラス
/// </summary>
public class APIRequestDoorQuestReward : APIRequestBase
{
	// コンストラクタ
	public APIRequestDoorQuestReward()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "DQ0003"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uDoorQuestReward); }
	}
}
