/*
 * Runs a sheet gacha: draws mark items on a sheet, a next-sheet panel can be swapped in, and a
 * fully hit sheet triggers a completion notice and a sheet change. Init awaits the starting API
 * batch and then SetView. SetView lays out both sheets, the timer and the draw button, then starts
 * SetViewCoroutine. That coroutine runs the base dialogs and handles completion.
 * ApiAccess_ChangeSheet posts the change together with a fresh sheet list. On success, ChangeSheet
 * fills the next-sheet widgets and plays AnimControllerSheet before releasing button_called. The
 * red and blue draw buttons set buttonBitIndex before OnClick so the confirm dialog carries it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIScreenGachaSheet : UIScreenGachaBase
{
	[SerializeField]
	private UILabel labelTimer_Days;

	[SerializeField]
	private UIPartsCommonGachaBtn commonGachaButton;

	[SerializeField]
	private UIWidget widgetSheet;

	[SerializeField]
	private TextMeshPro textMeshProSheetNo;

	[SerializeField]
	private UICompositeToggle toggleSheet_Darkness;

	[SerializeField]
	private UIPartsGachaSheetItem[] currentSheetItems;

	[SerializeField]
	private UIWidget widgetNextSheet;

	[SerializeField]
	private TextMeshPro textMeshProNextSheetNo;

	[SerializeField]
	private UICompositeToggle toggleNextSheet_Darkness;

	[SerializeField]
	private UIPartsGachaSheetItem[] nextSheetItems;

	[SerializeField]
	private GameObject nextSheet;

	[SerializeField]
	private AnimationTransformController AnimControllerSheet;

	/// <summary>
	/// Next step to draw, GachaStatus.setNum + 1: a setNum of 0 gives step 1.
	/// </summary>
	private int stepNum;

	private GachaLocalStepData gachaStepData;

	private uGachaBonus gachaBonus;

	/// <summary>
	/// Copy of the latest sheet's now list, replaced on each SetSheet call.
	/// </summary>
	private List<APIResponseGachaSheetItem> gachaSheetItems;

	/// <summary>
	/// Starts at 7 and is set to 6 or 5 by the draw buttons. It is passed to the confirm dialog
	/// only for multi-draws.
	/// </summary>
	private int buttonBitIndex = 7;

	protected override IEnumerator Init()
	{
		LogHelper.Log("SheetGacha : Init");
		SetInitScreen(SoundManager.BGM_ID._BGM078);
		m_gachaThemeId = gachaTheme.gachaThemeId;
		sceneId = 30;
		yield return ApiAccess();
		yield return RsUtil.StartCoroutineSafe(this, SetView());
	}

	/// <summary>
	/// marqueeId is assigned before the base list is built, and the sheet-specific requests are
	/// appended after it.
	/// </summary>
	protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
	{
		marqueeId = APIRequestUserMarquee.CATEGORY.GACHA_SHEET;
		List<APIRequestBase> requests = base.CreateRequestList_Init(gachaThemeId);
		requests.Add(new APIRequestGachaStatus
		{
			gachaThemeId = gachaThemeId
		});
		requests.Add(new APIRequestGachaSheetList
		{
			gachaThemeId = gachaThemeId
		});
		requests.Add(new APIRequestJobAvatarList
		{
			targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId
		});
		requests.Add(new APIRequestShopList
		{
			shopType = 2,
			shopIdList = new List<object>
			{
				44,
				45
			}
		});
		// The gachaSheetViewList constant supplies the item-to-slot order that SetSheet uses.
		requests.Add(new APIRequestDatabaseUnityConstList
		{
			unityKeyList = new List<string>
			{
				"gachaSheetViewList"
			}
		});
		return requests;
	}

	protected override IEnumerator SetView(bool _anim = true)
	{
		TopObject.SetActive(true);
		// Resets positions before each view: the current sheet at x 0 and opaque, the next sheet
		// off to the side at x 800 and transparent.
		if ((bool)widgetSheet)
		{
			RsUtil.SetLocalX(widgetSheet.transform, 0f);
			widgetSheet.alpha = 1f;
		}
		if ((bool)widgetNextSheet)
		{
			RsUtil.SetLocalX(widgetNextSheet.transform, 800f);
			widgetNextSheet.alpha = 0f;
		}
		SetViewCristal();
		isShowDialog = true;
		SetTimer();
		SetToggleTimer(1);
		SetChangeSheet();
		RsUtil.StartCoroutineSafe(this, SetSheet(currentSheetItems, textMeshProSheetNo, toggleSheet_Darkness));
		stepNum = masterDataManager.Instance.GachaStatus.setNum + 1;
		gachaStepData = masterDataManager.Instance.GetGachaLocalStepData(gachaThemeId, stepNum, true);
		LogHelper.Log(" ####################### gacha theme id : " + gachaThemeId + " step num : " + stepNum + " , " + multiCount);
		if (commonGachaButton != null)
		{
			commonGachaButton.SetCommonGachaBtn(this, multiCount, stepNum, true);
			// The draw button is hidden while the sheet is completed, since only a sheet change
			// can follow.
			commonGachaButton.gameObject.SetActive(!IsCompletedSheet());
		}
		if (_anim)
		{
			if ((bool)AnimController)
			{
				AnimController.AnimationSequence();
			}
			if (canvas != null)
			{
				canvas.CanvasIn();
				RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
			}
		}
		RsUtil.StartCoroutineSafe(this, SetViewCoroutine(_anim));
		yield break;
	}

	protected override IEnumerator SetViewCoroutine(bool _anim = true)
	{
		// The base dialogs finish first. isShowDialog is set again because that base coroutine may
		// clear it.
		yield return RsUtil.StartCoroutineSafe(this, base.SetViewCoroutine(_anim));
		isShowDialog = true;
		if (IsCompletedSheet())
		{
			bool _wait = true;
			string message = masterDataManager.Instance.MessageForKey("GACHA_SHEET_COMPLETED_MESSAGE");
			UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate
			{
				_wait = false;
			});
			while (_wait)
			{
				yield return null;
			}
			// A completed sheet is changed automatically once the notice is closed.
			yield return ApiAccess_ChangeSheet();
		}
		isShowDialog = false;
	}

	protected override void SetToggleTimer(int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
	{
		base.SetToggleTimer(startIndex, UIPartsGachaTimer.VIEW_TYPE.ENDTIME);
		stateTimer.labelRemainDays = labelTimer_Days;
	}

	/// <summary>
	/// Fills the given slot widgets from the current sheet list and sets the darkness from the hit
	/// count. A null list leaves everything unchanged.
	/// </summary>
	private IEnumerator SetSheet(UIPartsGachaSheetItem[] sheetItems, TextMeshPro textMeshPro, UICompositeToggle toggleDarkness)
	{
		APIResponseGachaSheetList gachaSheetList = masterDataManager.Instance.GachaSheetList;
		if (gachaSheetList == null)
		{
			yield break;
		}
		if (textMeshPro != null)
		{
			textMeshPro.text = $"<i>{gachaSheetList.sheetNum}</i>";
		}
		gachaSheetItems = new List<APIResponseGachaSheetItem>(gachaSheetList.now);
		List<int> viewList = masterDataManager.Instance.GachaSheetViewList.viewList;
		int count = 0;
		// Item i goes to slot viewList[i]: with viewList starting [3, 0], the first item fills
		// slot 3 and the second slot 0. For darkness, 5 hits with 4 toggle states give index 3.
		for (int i = 0; i < gachaSheetItems.Count; i++)
		{
			APIResponseGachaSheetItem item = gachaSheetItems[i];
			int index = viewList[i];
			if (item.isHit)
			{
				count++;
			}
			RsUtil.StartCoroutineSafe(this, sheetItems[index].SetItem(gachaThemeId, item));
		}
		if (toggleDarkness != null)
		{
			// The darkness level is the number of hit items, capped at the last toggle
			// state.
			toggleDarkness.SetIndexValue(Math.Min(count, toggleDarkness.toggleList.Count - 1));
		}
	}

	/// <summary>
	/// True only when the list is non-empty and every item is hit; a null or empty list counts as
	/// not completed.
	/// </summary>
	private bool IsCompletedSheet()
	{
		APIResponseGachaSheetList gachaSheetList = masterDataManager.Instance.GachaSheetList;
		if (gachaSheetList == null)
		{
			return false;
		}
		foreach (APIResponseGachaSheetItem item in gachaSheetList.now)
		{
			if (!item.isHit)
			{
				return false;
			}
		}
		return gachaSheetList.now.Count > 0;
	}

	/// <summary>
	/// The next-sheet panel appears when any pickup item is hit and the sheet is not yet completed.
	/// A null list leaves the panel as it was.
	/// </summary>
	private void SetChangeSheet()
	{
		APIResponseGachaSheetList gachaSheetList = masterDataManager.Instance.GachaSheetList;
		if (gachaSheetList != null)
		{
			bool active = false;
			foreach (APIResponseGachaSheetItem item in gachaSheetList.now)
			{
				if (item.isPickup && item.isHit)
				{
					active = true;
					break;
				}
			}
			if (IsCompletedSheet())
			{
				active = false;
			}
			nextSheet.SetActive(active);
		}
	}

	private Coroutine ApiAccess_ChangeSheet()
	{
		List<APIRequestBase> requests = new List<APIRequestBase>();
		requests.Add(new APIRequestGachaSheetChange
		{
			gachaThemeId = gachaThemeId
		});
		requests.Add(new APIRequestGachaSheetList
		{
			gachaThemeId = gachaThemeId
		});
		return APIAgent.Instance.Access<APIResponseGachaSheetChange>(requests, delegate
		{
			RsUtil.StartCoroutineSafe(this, ChangeSheet());
		}, delegate
		{
			// On API failure the button lock is released, because ChangeSheet will not run.
			button_called = false;
		}, false, false);
	}

	/// <summary>
	/// The next-sheet widgets are passed no darkness toggle. The button is released only after the
	/// sheet animation reports completion.
	/// </summary>
	private IEnumerator ChangeSheet()
	{
		SetChangeSheet();
		RsUtil.StartCoroutineSafe(this, SetSheet(nextSheetItems, textMeshProNextSheetNo, null));
		if (commonGachaButton != null)
		{
			commonGachaButton.gameObject.SetActive(!IsCompletedSheet());
		}
		if ((bool)AnimControllerSheet)
		{
			AnimControllerSheet.AnimationSequence();
			bool _wait = true;
			AnimControllerSheet.Callback = delegate
			{
				_wait = false;
			};
			while (_wait)
			{
				yield return null;
			}
		}
		button_called = false;
	}

	public void OnClick_DoTen_Red()
	{
		buttonBitIndex = 6;
		OnClick(multiCount);
	}

	public void OnClick_DoTen_Blue()
	{
		buttonBitIndex = 5;
		OnClick(multiCount);
	}

	/// <summary>
	/// Any count other than 1 is a multi-draw. The note text appears only for counts above 1 and
	/// uses the step's DialogText when step data exists, otherwise a fixed message.
	/// </summary>
	protected override void OnClick(int count)
	{
		if (!IsCalledButton())
		{
			UIDialogGachaCommonConfirm uIDialogGachaCommonConfirm = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, delegate
			{
				button_called = false;
				SetViewCristal();
			});
			if (uIDialogGachaCommonConfirm == null)
			{
				button_called = false;
				SetViewCristal();
			}
			else
			{
				uIDialogGachaCommonConfirm.gachaThemeId = m_gachaThemeId;
				uIDialogGachaCommonConfirm.m_IsMulti = count != 1;
				uIDialogGachaCommonConfirm.multiCount = count;
				uIDialogGachaCommonConfirm.callback = DoGacha;
				uIDialogGachaCommonConfirm.closeCallback = CloseDialogGacha;
				if (uIDialogGachaCommonConfirm.m_IsMulti)
				{
					uIDialogGachaCommonConfirm.buttonBitIndex = buttonBitIndex;
				}
				if (count > 1)
				{
					uIDialogGachaCommonConfirm.NoteText = ((gachaStepData != null) ? gachaStepData.DialogText : masterDataManager.Instance.MessageForKey("GACHA_SHEET_DIALOG_MESSAGE"));
				}
			}
			showDialog = uIDialogGachaCommonConfirm;
			isShowDialog = true;
		}
	}

	/// <summary>
	/// Appends status, sheet list and avatar list to the base draw batch, so the sheet is current
	/// when the view is rebuilt.
	/// </summary>
	protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		List<APIRequestBase> requests = base.CreateRequestList_DoGacha(_playCount, _assetValue);
		requests.Add(new APIRequestGachaStatus
		{
			gachaThemeId = gachaThemeId
		});
		requests.Add(new APIRequestGachaSheetList
		{
			gachaThemeId = gachaThemeId
		});
		requests.Add(new APIRequestJobAvatarList
		{
			targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId
		});
		return requests;
	}

	private void OnClick_News()
	{
		OpenDialogDetail("新規追加武具", "SheetGachaDetail", gachaThemeId);
	}

	/// <summary>
	/// On OK, button_called stays set until ChangeSheet or the API failure callback clears it; any
	/// other answer clears it at once.
	/// </summary>
	private void OnClick_ChangeSheet()
	{
		if (!IsCalledButton())
		{
			string message = masterDataManager.Instance.MessageForKey("GACHA_SHEET_CHANGE_CONFIRM_MESSAGE");
			UIDialogMsg dialog = UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.YesNo, delegate(int x)
			{
				if (x == RsCommandValue.OK)
				{
					ApiAccess_ChangeSheet();
				}
				else
				{
					button_called = false;
				}
			});
			dialog.SetButtons("OK", "キャンセル");
		}
	}
}
