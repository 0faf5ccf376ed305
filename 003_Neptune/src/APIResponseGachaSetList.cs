/*
 * GetSetList returns the first entry whose themeList contains themeId, or null when no entry does.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaSetList : APIResponseBase 
{
	public List<APIResponseGachaLimitSetList> gachaList;
	
	public APIResponseGachaLimitSetList GetSetList(int themeId)
	{
		return this.gachaList.Find(x => x.GetThemeIndex(themeId) >= 0);
	}
}
