/*
 * Response holding two integer lists, themeList and seqList, both of which start empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaThousandSetList : APIResponseBase 
{
	public List<int> themeList = new List<int>(); //ガチャテーマID
	public List<int> seqList = new List<int>(); //シーケンシャルガチャの玉数
}
