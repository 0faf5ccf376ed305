/*
 * Unity asset holding home-notice rows in a list initialised empty, not null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class HomeLocalNoticeMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<HomeLocalNoticeData>	list = new List<HomeLocalNoticeData>();
}
