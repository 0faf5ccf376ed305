using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [0201 アセットゲーム情報通知]
/// </summary>
public class APITutorialAssetGameInfo : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TU1201"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTutorialAssetGameInfo); } }

}

/// <summary>
/// API応答 [0201 アセットゲーム情報通知]
/// </summary>
public class uTutorialAssetGameInfo : APIResponseBase
{
	/// <summary>
	/// Cached whole so the game screen can read rewards and scores from the manager.
	/// </summary>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.TutorialAssetGameInfo = this;
	}

    /// <summary>
    /// Each entry pairs a score threshold with the asset granted at that score.
    /// </summary>
    public List<uTutorialAssetGame> rewardList;  // rewardList - 報酬情報
    public int highScore;  // highScore - 自己最高スコア
    public int startScore;  // startScore - ゲームスタート時スコア
    /// <summary>
    /// Int flag rather than bool, matching the server field.
    /// </summary>
    public int isExtra;  // isExtra - ボーナスフラグ

}

/// <summary>
/// API応答 [0201 アセットゲーム情報通知 Gift Scoreに対しての報酬情報]
/// </summary>
public class uTutorialAssetGame : APIResponseBase
{
    public int score;  // score - スコア
    public int assetCategoryId;  // assetCategoryId - アセットカテゴリID
    public int assetValue;  // assetValue - アセット値
    public int assetNum;  // assetNum - アセット数

}
