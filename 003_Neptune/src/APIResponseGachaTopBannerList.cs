/*
 * Maps a gacha theme ID to a banner size index by searching five size lists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaTopBannerList : APIResponseBase 
{
	public int indexXL = 5;
	public int indexLL = 4;
	public int indexL = 1;
	public int indexM = 2;
	public int indexS = 3;
	public List<int> sizeXL = new List<int>();
	public List<int> sizeLL = new List<int>();
	public List<int> sizeL = new List<int>();
	public List<int> sizeM = new List<int>();
	public List<int> sizeS = new List<int>();
	
	/// <summary>
	/// Checks the lists from XL down to S and returns the index of the first hit, so an ID in both
	/// sizeL and sizeM gives indexL (1 by default); an ID found in none gives -1.
	/// </summary>
	public int GetSize(int gachaThemeId)
	{
		if (this.sizeXL.Contains(gachaThemeId)) return this.indexXL;
		if (this.sizeLL.Contains(gachaThemeId)) return this.indexLL;
		if (this.sizeL.Contains(gachaThemeId)) return this.indexL;
		if (this.sizeM.Contains(gachaThemeId)) return this.indexM;
		if (this.sizeS.Contains(gachaThemeId)) return this.indexS;
		return -1;
	}
}
