using UnityEngine;
using System;

/// <summary>
/// アビリティシーン情報
/// </summary>
[Serializable]
public class AbilitySceneData : response_BASE
{
	public enum eSceneType
	{
		Normal,
		Trump,
		Dice,
	}
}
