/*
 * Shows the guild-battle target list: it reads the shared UIScreenGuildBattle.GvgStatus, sets the
 * header by the kind of ability in use, builds one row per member, and sends an attack or ability
 * request when a row or the cheer-all button is clicked. Init fills the header and team bonuses,
 * subscribes OnChanged to status changes and starts CreateList without waiting for it. OnChanged
 * repaints the header and the existing rows, and OnTerminate unsubscribes. When BP is below the
 * ability's cost, a recovery dialog comes first and the request runs after recovery succeeds. The
 * Barrier flag keeps a second click from starting another request while one is in progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class UIDialogGVGTargetList : UIDialog
{
	[SerializeField]
	UICanvasWidgetBase canvas = null;
	[SerializeField]
	UICanvasWidgetBase canvas2 = null;

	[SerializeField]
	UICompositeToggle	Toggle_Title	= null;

	[SerializeField]
	UILabel	Toggle_Message	= null;

	[SerializeField]
	UIButtonTween			Button_SwitchView	= null;
	[SerializeField]
	UILabel	Label_Switch	= null;

	[SerializeField]
	UIButtonTween			Button_CheerAll	= null;

	[SerializeField]
	UIScrollView	Scroll_TargetList	= null;
	[SerializeField]
	UIGrid	Grid_TargetList	= null;

	[SerializeField]
	UIPanel				EffectListPanel				= null;

	[Header("Team Effect")]

	[SerializeField]
	UICompositeToggle	Toggle_OverDrive	= null;
	[SerializeField]
	UILabel	Label_OverDriveBonus	= null;
	[SerializeField]
	UIPartsCountDownTimer	OverDriveTimer	= null;

	[SerializeField]
	UICompositeToggle	Toggle_Chain	= null;
	[SerializeField]
	UILabel	Label_ChainBonus	= null;

	[Header("Status")]

	[SerializeField]
	UIViewGVGUserSummary View_MyStatus = null;

	/// <summary>
	/// Set from outside before use; when null, ability 1 is used everywhere in this class,
	/// including the ability id sent in requests.
	/// </summary>
	public AbilityData UseAbilityData = null;

	/// <summary>
	/// Decides which view new rows start in and which text the switch label shows;
	/// OnClick_SwitchView flips it.
	/// </summary>
	bool IsDeckView = false;

	/// <summary>
	/// Set at the start of each click handler and cleared by the recovery cancel, by
	/// OnSuccess_Recovery, or as soon as UIDialogRecovery is opened; while it is true, clicks are
	/// ignored.
	/// </summary>
	bool Barrier = false;

	/// <summary>
	/// Holds every row made by CreateList so RefreshList and OnClick_SwitchView can reach them; 12
	/// is only the starting capacity.
	/// </summary>
	List<UIPartsGVGTargetItem> PartsRefs = new List<UIPartsGVGTargetItem>(12);

	protected override void OnStart()
	{
		base.OnStart();

		if ( UIFaceGuildBattleHeader.Instance )
			UIFaceGuildBattleHeader.Instance.SetFrontOf(this);
	}

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		GVGStatus status = UIScreenGuildBattle.GvgStatus;
		// A null status, or a status with no MyStatus (RefreshHeader returns false), ends Init
		// through InitFailed.
		if ( status == null )	{ InitFailed(); yield break; }

		if ( !RefreshHeader(status) ) { InitFailed(); yield break; }

		SetSwitchText();

		GVGStatus.User	targetUser		=	status.MyStatus;
		GVGStatus.Team	targetTeam		=	status.MyTeam;

		if ( View_MyStatus )
			View_MyStatus.ApplyParam(targetUser);


		if(targetTeam.InOverDrive) {
			Toggle_OverDrive.booleanValue = true;
			// The overdrive bonus label always reads +1; only the toggle depends on InOverDrive.
			Label_OverDriveBonus.text = "＋1";
		} else {
			Toggle_OverDrive.booleanValue = false;
		}

		// For example, ChainBonusWin 3 shows "＋3"; 0 or below turns the chain toggle off.
		if(targetTeam.ChainBonusWin > 0) {
			Toggle_Chain.booleanValue = true;
			Label_ChainBonus.text		= string.Format("＋{0}", targetTeam.ChainBonusWin);
		} else {
			Toggle_Chain.booleanValue = false;
		}

		// Subscribing here means any later status change repaints both the header and the rows.
		if ( UIScreenGuildBattle.GvgStatus != null )
			UIScreenGuildBattle.GvgStatus.OnChangedCallback += OnChanged;

		// Rows are built in a separate coroutine, so Init can finish before any row exists.
		RsUtil.StartCoroutineSafe(this, CreateList(status));
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	protected override void OnTerminate()
	{
		if ( UIScreenGuildBattle.GvgStatus != null )
			UIScreenGuildBattle.GvgStatus.OnChangedCallback -= OnChanged;
	}

	void OnChanged(GVGStatus gvgStatus)
	{
		RefreshHeader(gvgStatus);
		// Rows are only refreshed here, never added or removed, so membership changes after
		// CreateList do not appear.
		RefreshList(gvgStatus);
	}

	bool RefreshHeader(GVGStatus gvgStatus)
	{
		if ( gvgStatus == null )
			return false;

		GVGStatus.User myUser = gvgStatus.MyStatus;
		if ( myUser == null )
			return false;

		// Cases are tried in order: normal attack, cannon, cheer, enemy single or random target,
		// then everything else, and the first match sets title index 0 to 4. Only the cheer case
		// hides the view switch and shows cheer-all. If a message key is not found, the old text
		// stays.
		AbilityData abilityData = ( UseAbilityData != null ) ? UseAbilityData : masterDataManager.Instance.GetAbilityData( 1 );

		if ( abilityData.IsNormalAttack ) {
			Toggle_Title.indexValue = 0;
			SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_BATTLE_TARGET_SELECT");
			if ( message != null )
				Toggle_Message.text = message.Message;
			Button_SwitchView.gameObject.SetActive(true);
			Button_CheerAll.gameObject.SetActive(false);
		}
		else if ( abilityData.IsCannon ) {
			Toggle_Title.indexValue = 1;
			SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_BATTLE_SUPPORT_TARGET");
			if ( message != null )
				Toggle_Message.text = message.Message;
			Button_SwitchView.gameObject.SetActive(true);
			Button_CheerAll.gameObject.SetActive(false);
		}
		else if ( abilityData.IsCheer ) {
			Toggle_Title.indexValue = 2;
			SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_BATTLE_TP_MEMBER");
			if ( message != null )
				Toggle_Message.text = message.Message;
			Button_SwitchView.gameObject.SetActive(false);
			Button_CheerAll.gameObject.SetActive(true);
		}
		else if ( abilityData.Target == AbilityData.eTarget.EnemySingle ||
					abilityData.Target == AbilityData.eTarget.EnemyRandom ) {
			Toggle_Title.indexValue = 3;
			SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_BATTLE_ABILITY_TARGET");
			if ( message != null )
				Toggle_Message.text = message.Message;
			Button_SwitchView.gameObject.SetActive(true);
			Button_CheerAll.gameObject.SetActive(false);
		}
		else {
			Toggle_Title.indexValue = 4;
			SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_BATTLE_ABILITY_MEMBER");
			if ( message != null )
				Toggle_Message.text = message.Message;
			Button_SwitchView.gameObject.SetActive(true);
			Button_CheerAll.gameObject.SetActive(false);
		}

		return true;
	}

	IEnumerator CreateList(GVGStatus gvgStatus)
	{
		if ( gvgStatus == null )
			yield break;

		Dictionary<int,GVGStatus.User>	targetMembers	= null;
		// With no ability set, ability 1 stands in, as in the header and the battle request.
		AbilityData abilityData = ( UseAbilityData != null ) ? UseAbilityData : masterDataManager.Instance.GetAbilityData( 1 );

		// Only AllySingle abilities list the player's own members; every other target type lists
		// the opposing members.
		if ( abilityData.Target == AbilityData.eTarget.AllySingle )
			targetMembers	= gvgStatus.MyMembers;
		else
			targetMembers	= gvgStatus.VsMembers;

		if ( targetMembers == null )
			yield break;

		foreach (var itr in targetMembers.Values)
		{
			GVGStatus.User user = itr;

			// One row is created per frame because of the yield below, which spreads the work over
			// several frames.
			UIPartsGVGTargetItem parts = RsGUIManager.CreateUI<UIPartsGVGTargetItem>( "UIPartsGVGTargetItem", Grid_TargetList.gameObject, true );
			parts.SetData( user, abilityData, IsDeckView );

			PartsRefs.Add(parts);

			parts.OnClickCallback = (x) => { OnClick_BattleButton(x); };

			yield return null;
		}

		// The grid is repositioned twice with a frame between the calls, and the second canvas
		// fades in only after that.
		Grid_TargetList.Reposition();
		yield return null;
		Grid_TargetList.Reposition();
		yield return null;

		canvas2.CanvasIn();
		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
	}

	bool RefreshList(GVGStatus gvgStatus)
	{
		if ( gvgStatus == null )
			return false;

		Dictionary<int,GVGStatus.User>	targetMembers	= null;
		AbilityData abilityData = ( UseAbilityData != null ) ? UseAbilityData : masterDataManager.Instance.GetAbilityData( 1 );

		if ( abilityData.Target == AbilityData.eTarget.AllySingle )
			targetMembers	= gvgStatus.MyMembers;
		else
			targetMembers	= gvgStatus.VsMembers;

		// targetMembers is only checked for null here; the rows already in PartsRefs are what get
		// refreshed.
		if ( targetMembers == null )
			return false;

		foreach ( UIPartsGVGTargetItem parts in PartsRefs )
			parts.Refresh(abilityData);

		return true;
	}

	void OnClick_MyEffects()
	{
		UIDialogGVGAssistEffectSingle dialog = RsGUIManager.ReqDialog<UIDialogGVGAssistEffectSingle>( "Guild/UIDialogGVGAssistEffectSingle" );
		dialog.TargetUserId = UIScreenGuildBattle.GvgStatus.MyUserId;
	}

	void OnClick_SwitchView()
	{
		IsDeckView = !IsDeckView;

		// The new mode goes to every row first, and then the label is updated to match.
		foreach ( UIPartsGVGTargetItem parts in PartsRefs )
			parts.SwitchView(IsDeckView);

		SetSwitchText();
	}

	void SetSwitchText()
	{
		if ( IsDeckView )
			Label_Switch.text = "発動効果";
		else
			Label_Switch.text = "ステータス";
	}

	void OnClick_CheerAll()
	{
		if ( Barrier )
			return;
		Barrier = true;

		// Cheer-all always uses ability 161 and sends target id -1, whatever UseAbilityData holds.
		AbilityData abilityCheer = masterDataManager.Instance.GetAbilityData(161);

		System.Action actRequest = () =>
		{
			RsSingleton<UIAPISocketGvG>.Instance.RequestAttackEnemy(-1, abilityCheer.AbilityId, 0);
		};

		System.Action success = () =>
		{
			OnSuccess_Recovery();
			actRequest();
		};


		// 応援のBPが足りているかいないかで表示がかわる
		if (abilityCheer.Cost > 0
			&& UIScreenGuildBattle.GvgStatus.MyStatus.BP < abilityCheer.Cost
			&& UIDialogRecovery.IsShowDialogGVG())
		{
			uUserItemListData haveItem = masterDataManager.Instance.GetUserItem(21);
			// 不完全ゲノム所有しているかどうか
			if (haveItem != null && haveItem.itemLife > 0)
			{
				// When item 21 is held (itemLife above 0), UIDialogRecovery is given actRequest as
				// its success action, and Barrier is cleared right away rather than after
				// recovery.
				UIDialogRecovery dialog = RsGUIManager.ReqDialog<UIDialogRecovery>("QuestUI/UIDialogRecovery", true);
				dialog.RecoverySuccessAction = actRequest;
				dialog.TransitionFromLocation = masterDataManager.eTransitionFromLocation.GuildBattle;
				dialog.ItemCategory = ItemData.eItemEffectTargetRecovery.BP;
				dialog.PointNotEnoughFlg = true;
				Barrier = false;
			}
			else
			{
				System.Action<int> cancel = (int x) => 
				{
					Barrier = false;
				};
				// Otherwise the status recovery dialog opens; cancelling clears Barrier, and on
				// success OnSuccess_Recovery runs before the cheer request.
				UIDialogStatusRecovery dialog = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, cancel);
				dialog.Boot(false, success);
			}
		}
		else
		{
			// On this direct path, Barrier stays set after the request is sent.
			actRequest();
		}		
	}

	void OnClick_BattleButton( UIPartsGVGTargetItem _v)
	{
		if ( Barrier )
			return;
		Barrier = true;

		System.Action actRequest = () =>
		{
			// The request first unsubscribes OnChanged, so status changes after the request no
			// longer repaint this dialog.
			if ( UIScreenGuildBattle.GvgStatus != null )
				UIScreenGuildBattle.GvgStatus.OnChangedCallback -= OnChanged;
			if (UseAbilityData != null) {
				RsSingleton<UIAPISocketGvG>.Instance.RequestAttackEnemy(_v.TargetUserId, UseAbilityData.AbilityId, 0);
			} else {
				RsSingleton<UIAPISocketGvG>.Instance.RequestAttackEnemy(_v.TargetUserId, 1, 0);
			}
		};

		System.Action success = () =>
		{
			// Unlike cheer-all, the attack request is sent before OnSuccess_Recovery runs.
			actRequest();
			OnSuccess_Recovery();
		};

		// 能力のBPが足りているかいないかで表示がかわる
		AbilityData abilityData = ( UseAbilityData != null ) ? UseAbilityData : masterDataManager.Instance.GetAbilityData( 1 );
		// The same BP check as cheer-all, but it uses the current ability's cost (ability 1 when
		// UseAbilityData is null).
		if (abilityData.Cost > 0
			&& UIScreenGuildBattle.GvgStatus.MyStatus.BP < abilityData.Cost
			&& UIDialogRecovery.IsShowDialogGVG())
		{
			uUserItemListData haveItem = masterDataManager.Instance.GetUserItem(21);
			// 不完全ゲノム所有しているかどうか
			if (haveItem != null && haveItem.itemLife > 0)
			{
				UIDialogRecovery dialog = RsGUIManager.ReqDialog<UIDialogRecovery>("QuestUI/UIDialogRecovery", true);
				dialog.RecoverySuccessAction = actRequest;
				dialog.TransitionFromLocation = masterDataManager.eTransitionFromLocation.GuildBattle;
				dialog.ItemCategory = ItemData.eItemEffectTargetRecovery.BP;
				dialog.PointNotEnoughFlg = true;
				Barrier = false;
			}
			else
			{
				System.Action<int> cancel = (int x) => 
				{
					Barrier = false;
				};
				UIDialogStatusRecovery dialog = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, cancel);
				dialog.Boot(false, success);
			}
		}
		else
		{
			actRequest();
		}
	}

	void OnSuccess_Recovery()
	{
		// Fires the socket's recovery callback with null, then lets clicks through again.
		RsSingleton<UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryCallback.Invoke(null);
		Barrier = false;
	}

	//================================================
	//	EOF
	//================================================
}
