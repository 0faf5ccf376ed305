/*
 * Master data row that ties a list of Avalon gacha themes to three avatar lists, three card lists,
 * and kira and hidden avatar lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// アヴァロンガチャのジョブ・アバター対応
/// </summary>
[Serializable]
public class AvalonGachaJobMappingData : response_BASE
{
	public List<int> GachaThemeIdList;
	public List<int> AvatarIdList1;
	public List<int> AvatarIdList2;
	public List<int> AvatarIdList3;
	public List<int> CardIdList1;
	public List<int> CardIdList2;
	public List<int> CardIdList3;
	public List<int> KiraAvatarIdList;
	public List<int> HideAvatarIdList;
}
