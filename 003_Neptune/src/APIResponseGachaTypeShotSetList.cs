/*
 * Response holding one integer list, setList, which starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaTypeShotSetList : APIResponseBase 
{
	public List<int> setList = new List<int>();//ビッグガチャの閲覧状況リスト
}
