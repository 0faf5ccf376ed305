/*
 * Response holding one integer list, viewList, which starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaSheetViewList : APIResponseBase 
{
	public List<int> viewList = new List<int>();//閲覧状況リスト
}
