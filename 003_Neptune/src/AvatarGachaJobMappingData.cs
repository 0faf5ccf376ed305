/*
 * Master data row for one avatar gacha theme: its job ids, three avatar lists, three card lists
 * and its kira avatars.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// アバターガチャのジョブ・アバター対応
/// </summary>
[Serializable]
public class AvatarGachaJobMappingData : response_BASE
{
	public int GachaThemeId;
	public List<int> JobIdList;
	public List<int> AvatarIdList1;
	public List<int> AvatarIdList2;
	public List<int> AvatarIdList3;
	public List<int> CardIdList1;
	public List<int> CardIdList2;
	public List<int> CardIdList3;
	public List<int> KiraAvatarIdList;

	/// <summary>
	/// Counts the jobs, treating an unset job list as zero jobs.
	/// </summary>
	public int GetJobCount()
	{
		return JobIdList == null ? 0 : JobIdList.Count;
	}
}
