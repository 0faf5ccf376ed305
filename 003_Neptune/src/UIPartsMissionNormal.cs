/*
 * Fills one normal-mission row with the name, a category-based title and value caption, the
 * current value, the reward and a cleared mark. Boot stores the data and the callback. A row click
 * passes that data to the callback, and a second click handler opens the mission list dialog with
 * it. The three title and value labels are optional and are skipped when unassigned.
 */
using UnityEngine;
using System;

/// <summary>
/// スクロールコンポーネント
/// </summary>
public class UIPartsMissionNormal : MonoBehaviour
{
	// ミッション名
	[SerializeField] private UILabel Label_MissionName;
	[SerializeField] private UILabel Label_Title;
	[SerializeField] private UILabel Label_ValueTitle;
	[SerializeField] private UILabel Label_Value;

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

	uMissionNormalListData MissionData;

	/// <summary>
	/// カテゴリに応じてタイトル設定
	/// </summary>
	/// <param name="_category"></param>
	/// <returns></returns>
	private string Title(int _category)
	{
		var title = string.Empty;

		// Only categories 1, 2, 3 and 5 get a title; any other id, such as 4, leaves the empty
		// string.
		if (_category == 1)
		{
			title = "戦闘力";
		}
		else if(_category == 2) 
		{
			title = "エリアクリア";
		}
		else if(_category == 3)
		{
			title = "ランクアップ";
		}
		else if(_category == 5)
		{
			title = "フレンド";
		}

		return title;
	}

	/// <summary>
	/// カテゴリに応じてタイトル設定
	/// </summary>
	/// <param name="_category"></param>
	/// <returns></returns>
	private string ValueTitle(int _category)
	{
		var title = string.Empty;

		// Uses the same category ids as Title but returns captions for the value, so an unmapped
		// id again gives an empty caption.
		if (_category == 1)
		{
			title = "戦闘力";
		}
		else if(_category == 2) 
		{
			title = "エリアクリア数";
		}
		else if(_category == 3)
		{
			title = "ランク";
		}
		else if(_category == 5)
		{
			title = "フレンド数";
		}

		return title;
	}

	// 押下(受け取る時用に押下イベントを作っておく)
	public void Boot(uMissionNormalListData _missionData, Action<uMissionListData> _callback)
	{
		this.MissionData = _missionData;
		this.callback = _callback;
		this.Label_MissionName.text = _missionData.missionName;
		if (this.Label_Title)
		{
			this.Label_Title.text = Title(_missionData.normalMissionCategoryId);
		}
		if (this.Label_ValueTitle)
		{
			this.Label_ValueTitle.text = ValueTitle(_missionData.normalMissionCategoryId);
		}
		if (this.Label_Value)
		{
			// Only the current value is shown, with no maximum; 1500 becomes 1,500.
			this.Label_Value.text = _missionData.actionValue.ToString("#,0");
		}
		uRewardListData reward = _missionData.Reward;
		if (reward != null)
		{
			this.reward.AssetValue = reward.AssetValue;
			this.reward.AssetNum = reward.AssetNum;
			this.reward.AssetCategoryId = (int)reward.AssetCategoryId;
		}
		// Any status other than CLEAR hides the cleared mark.
		Obj_Clear.SetActive(_missionData.status == uMissionListData.STATUS.CLEAR);
	}
	
	void OnClick_Self()
	{
		if (callback != null) callback(MissionData);
	}

	void OnClick_MissionList()
	{
		// Opens the dialog on each click and hands it this row's data, which is null if Boot has
		// not run.
		var dialog = RsGUIManager.ReqDialog<UIDialogMissionList>("Mission/UIDialogMissionList");
		dialog.Boot(MissionData);
	}
}
