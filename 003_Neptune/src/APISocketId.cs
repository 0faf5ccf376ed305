#region ソケット送受信用 Id ns

/// <summary>
/// API socket identifier.
/// </summary>
/// <remarks>wsRequestFactory テーブルで管理しているリクエストIDとのマッピング</remarks>
public class APISocketId
{
	/// <summary>
	/// Request_I.
	/// </summary>
	public enum REQUEST_ID
	{
		/// <summary>
		/// Each alias is the wire activityId; sends use the alias, and binary replies are matched
		/// back by it, so aliases must stay unique.
		/// </summary>
		[RsEnumAlias("000000")] NONE = 0, // テスト用

		[RsEnumAlias("WS0100")] GUILD_CHAT_LIST = 1, // 1..N ギルドチャットリスト
		[RsEnumAlias("WS0101")] GUILD_CHAT = 2, // 2..N ギルドチャット
		[RsEnumAlias("WS0102")] GUILD_CHAT_DEL = 3, // 3..N ギルドチャット削除

		[RsEnumAlias("WS0201")] GVG_ATTACK = 4, // 4..N ギルド戦ギルド掲示板攻撃
		[RsEnumAlias("WS0202")] GVG_USER_LIST = 5, // 5..N ギルド戦ユーザー一覧
		[RsEnumAlias("WS0203")] GVG_REVENGE_LIST = 6, // 6..N ギルド戦敵一覧
		[RsEnumAlias("WS0204")] GVG_INFO = 7, // 7..N ギルド戦情報画面
		[RsEnumAlias("WS0205")] GVG_LIVE_LIST = 8, // 8..N ギルド戦生中継一覧
		[RsEnumAlias("WS0206")] GVG_ABILITY_LIST = 9, // 9..N ギルド戦特殊能力S
		[RsEnumAlias("WS0207")] GVG_JOIN = 10, // 10 体験版参加(ギルドバトル中のギルドに所属しないユーザ参加）
		[RsEnumAlias("WS0210")] GVG_TWEET_COMPLETE = 11, // 11 完了ツイート
		[RsEnumAlias("WS0301")] GVG_GBP_RECOVERY = 12, // 12 無償GBP回復
		
		/// <summary>
		/// GVR ids have aliases but no entry in the APISocketOnline callback table.
		/// </summary>
		[RsEnumAlias("WS0401")] GVR_ATTACK			= 13,	// 13 攻撃
		[RsEnumAlias("WS0402")] GVR_USER_LIST		= 14,	// 14 ターゲット候補のリスト
		[RsEnumAlias("WS0404")] GVR_INFO			= 15,	// 15 お知らせ
		[RsEnumAlias("WS0406")] GVR_ABILITY_LIST	= 16,	// 16 特殊技能リスト
		[RsEnumAlias("WS0407")] GVR_JOIN			= 17, // 17 参加リクエスト
		[RsEnumAlias("WS0302")] GVR_GBP_RECOVERY	= 18, // 18 無償GBP回復
	}

	/// <summary>
	/// Gets the activity identifier.
	/// </summary>
	/// <returns>The activity identifier.</returns>
	/// <param name="id">Identifier.</param>
	public static string GetActivityId(REQUEST_ID id)
	{
		// Same value Send writes as activityId.
		return id.GetAlias();
	}
}

#endregion
