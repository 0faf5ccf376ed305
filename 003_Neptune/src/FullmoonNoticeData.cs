/*
 * Serializable notice row with display priority, message and open and close times kept as strings.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FullmoonNoticeData : response_BASE
{
	public int FullmoonNoticeId;
	public int FullmoonId;
	public int DisplayPriority;
	public string OpenTime;
	public string CloseTime;
	public string NoticeMessage;
}
