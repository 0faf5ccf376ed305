/*
 * Lists the player's raid bosses in a table view that has two categories, normal and rare, chosen
 * by toggleGroupRaidCategory, where true means rare. Init uses the cached boss list or fetches it,
 * picks a starting category, and calls RefreshUI. RefreshUI updates the badge counts and starts
 * CreateRaidList, which merges, sorts and rebuilds the rows that NumberOfCell and
 * CellForRowAtIndexPath serve. Sorting, switching category and reloading each clear the message,
 * then fetch the list and free counts again. On success, they refresh the view unless a battle
 * button has already been pressed. m_isClick blocks repeated reloads until a rebuild finishes or a
 * fetch fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIDialogRaidList : UIDialog, UITableViewListener
{
	/// <summary>
	/// The alias text is what RefreshUI writes on the sort button.
	/// </summary>
	public enum SORT_TYPE
	{
		[RsEnumAlias("残り時間\n少ない順")]
		REMAIN_TIME,
		[RsEnumAlias("HP\n少ない順")]
		REMAIN_HP,
		[RsEnumAlias("チェイン\n残り時間")]
		REMAIN_CHAIN_TIME
	}

	[SerializeField]
	private UITableViewWrapper TableView;

	/// <summary>
	/// Assist bosses followed by owned bosses for the current category, after sorting. It is null
	/// until the first CreateRaidList, and NumberOfCell treats null as zero rows.
	/// </summary>
	private List<uUserRaidListData> ListForTableView;

	private SORT_TYPE SortType;

	[SerializeField]
	private UILabel Label_SortButton;

	[SerializeField]
	private UILabel Label_RaidNoneMessage;

	[SerializeField]
	private UICompositeToggle toggleGroupRaidCategory;

	[SerializeField]
	private UIPanel uiScrollView;

	[SerializeField]
	private UIBadgeHome Badge_NormalRaidCnt;

	[SerializeField]
	private UIBadgeHome Badge_RareRaidCnt;

	[SerializeField]
	private UIBadgeHome Badge_NormalRaidCntOff;

	[SerializeField]
	private UIBadgeHome Badge_RareRaidCntOff;

	[SerializeField]
	private UICompositeToggle Toggle_CloseOrHome;

	public bool QuestFlg;

	public bool HomeFlg;

	public Action mCallBack;

	private List<uUserRaidListData> newUserRaidList;

	private List<uUserRaidListData> userRaidList;

	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	/// <summary>
	/// Set by a battle button press and cleared only in Init. While set, finished list fetches no
	/// longer refresh the view.
	/// </summary>
	private bool clickFlag;

	/// <summary>
	/// Starts true so reloads are blocked until OnShown. It is set again when a reload starts and
	/// cleared when CreateRaidList finishes or the fetch fails.
	/// </summary>
	private bool m_isClick = true;

	protected override IEnumerator Init()
	{
		TableView.Listener = this;
		clickFlag = false;
		// When this check succeeds, the dialog does not open at all.
		if (RsSingleton<UISupporter>.Instance.CheckRareRaidEventOp(32))
		{
			InitFailed();
		}
		else
		{
			uRaidbossListData raidbossListData = null;
			if (masterDataManager.Instance.UserRaidbossList != null)
			{
				raidbossListData = masterDataManager.Instance.UserRaidbossList.raidbossList;
			}
			else
			{
				APIRequestRaidbossList request = new APIRequestRaidbossList();
				yield return APIAgent.Instance.Access(request, delegate(uUserRaidbossList res)
				{
					raidbossListData = masterDataManager.Instance.UserRaidbossList.raidbossList;
				}, delegate(APIError e)
				{
					// On a failed fetch, raidbossListData stays null, so the null test below ends
					// the coroutine after InitFailed.
					InitFailed();
				});
			}
			if (raidbossListData == null)
			{
				yield break;
			}
			int newRareRaidCnt = (raidbossListData.rareRaidList.assistRaidboss != null) ? raidbossListData.rareRaidList.assistRaidboss.FindAll((uUserRaidListData x) => !x.userAttackFlg).Count : 0;
			int newNormalRaidCnt = (raidbossListData.areaRaidList.assistRaidboss != null) ? raidbossListData.areaRaidList.assistRaidboss.FindAll((uUserRaidListData x) => !x.userAttackFlg).Count : 0;
			// Pools the row prefab for this dialog. OnDestroy releases the same name.
			RsGUIManager.PoolPrefabUI<UIPartsRaidList>("UIPartsRaidList");
			// Picks the starting tab in priority order: rare bosses not yet attacked, then normal
			// ones, then owned rare, then owned normal, then any rare assist, then any normal
			// assist, and normal as the fallback. For example, with no unattacked bosses but one
			// owned rare boss, the rare tab opens.
			if (0 < newRareRaidCnt)
			{
				toggleGroupRaidCategory.booleanValue = true;
			}
			else if (0 < newNormalRaidCnt)
			{
				toggleGroupRaidCategory.booleanValue = false;
			}
			else if (raidbossListData.rareRaidList.ownerRaidboss != null && 0 < raidbossListData.rareRaidList.ownerRaidboss.Count)
			{
				toggleGroupRaidCategory.booleanValue = true;
			}
			else if (raidbossListData.areaRaidList.ownerRaidboss != null && 0 < raidbossListData.areaRaidList.ownerRaidboss.Count)
			{
				toggleGroupRaidCategory.booleanValue = false;
			}
			else if (raidbossListData.rareRaidList.assistRaidboss != null && 0 < raidbossListData.rareRaidList.assistRaidboss.Count)
			{
				toggleGroupRaidCategory.booleanValue = true;
			}
			else if (raidbossListData.areaRaidList.assistRaidboss != null && 0 < raidbossListData.areaRaidList.assistRaidboss.Count)
			{
				toggleGroupRaidCategory.booleanValue = false;
			}
			else
			{
				toggleGroupRaidCategory.booleanValue = false;
			}
			RefreshUI(toggleGroupRaidCategory.booleanValue);
			if (HomeFlg)
			{
				Toggle_CloseOrHome.booleanValue = true;
			}
			canvasAnim.CanvasIn();
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		RsGUIManager.ReleasePrefabUI("UIPartsRaidList");
	}

	protected override void OnShown()
	{
		UIDialogLoadingBarrier.HideDialog();
		RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn());
		// Allows the first reload only once the dialog is shown.
		m_isClick = false;
	}

	private void ApiAccessRaidList()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestRaidbossList request = new APIRequestRaidbossList();
		requestList.Add(request);
		APIRequestRaidbossFreeCount request2 = new APIRequestRaidbossFreeCount();
		requestList.Add(request2);
		// Requests the boss list and free count together. Success only redraws from master data
		// through cbSuccessForRaidbossList.
		APIAgent.Instance.Access(requestList, delegate(uUserRaidbossList res)
		{
			cbSuccessForRaidbossList();
		}, delegate(APIError e)
		{
			cbErrorForRaidbossList();
		});
	}

	private void OnClick_Sort()
	{
		// Cycles from remaining time to HP, then to chain time, then back to remaining time. The
		// new order takes effect when the refetched list is rebuilt.
		switch (SortType)
		{
		case SORT_TYPE.REMAIN_TIME:
			SortType = SORT_TYPE.REMAIN_HP;
			break;
		case SORT_TYPE.REMAIN_HP:
			SortType = SORT_TYPE.REMAIN_CHAIN_TIME;
			break;
		default:
			SortType = SORT_TYPE.REMAIN_TIME;
			break;
		}
		ClearList();
		ApiAccessRaidList();
	}

	public void OnClick_Close()
	{
		// Leaving a DOOR quest from here turns off the short door animation before the normal
		// close.
		if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.DOOR)
		{
			RsSingleton<BattleManager>.Instance.doorInShortAnimation = false;
		}
		OnClick_BackButton();
	}

	private void OnClickRaidCategory()
	{
		bool booleanValue = true;
		// XOR with true flips the toggle, so every click switches between the normal and rare
		// tabs.
		toggleGroupRaidCategory.booleanValue ^= booleanValue;
		ClearList();
		ApiAccessRaidList();
	}

	private void OnClick_Reload()
	{
		if (!m_isClick)
		{
			m_isClick = true;
			ReloadRaidList();
		}
	}

	private void ReloadRaidList()
	{
		ClearList();
		ApiAccessRaidList();
	}

	private void cbSuccessForRaidbossList()
	{
		LogHelper.Log("cbSuccessForRaidbossList");
		if (!clickFlag)
		{
			RefreshUI(toggleGroupRaidCategory.booleanValue);
		}
	}

	private void cbErrorForRaidbossList()
	{
		LogHelper.Log("cbErrorForRaidbossList");
		m_isClick = false;
	}

	private void ClearList()
	{
		((Component)Label_RaidNoneMessage).gameObject.SetActive(false);
	}

	private void RefreshUI(bool isRare)
	{
		RsUtil.StartCoroutineSafe(this, CreateRaidList(isRare));
		uRaidbossListData raidbossList = masterDataManager.Instance.UserRaidbossList.raidbossList;
		// Badges count only assist bosses the player has not attacked yet. The on and off badges
		// of each category get the same count, so both toggle states agree.
		int rareRaidCount = (raidbossList.rareRaidList.assistRaidboss != null) ? raidbossList.rareRaidList.assistRaidboss.FindAll((uUserRaidListData x) => !x.userAttackFlg).Count : 0;
		int normalRaidCount = (raidbossList.areaRaidList.assistRaidboss != null) ? raidbossList.areaRaidList.assistRaidboss.FindAll((uUserRaidListData x) => !x.userAttackFlg).Count : 0;
		Badge_NormalRaidCnt.Boot(normalRaidCount);
		Badge_RareRaidCnt.Boot(rareRaidCount);
		Badge_NormalRaidCntOff.Boot(normalRaidCount);
		Badge_RareRaidCntOff.Boot(rareRaidCount);
		if ((bool)Label_SortButton)
		{
			Label_SortButton.text = RsEnumAliasExt.GetAlias(SortType);
		}
	}

	private IEnumerator CreateRaidList(bool isRare)
	{
		((Component)Label_RaidNoneMessage).gameObject.SetActive(false);
		uRaidbossListData raidListData = masterDataManager.Instance.UserRaidbossList.raidbossList;
		uUserRaidListCategory _raidCategory = null;
		_raidCategory = ((!isRare) ? raidListData.areaRaidList : raidListData.rareRaidList);
		ListForTableView = new List<uUserRaidListData>();
		if (_raidCategory.assistRaidboss != null)
		{
			ListForTableView.AddRange(_raidCategory.assistRaidboss);
		}
		if (_raidCategory.ownerRaidboss != null)
		{
			ListForTableView.AddRange(_raidCategory.ownerRaidboss);
		}
		// Bosses not yet attacked come first. Within each group, the order is ascending by HP, by
		// chain limit time, or by remaining seconds, depending on SortType. For example, two
		// unattacked bosses with HP 300 and 120 come out as 120 and then 300 under REMAIN_HP.
		ListForTableView.Sort(delegate(uUserRaidListData x, uUserRaidListData y)
		{
			if (x.userAttackFlg != y.userAttackFlg)
			{
				return x.userAttackFlg ? 1 : (-1);
			}
			if (SortType == SORT_TYPE.REMAIN_HP)
			{
				return x.raidbossHp - y.raidbossHp;
			}
			return (SortType == SORT_TYPE.REMAIN_CHAIN_TIME) ? (x.chainLimitTime - y.chainLimitTime) : (x.limitSecond - y.limitSecond);
		});
		if (ListForTableView != null && 0 < ListForTableView.Count)
		{
			((Component)Label_RaidNoneMessage).gameObject.SetActive(false);
		}
		else
		{
			// An empty category shows a message that matches the selected tab, and the table is
			// still rebuilt with zero rows.
			Label_RaidNoneMessage.text = ((!isRare) ? "出現中のレイドはいません" : "出現中のレアレイドはいません");
			((Component)Label_RaidNoneMessage).gameObject.SetActive(true);
		}
		yield return TableView.Rebuild();
		((Component)uiScrollView).GetComponent<UIScrollView>().ResetPosition();
		m_isClick = false;
	}

	private void OnClick_BattleButtonDelegate()
	{
		clickFlag = true;
		LogHelper.Log("OnClick_BattleButtonDelegate");
		if (mCallBack != null)
		{
			mCallBack();
		}
		// Outside quests, the dialog also clears its hidden event after running the callback.
		if (!QuestFlg)
		{
			OnHiddenEvent_Clear();
		}
	}

	public int NumberOfCell()
	{
		return (ListForTableView != null) ? ListForTableView.Count : 0;
	}

	public GameObject CellForRowAtIndexPath(int index)
	{
		if (ListForTableView == null)
		{
			return null;
		}
		// Indexes outside the list produce no cell.
		if (ListForTableView.Count <= index)
		{
			return null;
		}
		if (index < 0)
		{
			return null;
		}
		UIPartsRaidList partsRaidList;
		// Reuses a row returned through CellRemove when one is available, and only otherwise
		// builds a new one from the pooled prefab.
		if (TableView.HasPooledObj())
		{
			GameObject pooledObj = TableView.GetPooledObj();
			pooledObj.SetActive(true);
			partsRaidList = pooledObj.GetComponent<UIPartsRaidList>();
		}
		else
		{
			partsRaidList = RsGUIManager.CreateUI<UIPartsRaidList>("UIPartsRaidList");
		}
		((UnityEngine.Object)partsRaidList).name = "UIPartsRaidList" + index;
		uUserRaidListData raidData = ListForTableView[index];
		partsRaidList.UserRaidListData = raidData;
		partsRaidList.SetParam();
		// Every row, whether new or reused, is rewired to this dialog's battle and reload handlers
		// and the current QuestFlg.
		partsRaidList.mCallBack = OnClick_BattleButtonDelegate;
		partsRaidList.reloadCallBack = ReloadRaidList;
		partsRaidList.QuestFlg = QuestFlg;
		return ((Component)partsRaidList).gameObject;
	}

	public void CellRemove(int index, GameObject obj)
	{
		TableView.AddObjToPool(obj);
	}

	private void OnClick_Home()
	{
		// A METAL_RUSH quest type is cleared to NONE before leaving the raid for home.
		if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.METAL_RUSH)
		{
			RsSingleton<BattleManager>.Instance.questType = BattleManager.QUEST_TYPE.NONE;
		}
		RaidBattleManager.ExitRaid(true);
	}
}
