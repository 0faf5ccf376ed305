using UnityEngine;
using System;

/// <summary>
/// アビリティ効果区分メッセージマスター. effectValueMin and effectValueMax bound the effect values a message is for.
/// </summary>
[Serializable]
public class AbilityEffectTypeMessageData : response_BASE
{
	public int AbilityEffectTypeId;
	public int effectValueMin;
	public int effectValueMax;
	public string textShort;
	public string textShort2;
}
