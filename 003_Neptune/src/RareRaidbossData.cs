using UnityEngine;
using System;

/// <summary>
/// レアレイドボス情報
/// </summary>
[System.Serializable]
public class RareRaidbossData : response_BASE
{
	/// <summary>
	/// レアレイドボス情報ID
	/// </summary>
	public int RareRaidbossId;
	/// <summary>
	/// 該当レアレイドイベントID
	/// </summary>
	public int RareRaidbossEventId;
	/// <summary>
	/// 該当レイドボスID
	/// </summary>
	public int RaidbossId;
	/// <summary>
	/// レアレイドRaidPoint基礎値_撃退
	/// </summary>
	public int RaidPointAttackBase;
	/// <summary>
	/// レアレイドRaidPoint独自係数値_撃退
	/// </summary>
	public int RaidPointAttackMargin;
	/// <summary>
	/// レアレイドRaidPoint基礎値_討伐
	/// </summary>
	public int RaidPointDefeatBase;
	/// <summary>
	/// レアレイドRaidPoint独自係数値_討伐
	/// </summary>
	public int RaidPointDefeatMargin;
	/// <summary>
	/// レアレイドGachaPoint基礎値_討伐者
	/// </summary>
	public int GachaPointOwnerBase;
	/// <summary>
	/// レアレイドGachaPoint独自係数値_討伐者
	/// </summary>
	public int GachaPointOwnerMargin;
	/// <summary>
	/// レアレイドGachaPoint基礎値_救援者
	/// </summary>
	public int GachaPointAssistBase;
	/// <summary>
	/// レアレイドGachaPoint独自係数値_救援者
	/// </summary>
	public int GachaPointAssistMargin;
	/// <summary>
	/// 当選確率
	/// </summary>
	public int Lot;
	/// <summary>
	/// Version is an integer column stored alongside the row data.
	/// </summary>
	public int Version;
}
