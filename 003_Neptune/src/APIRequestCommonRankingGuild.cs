/*
 * Defines the request types for paged ranking lists. Each one pairs a fixed activity ID with
 * public fields that are sent as parameters, and names a response type. Every class here parses
 * into APIResponseCommonRankingGuild except the three count requests, which return
 * APIResponseCommonRankingGuildItemNum. So one reply shape serves guild battle, personal, raid and
 * PvP rankings alike. Several classes share an activity ID and differ only in the fields they
 * carry, so the field set is what tells those requests apart.
 */
using System;
using UnityEngine;

///////////////////////////////////////
/// <summary>
/// 共通ランキング・ギルドVS統合リクエスト
/// </summary>
#region API_GvG

#region ギルドVS統合系
/// <summary>
/// ランキングリクエスト用（総合）
/// </summary>
public class APIRequestCommonRankingGuild_GvgTotal : APIRequestBase {
	/// <summary>
	/// offset and limit are the paging pair that most classes in this file reuse.
	/// </summary>
	public int offset;
	public int limit;
	
	/// <summary>
	/// The weekly request below uses the same ID; its extra leagueId is the only difference it
	/// sends.
	/// </summary>
	public override string activityId {
		get {
			return "GG0101";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}

/// <summary>
/// ランキングリクエスト用（週間）
/// </summary>
public class APIRequestCommonRankingGuild_GvgWeekly : APIRequestBase {
	/// <summary>
	/// leagueId picks the league whose weekly list is paged; the total request has no such field.
	/// </summary>
	public int leagueId;
	public int offset;
	public int limit;
	
	public override string activityId {
		get {
			return "GG0101";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}

///<summary>
///  ランキングリクエスト用（総合：特定チームを直接指定）
///</summary>
public class APIRequestCommonRankingGuild_GvgTotal_DirectTeam : APIRequestBase {
	/// <summary>
	/// teamId takes the place of offset, so the list is located by a team rather than by a
	/// position.
	/// </summary>
	public int teamId;
	public int limit;
	
	/// <summary>
	/// This has its own ID, unlike the paged total and weekly lists, which share one.
	/// </summary>
	public override string activityId {
		get {
			return "GG0121";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}

///<summary>
///  ランキングリクエスト用（週間：特定チームを直接指定）
///</summary>
public class APIRequestCommonRankingGuild_GvgWeekly_DirectTeam : APIRequestBase {
	public int teamId;
	public int limit;
	
	public override string activityId {
		get {
			return "GG0122";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}
#endregion

#region 個人系
/// <summary>
/// ランキングリクエスト用
/// </summary>
public class APIRequestCommonRankingGuild_GvgParsonal : APIRequestBase {
	/// <summary>
	/// rankingType and leagueId choose which personal list is paged.
	/// </summary>
	public int rankingType;
	public int leagueId;
	public int offset;
	public int limit;
	
	public override string activityId {
		get {
			return "GG0103";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}

/// <summary>
/// ランキングリクエスト用（ユーザー中心）
/// </summary>
public class APIRequestCommonRankingGuild_GvgParsonal_AroundUser : APIRequestBase {
	public int rankingType;			// ランキングタイプ
	public int userId;				// ユーザー中心ID
	public int limit;				// 表示件数
	
	/// <summary>
	/// This is the around-user variant of the personal list: userId takes the place of leagueId and
	/// offset.
	/// </summary>
	public override string activityId {
		get {
			return "GG0123";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}
#endregion
#endregion

#region API_Raid

#region ( 完 )
/// <summary>
/// ランキングリクエスト用（レイドボス討伐ランキング）
/// </summary>
public class APIRequestCommonRankingParsonal_RaidDamage : APIRequestBase {
	public int eventId;		// EventIDを明示的に持つことに
	public int leagueId;
	public int offset;
	public int limit;
	
	public override string activityId {
		get {
			// APIRequestRaidbossRareFirstDamageRanking sends the same ID but parses into
			// uRareRaidFirstDamageRanking, so the class chosen decides the reply type.
			return "RB0305";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}

/// <summary>
/// ランキングリクエスト用（レイドボスポイントランキング）
/// </summary>
public class APIRequestCommonRankingParsonal_RaidPt : APIRequestBase {
	public int eventId;		// EventIDを明示的に持つことに
	public int leagueId;
	public int offset;
	public int limit;
	
	public override string activityId {
		get {
			// APIRequestRaidbossRarePointRanking shares this ID in the same way, with a different
			// reply type.
			return "RB0306";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}

/// <summary>
/// レイドボスギルドランキングリクエスト
/// </summary>
public class APIRequestCommonRankingGuild_RaidDamage : APIRequestBase {
	public int eventId;
	public int offset;
	public int limit;
	
	/// <summary>
	/// This field is nullable, so it can be left null. The int fields always hold a number, which
	/// defaults to 0.
	/// </summary>
	public int? leagueId;	// オフラインの個別取得遷移で必要
	
	public override string activityId {
		get {
			// APIRequestRaidbossRareGuildRanking shares this ID and carries no leagueId.
			return "RB0308";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}

/// <summary>
/// ランキングリクエスト用（グランドアタックランキング）　※ デイリー　
/// </summary>
public class APIRequestCommonRankingParsonal_EventRaidDamage : APIRequestBase {
	public int worldId;
	public int offset;
	public int limit;
	
	public override string activityId {
		get {
			// APIRequestRaidbossKingEggDamageRanking uses the same ID; both select by worldId with
			// offset and limit.
			return "RB0315";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}
#endregion
#endregion API_Raid

///////////////////////////////////////
/// <summary>
/// リクエスト用（PVP PTランキング）
/// </summary>
public class APIRequestCommonRankingPvpPt : APIRequestBase {
	public int offset;
	public int limit;
	
	/// <summary>
	/// year and month are sent as strings, not as numbers like the paging fields.
	/// </summary>
	public string year;
	public string month;
	
	public override string activityId {
		get {
			return "BT0205";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}

///////////////////////////////////////
/// <summary>
/// 共通ランキング・ギルドVS総合クランキング取得数
/// </summary>
public class APIRequestCommonRankingGvgTotalNum : APIRequestBase {
	public override string activityId {
		get {
			// This returns only a count. The weekly count request below uses the same ID and adds
			// leagueId.
			return "GG0131";
		}
	}

	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuildItemNum );
		}
	}
}

///////////////////////////////////////
/// <summary>
/// 共通ランキング・ギルドVS週間クランキング取得数
/// </summary>
public class APIRequestCommonRankingGvgWeekNum : APIRequestBase {
	public int leagueId;
	
	public override string activityId {
		get {
			return "GG0131";
		}
	}

	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuildItemNum );
		}
	}
}

///////////////////////////////////////
/// <summary>
/// 共通ランキング・ギルドVS個人ランキング取得数
/// </summary>
public class APIRequestCommonRankingGvgPersonalNum : APIRequestBase {
	public int rankingType;
	public int leagueId;
	
	public override string activityId {
		// This is the count for the personal list, keyed by the same rankingType and leagueId that
		// the personal list request takes.
		get {
			return "GG0133";
		}
	}

	// レスポンスデータ型
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuildItemNum );
		}
	}
}

#region API_GvGGrandPrix

///////////////////////////////////////
/// <summary>
/// 共通ランキング・グランプリ全リーグ取得
/// </summary>
public class APIRequestCommonRankingGuild_GrandPrixTotal : APIRequestBase {
	public int offset;			// オフセット(4件表示なので5ページ目でおそらく終わる)
	public int limit;			// リミット
	public int grandprixEventId;	// グランプリイベントID
	
	public override string activityId {
		get {
			return "GR0101";
		}
	}
	
	public override Type responseType {
		get {
			return typeof( APIResponseCommonRankingGuild );
		}
	}
}
#endregion API_GvGGrandPrix
