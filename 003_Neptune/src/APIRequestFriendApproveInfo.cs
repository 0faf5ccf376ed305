using System;
using UnityEngine;
/// <summary>
/// フレンド関連:?承認状態情報
/// </summary>
//=============================================
// フレンド関連
//=============================================
public class APIRequestFriendApproveInfo : APIRequestBase
{
	/// <summary>アクティビティID</summary>
	public override string activityId { get { return "030115"; } }
	/// <summary>レスポンスの型</summary>
	public override System.Type responseType { get { return typeof(APIResponseFriendApproveInfo); } }
	/// <summary>リクエスト引数:対象ユーザID(ログイン中ユーザは自身になる)</summary>
	public int targetUserId;
}
/// <summary>
/// フレンド関連:?申請状態情報
/// </summary>
public class APIResponseFriendApproveInfo : APIResponseBase
{
	// レスポンスから参照
	/// <summary>総数</summary>
	public int totalCnt;
	/// <summary>受付数</summary>
	public int receiveCnt;
	/// <summary>
	/// 受付可能数オーバー一か?
	/// </summary>
	public bool IsReceiveMax
	{
		// Full when the received count has reached or passed the total; a total of 0 therefore
		// always reads as full, even with nothing received.
		get
		{
			return this.receiveCnt >= this.totalCnt;
		}
	}
	// 共通
	/// <summary>
	/// レスポンスを受け取った後の処理
	/// </summary>
	/// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		// Replaces whatever approval info the shared manager held, so only the most recent
		// response is visible to other screens.
		masterDataManager.Instance.friendApproveInfo = this;
	}
}
