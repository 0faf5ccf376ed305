using UnityEngine;
using System;

/// <summary>
/// アビリティ表示テキストマスター: AbilityType 0 is the lineage text, 1 action and 2 support badges, each badge one bit of AbilityNum.
/// </summary>
[Serializable]
public class AbilityTextData : response_BASE
{
	public int AbilityType;
	public int AbilityNum;
	public string AbilityText;
}
