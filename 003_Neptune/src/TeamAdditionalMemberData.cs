using System;
using UnityEngine;

/// <summary>
/// チーム追加スロットマスター.
/// </summary>
[Serializable]
public class TeamAdditionalMemberData : response_BASE
{
    public int TeamAdditionalMemberId;	// id
	public string Name;					// 名称
	public string Detail;				// 詳細
	/// <summary>
	/// Number of team slots this entry adds.
	/// </summary>
	public int AdditionalMember;		// 追加メンバー数
	public int Price;					// 値段
}
