using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [0202 アセットゲームクリア]
/// </summary>
public class APITutorialAssetGameClear : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU1202"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTutorialAssetGameClear); } }

    /// <summary>
    /// Score reached in the asset game; the reward it earns returns in the response.
    /// </summary>
    public int score;  // score - ユーザースコア

}

/// <summary>
/// API応答 [0202 アセットゲームクリア]
/// </summary>
public class uTutorialAssetGameClear : APIResponseBase
{
	public override void PostProc(string activityId)
	{
		// Cached so screens can read the reward after the call.
		masterDataManager.Instance.TutorialAssetGameClear = this;
	}

    /// <summary>
    /// Single reward entry, same shape as the entries in the info response's rewardList.
    /// </summary>
    public uTutorialAssetGame reward;  // reward - 報酬情報

}
