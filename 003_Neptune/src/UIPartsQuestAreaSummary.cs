/*
 * Builds the stage overview for one quest area and forwards later updates to each stage entry.
 * Boot reads the area's stage list from master data and picks the layout that matches the stage
 * count through the stage toggle. It then creates one UIPartsQuestStageSummary per stage under
 * that layout's parent slots. Each entry is told whether its stage is cleared and whether the
 * area's clear reward is an ability asset. The update and aura methods loop over the entries Boot
 * created, so they must run after Boot.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartsQuestAreaSummary : MonoBehaviour
{
	/// <summary>背景の種類.</summary>
	public enum BG_TYPE
	{
		NORMAL = 0,
		SAKURA,
	}

	#region ComponentCache

	/// <summary>背景のトグル.</summary>
	[SerializeField]
	private UICompositeToggle bgToggle;
	/// <summary>ステージのトグル.</summary>
	[SerializeField]
	private UICompositeToggle stageToggle;

	#endregion//ComponentCache

	/// <summary>ステージごとのサマリーリスト.</summary>	
	private List<UIPartsQuestStageSummary> stageSummaryList;

	/// <summary>エリアID.</summary>
	private int areaId;
	/// <summary>ステージの数.</summary>
	private int stageNum;

	/// <summary>ステージのサマリーをぶら下げるオブジェクト.</summary>
	[SerializeField]
	private GameObject[] stage1Parent = new GameObject[1];
	/// <summary>ステージのサマリーをぶら下げるオブジェクト.</summary>
	[SerializeField]
	private GameObject[] stage2Parent = new GameObject[2];
	/// <summary>ステージのサマリーをぶら下げるオブジェクト.</summary>
	[SerializeField]
	private GameObject[] stage3Parent = new GameObject[3];
	/// <summary>ステージのサマリーをぶら下げるオブジェクト.</summary>
	[SerializeField]
	private GameObject[] stage4Parent = new GameObject[4];
	/// <summary>ステージのサマリーをぶら下げるオブジェクト.</summary>
	[SerializeField]
	private GameObject[] stage5Parent = new GameObject[5];

	#region LocalMethod

	/// <summary>
	/// ステージ数に合わせてぶら下げるゲームオブジェクトを取得する.
	/// </summary>
	private GameObject GetStageSummaryParent(int stageIndex)
	{
		// Any stage count other than 1, 2, 4 or 5 falls back to the three-slot layout.
		var stageSummaryObjectList = this.stage3Parent;
		switch (this.stageNum)
		{
			case 1:
				stageSummaryObjectList = this.stage1Parent;
				break;
			case 2:
				stageSummaryObjectList = this.stage2Parent;
				break;
			case 4:
				stageSummaryObjectList = this.stage4Parent;
				break;
			case 5:
				stageSummaryObjectList = this.stage5Parent;
				break;
		}

		// An index past the chosen layout's slots is logged and clamped to slot 0; with 6 stages
		// the 3-slot fallback is used, so stages 4 to 6 all land under slot 0.
		if (stageSummaryObjectList.Length <= stageIndex)
		{
			LogHelper.LogError("illigal stageIndex = " + stageIndex + ", stage num = " + stageSummaryObjectList.Length);
			stageIndex = 0;
		}
		return stageSummaryObjectList[stageIndex];
	}

	#endregion//LocalMethod

	#region InterfaceMethod

	/// <summary>
	/// 構築.
	/// </summary>
	public void Boot(int areaId, BG_TYPE bgType)
	{
		// Recreated on each Boot, so entries from an earlier Boot are no longer tracked by this
		// list.
		this.stageSummaryList = new List<UIPartsQuestStageSummary>();

		// 背景とステージ
		this.bgToggle.indexValue = 0;
		var questAreaList = masterDataManager.Instance.QuestAreaList;
		var questArea = questAreaList.areaList.Find(x => x.areaId == areaId);
		this.stageNum = questArea.stageList.Count;
		// The toggle index is zero-based, so an area with 3 stages selects toggle index 2.
		this.stageToggle.indexValue = this.stageNum - 1;

		var areaClearRewardData = masterDataManager.Instance.GetQuestAreaClearRewardData(areaId);
		// Computed once for the area and passed to every stage entry.
		bool isArtifact = areaClearRewardData.AssetCategoryId == masterDataManager.eAssetCategory.ABILITY;

		// ステージのサマリー
		for (int index = 0; index < this.stageNum; index++)
		{
			var stageSummary = RsGUIManager.CreateUI<UIPartsQuestStageSummary>(
					"Quest/UIPartsQuestStageSummary",
					this.GetStageSummaryParent(index));
			stageSummary.Boot(areaId, questArea.stageList[index].stageId, -1, false, isArtifact, questArea.stageList[index].stageStatus == uQuestStageListData.eStageStatus.Clear);
			this.stageSummaryList.Add(stageSummary);
		}
	}

	/// <summary>
	/// UIのスタートから制御.
	/// </summary>
	public void UpdateStageSummary(uQuestAreaList areaList, int nowStageId, bool isNowClear)
	{
		foreach (var stageSummary in this.stageSummaryList)
		{
			stageSummary.UpdateSummary(nowStageId, isNowClear);
		}
	}

	/// <summary>
	/// ステージオーラのOFF.
	/// </summary>
	public void OffCurrentAura()
	{
		foreach (var stageSummary in this.stageSummaryList)
		{
			stageSummary.OffCurrentAura();
		}
	}

	/// <summary>
	/// ステージオーラのON.
	/// </summary>
	public void OnCurrentAura()
	{
		foreach (var stageSummary in this.stageSummaryList)
		{
			stageSummary.OnCurrentAura();
		}
	}

	#endregion//InterfaceMethod
}
