/*
 * Request and response types for the guild battle (GvG) API family; each request class pairs a
 * fixed GG activity id with a response type. Only the responses for the Twitter reward check and
 * the user entry count write into masterDataManager in PostProc; the others keep their data on the
 * response object for the caller. The weekly history data type also tells grand prix schedules
 * apart from ordinary ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIRequestGuildBattleAttackLog : APIRequestBase
{
	public int guildbattleId;
	public int teamId;
	public int historyType;

	public override string activityId { get { return "GG0013"; } }
	/// <summary>
	/// The attack log reply is read into APISocketCallbackGvGLiveList, a socket callback type,
	/// instead of a separate response class.
	/// </summary>
	public override System.Type responseType { get { return typeof( APISocketCallbackGvGLiveList ); } }
}


public class APIRequestGuildBattleAttackResult : APIRequestBase
{
	public int actionHistoryId;//対戦表の個別ID

	public override string activityId { get { return "GG0012"; } }
	public override System.Type responseType { get { return typeof( APIResponseGuildBattleAttackResult ); } }
}
//対戦履歴
public class APIResponseGuildBattleAttackResult : APIResponseBase
{
	/// <summary>
	/// Holds the attack entry for the requested actionHistoryId; PostProc is empty, so nothing is
	/// cached globally.
	/// </summary>
	public APISocketCallbackGvGAttack result;
	public override void PostProc( string activityId )
	{
	}
}
//--------------------------------------------------------------------------------
// 対戦エントリー情報
public class APIRequestGuildBattleEntryInfo : APIRequestBase
{
	public override string activityId { get { return "GG0001"; } }
	/// <summary>
	/// Sends no fields of its own; only the activity id and the response type are set.
	/// </summary>
	public override System.Type responseType { get { return typeof( uGuildbattleEntryInfo ); } }
}
//--------------------------------------------------------------------------------
// 対戦履歴詳細
public class APIRequestGuildBattleHistoryDetail : APIRequestBase
{
	public int guildbattleId;
	/// <summary>
	/// Nullable, like the teamId of the history list request, so the team can be left unset.
	/// </summary>
	public int? teamId = null;
	
	public override string activityId { get { return "GG0005"; } }
	public override System.Type responseType { get { return typeof( uGuildbattleHistoryDetail ); } }
}
//--------------------------------------------------------------------------------
// 対戦履歴一覧
public class APIRequestGuildBattleHistoryList : APIRequestBase
{
	public int status;
	public int? scheduleId = null;//未指定の場合は取得できる１件が返却されます
	public int? teamId = null;//未指定で取得できる範囲の全チームの情報が返却されます
	
	public override string activityId { get { return "GG0002"; } }
	public override System.Type responseType { get { return typeof( uGuildbattleHistoryList ); } }
}
//--------------------------------------------------------------------------------
// 対戦部隊順位入れ替え
public class APIRequestGuildBattlePositionChange : APIRequestBase
{
	/// <summary>
	/// The two user ids whose positions are swapped. The reply uses the same user status list type
	/// that GG0006 returns, so it brings the whole list rather than a single flag.
	/// </summary>
	public int userId1;
	public int userId2;
	
	public override string activityId { get { return "GG0007"; } }
	public override System.Type responseType { get { return typeof( uGuildbattleUserStatusList ); } }
}
//--------------------------------------------------------------------------------
// ギルド対戦順位表（ページネーション）
public class APIRequestGuildBattleRankingList : APIRequestBase
{
	/// <summary>
	/// Picks one page of the paginated ranking.
	/// </summary>
	public int page;
	
	public override string activityId { get { return "GG0004"; } }
	public override System.Type responseType { get { return typeof( uGuildbattleRankingList ); } }
}
//--------------------------------------------------------------------------------
// 対戦ルール情報
public class APIRequestGuildBattleRuleInfo : APIRequestBase
{
	public override string activityId { get { return "GG0010"; } }
	public override System.Type responseType { get { return typeof( uGuildbattleRuleInfo ); } }
}
//--------------------------------------------------------------------------------
// 簡易結果を返す対戦履歴
public class APIRequestGuildBattleSimpleBattleHistory : APIRequestBase
{
	public override string activityId { get { return "GG0011"; } }
	public override System.Type responseType { get { return typeof( uGuildBattleSimpleHistory ); } }
}
//--------------------------------------------------------------------------------
// ツイッター報酬確認
public class APIRequestGuildBattleTwitterCheck : APIRequestBase
{
	public override string activityId { get { return "GG0202"; } }
	public override System.Type responseType { get { return typeof( APIResponseGuildBattleTwitterCheck ); } }
}
//受け取り状態確認
public class APIResponseGuildBattleTwitterCheck : APIResponseBase
{
	public int result;
	public override void PostProc( string activityId )
	{
		// Stores the receipt state exactly as the server sent it in a global, so later screens can
		// read it without another GG0202 call.
		masterDataManager.Instance.TodayGvgTwitterRewardCheck = result;
	}
}
//--------------------------------------------------------------------------------
// ツイッター報酬受け取り
public class APIRequestGuildBattleTwitterComplete : APIRequestBase
{
	public override string activityId { get { return "GG0201"; } }
	public override System.Type responseType { get { return typeof( APIResponseGuildBattleTwitterComplete ); } }
}
//--------------------------------------------------------------------------------
// 受け取り完了
public class APIResponseGuildBattleTwitterComplete : APIResponseBase
{
	public List<uRewardListData> rewardList;
	
	/// <summary>
	/// Returns the name of the first reward only, or null when the list is null or empty; a reply
	/// with two rewards still yields just the first name.
	/// </summary>
	public string RewardName
	{
		get
		{
			if( this.rewardList == null ) return null;
			if( this.rewardList.Count == 0 ) return null;
			return this.rewardList[0].GetRewardName();
		}
	}



	public override void PostProc( string activityId )
	{

	}
}
//--------------------------------------------------------------------------------
// GPP個人戦の参加回数取得
public class APIRequestGuildBattleUserEntryCnt : APIRequestBase
{
	public override string activityId { get { return "GG0015"; } }
	public override System.Type responseType { get { return typeof( APIResponseGuildBattleUserEntryCnt ); } }
}
public class APIResponseGuildBattleUserEntryCnt : APIResponseBase
{
	public int cnt;
	public override void PostProc( string activityId )
	{
		// Caches today's own entry count globally, replacing the old value after each GG0015
		// reply.
		masterDataManager.Instance.TodayGvgCntSelf = cnt;
	}
}
//--------------------------------------------------------------------------------
// ギルドバトルユーザー状態一覧
public class APIRequestGuildBattleUserStatusList : APIRequestBase
{
	
	public override string activityId { get { return "GG0006"; } }
	public override System.Type responseType { get { return typeof( uGuildbattleUserStatusList ); } }
}
//--------------------------------------------------------------------------------
// 週間ランキング結果情報
public class APIRequestGuildBattleWeeklyHistory : APIRequestBase
{
	public int scheduleId;
	public int teamId;

	public override string activityId { get { return "GG0014"; } }
	public override System.Type responseType { get { return typeof( uGuildbattleWeeklyHistory ); } }
}
//--------------------------------------------------------------------------------
// 週間結果一覧
public class APIRequestGuildBattleWeeklyHistoryList : APIRequestBase
{
	public override string activityId { get { return "GG0016"; } }
	public override System.Type responseType { get { return typeof( APIResponseGuildBattleWeeklyHistoryList ); } }
}
public class APIResponseGuildBattleWeeklyHistoryList : APIResponseBase
{
	/// <summary>
	/// One entry per past schedule; PostProc is empty, so this list exists only on the response
	/// object.
	/// </summary>
	public List<uGuildbattleWeeklyHistoryData> scheduleHistory;
	

	public override void PostProc( string activityId )
	{

	}
}
//--------------------------------------------------------------------------------
//週間結果一覧データ
public class uGuildbattleWeeklyHistoryData : APIResponseBase
{
	public int guildbattleScheduleId;
	public int grandprixEventId;
	public int eventCategoryId;
	public int eventType;
	public int eventRanking;
	public int guildbattleStatus;
	public string startTime;
	public string endTime;
	public int winCount;
	public int loseCount;
	public int drawCount;

	/// <summary>
	/// A positive event id marks a grand prix week: 0 gives false and 3 gives true.
	/// </summary>
	public bool IsGrandPrix { get { return this.grandprixEventId > 0; } }
}
