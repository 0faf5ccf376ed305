/*
 * Lists the opponents the player can take revenge on, with the own status and team bonuses shown
 * above the list. Init fills the header from UIScreenGuildBattle.GvgStatus, subscribes to the
 * revenge-list socket callbacks and calls Reload to request the list. The success callback starts
 * Rebuild, which hands the history to the table view. The table view pulls rows through the
 * UITableViewListener methods at the end, reusing pooled cells, and each cell's revenge button
 * leads to OnClick_RevengeButton, which sends an attack request directly or after a BP recovery
 * dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGVGRevengeList : UIDialog, UITableViewListener
{
	[SerializeField] private UITableViewWrapper			TableView;
	/// <summary>
	/// Rows shown by the table view; null until the first response arrives, then the received
	/// history list.
	/// </summary>
	private List<APISocketCallbackGvGAttackHistoryItem>	ListForTableView;

	[SerializeField] private	UICanvasWidgetBase 		canvas;
	[SerializeField] private	UICanvasWidgetBase 		canvas2;
	[SerializeField] private	UIScrollView			scroll;
	[SerializeField] private	UILabel					labelNoData;

	// 気をつけるエリア
	[Header("Team Effect")]
	[SerializeField] private UICompositeToggle			Toggle_OverDrive;
	[SerializeField] private UILabel					Label_OverDriveBonus;
	[SerializeField] private UIPartsCountDownTimer		OverDriveTimer;
	
	[SerializeField] private UICompositeToggle			Toggle_Chain;
	[SerializeField] private UILabel					Label_ChainBonus;

	[Header("Status")]
	[SerializeField] private UIViewGVGUserSummary		View_MyStatus;

	protected override void OnStart()
	{
		base.OnStart();
		if(UIFaceGuildBattleHeader.Instance)
		{
			UIFaceGuildBattleHeader.Instance.SetFrontOf(this);
		}
	}

	protected override IEnumerator Init()
	{
		// The listener is set before Reload so the later Rebuild can query the row methods.
		TableView.Listener = this;

		canvas.CanvasIn();

		GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;

		// The status is null-checked here, as in the other dialogs.
		if(gvgStatus == null)
		{
			InitFailed();
			yield break;
		}
		GVGStatus.User targetUser = gvgStatus.MyStatus;
		GVGStatus.Team targetTeam = gvgStatus.MyTeam;

		if(View_MyStatus)
		{
			View_MyStatus.ApplyParam(targetUser);
		}
		
		// オーバードライブ中かどうか
		if(targetTeam.InOverDrive)
		{
			Toggle_OverDrive.booleanValue = true;
			// An active overdrive shows a fixed bonus label; when inactive only the toggle changes
			// and the label text is left as it was.
			Label_OverDriveBonus.text = "＋1";
		}
		else
		{
			Toggle_OverDrive.booleanValue = false;
		}
		
		// 現在補正値
		if(targetTeam.ChainBonusWin > 0)
		{
			Toggle_Chain.booleanValue = true;
			Label_ChainBonus.text = string.Format("＋{0}", targetTeam.ChainBonusWin);
		}
		else
		{
			Toggle_Chain.booleanValue = false;
		}

		// 復讐リスト取得
		RsSingleton<UIAPISocketGvG>.Instance.OnReceiveRevengeListCallback       += cbSuccessForRevengeUserList;
		RsSingleton<UIAPISocketGvG>.Instance.OnReceiveRevengeListErrorCallback  += cbErrorForRevengeUserList;
		Reload();

		yield break;
	}

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
    }

	protected override void OnTerminate()
	{
		RsSingleton<UIAPISocketGvG>.Instance.OnReceiveRevengeListCallback       -= cbSuccessForRevengeUserList;
		RsSingleton<UIAPISocketGvG>.Instance.OnReceiveRevengeListErrorCallback  -= cbErrorForRevengeUserList;
	}
	
	public void Reload()
	{
		// Hides the empty-list label and clears canvas2's first target group before each request,
		// so a reload starts without the previous widgets.
		labelNoData.gameObject.SetActive(false);
		canvas2.ClearTargetList(0, true);
		RsSingleton<UIAPISocketGvG>.Instance.RequestRevengeList();
	}

	private void cbSuccessForRevengeUserList(APISocketCallbackGvGRevengeList revengeList)
	{
		LogHelper.Log("=======対戦相手取得成功");
		
		// A missing or empty list shows the no-data label and still rebuilds, which leaves the
		// table view with zero rows.
		if(revengeList == null || revengeList.historyList == null || revengeList.historyList.Count == 0)
		{
			Debug.LogWarning("@@@@ OK2");
			labelNoData.gameObject.SetActive(true);
			RsUtil.StartCoroutineSafe(this, Rebuild(revengeList));
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, Rebuild(revengeList));
		}
	}

	private IEnumerator Rebuild(APISocketCallbackGvGRevengeList revengeList)
	{
		this.ListForTableView = revengeList != null ? revengeList.historyList : null;
		// Waits for the table view to rebuild, scrolled to the top, before reading its widgets.
		yield return TableView.Rebuild(0, true); // リフレッシュを最上部に戻す
		
		// 後ろで一気に追加する
		List<UIWidget> _targetList = new List<UIWidget>();
		int _cnt = 0;
		// At most the first five widgets are collected for the canvas2 fade-in.
		foreach(UIWidget _widget in TableView.GetWidgetList())
		{
			if(_cnt < 5)
			{
				_targetList.Add(_widget);
				_cnt++;
			}
			else
			{
				break;
			}
		}
		Debug.LogWarning("@@@@ _targetList.count = " + _targetList.Count);
		
		// 5個入ってたらウィジェトリストに入れる
		if(_targetList.Count == 0)
		{
			Debug.LogWarning("@@@@ OK1");
			labelNoData.gameObject.SetActive(true);
		}
		else
		{
			canvas2.AddTargetList(0, _targetList);
			canvas2.CanvasIn();
			RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(true));
		}
	}

	private void cbErrorForRevengeUserList(APISocketErrorParam err)
	{
		// Default message, replaced by the server's message when one is given and not empty.
		string msg = "予期せぬエラーが発生しました";
		if (err != null && err.errorMessage != string.Empty) {
			msg = err.errorMessage;
		}
		// Confirming the error dialog calls RsGUIManager.RemoveDialogAllLastCall.
		RsSingleton<CommunicationErrorManager>.Instance.APIError(
			UIDialog.CommandType.OK,
			string.Empty,
			msg,
			(int value) => { RsGUIManager.RemoveDialogAllLastCall(); },
			CommunicationErrorManager.APIERROR_TYPE.NETWORK_ERROR_1ST,
			true);
	}

	private void OnClick_MyEffects()
	{
		UIDialogGVGAssistEffectSingle dialog = RsGUIManager.ReqDialog<UIDialogGVGAssistEffectSingle>("Guild/UIDialogGVGAssistEffectSingle");
		dialog.TargetUserId = UIScreenGuildBattle.GvgStatus.MyUserId;
	}

	// 復讐ッッッッッ！！
	private void OnClick_RevengeButton(UIPartsGVGRevengeItem _v)
	{
		// The attack targets the history entry's user with the normal attack of the player's
		// current job, and passes the entry's guildbattleBattleHistoryId.
		Action actRequest = () =>
		{
			RsSingleton<UIAPISocketGvG>.Instance.RequestAttackEnemy(
				_v.HistoryItem.userId,
				masterDataManager.Instance.GetJobData(masterDataManager.Instance.UserJob.jobId).NormalAttack,
				_v.HistoryItem.guildbattleBattleHistoryId);
		};

		// Used after a stone recovery: it runs OnSuccess_Recovery first, then the attack request.
		Action actRecoverySuccess = () =>
		{
			OnSuccess_Recovery();
			actRequest();
		};

		// BPが足りないなら回復ダイアログ
		if(UIScreenGuildBattle.GvgStatus.MyStatus.BP < 20 &&
		   UIDialogRecovery.IsShowDialogGVG())
		{
			// 回復アイテム持っていたら消費アイテムで回復ダイアログを開く
			uUserItemListData item = masterDataManager.Instance.GetUserItem(21);
			if(item != null && item.itemLife > 0) // 所持アイテムで回復
			{
				UIDialogRecovery dialogSub = RsGUIManager.ReqDialog<UIDialogRecovery>("QuestUI/UIDialogRecovery");
				dialogSub.RecoverySuccessAction = actRequest;
				dialogSub.TransitionFromLocation = masterDataManager.eTransitionFromLocation.GuildBattle;
				dialogSub.ItemCategory = ItemData.eItemEffectTargetRecovery.BP;
				dialogSub.PointNotEnoughFlg = true;
			}
			else // ストーンで回復
			{
				UIDialogStatusRecovery dialogSub = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, (_isPositive) => {});
				dialogSub.Boot(false, actRecoverySuccess, true);
			}
		}
		else // 回復できているなら普通に処理してホーム画面へ
		{
			// With BP at 20 or more, or when the recovery dialog is not to be shown, the request
			// is sent right away.
			actRequest();
		}
	}

	// 回復成功
	private void OnSuccess_Recovery()
	{
		// Passes null to the socket's GBP recovery callback after a stone recovery.
		RsSingleton<UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryCallback(null);
	}

	//////////////////////////////////////////////////////////////////////
	// リストビュー用のデリゲート
	//////////////////////////////////////////////////////////////////////
	public int NumberOfCell()
	{
		// A null list, before any response, means no rows.
		if(ListForTableView == null)
		{
			return 0;
		}
		return ListForTableView.Count;
	}

	public GameObject CellForRowAtIndexPath(int index)
	{
		if(ListForTableView == null)
		{
			return null;
		}
		// Indexes past the end or below zero return null instead of a cell.
		if (ListForTableView.Count <= index)
		{
			return null;
		}
		if (index < 0)
		{
			return null;
		}

		UIPartsGVGRevengeItem target = null;

		// Cells returned through CellRemove are reactivated and reused; a new part is created only
		// when the pool is empty.
		if (TableView.HasPooledObj())
		{
			var obj = TableView.GetPooledObj();
			obj.SetActive(true);
			target = obj.GetComponent<UIPartsGVGRevengeItem>();
		}
		else
		{
			target = RsGUIManager.CreateUI<UIPartsGVGRevengeItem>("UIPartsGVGRevengeItem");
		}

		target.name = "UIPartsGVGRevengeItem" + index;

		APISocketCallbackGvGAttackHistoryItem param = ListForTableView[index];
		target.HistoryItem = param;
		target.ApplyParam();
		// The click handler is bound by method name and passes this cell to OnClick_RevengeButton.
		EventDelegate.Add(target.buttonRevenge.CallbackOnClick, new EventDelegate(this, "OnClick_RevengeButton", target));

		return target.gameObject;
	}
	
	public void CellRemove(int index, GameObject obj)
	{
		// Removed cells go back to the pool that CellForRowAtIndexPath draws from.
		TableView.AddObjToPool(obj);
	}
}
