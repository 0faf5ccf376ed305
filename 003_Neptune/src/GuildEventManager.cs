/*
 * Static hub of three guild events, each raised by its own Execute method. Subscribers live in
 * static fields, independent of the singleton instance. Each method checks for null so it does
 * nothing when no handler is subscribed.
 */
using UnityEngine;

public class GuildEventManager : RsSingleton<GuildEventManager>
{
    /// <summary>
    /// その他データ等に変化があったときも呼ばれる
    /// </summary>
    public static event System.Action OnGuildDataChanged;

    /// <summary>
    /// メンバーが参加した等
    /// </summary>
    public static event System.Action OnGuildDataActionChanged;

    /// <summary>
    /// ギルド申請した
    /// </summary>
    public static event System.Action OnGuildApplyChanged;

    public static void ExecuteGuildDataChange()
    {
        if (OnGuildDataChanged != null)
            OnGuildDataChanged();
    }

    public static void ExecuteGuildDataActionChange()
    {
        if (OnGuildDataActionChanged != null)
            OnGuildDataActionChanged();
    }

    public static void ExecuteGuildApplyChange()
    {
        if (OnGuildApplyChanged != null)
            OnGuildApplyChanged();
    }
}
