using System;

/// <summary>
/// 掲示板書き込み
/// </summary>
[Serializable]
public class uCommunityBbsWrite : APIResponseBase
{
	/// <summary>
	/// 掲示板スレッドID
	/// </summary>
	public int threadId;
	/// <summary>
	/// 掲示板コメントID
	/// </summary>
	public int resId;

	// 通信完了時の処理(必要な場合のみ)
	public override void PostProc (string activityId)
	{
		// threadId and resId identify the newly written post so the screen can jump to it.
		masterDataManager.Instance.UserCommunityBbsWrite = this;
	}

}
