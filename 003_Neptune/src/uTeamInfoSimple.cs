using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary> チームが簡易
/// battleHopeEntryListも含まれていないのでUserTeamInfoをつかう
/// </summary>
public class uTeamInfoSimple : APIResponseBase
{
	/// <summary>
	/// Only start times are kept; use UserTeamInfo for the full entries.
	/// </summary>
	public List<uBattleHopeEntryListSimple> battleHopeEntryList = null;
	/// <summary> lease情報 </summary>
	public uGuildbattleData guildbattleData;
	public uTeamDataSimple teamData;
	public uTeamInfoSimple () {
	}

	/// <summary>
	/// ///  dataの紐付け
	/// </summary>
	public override void PostProc (string activityId) {
		// The cache is replaced and then logged straight away.
		masterDataManager.Instance.UserTeamInfoSimple = this;
		masterDataManager.Instance.UserTeamInfoSimple.DumpLog();
	}
}


/// <summary> チームが簡易 </summary>
public class uTeamDataSimple : APIResponseBase
{
	/// <summary> チームID </summary>
	public int teamId = 0;
	/// <summary> チーム名 </summary>
	public string teamName = "";

}

/// <summary> futureで使うバトル予約 </summary>
public class uBattleHopeEntryListSimple : APIResponseBase
{
	public int hopeStartTime = 0; // 開催時間
}
