using UnityEngine;

/// <summary>
/// レイドボス討伐ユーザー情報データ
/// </summary>
public class uRaidbossUserData : APIResponseBase
{
	/// <summary>
	/// Player who took part in a defeat; cpuBattleUserId identifies a CPU opponent instead of a
	/// player.
	/// </summary>
	public int userId;					//! 対象ユーザーID
	public int cpuBattleUserId;			//! CPU戦ユーザーID
	public string nickname;				//! ユーザーニックネーム
	public uJobListData jobData;		//! 職業情報
}
