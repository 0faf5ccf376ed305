/*
 * Request for activity 020902 that sends a list of notificationIds and parses the reply as
 * uUserNotificationList. It also exposes the id constants 40 and 41.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class APIRequestUserGetAndResetNotification : APIRequestBase
{
	public const int GET_DAMOCLES = 40;
	public const int GET_EXCALIBUR = 41;

	public List<object> notificationIds;

	#region APIRequestBase 実装

	public override string activityId { get { return "020902"; } }
	public override Type responseType { get { return typeof(uUserNotificationList); } }

	#endregion
}
