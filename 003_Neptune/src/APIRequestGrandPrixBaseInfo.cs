// -------------------------------------------
// グランプリ基本情報取得
// -------------------------------------------
using UnityEngine;
using System;

/// <summary>
/// グランプリ基本情報取得
/// </summary>
public class APIRequestGrandPrixBaseInfo : APIRequestBase
{
	#region API実行時パラメータ
    #endregion
    
    #region override
    
    /// <summary>
    /// アクティビティIDを返す
    /// </summary>
    public override string activityId { get { return "GR0201"; } }
    
    /// <summary>
    /// レスポンスデータの型を返す
    /// </summary>
    public override System.Type responseType { get { return typeof(APIResponseGrandPrixBaseInfo); } }
    
    #endregion
}
