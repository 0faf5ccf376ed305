/*
 * Unity asset that stores the serialized list of GuildBattleLocalSubjugationEventMovieData rows,
 * initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GuildBattleLocalSubjugationEventMovieMasterData : ScriptableObject {
	[SerializeField]
	public List<GuildBattleLocalSubjugationEventMovieData> list = new List<GuildBattleLocalSubjugationEventMovieData>();
}
