/*
 * Unity asset holding the subjugation raidboss ability scene rows, serialized with the asset so
 * that the scene file names load as data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// レイドイベント/討伐レイドボス/アビリティシーン情報
/// </summary>
[System.Serializable]
public class SubjugationRaidbossAbilitySceneMasterData : ScriptableObject
{
	[SerializeField]
	public List<SubjugationRaidbossAbilitySceneData> list = new List<SubjugationRaidbossAbilitySceneData>();
}
