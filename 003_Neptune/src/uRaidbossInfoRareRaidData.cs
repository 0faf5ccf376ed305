/// <summary>
/// Rare raid state inside uRaidbossInfo: a nested progress record plus point and first-damage
/// rankings, used as sent.
/// </summary>
public class uRaidbossInfoRareRaidData : APIResponseBase
{
	public uRaidbossInfoRareProgressData rareRaidbossProgressData;           //! レアレイドボス進行状況データ
	public int rareRaidbossLeagueId;                                         //! リーグID
	public int raidPointRanking;                                             //! ガチャポイントランキング順位
	public int raidPointTotal;                                               //! 所持ガチャポイント
	public int firstDamageRanking;                                           //! 初撃ランキング順位
	public int maxFirstDamage;                                               //! 初撃ダメージ数
	public int teamFirstDamageRanking;                                       //! チーム初撃順位
	public int teamMaxFirstDamage;                                           //! チーム初撃数
	
	/// <summary>
	/// Shares its name with allKnightDefeatCount in uRareRaidbossEvent.
	/// </summary>
	public int allKnightDefeatCount;
}

/// <summary>
/// Event raid counterpart carried as uRaidbossInfo.eventRaidData, holding only the world id and the
/// player's first-damage rank and value.
/// </summary>
public class uRaidbossInfoEventRaidData : APIResponseBase
{
	public int worldId;                                         //! ワールドID
	public int firstDamageRanking;                                           //! 初撃ランキング順位
	public int maxFirstDamage;                                               //! 初撃ダメージ数
}
