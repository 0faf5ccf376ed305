using Network;
using GameDataEnums;

/// <summary>
/// チーム効果
/// </summary>
public class uTeamEffect : APIResponseBase
{
	/// <summary>
	/// Private, so nothing outside this class can read the effect data.
	/// </summary>
	private uTeamEffectData teamEffect;
}

/// <summary>
/// チーム効果データ
/// </summary>
public class uTeamEffectData : APIResponseBase
{
	/// <summary>
	/// チーム効果ID
	/// </summary>
	public int teamEffectDataId = 0;
	/// <summary>
	/// チームID
	/// </summary>
	public int teamId = 0;
	/// <summary>
	/// チーム効果種別
	/// </summary>
	public int effectType = 0;
	/// <summary>
	/// 値
	/// </summary>
	public int effectLot = 0;
	/// <summary>
	/// 値
	/// </summary>
	public int effectValue = 0;
	/// <summary>
	/// 有効時間(unixtime)
	/// </summary>
	public int effectLimitTime = 0;
	/// <summary>
	/// 効果持続開始時間
	/// </summary>
	public int effectLastTime = 0;
}
