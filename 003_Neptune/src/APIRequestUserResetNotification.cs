/*
 * Request for activity 020901 that sends a single notificationId and reports no response type. It
 * exposes the id constant 22.
 */
using UnityEngine;
using System;

public class APIRequestUserResetNotification : APIRequestBase
{

	public const int BATTLE_TOWER_RANK_DOWN		= 22;

	public int notificationId;

	#region APIRequestBase 実装

	public override string activityId { get { return "020901"; } }
	public override Type responseType { get { return null; } }

	#endregion
}
