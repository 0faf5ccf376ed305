/*
 * Holds debug-only requests, each returning a fixed TMP-prefixed activity id. Most are paired with
 * a response class of their own, and four return null as their response type instead. Parameters,
 * where present, are plain public int or string fields with no validation. No response class here
 * overrides PostProc, and only the UUID response declares fields, so the others add nothing beyond
 * APIResponseBase.
 */
using System;

/// <summary>
/// Declares no parameters and names no response class, like the login count request below.
/// </summary>
public class APIRequestDebugPresentBox : APIRequestBase
{
    // コンストラクタ
    public APIRequestDebugPresentBox()
    {
    }

    // アクティビティID
    override public string activityId
    {
        get { return "TMP701"; }
    }

    // レスポンスタイプ
    override public System.Type responseType
    {
        // Returning null names no response class; any handling of the reply is left to code
        // outside this class.
        get { return null; }
    }
}

/// <summary>
/// （デバッグ）ログインカウントの設定
/// </summary>
public class APIRequestDebugSetLoginCount : APIRequestBase
{
	// パラメータ
	public int num;

	// コンストラクタ
	public APIRequestDebugSetLoginCount()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// num has no range check here and stays 0 if unset, so a request sent without setting it
		// carries zero.
		get { return "TMP012"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return null; }
	}
}

/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestAreabossApear : APIResponseBase
{
}

/// <summary>
/// （デバッグ）エリアボス登場
/// </summary>
public class APIRequestDebugTestAreabossApear : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestAreabossApear()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Declares no parameters; the id alone selects the action.
		get { return "TMP201"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		// The paired response class is empty, so anything read from the reply comes through
		// APIResponseBase.
		get { return typeof(APIResponseDebugTestAreabossApear); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestAssetGet : APIResponseBase
{
}

/// <summary>
/// （デバッグ）アセットの取得
/// </summary>
public class APIRequestDebugTestAssetGet : APIRequestBase
{
	// パラメータ
	public int assetCategory;
	/// <summary>
	/// assetValue and assetNum, like assetCategory, are independent ints; nothing here rejects zero
	/// or negative values.
	/// </summary>
	public int assetValue;
	public int assetNum;

	// コンストラクタ
	public APIRequestDebugTestAssetGet()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP007"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		// The paired response class declares no fields, so the reply exposes no asset details
		// through it.
		get { return typeof(APIResponseDebugTestAssetGet); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestConnectionErr01 : APIResponseBase
{
}

/// <summary>
/// （デバッグ）通信エラーテスト（ネットワーク）
/// </summary>
public class APIRequestDebugTestConnectionErr01 : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestConnectionErr01()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// TMP901 through TMP910 follow the Err01 to Err10 suffixes in order, so another error case
		// needs both a new id and a new request and response pair.
		get { return "TMP901"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		// Each error request gets its own empty response class rather than one shared type, though
		// none declares a field.
		get { return typeof(APIResponseDebugTestConnectionErr01); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestConnectionErr02 : APIResponseBase
{
}

/// <summary>
/// （デバッグ）通信エラーテスト（タイムアウト）
/// </summary>
public class APIRequestDebugTestConnectionErr02 : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestConnectionErr02()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP902"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		// Same shape as the Err01 pair; only the activity id and the response class differ, and
		// the same holds for Err03 through Err10 below.
		get { return typeof(APIResponseDebugTestConnectionErr02); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestConnectionErr03 : APIResponseBase
{
}

/// <summary>
/// （デバッグ）通信エラーテスト（内部エラー500）
/// </summary>
public class APIRequestDebugTestConnectionErr03 : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestConnectionErr03()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP903"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestConnectionErr03); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestConnectionErr04 : APIResponseBase
{
}

/// <summary>
/// （デバッグ）通信エラーテスト（メンテナンス）
/// </summary>
public class APIRequestDebugTestConnectionErr04 : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestConnectionErr04()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP904"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestConnectionErr04); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestConnectionErr05 : APIResponseBase
{
}

/// <summary>
/// （デバッグ）通信エラーテスト（クライアントアプリ要求エラー・サーバー強制ログアウトなど）
/// </summary>
public class APIRequestDebugTestConnectionErr05 : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestConnectionErr05()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP905"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestConnectionErr05); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestConnectionErr06 : APIResponseBase
{
}

/// <summary>
/// （デバッグ）通信エラーテスト（クライアントマスターデータ同期エラー）
/// </summary>
public class APIRequestDebugTestConnectionErr06 : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestConnectionErr06()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP906"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestConnectionErr06); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestConnectionErr07 : APIResponseBase
{
}

/// <summary>
/// （デバッグ）通信エラーテスト（ダウンロード認識エラー）
/// </summary>
public class APIRequestDebugTestConnectionErr07 : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestConnectionErr07()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP907"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestConnectionErr07); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestConnectionErr08 : APIResponseBase
{
}

/// <summary>
/// （デバッグ）通信エラーテスト（ダウンロードエラー・サーバーからのmsgarc配布にて配布ファイルが見つかりませんでした）
/// </summary>
public class APIRequestDebugTestConnectionErr08 : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestConnectionErr08()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP908"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestConnectionErr08); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestConnectionErr09 : APIResponseBase
{
}

/// <summary>
/// （デバッグ）通信エラーテスト（trans_subscriptionにレシートが反映されていません）
/// </summary>
public class APIRequestDebugTestConnectionErr09 : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestConnectionErr09()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP909"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestConnectionErr09); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestConnectionErr10 : APIResponseBase
{
}

/// <summary>
/// （デバッグ）通信エラーテスト（サーバー未知のエラー）
/// </summary>
public class APIRequestDebugTestConnectionErr10 : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestConnectionErr10()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP910"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		// Last of the numbered error pairs; TMP910 closes the TMP9xx range they use.
		get { return typeof(APIResponseDebugTestConnectionErr10); }
	}
}


/// <summary>
/// （デバッグ）クエスト履歴の削除
/// </summary>
public class APIRequestDebugTestDeleteQuestHistory : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestDeleteQuestHistory()
	{
	}

	// アクティビティID
	override public string activityId {
		// Unlike the story, mirage and full-moon history erases, which pair with empty response
		// classes, this erase and the war-quest one below name none.
		get { return "TMP260"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return null; }
	}
}

/// <summary>
/// （デバッグ）大戦クエスト履歴の削除
/// </summary>
public class APIRequestDebugTestDeleteAvalonWarQuestHistory : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestDeleteAvalonWarQuestHistory()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Shares the no-response pattern of the quest-history delete above.
		get { return "TMP291"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return null; }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestEventOpHistoryClear : APIResponseBase
{
}

/// <summary>
/// （デバッグ）イベント起動履歴の削除
/// </summary>
public class APIRequestDebugTestEventOpHistoryClear : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestEventOpHistoryClear()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP502"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		// Paired with an empty response class; the request declares no parameters.
		get { return typeof(APIResponseDebugTestEventOpHistoryClear); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestFullMoonEraseHistory : APIResponseBase
{
}

/// <summary>
/// （デバッグ）満月修行の履歴を削除
/// </summary>
public class APIRequestDebugTestFullMoonEraseHistory : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestFullMoonEraseHistory()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Erase request of the full-moon pair; it takes no parameters, while the move-floor
		// request below needs floor.
		get { return "TMP241"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestFullMoonEraseHistory); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestFullMoonMoveFloor : APIResponseBase
{
}

/// <summary>
/// （デバッグ）満月修行の次の階層へ移動
/// </summary>
public class APIRequestDebugTestFullMoonMoveFloor : APIRequestBase
{
	// パラメータ
	public int floor;

	// コンストラクタ
	public APIRequestDebugTestFullMoonMoveFloor()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// floor is an int with no bounds check here; left unset it is 0, and that value goes with
		// the request.
		get { return "TMP242"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestFullMoonMoveFloor); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestJokerHouseReset : APIResponseBase
{
}

/// <summary>
/// （デバッグ）ジョーカーの館リセット
/// </summary>
public class APIRequestDebugTestJokerHouseReset : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestJokerHouseReset()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Reset takes no parameters; its response class is empty.
		get { return "TMP281"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestJokerHouseReset); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestLogSend : APIResponseBase
{
}

/// <summary>
/// （デバッグ）デバッグログを送信
/// </summary>
public class APIRequestDebugTestLogSend : APIRequestBase
{
	// パラメータ
	public string appVersion;
	/// <summary>
	/// appVersion, logType and debugLog are strings that stay null unless set; nothing here limits
	/// debugLog's length.
	/// </summary>
	public string logType;
	public string debugLog;

	// コンストラクタ
	public APIRequestDebugTestLogSend()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP801"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestLogSend); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestLoginBonusStep : APIResponseBase
{
}

/// <summary>
/// （デバッグ）ログインボーナステップ切替
/// </summary>
public class APIRequestDebugTestLoginBonusStep : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestLoginBonusStep()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Step switching declares no parameters, so which step comes next is not chosen by this
		// request.
		get { return "TMP008"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestLoginBonusStep); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestMemoryInfoSend : APIResponseBase
{
}

/// <summary>
/// （デバッグ）メモリ情報ログを送信
/// </summary>
public class APIRequestDebugTestMemoryInfoSend : APIRequestBase
{
	// パラメータ
	public int availableMemory;
	/// <summary>
	/// Both fields are ints: availableMemory tops out at 2,147,483,647 in whatever unit the caller
	/// uses, and warnedLowMemory carries a number rather than a bool.
	/// </summary>
	public int warnedLowMemory;

	// コンストラクタ
	public APIRequestDebugTestMemoryInfoSend()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP800"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestMemoryInfoSend); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestMirageQuestEraseHistory : APIResponseBase
{
}

/// <summary>
/// （デバッグ）幻影迷宮の履歴を削除
/// </summary>
public class APIRequestDebugTestMirageQuestEraseHistory : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestMirageQuestEraseHistory()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Erases mirage history with no parameters, matching the story and full-moon erase
		// requests.
		get { return "TMP231"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestMirageQuestEraseHistory); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestQuestClear : APIResponseBase
{
}

/// <summary>
/// （デバッグ）クエストの指定地点をクリア
/// </summary>
public class APIRequestDebugTestQuestClear : APIRequestBase
{
	// パラメータ
	public int missionId;
	/// <summary>
	/// noReset is an int flag whose values are not defined here; unset it is 0, same as missionId.
	/// </summary>
	public int noReset;

	// コンストラクタ
	public APIRequestDebugTestQuestClear()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// The request carries missionId and noReset together; with both unset it sends 0 for each.
		get { return "TMP261"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestQuestClear); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestRookieMissionClose : APIResponseBase
{
}

/// <summary>
/// （デバッグ）新人ミッションを閉じる
/// </summary>
public class APIRequestDebugTestRookieMissionClose : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestRookieMissionClose()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Close and open below are separate classes with identical shape, differing only in
		// activity id and response class.
		get { return "TMP402"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestRookieMissionClose); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestRookieMissionOpen : APIResponseBase
{
}

/// <summary>
/// （デバッグ）新人ミッションを開く
/// </summary>
public class APIRequestDebugTestRookieMissionOpen : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestRookieMissionOpen()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Open uses TMP401 and close TMP402, the only requests here in the TMP4xx range.
		get { return "TMP401"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestRookieMissionOpen); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestStoryQuestEraseHistory : APIResponseBase
{
}

/// <summary>
/// （デバッグ）ストーリークエストの履歴を削除
/// </summary>
public class APIRequestDebugTestStoryQuestEraseHistory : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestStoryQuestEraseHistory()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// No parameters; the paired response class is empty like the other erase responses.
		get { return "TMP221"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestStoryQuestEraseHistory); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestStorySakuraClearOneChapter : APIResponseBase
{
}

/// <summary>
/// （デバッグ）サクラのストーリーの指定チャプターをクリア
/// </summary>
public class APIRequestDebugTestStorySakuraClearOneChapter : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestStorySakuraClearOneChapter()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Declares no parameter fields of its own.
		get { return "TMP251"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestStorySakuraClearOneChapter); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestSubTutorialClear : APIResponseBase
{
}

/// <summary>
/// （デバッグ）サブチュートリアル進捗更新
/// </summary>
public class APIRequestDebugTestSubTutorialClear : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestSubTutorialClear()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Declares no parameters; the progress update carries only the id.
		get { return "TMP501"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestSubTutorialClear); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestTimeTravel : APIResponseBase
{
}

/// <summary>
/// （デバッグ）サーバー時間設定（タイムトラベル）
/// </summary>
public class APIRequestDebugTestTimeTravel : APIRequestBase
{
	// パラメータ
	public string targetTime;
	/// <summary>
	/// resetFlg is an int with no defined values here; targetTime above is a raw string whose
	/// format nothing here checks.
	/// </summary>
	public int resetFlg;

	// コンストラクタ
	public APIRequestDebugTestTimeTravel()
	{
	}
	
	// アクティビティID
	override public string activityId {
		get { return "TMP500"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestTimeTravel); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugTestTutorialSkip : APIResponseBase
{
}

/// <summary>
/// （デバッグ）チュートリアルスキップ
/// </summary>
public class APIRequestDebugTestTutorialSkip : APIRequestBase
{
	// コンストラクタ
	public APIRequestDebugTestTutorialSkip()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// Skip takes no parameters; its response class is empty.
		get { return "TMP601"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(APIResponseDebugTestTutorialSkip); }
	}
}


/// <summary>
/// APIレスポンスクラス
/// </summary>
public class APIResponseDebugUuid : APIResponseBase
{
	/// <summary>
	/// The only response class in this file with fields; both are strings and stay null until
	/// filled.
	/// </summary>
	public string uuid;
	public string message;
}

/// <summary>
/// （デバッグ）ユーザーUUID取得
/// </summary>
public class APIRequestDebugUuid : APIRequestBase
{
	// パラメータ
	public int userId;

	// コンストラクタ
	public APIRequestDebugUuid()
	{
	}
	
	// アクティビティID
	override public string activityId {
		// userId is the only parameter and is 0 unless set.
		get { return "TMP011"; }
	}

	// レスポンスタイプ
	override public System.Type responseType {
		// Unlike the parameterless debug requests, this one expects a reply with data, read
		// through APIResponseDebugUuid's two fields.
		get { return typeof(APIResponseDebugUuid); }
	}
}
