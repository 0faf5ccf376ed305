/*
 * Serializable movie row linking a mission to a story id, with a prologue flag and sort order.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FullmoonMovieData : response_BASE
{
	public int FullmoonMovieId;
	public int FullmoonId;
	public int FullmoonMissionId;
	public int PrologueFlg;
	public int Sort;
	public int StoryId;
	public int MovieComment;
}
