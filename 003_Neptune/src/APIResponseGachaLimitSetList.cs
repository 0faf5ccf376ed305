/*
 * Holds three integer lists; GetThemeIndex returns the first index of themeId in themeList, or -1
 * when it is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaLimitSetList : APIResponseBase 
{
	public List<int> setList = new List<int>(); //セットガチャの玉数
	public List<int> themeList = new List<int>(); //ガチャテーマID
	public List<int> seqList = new List<int>(); //シーケンシャルガチャの玉数
	
	public int GetThemeIndex(int themeId)
	{
		return this.themeList.FindIndex(x => x == themeId);
	}
}
