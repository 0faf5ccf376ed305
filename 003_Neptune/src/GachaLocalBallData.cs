/*
 * Serializable row that holds nine front values F01–F09 and thirteen back values B01–B13 for one
 * gacha scene and theme. GetFrontList and GetBackList copy them into new lists in number order, so
 * index 0 is F01 or B01.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GachaLocalBallData : response_BASE
{

	public int GachaSceneId;
	public int GachaThemeId;
	public int F01;
	public int F02;
	public int F03;
	public int F04;
	public int F05;
	public int F06;
	public int F07;
	public int F08;
	public int F09;
	public int B01;
	public int B02;
	public int B03;
	public int B04;
	public int B05;
	public int B06;
	public int B07;
	public int B08;
	public int B09;
	public int B10;
	public int B11;
	public int B12;
	public int B13;

	/// <summary>
	/// Always returns nine items, zeros included. Each call builds a new list, so changing it
	/// leaves the fields untouched.
	/// </summary>
	public List<int> GetFrontList(){
		List<int> list = new List<int>();
		list.Add(F01);list.Add(F02);list.Add(F03);list.Add(F04);list.Add(F05);
		list.Add(F06);list.Add(F07);list.Add(F08);list.Add(F09);
		return list;
	}

	/// <summary>
	/// Always returns thirteen items, with B13 at index 12.
	/// </summary>
	public List<int> GetBackList(){
		List<int> list = new List<int>();
		list.Add(B01);list.Add(B02);list.Add(B03);list.Add(B04);list.Add(B05);
		list.Add(B06);list.Add(B07);list.Add(B08);list.Add(B09);list.Add(B10);
		list.Add(B11);list.Add(B12);list.Add(B13);
		return list;
	}
}
