/*
 * Serializable home top-background row, valid between the StartTime and EndTime strings, naming
 * one asset bundle for each of daytime, sunset and night plus a Rock variant of each, six in all.
 */
using UnityEngine;
using System;

[Serializable]
//	ホーム画面-トップ背景
public class HomeLocalTopBgData : response_BASE
{
	public int				HomeLocalTopBgId;
	public string			StartTime;										// 開始時刻
	public string 			EndTime;										// 終了時刻
	public string			AssetBundleNameDaytime;							// 昼背景指定
	public string			AssetBundleNameDaytimeRock;						// 昼ロック背景指定
	public string			AssetBundleNameSunset;							// 夕背景指定
	public string			AssetBundleNameSunsetRock;						// 夕ロック背景指定
	public string			AssetBundleNameNight;							// 夜背景指定
	public string			AssetBundleNameNightRock;						// 夜ロック背景指定
}			
