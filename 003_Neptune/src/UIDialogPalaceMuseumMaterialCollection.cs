/*
 * Shows a material list for one ability type, marking entries the user owns, with an owned/total
 * counter. CompleteNum and the coroutine each filter the master abilities the same way (JobId
 * above 0, matching type, id not 0, not hidden) and test membership in the user's ability id list.
 * These filters must stay identical for the counter to match the parts shown. Init starts on the
 * Action type, and a tab index plus one gives the type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// ダイアログ：宮殿　博物館　マテリアル図鑑
/// </summary>
public class UIDialogPalaceMuseumMaterialCollection : MonoBehaviour {
	#region UI変数
	[SerializeField] private UIGrid grid;
	[SerializeField] private UIScrollView scroll;
	[SerializeField] private UILabel labelTotalNum;
	#endregion

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		CreateMaterialList(AbilityData.eType.Action);
	}

	/// <summary>
	/// マテリアルリスト作成.
	/// </summary>
	public void CreateMaterialList (AbilityData.eType abilityType)
	{
		CompleteNum(abilityType);
		StopCoroutine("MakePartsCardListCoroutine");
		RsUtil.StartCoroutineSafe(this, "MakePartsCardListCoroutine", abilityType);
	}

	/// <summary>
	/// マテリアルのコンプリート数取得
	/// </summary>
	private void CompleteNum (AbilityData.eType abilityType)
	{
		int allCnt = 0;
		int haveCnt = 0;
		
		// Same filter as the coroutine uses to build the parts.
		List<AbilityData> masterAbilityList = masterDataManager.Instance.MasterAbilityList.FindAll(x => x.JobId > 0 && x.AbilityType == abilityType);
		uAbilityListData userAbilityList = masterDataManager.Instance.GetUserAbilityData(abilityType);
		// ユーザーマテリアル取得用
		List<int> userAbilityIdList = userAbilityList.abilityList;

		for(int i = 0; i < masterAbilityList.Count; i++)
		{
			// Entries with id 0 or the hidden flag are left out of both the owned and the total
			// count.
			if(masterAbilityList[i].AbilityId == 0 ||
			   masterAbilityList[i].HiddenFlg)
			{
				continue;
			}
			
			// Contains scans the user's id list once for each master entry.
			if(userAbilityIdList.Contains(masterAbilityList[i].AbilityId))
			{
				haveCnt++;
			}
			allCnt++;
		}
		// For example, 5 owned of 40 shown gives "マテリアル数\n5/40".
		labelTotalNum.text = "マテリアル数\n" + haveCnt + "/" + allCnt;
	}

	/// <summary>
	/// カードパーツの生成
	/// </summary>
	/// <returns></returns>
	private IEnumerator MakePartsCardListCoroutine(AbilityData.eType abilityType)
	{
		// 現在のパーツを削除.
		ClearPartsList();
		
		// The list is fetched again here instead of reusing CompleteNum's result, so both must
		// apply the same filter.
		List<AbilityData> _masterAbilitylList = masterDataManager.Instance.MasterAbilityList.FindAll(x => x.JobId > 0 && x.AbilityType == abilityType);
		uAbilityListData _userAbilityList = masterDataManager.Instance.GetUserAbilityData(abilityType);
		// ユーザーマテリアル取得用
		List<int> _userAbilityIdList = _userAbilityList.abilityList;
		bool isResetPosition = false;
		
		for(int i = 0; i < _masterAbilitylList.Count; i++)
		{
			if(_masterAbilitylList[i].AbilityId == 0 ||
			   _masterAbilitylList[i].HiddenFlg)
			{
				continue;
			}
			
			// One part per shown material; ownership is set on the part right away.
			UIPartsPalaceMuseumMaterial item = RsGUIManager.CreateUI<UIPartsPalaceMuseumMaterial>("Palace/UIPartsPalaceMuseumMaterial", grid.gameObject, true);
			item.MaterialId = _masterAbilitylList[i].AbilityId;
			item.MaterialType = _masterAbilitylList[i].AbilityType;

			if(_userAbilityIdList.Contains(_masterAbilitylList[i].AbilityId))
			{
				item.IsHave = true;
			}
			else
			{
				item.IsHave = false;
			}

			grid.Reposition();
			if(isResetPosition == false)
			{
				scroll.ResetPosition();
				isResetPosition = true;
			}

			// One part per frame; the scroll position was reset only after the first part.
			yield return new WaitForEndOfFrame();
		}
		grid.Reposition();
	}

	/// <summary>
	/// 現在のリストを削除
	/// </summary>
	private void ClearPartsList()
	{
		foreach(Transform child in grid.GetChildList())
		{
			child.parent = gameObject.transform;
			GameObject.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// タブ切替
	/// </summary>
	/// <param name="indexValue"></param>
	private void OnChange_AbilityType(int indexValue)
	{
		// Tab index 0 maps to the enum value 1, so the tabs must follow the enum order.
		AbilityData.eType type = (AbilityData.eType)(indexValue + 1);
		CreateMaterialList(type);
	}
}
