/*
 * Shows one action-count reward: the reward's asset number, category and value go into the asset
 * summary view, and its reward value is printed as the required action count. Every reference is
 * checked before use, so any of them may be left unassigned in the prefab.
 */
using UnityEngine;

public class UIPartsGVGActionRewardItem : MonoBehaviour
{
	[SerializeField] private UIViewAssetSummary View_AssetSummary;	// 報酬アセットのビュー
	[SerializeField] private UILabel Label_ActCnt;					// アクション数
	[SerializeField] private GameObject Obj_Gain;					// 獲得演出.
	[SerializeField] private GameObject Obj_Comp;					// コンプ演出.

	/// <summary>
	/// データ設定処理.
	/// </summary>
	/// <param name="_reward">報酬データ.</param>
	/// <param name="_actCnt">アクション数.</param>
	public bool SetData(GuildbattleRewardData _reward, int _actCnt)
	{
		if(View_AssetSummary)
		{
			View_AssetSummary.AssetNum			= _reward.assetNum;				                // アセット数
			View_AssetSummary.AssetCategoryId	= ( int )_reward.assetCategoryId;			    // アセットID
			View_AssetSummary.AssetValue		= _reward.assetValue;			                // アセット値

		}

		// The gain and complete effects use the same threshold: with rewardValue 10, an action
		// count of 10 or more shows both, and 9 hides both.
		if( Obj_Gain ) Obj_Gain.SetActive(_actCnt >= _reward.rewardValue);													// 獲得演出.
		if( Obj_Comp ) Obj_Comp.SetActive(_actCnt >= _reward.rewardValue);                                                  // コンプ演出.
		if(Label_ActCnt)							Label_ActCnt.text					= _reward.rewardValue.ToString();   // 行動値ラベル.

		return true;
	}
}
