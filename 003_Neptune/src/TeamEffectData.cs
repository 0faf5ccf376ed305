using System;

/// <summary>
/// チーム効果のマスターデータ.
/// </summary>
[Serializable]
public class TeamEffectData : response_BASE
{
    public int TeamEffectId;	// ID
	public string Name;			// 名称
	public string Detail;			// 説明文_チーム効果
	public int EffectType;		// 効果対象種別
	/// <summary>
	/// EffectLot is read together with EffectType, which says what kind of target it names.
	/// </summary>
	public int EffectLot;		// 効果対象
	public int EffectValue;		// 効果対象値
	public int EffectTime;		// 効果時間
	public int Price;		// 値段
}
