/*
 * Static string helpers. Date strings are parsed with DateTime.TryParse and either reformatted or
 * turned into Japanese elapsed or remaining-time text. Literal \n sequences become line breaks,
 * and text is handed to the clipboard helper. The three time methods share the static _tmpTime
 * field as their parse target.
 */
using System;
/// <summary>
/// Illustrationの電脳メモ用・汎用メソッド集
/// </summary>
public static class UtilsOmega
{
    /// <summary>
    /// Shared out-target for TryParse in the time methods, overwritten by every call.
    /// </summary>
    static DateTime _tmpTime = new DateTime();
    /// <summary>
    /// 時間表記変換Utils
    /// </summary>
    /// <param name="_in">変換前</param>
    /// <param name="_format">変換形式(default値は[1/1 11:11])</param>
    /// <returns>変換後</returns>
    public static string ToTimeFormat(this string _in,string _format = "M/d H:mm")
    {
        if (DateTime.TryParse(_in, out _tmpTime))
        {
            return _tmpTime.ToString(_format);
        }
        // Unparseable input is returned unchanged here, while the two relative-time methods return
        // an empty string.
        return _in;
    }
    /// <summary>
    /// 何分前・何秒前表記への変換
    /// </summary>
    /// <param name="_in"></param>
    /// <returns></returns>
    public static string ToHowMenyAgoFormat(string _in)
    {
        if (DateTime.TryParse(_in, out _tmpTime))
        {
            TimeSpan t = DateTime.Now - _tmpTime;
            // Only the largest unit is shown, taken from the TimeSpan component. For example, 90
            // seconds gives TotalSeconds 90 and TotalMinutes 1.5, so the result is t.Minutes = 1,
            // shown as "1分前".
            if (t.TotalSeconds <= 0)
            {
                return "0秒前";
            }
            else if (t.TotalSeconds < 60) { return t.Seconds + "秒前"; }
            else if (t.TotalMinutes < 60) { return t.Minutes + "分前"; }
            else if (t.TotalHours < 24) { return t.Hours + "時間前"; }
            else { return t.Days + "日前"; }
        }
        return string.Empty;
    }
    /// <summary>
    /// 残り時間表記への変換
    /// </summary>
    /// <param name="_in"></param>
    /// <returns></returns>
    public static string ToHowMenyUntilFormat(string _in)
    {
        if (DateTime.TryParse(_in, out _tmpTime))
        {
            TimeSpan t = _tmpTime - DateTime.Now;
            // A time 25 hours 10 minutes ahead gives TotalHours 25, so only t.Days = 1 is shown as
            // "1日". Under a day, both hours and minutes appear.
            if (t.TotalMinutes <= 0)
            {
                return "0分";
            }
            else if (t.TotalMinutes < 60) { return t.Minutes + "分"; }
            else if (t.TotalHours < 24) { return t.Hours + "時間" + t.Minutes + "分"; }
            else { return t.Days + "日"; }
        }
        return string.Empty;
    }    

    /// <summary>
    /// 改行記号を改行コードに変換
    /// 主にサーバーからの取得時に利用
    /// </summary>
    /// <param name="pString"></param>
    /// <returns></returns>
    public static string ReplaceLine(string pString)
    {
        if (pString == null || pString.Equals(string.Empty))
        {
            return pString;
        }
        // Replaces the two-character backslash-n text with a real newline. Null and empty input
        // come back as given.
        return pString.Replace("\\n", "\n");
    }
    /// <summary>
    /// クリップボードへコピー
    /// </summary>
    /// <param name="text"></param>
    public static void CopyClipBoard(string text)
    {
        Neptune.ClipBoard.NpClipBoard.Save(text);
    }
}
