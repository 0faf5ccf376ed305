/*
 * Estimates the current time as the stored user unix time plus the unscaled seconds counted since
 * the last reset.
 */
using UnityEngine;
using System;

public class AccessTimeManager : RsSingleton<AccessTimeManager>
{
    public float accessDeltaTime = 0;

    void Update()
    {
        // Unscaled time keeps counting even when timeScale is zero or slowed.
        accessDeltaTime += Time.unscaledDeltaTime;
    }

    public void ResetDeltaCount()
    {
        accessDeltaTime = 0.0f;
    }

    public DateTime GetNowTime()
    {
        // UNIXタイムを取得
        long unixtime = masterDataManager.Instance.UserTime.unixtime;

        // 更新された経過時間を足す
        unixtime += (long)accessDeltaTime;

        // 現在時刻を返却
        return UISupporter.GetDateTime(unixtime);
    }
}
