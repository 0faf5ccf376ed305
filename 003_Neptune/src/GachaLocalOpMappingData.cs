/*
 * Serializable row that maps one record to a comma-separated text list of gacha theme ids.
 * GachaThemeIdList parses that text on every read, and IsGachaThemeId checks membership against
 * the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GachaLocalOpMappingData : response_BASE
{
	public int GachaLocalOpMappingId;
	public string GachaThemeIds;
	public int Version;

	public List<int> GachaThemeIdList{
		get{
			return ParseString(GachaThemeIds);
		}
	}

	/// <summary>
	/// Keeps only positive ids, so "3,0,5" gives [3, 5]. A part that fails to parse ends the loop
	/// through the catch, which keeps the ids read before it: "1,x,4" gives [1]. Null input gives
	/// an empty list.
	/// </summary>
	private List<int> ParseString(string _cell){
		List<int> ret = new List<int>();
		try {
			// The limit of 10 leaves any later ids joined, commas included, in the tenth part.
			string[] cells = _cell.Split(new char[]{','}, 10); 
			for (int i = 0; i < cells.Length; i++) {
				int gachaThemeId = int.Parse(cells[i]);
				if( 0 < gachaThemeId ){
					ret.Add(gachaThemeId);
				}
			}
		} catch {
		}
		return ret;
	}

	public bool IsGachaThemeId(int gachaThemeId){
		// Parses the text once per call and then scans it in order; ids of 0 or below never match.
		foreach( int id in GachaThemeIdList ){
			if( id == gachaThemeId ){
				return true;
			}
		}
		return false;
	}
}
