/*
 * Row mapping a GachaSr10LocalId to a single CardId, with no other fields.
 */
using UnityEngine;
using System;

[Serializable]
//	 初音ミク対象SR10カードデータクラス
//	SR10ガチャ
public class LocalGachaSR10Data : response_BASE
{
	public int	GachaSr10LocalId;
	public int	CardId;
	
}
