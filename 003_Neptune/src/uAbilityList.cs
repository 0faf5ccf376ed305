/*
 * Holds the owned ability list from the server. Its PostProc publishes the object as
 * UserAbilityList on the shared manager and dumps it to the log. Each uAbilityListData entry pairs
 * an abilityType with a list of integers.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 所持アビリティリスト取得
/// </summary>
public class uAbilityList : APIResponseBase
{
	/// <summary>
	/// 所持している装備ID一覧
	/// </summary>
	public List<uAbilityListData> userAbilityList;

	#region implemented abstract members of APIResponseBase

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserAbilityList = this;
		masterDataManager.Instance.UserAbilityList.DumpLog();	// ログ
	}

	#endregion
}

/// <summary>
///  所持アビリティリスト取得
/// </summary>
public class uAbilityListData : APIResponseBase
{
	public AbilityData.eType abilityType;
	public List<int> abilityList;
}
