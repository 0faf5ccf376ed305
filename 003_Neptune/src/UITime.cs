/*
 * Holds shared timing values for dialog start-up waits and API connection timeouts.
 */
using UnityEngine;

public class UITime
{
    /// <summary>
    /// 自動ダイアログが起動した時に、初期ダイアログが非表示になるのを待つ時間
    /// </summary>
	public static readonly float AUTO_DIALOG_BOOT_WAIT = 0.8f;

	public static readonly float TIMEOUT_API_CONNECT_FIRST = 8f;
	public static readonly float TIMEOUT_API_CONNECT_ADD = 3f;
	public static readonly float TIMEOUT_API_CONNECT_LATER_SECOND = 10f;

	/// <summary>
	/// Static copies start at the readonly defaults so they can be changed at runtime while the
	/// defaults stay fixed.
	/// </summary>
	public static float timeoutApiConnectFirst = TIMEOUT_API_CONNECT_FIRST;
	public static float timeoutApiConnectAdd = TIMEOUT_API_CONNECT_ADD;
	public static float timeoutApiConnectLaterSecond = TIMEOUT_API_CONNECT_LATER_SECOND;
}
