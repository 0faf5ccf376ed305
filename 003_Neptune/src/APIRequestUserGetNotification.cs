/*
 * Request for activity 020903 with the same fields, constants and uUserNotificationList reply as
 * APIRequestUserGetAndResetNotification, differing only in activity id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class APIRequestUserGetNotification : APIRequestBase
{
	public const int GET_DAMOCLES = 40;
	public const int GET_EXCALIBUR = 41;

	public List<object> notificationIds;

	#region APIRequestBase 実装

	public override string activityId { get { return "020903"; } }
	public override Type responseType { get { return typeof(uUserNotificationList); } }

	#endregion
}
