/*
 * Serializable row pairing a league id and name with a MinLevel to MaxLevel range.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FullmoonLeagueData : response_BASE
{
	public int FullmoonLeagueId;
	public int FullmoonId;
	public string FullmoonLeagueName;
	public int MinLevel;
	public int MaxLevel;
}
