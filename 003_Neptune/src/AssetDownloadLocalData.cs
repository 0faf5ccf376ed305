using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 画面ごとのアセットダウンロード設定: the paths to fetch when a screen opens within a range of login days.
/// </summary>
[Serializable]
public class AssetDownloadLocalData : response_BASE
{
	public string ScreenId;
	public int LoginStartDay;
	public int LoginEndDay;
	public int DisplayCount;
	public List<string> PathList;

	public List<string> GetPathList()
	{
		return PathList;
	}
}
