/*
 * One master data row: an Avalon gacha theme and its step number.
 */
using UnityEngine;
using System;

/// <summary>
/// アヴァロンガチャのステップ
/// </summary>
[Serializable]
public class AvalonGachaData : response_BASE
{
	public int GachaThemeId;
	public int StepNum;
}
