using System;

/// <summary>
/// 掲示板削除
/// </summary>
[Serializable]
public class uCommunityBbsDelete : APIResponseBase
{
	/// <summary>
	/// 削除結果(0以外はエラー)
	/// エラーだった場合はResultCodeに返却が来ているパターンが多いので、
	/// そちらもチェックすること
	/// なおResultCodeが0で帰ってきても削除に失敗する場合があるため、
	/// 削除に成功したかどうかはresultで判断すること
	/// </summary>
	public int result;

	// 通信完了時の処理(必要な場合のみ)
	public override void PostProc (string activityId)
	{
		// Callers must check result as well as ResultCode; a ResultCode of 0 can still mean the
		// delete failed.
		masterDataManager.Instance.UserCommunityBbsDelete= this;
	}

}
