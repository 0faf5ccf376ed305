/*
 * Lists the avatar gacha themes as scrollable rows, one for each status in the master data avatar
 * list, filtered or ordered by a sort toggle. Init sets the theme id, starts the BGM and footer
 * buttons, then runs the API requests built by CreateRequestList_Init before SetView. SetView
 * starts CreateList after a one-second delay without waiting for it. Tapping a row fades to black
 * and opens the avatar gacha screen for that theme. The tap also stores the theme's version so
 * that its new flag clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenGachaAvatarList : UIScreenGachaBase
{
	[SerializeField]
	private GameObject MenuObject;

	[SerializeField]
	private UIGrid listGrid;

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private UIWidget widgetNote;

	[SerializeField]
	private UICompositeToggle Toggle_SortButton;

	[SerializeField]
	private UICanvasWidgetBase ListCanvas;

	/// <summary>
	/// Count of rows built by the last CreateList run; PlaySE_ListInOut schedules one sound per row
	/// from it, so it must be set before that call.
	/// </summary>
	private int m_listNum;

	protected override IEnumerator Init()
	{
		LogHelper.Log("AvatarGacha : Init");
		// The avatar gacha request in CreateRequestList_Init writes the same theme id directly.
		this.gachaThemeId = 2;
		this.SetInitScreen(SoundManager.BGM_ID._BGM059);
		yield return this.ApiAccess();
		yield return RsUtil.StartCoroutineSafe(this, this.SetView(true));
		yield break;
	}

	protected override void SetInitScreen(SoundManager.BGM_ID bgmId)
	{
		SoundManager.BgmCrossFade(bgmId, 1f, true, 1f);
		this.isAPIFinish = false;
		if (null == this.pocoBtn)
		{
			this.pocoBtn = UIPartsPocoSystem.Create(base.Panel_Footer, false);
			// Shifts the new button by minus the footer parent's local x and y, keeping z; the
			// null check means each button is created and shifted only once.
			RsUtil.SetLocalPos(this.pocoBtn.transform, new float?(this.pocoBtn.transform.localPosition.x - base.Panel_Footer.transform.parent.localPosition.x), new float?(this.pocoBtn.transform.localPosition.y - base.Panel_Footer.transform.parent.localPosition.y), new float?(this.pocoBtn.transform.localPosition.z));
		}
		if (null == this.backBtn)
		{
			this.backBtn = UIPartsCommonBack.Create(base.Panel_Footer, false, null);
			RsUtil.SetLocalPos(this.backBtn.transform, new float?(this.backBtn.transform.localPosition.x - base.Panel_Footer.transform.parent.localPosition.x), new float?(this.backBtn.transform.localPosition.y - base.Panel_Footer.transform.parent.localPosition.y), new float?(this.backBtn.transform.localPosition.z));
			this.backBtn.ForceSetButton("Gacha/UIScreenGachaTop", 14);
		}
	}

	protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
	{
		List<APIRequestBase> apiList = new List<APIRequestBase>();
		APIRequestUserMarquee item = new APIRequestUserMarquee();
		item.SetCategory(APIRequestUserMarquee.CATEGORY.GACHA_AVATAR);
		apiList.Add(item);
		APIRequestGachaAvatar apirequestGachaAvatar = new APIRequestGachaAvatar();
		apirequestGachaAvatar.gachaThemeId = 2;
		apiList.Add(apirequestGachaAvatar);
		APIRequestJobAvatarList apirequestJobAvatarList = new APIRequestJobAvatarList();
		apirequestJobAvatarList.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		apiList.Add(apirequestJobAvatarList);
		return apiList;
	}

	protected override IEnumerator SetView(bool _anim = true)
	{
		this.SetViewCristal();
		// Not awaited, so SetView returns at once and the rows appear about one second after the
		// canvas animation starts.
		RsUtil.StartCoroutineSafe(this, this.CreateList(1f));
		if (_anim)
		{
			if (null != base.AnimController)
			{
				base.AnimController.AnimationSequence();
			}
			if (null != base.canvas)
			{
				base.canvas.CanvasIn();
				RsUtil.StartCoroutineSafe(this, base.canvas.FadeIn(false));
			}
		}
		RsUtil.StartCoroutineSafe(this, this.SetViewCoroutine(_anim));
		yield break;
	}

	private IEnumerator CreateList(float _delay = 0f)
	{
		if (0f < _delay)
		{
			yield return new WaitForSeconds(_delay);
		}
		// Old rows are removed and destroyed before rebuilding; yielding one frame lets Unity's
		// deferred Destroy finish before new rows are added.
		if (0 < this.listGrid.GetChildList().Count)
		{
			using (List<Transform>.Enumerator enumerator = this.listGrid.GetChildList().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Transform child = enumerator.Current;
					this.listGrid.RemoveChild(child);
					UnityEngine.Object.Destroy(child.gameObject);
				}
			}
			yield return null;
		}
		List<UIWidget> listWidgetList = new List<UIWidget>();
		List<uGachaAvatarStatus> sortList = masterDataManager.Instance.GachaAvatar.avatarList;
		// Index 1 keeps only incomplete themes and index 2 only completed ones; any other index
		// copies the list so that sorting leaves the master data list untouched.
		if (1 == this.Toggle_SortButton.indexValue)
		{
			sortList = sortList.FindAll((uGachaAvatarStatus x) => !x.Completed);
		}
		else if (2 == this.Toggle_SortButton.indexValue)
		{
			sortList = sortList.FindAll((uGachaAvatarStatus x) => x.Completed);
		}
		else
		{
			sortList = new List<uGachaAvatarStatus>(sortList);
			// Puts incomplete themes before completed ones, e.g. [done A, open B] becomes [B, A];
			// List.Sort is unstable, so the order within each group isn't guaranteed.
			sortList.Sort(delegate(uGachaAvatarStatus x, uGachaAvatarStatus y)
			{
				if (x.Completed == y.Completed)
				{
					return 0;
				}
				if (x.Completed && !y.Completed)
				{
					return 1;
				}
				return -1;
			});
		}
		foreach (uGachaAvatarStatus status in sortList)
		{
			UIPartsGachaAvatarMenuList listPfb = RsGUIManager.CreateUI<UIPartsGachaAvatarMenuList>("Gacha/UIPartsGachaAvatarMenuList", this.listGrid.gameObject, true);
			// A row whose prefab fails to create is skipped, so the row count can be lower than
			// the sorted count.
			if (!(null == listPfb))
			{
				listPfb.TotalNum = status.displayAvatarNum;
				listPfb.HasNum = status.hasNumOnlyThisGacha;
				listPfb.IsComplete = status.Completed;
				listPfb.IsNew = this.IsNew(status.gachaThemeId);
				listPfb.GachaThemaId = status.gachaThemeId;
				listPfb.Callback = new Action<int>(this.OpenTopCallback);
				listPfb.SetView();
				listWidgetList.Add(listPfb.GetComponent<UIWidget>());
			}
		}
		LogHelper.Log("AvatarGacha : CreateList : listWidgetList.Count : " + listWidgetList.Count);
		this.listGrid.Reposition();
		this.scrollView.ResetPosition();
		// Replaces the canvas targets with the new widgets so that only current rows animate in.
		this.ListCanvas.ClearTargetList(0, true);
		this.ListCanvas.AddTargetList(0, listWidgetList, null, null);
		this.ListCanvas.CanvasIn();
		RsUtil.StartCoroutineSafe(this, this.ListCanvas.FadeIn(false));
		this.m_listNum = listWidgetList.Count;
		this.PlaySE_ListInOut();
		yield break;
	}

	/// <summary>
	/// A theme counts as new when the save data has no banner entry for it (negative index), or
	/// when its saved version is below the master version, e.g. saved 3 against master 4.
	/// </summary>
	private bool IsNew(int gachaThemeId)
	{
		short bannerIndex = RsSingleton<SaveDataManager>.Instance.SearchGachaBannerList(gachaThemeId, false);
		if (0 <= (int)bannerIndex)
		{
			GachaThemeData gachaThemeData = masterDataManager.Instance.GetGachaThemeData(gachaThemeId);
			if (RsSingleton<SaveDataManager>.Instance.localSaveData.gachaBannerVer[(int)bannerIndex] < gachaThemeData.Version)
			{
				return true;
			}
		}
		else
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Records the current master version and saves at once, so IsNew returns false for this theme
	/// until its version increases.
	/// </summary>
	private void CheckNew(int gachaThemeId)
	{
		if (this.IsNew(gachaThemeId))
		{
			GachaThemeData gachaThemeData = masterDataManager.Instance.GetGachaThemeData(gachaThemeId);
			if (null != gachaThemeData)
			{
				RsSingleton<SaveDataManager>.Instance.GachaBannerListAdd(gachaThemeId, gachaThemeData.Version);
				RsSingleton<SaveDataManager>.Instance.Save();
			}
		}
	}

	private void OpenTopCallback(int _gachaThemeId)
	{
		// The screen request and CheckNew run only after the 0.07-second black-out completes; the
		// new screen gets a clone of MainGachaTheme with its theme id set to the tapped row's.
		RsGUIManager.CameraFadeBlackOut(0.07f, delegate()
		{
			LogHelper.Log("AvatarGacha : OpenTopCallback");
			RsGUIManager.ReqScreen<UIScreenGachaAvatar>("Gacha/UIScreenGachaAvatar", true, false, false, delegate(UIScreenGachaAvatar screen)
			{
				screen.gachaTheme = MainGachaTheme.Clone();
				screen.gachaTheme.gachaThemeId = _gachaThemeId;
			});
			this.CheckNew(_gachaThemeId);
		}, false);
	}

	private void PlaySE_ListInOut()
	{
		float baseDelay = 0f;
		for (int i = 0; i < this.m_listNum; i++)
		{
			// Each row's sound waits for that row's own in-animation delay from the canvas;
			// baseDelay adds nothing while it is zero.
			float waitTime = this.ListCanvas.GetComponent<UICanvasWidgetBase>().GetWaitTime(i, false);
			RsUtil.StartCoroutineSafe(this, this.PlaySE(waitTime + baseDelay, "gacha_card_01"));
		}
	}

	private IEnumerator PlaySE(float _waitTime, string _id)
	{
		yield return new WaitForSeconds(_waitTime);
		SoundManager.SeStagingPlay(_id, 1f, false);
		yield break;
	}

	private void OnClick_Sort()
	{
		if (null != this.Toggle_SortButton)
		{
			// Cycles the toggle index with wraparound; with a toggleNum of 3, the index goes 0 to
			// 1 to 2 and back to 0.
			int indexValue = (this.Toggle_SortButton.indexValue + 1) % this.Toggle_SortButton.toggleNum;
			this.Toggle_SortButton.SetIndexValue(indexValue);
		}
		// Rebuilds with no delay, so the new filter shows at once.
		RsUtil.StartCoroutineSafe(this, this.CreateList(0f));
	}

	private void OnClick_News()
	{
		// Opens the detail dialog for this screen's theme id.
		base.OpenDialogDetail("新規追加武具", "AvatarGachaDetail", this.gachaThemeId);
	}

	private void OnClick_CardList()
	{
		RsGUIManager.ReqDialog("Gacha/UIDialogGachaDischargeCatalog", true, null, null, false);
	}

	protected override void OnClick(int count)
	{
	}

	protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		return null;
	}
}
