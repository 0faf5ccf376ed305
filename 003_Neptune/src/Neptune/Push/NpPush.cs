using UnityEngine;

namespace Neptune.Push
{
	/// <summary>
	/// ローカル通知. There is no notification centre here, so requests and cancels are only logged.
	/// </summary>
	public static class NpPush
	{
		public static void LocalPushSendRequestCode(string message, int requestCode, int delaySeconds, int badge)
		{
			UnityEngine.Debug.Log("NpPush local notification in " + delaySeconds + "s: " + message);
		}

		public static void CancelAllLocalNotifications()
		{
			UnityEngine.Debug.Log("NpPush cancel all local notifications");
		}
	}
}
