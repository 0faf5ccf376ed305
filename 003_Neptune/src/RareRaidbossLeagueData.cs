using UnityEngine;
using System;

/// <summary>
/// レアレイドボス/リーグ情報
/// </summary>
[System.Serializable]
public class RareRaidbossLeagueData : response_BASE
{
	/// <summary>
	/// レアレイドボス/リーグ情報ID
	/// </summary>
	public int RareRaidbossLeagueId;
	/// <summary>
	/// 所属するレアレイドボスイベントID
	/// </summary>
	public int RareRaidbossEventId;
	/// <summary>
	/// レイドボス/リーグ名
	/// </summary>
	public string RareRaidbossLeagueName;
	/// <summary>
	/// Min騎士レベル
	/// </summary>
	public int MinLevel;
	/// <summary>
	/// Max騎士レベル
	/// </summary>
	public int MaxLevel;
}
