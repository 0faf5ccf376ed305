/*
 * Fills one mission row with the mission name, progress as current value over required value, the
 * reward and a cleared mark, and keeps the mission data so that a click can pass it to the
 * callback given at setup.
 */
using UnityEngine;
using System;

/// <summary>
/// スクロールコンポーネント
/// </summary>
public class UIPartsMission : MonoBehaviour
{
	// ミッション名
	[SerializeField] private UILabel Label_MissionName;
	// ミッション内容
	[SerializeField] private UILabel Label_ValueAndMax;

	/// <summary>
	/// アセット表示UI
	/// </summary>
	[SerializeField]
	private UIViewAssetSummary reward;

	/// <summary>
	/// 達成済
	/// </summary>
	[SerializeField] private GameObject Obj_Clear;

	Action<uMissionListData> callback;

	uMissionListData MissionData;

	// 押下(受け取る時用に押下イベントを作っておく)
	public void Boot(uMissionListData _missionData, Action<uMissionListData> _callback)
	{
		this.MissionData = _missionData;
		this.callback = _callback;
		this.Label_MissionName.text = _missionData.missionName;
		if (this.Label_ValueAndMax)
		{
			// Both values get digit grouping, so 12345 and 20000 show as 12,345/20,000 where the
			// culture groups digits with commas.
			this.Label_ValueAndMax.text = string.Format("{0:#,0}/{1:#,0}", _missionData.actionValue, _missionData.needValue);
		}
		uRewardListData reward = _missionData.Reward;
		// With no reward, the reward view keeps its previous values.
		if (reward != null)
		{
			this.reward.AssetValue = reward.AssetValue;
			this.reward.AssetNum = reward.AssetNum;
			this.reward.AssetCategoryId = (int)reward.AssetCategoryId;
		}
		Obj_Clear.SetActive(_missionData.status == uMissionListData.STATUS.CLEAR);
	}

	void OnClick_Self()
	{
		if (callback != null) callback(MissionData);
	}
}
