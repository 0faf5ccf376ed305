/*
 * Serializable row that links one id to a selection movie, a subjugation opening movie and an
 * ending movie id.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GuildBattleLocalSubjugationEventMovieData : response_BASE
{
	public int GuildbattleLocalSubjugationEventMovieId;
	public int SelectionOpId;
	public int SubjugationOpId;
	public int SubjugationEdId;
}
