/*
 * A guild-battle dialog that lists usable abilities. Init fills the status view and the team-bonus
 * toggles from UIScreenGuildBattle.GvgStatus, registers itself as the table-view listener,
 * subscribes to the socket's ability-list callbacks and sends the request; OnTerminate
 * unsubscribes. Each response rebuilds the table once the canvas fade has finished, and canvas2
 * then animates the new cell widgets. Picking a cell checks the execute limit and tension. If BP
 * is short, it goes through a recovery dialog that resumes the action on success; otherwise it
 * opens a target list or sends the attack at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ギルバト中アビリティ一覧ダイアログ
/// </summary>
public class UIDialogGVGAbilityList : UIDialog, UITableViewListener
{
	[SerializeField]
	private UITableViewWrapper	TableView = null;
	[SerializeField]
	private GameObject			PartsPrefab = null;
	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UICanvasWidgetBase canvas2;
	[SerializeField]
	private UILabel			Label_NoData = null;
	[SerializeField]
	private UITable table;
	[SerializeField]
	private UIScrollView scroll;

	[SerializeField]
	[Header("Team Effect")]
	private UICompositeToggle Toggle_OverDrive;
	[SerializeField]
	private UILabel Label_OverDriveBonus;
	[SerializeField]
	private UIPartsCountDownTimer OverDriveTimer;
	[SerializeField]
	private UICompositeToggle Toggle_Chain;
	[SerializeField]
	private UILabel Label_ChainBonus;
	[SerializeField]
	[Header("Status")]
	private UIViewGVGUserSummary View_MyStatus;

	// ** 必須 ** このダイアログで選択を行う場合にセット
	public System.Action<APISocketCallbackGvGAbilityItem>	OnSelectCallback = null;

	/// <summary>
	/// A null value means an empty table, since NumberOfCell then returns 0 and
	/// CellForRowAtIndexPath returns null.
	/// </summary>
	List<APISocketCallbackGvGAbilityItem>	ListForTableView = null;
	/// <summary>
	/// Set in OnShown so that CreateAbilityList can wait for the fade to end.
	/// </summary>
	Coroutine CanvasCoroutine;
	/// <summary>
	/// Kept so that a later target selection closes this recovery dialog before opening the target
	/// list.
	/// </summary>
	private UIDialogRecovery dialogRecovery;

	protected override void OnStart()
	{
		base.OnStart();
		if (UIFaceGuildBattleHeader.Instance)
		{
			UIFaceGuildBattleHeader.Instance.SetFrontOf(this);
		}
	}

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();

		GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;
		GVGStatus.User targetUser = gvgStatus.MyStatus;
		GVGStatus.Team targetTeam = gvgStatus.MyTeam;

		// 現在のステータス
		if (View_MyStatus)
		{
			View_MyStatus.ApplyParam(targetUser);
		}

		// OverDrive
		if (targetTeam.InOverDrive)
		{
			Toggle_OverDrive.booleanValue = true;
			// The OverDrive bonus is always shown as a fixed "＋1".
			Label_OverDriveBonus.text = "＋1";
		}
		else
		{
			Toggle_OverDrive.booleanValue = false;
		}

		// 龍脈
		if (targetTeam.ChainBonusWin > 0)
		{
			Toggle_Chain.booleanValue = true;
			// For example, a ChainBonusWin of 3 shows "＋3".
			Label_ChainBonus.text = string.Format("＋{0}", targetTeam.ChainBonusWin);
		}
		else
		{
			Toggle_Chain.booleanValue = false;
		}

		// TableView の生成
		TableView.Listener = this;

		// リスト受信コール登録
		RsSingleton<UIAPISocketGvG>.Instance.OnReceiveAbilityListCallback += cbSuccessForAbilityList;
		// Both handlers are attached before the request is sent so the reply reaches this dialog,
		// and they stay attached for Refresh calls.
		RsSingleton<UIAPISocketGvG>.Instance.OnReceiveAbilityListErrorCallback += cbErrorForAbilityList;

		// リスト受信リクエスト
		RsSingleton<UIAPISocketGvG>.Instance.RequestAbilityList();

		yield break;
	}

	protected override void OnShown()
	{
		CanvasCoroutine = RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	protected override void OnTerminate()
	{
		RsSingleton<UIAPISocketGvG>.Instance.OnReceiveAbilityListCallback -= cbSuccessForAbilityList;
		RsSingleton<UIAPISocketGvG>.Instance.OnReceiveAbilityListErrorCallback -= cbErrorForAbilityList;
	}

	public void Refresh()
	{
		// リスト受信リクエスト
		RsSingleton<UIAPISocketGvG>.Instance.RequestAbilityList();
	}

	private void cbSuccessForAbilityList(APISocketCallbackGvGAbilityList abilityList)
	{
		RsUtil.StartCoroutineSafe(this, CreateAbilityList(abilityList));
	}

	private void cbErrorForAbilityList(APISocketErrorParam err)
	{
		// This default is used when err is null or its message equals string.Empty.
		string serverErrorMessage = "予期せぬエラーが発生しました";
		if (err != null && err.errorMessage != string.Empty)
		{
			serverErrorMessage = err.errorMessage;
		}

		RsSingleton<CommunicationErrorManager>.Instance.APIError(UIDialog.CommandType.OK, string.Empty, serverErrorMessage,
			(value) =>
			{
				// 強制リトライ
				RsGUIManager.RemoveDialogAllLastCall(true, false);
			},
			CommunicationErrorManager.APIERROR_TYPE.NETWORK_ERROR_1ST);// ここだけ再度リトライが許される
		return;
	}

	private IEnumerator CreateAbilityList(APISocketCallbackGvGAbilityList abilityList)
	{
		// CanvasCoroutine is null if OnShown has not run, and the list is then built without
		// waiting.
		if (CanvasCoroutine != null)
		{
			yield return CanvasCoroutine;
		}

		// この際テーブルをリセット
		ListForTableView = null;
		// TableView をリセットし、更新
		yield return TableView.Rebuild();

		// 作り直し
		if (abilityList.abilityList == null ||
			abilityList.abilityList.Count == 0)
		{
			if (Label_NoData)
			{
				Label_NoData.gameObject.SetActive(true);
			}
		}
		else
		{
			if (Label_NoData)
			{
				Label_NoData.gameObject.SetActive(false);
			}
			ListForTableView = abilityList.abilityList;
			// TableView をリセットし、更新
			yield return TableView.Rebuild();
		}

		// ウィジェットリストの更新
		canvas2.ClearTargetList(0, true);
		// The widgets come from the rebuilt table and replace the previous targets.
		canvas2.AddTargetList(0, TableView.GetWidgetList());
		canvas2.CanvasIn();
		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(true));
	}

	private void OnRecoveryComplete()
	{
		LogHelper.Log("UIDialogGVGAbilityList.OnRecoveryComplete()");
		Refresh();
	}

	/// <summary>
	/// ChildBoundsの変化
	/// </summary>
	private void OnChangeChildBounds()
	{
		RsUtil.StartCoroutineSafe(this, __OnChangeChildBounds());
	}

	/// <summary>
	/// Waiting one frame after Reposition lets the new layout settle before the scroll view is
	/// pulled back within bounds.
	/// </summary>
	private IEnumerator __OnChangeChildBounds()
	{
		table.Reposition();
		yield return null;
		scroll.RestrictWithinBounds(false);
	}

	private void OnClick_MyEffects()
	{
		UIDialogGVGAssistEffectSingle dialog = RsGUIManager.ReqDialog<UIDialogGVGAssistEffectSingle>("Guild/UIDialogGVGAssistEffectSingle");
		dialog.TargetUserId = UIScreenGuildBattle.GvgStatus.MyUserId;
	}

	void OnClick_SelectButton(APISocketCallbackGvGAbilityItem _item)
	{
		var abilityData = masterDataManager.Instance.GetAbilityData(_item.abilityId);
		int currentBP = UIScreenGuildBattle.GvgStatus.MyStatus.BP;
		int currentTension = UIScreenGuildBattle.GvgStatus.MyStatus.Tension;
		// 制限
		{
			// 残り回数０ならあきらめる
			if (_item.maxExecuteNum > 0 && _item.executeNum >= _item.maxExecuteNum)
			{
				UIDialogMsg.ShowDialogForKey("GVR_EXECUTE_LIMIT");
				return;
			}

			// Tensionが足りないときはあきらめる
			if (abilityData.Gauge > 0 && currentTension < abilityData.Gauge)
			{
				UIDialogMsg.ShowDialogForKey("GVR_TENSION_SHORTAGE");
				return;
			}
		}

		// Single-target abilities open UIDialogGVGTargetList with the ability data, and any other
		// target type sends RequestAttackEnemy with -1 and 0 as its first and third arguments.
		System.Action actRequest = () =>
		{
			// 使用タイプ別に
			if (abilityData.Target == AbilityData.eTarget.AllySingle)
			{
				// メンバー選択
				System.Action actOpenSelect = () =>
				{
					UIDialogGVGTargetList dialog = RsGUIManager.ReqDialog<UIDialogGVGTargetList>("Guild/UIDialogGVGTargetList");
					dialog.UseAbilityData = abilityData;
				};
				// If a recovery dialog was opened by this selection, it is closed through
				// CloseWithDialogMsg before the target list opens.
				if (dialogRecovery)
				{
					RsUtil.StartCoroutineSafe(this, this.dialogRecovery.CloseWithDialogMsg(actOpenSelect));
				}
				else
				{
					actOpenSelect();
				}
			}
			else if (abilityData.Target == AbilityData.eTarget.EnemySingle)
			{
				System.Action actOpenSelect = () =>
				{
					UIDialogGVGTargetList dialog = RsGUIManager.ReqDialog<UIDialogGVGTargetList>("Guild/UIDialogGVGTargetList");
					dialog.UseAbilityData = abilityData;
				};
				if (dialogRecovery)
				{
					RsUtil.StartCoroutineSafe(this, this.dialogRecovery.CloseWithDialogMsg(actOpenSelect));
				}
				else
				{
					actOpenSelect();
				}
			}
			else
			{
				int abilityID = abilityData.AbilityId;
				RsSingleton<UIAPISocketGvG>.Instance.RequestAttackEnemy(-1, abilityID, 0);
			}
		};

		System.Action actRequestRecovery = () =>
		{
			actRequest();
		};

		// 行動する
		// 回復ダイアログ呼ばれるので、回復終わった後に処理を続行してもらう
		if (abilityData.Cost > 0 && currentBP < abilityData.Cost && UIDialogRecovery.IsShowDialogGVG() == true)
		{
			bool bFlag = false;
			//経験値ドリンクとスタミナドリンクチェック
			uUserItemListData data = masterDataManager.Instance.GetUserItem(21);
			// Holding item 21 picks UIDialogRecovery; otherwise UIDialogStatusRecovery is used,
			// and both resume through actRequestRecovery.
			if (data != null && data.itemLife > 0)
			{
				bFlag = true;
			}
			
			if (bFlag == true)
			{
				//経験値ドリンク
				UIDialogRecovery dialog = RsGUIManager.ReqDialog<UIDialogRecovery>("QuestUI/UIDialogRecovery");
				dialog.RecoverySuccessAction = actRequestRecovery;
				dialog.TransitionFromLocation = masterDataManager.eTransitionFromLocation.GuildBattle;
				dialog.ItemCategory = ItemData.eItemEffectTargetRecovery.BP;
				dialog.PointNotEnoughFlg = true;
				dialogRecovery = dialog;
			}
			else
			{
				//StaminaDrinkダイアログ呼び出し
				System.Action<int> callback = x =>
				{
				};
				UIDialogStatusRecovery dialog = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, callback);
				dialog.Boot(false, actRequestRecovery);
			}
		}
		else
		{
			actRequest();
		}
	}

	#region UITableView
	///////////////////////////////////////////////////////////
	// UITableView
	///////////////////////////////////////////////////////////
	/// <summary>
	/// Number of cells needed for the table view. All cells will be the same height.
	/// </summary>
	public int NumberOfCell()
	{
		if (ListForTableView == null)
		{
			return 0;
		}
		return ListForTableView.Count;
	}

	/// <summary>
	/// Given a cell index, return an instance of your cell prior to calling UpdateCell on it.
	/// It is up to you to determine when to create vs. reuse (with UpdateCell) for efficiency.
	/// </summary>
	public GameObject CellForRowAtIndexPath(int index)
	{
		if (ListForTableView == null)
		{
			return null;
		}

		if (ListForTableView.Count <= index)
		{
			return null;
		}

		if (index < 0)
		{
			return null;
		}

		GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;
		if (gvgStatus == null)
		{
			return null;
		}

		// Each call creates a new prefab instance; cells are not reused.
		var createObj = GameObject.Instantiate(PartsPrefab) as GameObject;
		UIPartsGVGAbilityItem comp = createObj.GetComponent<UIPartsGVGAbilityItem>();
		comp.OnSelectCallback = OnClick_SelectButton;
		comp.OnChangeBoundsCallback = OnChangeChildBounds;

		// The displayed number is 1-based, and BP, tension and money are read from the status at
		// the moment the cell is created.
		comp.SetData(ListForTableView[index], index + 1,
			gvgStatus.MyStatus.BP,
			gvgStatus.MyStatus.Tension,
			gvgStatus.MyStatus.money);

		return createObj;
	}

	public void CellRemove(int index, GameObject obj)
	{
		Destroy(obj);
	}
	#endregion
}
