using UnityEngine;
using System;

/// <summary>
/// クエスト/ストーリー/ステージクリア報酬情報
/// </summary>
[System.Serializable]
public class StoryQuestStageClearRewardData : response_BASE
{
	public int StoryQuestStageClearRewardId;	// クエスト/ストーリー/ステージクリア報酬情報ID
	public int StoryQuestStageId;				// クエスト/ストーリー/ステージ情報ID
	public int AssetCategoryId;					// アセットカテゴリーID
	public int AssetValue;						// アセット管理マスタID
	/// <summary>
	/// This is the count of the asset named by the category and value above.
	/// </summary>
	public int AssetNum;						// アセット数
}
