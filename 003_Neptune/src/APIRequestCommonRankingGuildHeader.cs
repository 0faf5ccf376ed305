/*
 * Defines requests for the single header row shown above a ranking, keyed by a team, user or event
 * rather than by a page. The guild battle headers return APIResponseCommonRankingGuildHeader. The
 * three raid headers all send "RB0311" with the same response type. Their PreProc overrides first
 * run the base step, then write a RESPONSE_TYPE into the static
 * APIRequestRaidbossOpenHistoryRanking.NowResponseType to say which ranking the reply belongs to.
 * Because that value is static, the most recent PreProc call decides it.
 */
using System;
using UnityEngine;

///////////////////////////////////////
/// <summary>
/// 共通ランキング・ギルドVS統合ヘッダーリクエスト
/// </summary>
#region API_GvG

#region ギルドVS統合系
/// <summary>
/// ランキングヘッダーリクエスト用（総合）
/// </summary>
public class APIRequestCommonRankingGuildHeader_GvgTotal : APIRequestBase {
	public int teamId;
	
	/// <summary>
	/// The total and weekly headers share this ID and both send only teamId, so nothing in the
	/// request itself tells them apart.
	/// </summary>
	public override string activityId {
		get {
			return "GG0111";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuildHeader );
		}
	}
}

/// <summary>
/// ランキングヘッダーリクエスト用（週間）
/// </summary>
public class APIRequestCommonRankingGuildHeader_GvgWeekly : APIRequestBase {
	public int teamId;
	
	public override string activityId {
		get {
			return "GG0111";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuildHeader );
		}
	}
}
#endregion

#region 個人系
/// <summary>
/// ランキングヘッダーリクエスト用
/// </summary>
public class APIRequestCommonRankingGuildHeader_GvgParsonal : APIRequestBase {
	public int rankingType;
	public int userId;
	
	/// <summary>
	/// userId together with rankingType picks the user whose personal header row is fetched.
	/// </summary>
	public override string activityId {
		get {
			return "GG0113";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuildHeader );
		}
	}
}
#endregion
#endregion

#region API_Raid

#region ( 完 )
/// <summary>
/// ランキングヘッダーリクエスト用（レイドボス討伐ランキング）
/// </summary>
public class APIRequestCommonRankingParsonal_RaidDamageHeader : APIRequestBase {
	public int eventId;
	
	public override string activityId {
		get {
			return "RB0311";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseRaidbossOpenHistoryRanking );
		}
	}
	
	public override void PreProc() {
		// Base pre-processing runs first, and the static flag is then set before the request is
		// sent.
		base.PreProc();

		// LastResponse関係がちょっとヨレヨレなので、リクエスト直前に要求タイプを通知
		APIRequestRaidbossOpenHistoryRanking.NowResponseType = APIRequestRaidbossOpenHistoryRanking.RESPONSE_TYPE.RANKING_PERSONAL;
	}
}

/// <summary>
/// ランキングヘッダーリクエスト（レイドボスポイントランキング）
/// </summary>
public class APIRequestCommonRankingParsonal_RaidPtHeader : APIRequestBase {
	public int eventId;
	
	public override string activityId {
		get {
			return "RB0311";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseRaidbossOpenHistoryRanking );
		}
	}
	
	public override void PreProc() {
		base.PreProc();
		// This works like the personal header but flags the point ranking with RANKNIG_PT.
		APIRequestRaidbossOpenHistoryRanking.NowResponseType = APIRequestRaidbossOpenHistoryRanking.RESPONSE_TYPE.RANKNIG_PT;
	}
}

/// <summary>
/// レイドボスギルドランキングのヘッダーリクエスト
/// </summary>
public class APIRequestCommonRankingGuild_RaidDamageHeader : APIRequestBase {
	public int eventId;
	
	public override string activityId {
		get {
			return "RB0311";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseRaidbossOpenHistoryRanking );
		}
	}
	
	public override void PreProc() {
		base.PreProc();
		// This flags the guild ranking. Without it, the flag would keep whatever the last raid
		// header request set.
		APIRequestRaidbossOpenHistoryRanking.NowResponseType = APIRequestRaidbossOpenHistoryRanking.RESPONSE_TYPE.RANKING_GUILD;
	}
}
#endregion
#endregion API_Raid
