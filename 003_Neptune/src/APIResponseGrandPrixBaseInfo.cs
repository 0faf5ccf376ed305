// -------------------------------------------
// グランプリ基本情報取得
// -------------------------------------------
using UnityEngine;

/// <summary>
/// グランプリ基本情報取得
/// </summary>
public class APIResponseGrandPrixBaseInfo : APIResponseBase
{
    //========================================================
    // public
    //========================================================

    /// <summary>ノーマルグランプリ基本情報</summary>
    public uGrandPrixBaseInfo normal = null;

    /// <summary>スペシャルグランプリ基本情報</summary>
    public uGrandPrixBaseInfo special = null;


    /// <summary>
    /// 現在グランプリ開催の有無
    /// </summary>
    public bool InGrandPrix 
    { 
        // Special is checked before normal, but either one running gives true.
        get
        {
            if (this.special != null && this.special.InGrandPrix)return true;
            if (this.normal != null && this.normal.InGrandPrix)return true;

            // Reached when both are null or neither one reports running.
            return false;
        }
    }

    /// <summary>
    /// 現在ノーマルグランプリ開催中のフラグ
    /// </summary>
    public bool InNormalGrandPrix 
    { 
        get
        {
            // Looks only at normal, so a running special grand prix does not count here.
            if (this.normal != null && this.normal.InGrandPrix)return true;
            return false;
        }
    }
    
    /// <summary>
    /// 現在スペシャルグランプリ開催中のフラグ
    /// </summary>
    public bool InSpecialGrandPrix 
    { 
        get
        {
            // Looks only at special; a null special gives false.
            if (this.special != null && this.special.InGrandPrix)return true;
            return false;
        }
    }

    /// <summary>
    /// スペシャルグランプリ情報を表示すべきかどうか
    /// </summary>
    public bool DisplaySpecialGrandPrix
    {
        get
        {
            // Reads special.DisplayGrandPrix rather than InGrandPrix, unlike the other checks; a
            // null special gives false.
            if (this.special != null && this.special.DisplayGrandPrix) return true;
            return false;
        }
    }

    /// <summary>
    /// 回答中のグランプリ情報
    /// </summary>
    public uGrandPrixBaseInfo CurrentInfo
    {
        get
        {
            // When both are running, special wins and is returned; the result is null when neither
            // runs, so callers must check for null.
            if (this.special != null && this.special.InGrandPrix)return this.special;
            if (this.normal != null && this.normal.InGrandPrix)return this.normal;

            return null;
        }
    }

    /// <summary>
    /// 回答中のグランプリのイベントID
    /// </summary>
    public int CurrentEventID
    {
        get
        {
            // Follows the same special-first order as CurrentInfo and returns 0 when neither one
            // is running.
            if (this.special != null && this.special.InGrandPrix) return this.special.grandprixEventId;
            if (this.normal != null && this.normal.InGrandPrix) return this.normal.grandprixEventId;

            return 0;
        }
    }

    /// <summary>
    /// 回答中のグランプリのの形式
    /// </summary>
    public int CurrentEventType
    {
        get
        {
            // Follows the same order as CurrentEventID and returns 0 when neither one is running.
            if (this.special != null && this.special.InGrandPrix) return this.special.eventType;
            if (this.normal != null && this.normal.InGrandPrix) return this.normal.eventType;

            return 0;
        }
    }
    //========================================================
    // public
    //========================================================

    /// <summary>
    /// レスポンスを受け取った後の処理
    /// </summary>
    /// <param name="activityId">アクティビティID</param>
    public override void PostProc(string activityId)
    {
        // Stores this whole response on masterDataManager.Instance.UserGrandPrixBaseInfo,
        // replacing the one held before.
        masterDataManager.Instance.UserGrandPrixBaseInfo = this;
    }
}
