/*
 * Unity asset holding the rare raidboss league rows; Unity serializes public fields.
 */
using UnityEngine;
using System.Collections.Generic;


public class RareRaidbossLeagueMasterData : ScriptableObject
{
	public List<RareRaidbossLeagueData> list = new List<RareRaidbossLeagueData>();
}
