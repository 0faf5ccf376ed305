/*
 * A static helper that formats a count of seconds as zero-padded hours, minutes and seconds. The
 * hours do not wrap at 24.
 */
using UnityEngine;

/// <summary>
/// ギルド画面 ビュー
/// </summary>
public class UIViewGuildSummary : MonoBehaviour
{
	/// <summary>
	/// 秒数から、hh:mm:ss文字列を取得
	/// </summary>
	/// <param name="second">秒数</param>
	public static string GetTimeMinutesSecondStringFromSecond(int second)
	{
		string time = string.Empty;
		if ( second > 0 ) {
			// 秒数から時刻取得
			int hour = second / 3600;
			// 3725 seconds gives 1 hour, 125 % 3600 / 60 = 2 minutes and 5 seconds, so "01:02:05";
			// a value of zero or less gives "00:00:00".
			int minute = (second % 3600) / 60;
			int sec = (second % 3600) % 60;
			time += hour.ToString("D02") + ":";
			time += minute.ToString("D02") + ":";
			time += sec.ToString("D02");
		} else {
			time = "00:00:00";
		}
		return time;
	}
}
