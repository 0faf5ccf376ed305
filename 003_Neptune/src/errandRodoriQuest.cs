/*
 * Declares the errand quest requests. Quest, movie, movie-list and skill-check requests extend
 * APIRequestBase and name response classes; card, clear, AP, find, level-up and rare-raid requests
 * extend APIRequestQuestSaveBase, and most carry actionData or list parameters. Level-up is the
 * only save request overriding responseType, returning null.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// おつかリストリクエストクラス
/// </summary>
public class APIRequestErrandRodoriQuestMovieList : APIRequestBase
{
	// リクエストパラメータ
	public int worldMovieId;
	
	// コンストラクタ
	public APIRequestErrandRodoriQuestMovieList()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "RQ0005"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		// Reuses uWorldQuestMovieList rather than an errand-specific type; worldMovieId is 0
		// unless set.
		get { return typeof(uWorldQuestMovieList); }
	}
}

/// <summary>
/// おつかりクエストリクエストクラス
/// </summary>
public class APIRequestErrandRodoriQuest : APIRequestBase
{
	// コンストラクタ
	public APIRequestErrandRodoriQuest()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "RQ0001"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uErrandRodoriQuest); }
	}
}

/// <summary>
/// おつかりクエストカードリクエストクラス
/// </summary>
public class APIRequestErrandRodoriQuestCard : APIRequestQuestSaveBase
{
	// パラメータ
	public int actionData1;

	// コンストラクタ
	public APIRequestErrandRodoriQuestCard()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// actionData1 is the card request's only parameter and has no range check here.
		get { return "RQ0023"; }
	}
}

/// <summary>
/// おつかりクエストクリアリクエストクラス
/// </summary>
public class APIRequestErrandRodoriQuestClear : APIRequestQuestSaveBase
{
	// パラメータ
	public List<uQuestRewardListData> rewardList;

	// コンストラクタ
	public APIRequestErrandRodoriQuestClear()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// rewardList has no initializer, so it stays null unless set, unlike the door quest point
		// request's list.
		get { return "RQ0024"; } // おつかりクエストクリア
	}
}

/// <summary>
/// おつかりクエストスキルリクエストクラス
/// </summary>
public class APIRequestErrandRodoriQuestEmptyAP : APIRequestQuestSaveBase
{
	// コンストラクタ
	public APIRequestErrandRodoriQuestEmptyAP()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Declares no parameters, unlike the door quest AP request, which sends actionData1.
		get { return "RQ0021"; }
	}
}

/// <summary>
/// スキルが実行可能か判定するリクエストクラス
/// </summary>
public class APIRequestErrandRodoriQuestEmulate : APIRequestBase
{
	/// <summary>
	/// リクエストパラメータ
	/// </summary>
	public int questId;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public APIRequestErrandRodoriQuestEmulate()
	{
	}
	
	/// <summary>
	/// アクティビティID
	/// </summary>
	override public string activityId {
		get {
			// questId is 0 unless set before the request goes out.
			return "RQ0011";
		}
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get {
			return typeof(uErrandRodoriQuestEmulate);
		}
	}
}

/// <summary>
/// おつかりクエストリクエストクラス
/// </summary>
public class APIRequestErrandRodoriQuestFindDoor : APIRequestQuestSaveBase
{
	// パラメータ
	public List<uQuestActionStepListData> stepList;
	
	// コンストラクタ
	public APIRequestErrandRodoriQuestFindDoor()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Find door sends only stepList, while find mine below adds actionData1; both lists stay
		// null unless set.
		get { return "RQ0061"; }
	}
}

/// <summary>
/// おつかりクエストリクエストクラス
/// </summary>
public class APIRequestErrandRodoriQuestFindMine : APIRequestQuestSaveBase
{
	// パラメータ
	public int actionData1;
	public List<uQuestActionStepListData> stepList;
	
	// コンストラクタ
	public APIRequestErrandRodoriQuestFindMine()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "RQ0071"; }
	}
}

/// <summary>
/// おつかりクエストレベルアップリクエストクラス
/// </summary>
public class APIRequestErrandRodoriQuestLevelUP : APIRequestQuestSaveBase
{
	// コンストラクタ
	public APIRequestErrandRodoriQuestLevelUP()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "RQ0022"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return null; }
	}
}

/// <summary>
/// おつかりクエストムービーリクエストクラス
/// </summary>
public class APIRequestErrandRodoriQuestMovie : APIRequestBase
{	
	// コンストラクタ
	public APIRequestErrandRodoriQuestMovie()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "RQ0002"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		// Declares no parameters, unlike the movie list request, which takes worldMovieId.
		get { return typeof(uErrandRodoriQuestMovie); }
	}
}

/// <summary>
/// おつかりクエストレアレイド抽選リクエストクラス
/// </summary>
public class APIRequestErrandRodoriQuestRareRaid : APIRequestQuestSaveBase
{
	// パラメータ
	public int actionData1;
	public int actionData2;
	
	// コンストラクタ
	public APIRequestErrandRodoriQuestRareRaid()
	{
	}
	
	// セッター
	public void SetRaidId(int raidId) { this.actionData1 = raidId; }
	/// <summary>
	/// Each setter only copies its argument, SetRaidId into actionData1 and SetRaidLevel into
	/// actionData2, so SetRaidId(12) then SetRaidLevel(3) leaves actionData1 = 12 and actionData2 =
	/// 3, the same as assigning the fields directly.
	/// </summary>
	public void SetRaidLevel(int raidLevel) { this.actionData2 = raidLevel; }
	
	// アクティビティID
	override public string activityId {
		// No responseType override here, so the rare raid result type comes from the save base
		// chain.
		get { return "RQ0042"; }
	}
}
