/*
 * Unity asset holding the serialized list of FullmoonLeagueData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FullmoonLeagueMasterData : ScriptableObject {
	[SerializeField]
	public List<FullmoonLeagueData> list = new List<FullmoonLeagueData>();
}
