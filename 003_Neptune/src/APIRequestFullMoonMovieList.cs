using System;
using UnityEngine;

/// <summary>
/// フルムーン:WorldQuestのムービーの視聴履歴を取得する
/// </summary>
public class APIRequestFullMoonMovieList : APIRequestBase 
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "FQ0005"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(uWorldQuestMovieList); } }
	// リクエスト関連
	/// <summary>ワールドクエストムービーID ※チェックしたいムービー</summary>
	public int	worldMovieId;

}
