/*
 * Shows the exchange missions of category 4 together with how many of user item 72 the player
 * holds. Init starts a chain of three requests: the mission list, then the clear count, then the
 * detail. Only the detail success builds the rows, and any failure in the chain closes the dialog
 * through the back button. SetView is called right after the first request is sent, not after the
 * chain ends. OnReload fetches the detail again and updates the existing rows in place, matched by
 * mission id in partsDic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIDialogBlackCoinExchangeList :UIDialog {

	[SerializeField] private GameObject	dummyDataObj;
	[SerializeField] private UILabel    haveNumLabel;
	[SerializeField] private UITable	table;

	/// <summary>
	/// Maps normalMissionId to its row. CreateItemList fills it and UpdateItemList rebuilds it, so
	/// afterwards it holds only rows that are still in the table.
	/// </summary>
	Dictionary<int, UIPartsBlackCoinExchange> partsDic = new Dictionary<int, UIPartsBlackCoinExchange>();

	protected override IEnumerator Init()
	{
		GeMissionData();
		SetView();
		yield break;
	}

	protected override void OnReload()
	{
		UpdateItemList();
		SetView();

		base.OnReload();
	}
	private void GeMissionData()
	{
		var apiReq = new APIRequestMissionNormalList();
		APIAgent.Instance.Access<uMissionNormalList>(apiReq, cbSuccessMissionData, cbErrorMissionData);
	}

	private void cbSuccessMissionData(uMissionNormalList res)
	{
		var apiReq = new APIRequestMissionNormalClearCount();
		APIAgent.Instance.Access<uMissionClearCount>(apiReq, cbSuccessForClearCount, cbErrorMissionData);
	}

	private void cbErrorMissionData(APIError error)
	{
		OnClick_BackButton();
	}

	private void cbSuccessForClearCount(uMissionClearCount res)
	{
		var apiReq = new APIRequestMissionNormalDetail();
		apiReq.categoryId = 4;
		APIAgent.Instance.Access<uMissionNormalDetailList>(apiReq,cbSuccessForMissionDetail, cbErrorForMissionDetail);
	}

	private void cbSuccessForMissionDetail(uMissionNormalDetailList res)
	{
		CreateItemList();
	}

	private void cbErrorForMissionDetail(APIError error)
	{
		OnClick_BackButton();
	}

	private void SetView()
	{

		uUserItemListData data = masterDataManager.Instance.GetUserItem(72);
		int haveNum = 0;
		if(data != null)
			haveNum = data.itemLife;
		// A missing item record shows 0. N0 adds group separators, so 12345 shows as 12,345 in a
		// culture that uses commas.
		haveNumLabel.text = haveNum.ToString("N0");
	}

		
	private void CreateItemList()
	{
		// The barrier is hidden either after the last row is built or, for an empty list, after
		// the loop.
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		var htmlData = masterDataManager.Instance.UserMissionNormalDetailList;
		int allNum = htmlData.missionList.Count;
		int createCount = 0;
		foreach (var allData in htmlData.missionList)
		{
			if(table.gameObject == null)
			{
				return;
			}

			var uiParts = RsGUIManager.CreateUI<UIPartsBlackCoinExchange>(
				"Town/UIPartsBlackCoinExchange", table.gameObject, true);

			if (uiParts != null)
			{
				uiParts.MissionNormalDetailData = allData;
				uiParts.SetView();
				// Dictionary.Add throws if two missions share a normalMissionId.
				partsDic.Add(allData.normalMissionId, uiParts);
			}
			createCount++;

			// On the last mission a dummy object is appended as the final child, and only then is
			// the table repositioned, so the layout covers every row in one pass.
			if (createCount >= allNum)
			{
				var dmymissionGO = Instantiate(dummyDataObj) as GameObject;
				RsUtil.Attach(dmymissionGO, table.gameObject);
				table.Reposition();
				RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
			}
		}
		if (allNum == 0)
		{
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
		}
	}
		
	private void UpdateItemList()
	{
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		var apiReq = new APIRequestMissionNormalDetail();
		apiReq.categoryId = 4;
		APIAgent.Instance.Access<uMissionNormalDetailList>(apiReq, (uMissionNormalDetailList res) =>
			{
				var htmlData = masterDataManager.Instance.UserMissionNormalDetailList;
				Dictionary<int, UIPartsBlackCoinExchange> tmpDic = new Dictionary<int, UIPartsBlackCoinExchange>();
				int allNum = htmlData.missionList.Count;
				for (int i = 0; i < htmlData.missionList.Count; i++)
				{
					var allData = htmlData.missionList[i];
					if(partsDic.ContainsKey(allData.normalMissionId))
					{
						partsDic[allData.normalMissionId].MissionNormalDetailData = allData;
						partsDic[allData.normalMissionId].SetView();
						tmpDic.Add(allData.normalMissionId, partsDic[allData.normalMissionId]);
						// Removing matched rows leaves in partsDic only rows whose mission is gone
						// from the response, and the next loop destroys those. For example, rows
						// for ids 1, 2 and 3 with a response of 2, 3 and 5 keep 2 and 3, destroy
						// 1, and add no row for 5.
						partsDic.Remove(allData.normalMissionId);
					}
				}

				//一致するミッションIDが存在しない場合、
				//テーブルから削除
				foreach(var it in partsDic.Values)
				{
					Destroy(it.gameObject);
				}

				partsDic.Clear();
				partsDic = null;

				// tmpDic becomes the live map, so the next reload compares against the surviving
				// rows only.
				partsDic = tmpDic;

				RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
			},
			(error) =>
				{
					// On failure the barrier shown above is hidden after logging.
					LogHelper.Log("ミッション詳細取得失敗");
					RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
				}
		);
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
