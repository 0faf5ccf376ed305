/*
 * Reaches Java through JNI to get Unity's current Android activity and the singleton instance of a
 * Java twitter class, then asks that instance to open the tweet web view.
 */
using UnityEngine;

namespace Neptune.Sns
{
	public class NpTwitterAndroid : MonoBehaviour
	{
		public static void OpenTweetWebview(string url, string hookUrl)
		{
			// The using blocks release each JNI reference once the call returns.
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaClass twitter = new AndroidJavaClass("jp.sellevik.neptune.twitter.NpTwitter"))
			using (AndroidJavaObject instance = twitter.CallStatic<AndroidJavaObject>("getInstance"))
			{
				instance.Call("openTweetWebview", url, hookUrl, currentActivity);
			}
		}
	}
}
