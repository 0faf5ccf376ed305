using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// 親睦会募集都合　設定項目取得
/// </summary>
public class uTeamUserSearchSetting : APIResponseBase
{
	/// <summary>
	///  レベル
	/// </summary>
	public List<uTeamUserSearchSettingData> levelList = null;
	
	/// <summary>
	///  総戦力ステータス
	/// </summary>
	public List<uTeamUserSearchSettingData> statusList = null;
	
	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Replaces the cached level and status range options.
		masterDataManager.Instance.TeamUserSearchSetting = this;
	}
}

/// <summary>
/// 総戦力登録データ
/// </summary>
public class uTeamUserSearchSettingData : APIResponseBase
{
	/// <summary>
	///  ID
	/// </summary>
	public int id = 0;

	/// <summary>
	///  最低表示ステータス
	/// </summary>
	public string min = "";

	/// <summary>
	///  最大表示ステータス
	/// </summary>
	public string max = "";
}
