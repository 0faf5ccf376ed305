/*
 * Shows a chat overlay on top of the current screen, switching between guild chat, a list of world
 * chat boards and a single world chat board, with a panel that slides up to list stamps or fixed
 * phrases. Create builds it, Init hides every part and calls CanvasIn, and OpenChat raises the
 * panel depth and starts a coroutine that shows guild chat and fades in. Tab and list clicks set
 * CurrentActiveContent, whose setter refreshes the input controls, while CurrentEditMode records
 * which list the sliding panel shows. Closing fades out, restores the saved depth, unregisters the
 * back button and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIPartsTabChat : MonoBehaviour
{
	public enum eTabType
	{
		None,
		Mypage,
		GuildTop,
		GuildBattle,
	}

	/// <summary>
	/// Set by Init. GuildBattle shrinks the background and skips the barrier, the chat title and
	/// the guild chat repositioning.
	/// </summary>
	public eTabType TabType;

	private bool IsBattleMode
	{
		get
		{
			if (TabType == eTabType.GuildBattle) return true;

			return false;
		}
	}

	enum ActiveContent
	{
		GuildChat,
		WorldCategory,
		WorldChat,
	}

	enum EditMode
	{
		None,
		Stamp,
		Phrase,
	}

	/// <summary>
	/// Every assignment, even of the same value, reruns both input refresh methods, so the submit
	/// toggle, input area toggle and world chat collider always follow the current content.
	/// </summary>
	ActiveContent CurrentActiveContent { get { return __currentActiveContent; }
		set {
			__currentActiveContent = value;

			OnChange_Input();
			OnChange_InputArea();
		} }
	/// <summary>
	/// None means the stamp and phrase panel is closed; it is reset to None only after the close
	/// tween's 0.04 second wait.
	/// </summary>
	EditMode CurrentEditMode = EditMode.None;
	bool isGuildChatMode = true;

	[SerializeField]
	UICanvasWidgetBase canvas = null;
	[SerializeField]
	UISprite Barrier = null;
	[SerializeField]
	UISprite BarrierFooter = null;
	[SerializeField]
	GameObject Obj_GuildChatTitle = null;
	[SerializeField]
	GameObject Obj_PushBtn = null;

	/// <summary>
	/// When set, Create parents the chat under this panel and starts its depths at this panel's
	/// depth instead of attaching it to the current screen.
	/// </summary>
	public static UIPanel ParentPanel;
	[SerializeField]
	UISprite Sprite_MainBg = null;
	[SerializeField]
	UIPartsTabGuildChat Parts_GuildChat = null;
	[SerializeField]
	UIPartsTabWorldChatCategory Parts_WorldChatCategory = null;
	[SerializeField]
	UIPartsTabWorldChat Parts_WorldChat = null;
	[SerializeField]
	UIWidget Widget_GuildChatScroll = null;
	[SerializeField]
	GameObject Obj_StampPhrasePanel = null;
	[SerializeField]
	UIPartsChatStampList Parts_StampList = null;
	[SerializeField]
	UIPartsChatPhraseList Parts_PhraseList = null;
	[SerializeField]
	UICompositeToggle cToggleStampBtn = null;
	[SerializeField]
	UICompositeToggle cToggleMsgBtn = null;
	[SerializeField]
	GameObject Obj_InputSubmit = null;
	[SerializeField]
	UICompositeToggle Toggle_InputArea = null;
	[SerializeField]
	UICompositeToggle Toggle_SubmitBtn = null;
	[SerializeField]
	UIInput input = null;
	[SerializeField]
	GameObject Btn_PhraseEdit = null;

	[SerializeField]
	BoxCollider Col_WorldChat = null;
	ActiveContent __currentActiveContent;

	[SerializeField]
	GameObject footerInputArea = null;
	[SerializeField]
	UIButtonTween Button_Close = null;
	/// <summary>
	/// Amount returned by Parts_GuildChat.RePosition when the panel opens; CloseStampPhrasePanel
	/// passes its negative to undo the shift.
	/// </summary>
	float repositionDelta = 0.0f;

	[SerializeField]
	UIPanel MainPanel = null;
	/// <summary>
	/// Stays -1 until OpenAdjustDepth records the real depth for CloseAdjustDepth to restore.
	/// </summary>
	int MainPanelOrgDepth = -1;

	/// <summary>
	/// Set by OnClick_SelectBbs and cleared by OnClick_WorldCatBack, so the world tab reopens
	/// whichever of the two views was last shown.
	/// </summary>
	bool ChatIsLastInWorldTab; // WorldChatタブの最後が表示中のチャットかどうか

	/// <summary>
	/// The tab type is GuildBattle only when the current screen's runtime type is
	/// UIScreenGuildBattle; every other screen gives None.
	/// </summary>
	public static UIPartsTabChat Create()
	{
		UIBase iop;
		eTabType Type = eTabType.None;
		UIPartsTabChat parts;

		iop = RsGUIManager.currentUI;

		if (iop.GetType() == typeof(UIScreenGuildBattle))
		{
			Type = eTabType.GuildBattle;
		}
		if (ParentPanel != null)
		{
			parts = RsGUIManager.CreateUI<UIPartsTabChat>("UIPartsTabChat", ParentPanel, true);
			UIBase.NormalizePanelDepth(parts.gameObject, 0, ParentPanel.depth);
		}
		else
		{
			parts = RsGUIManager.CreateUI<UIPartsTabChat>("UIPartsTabChat", iop, true);
			// Offsets the chat by the negative of the screen's local position so it lines up with
			// the parent's origin; a screen at (100, -50) puts the chat at (-100, 50).
			if (iop.gameObject.transform.localPosition != Vector3.zero)
			{
				Vector3 pzPos = Vector3.zero;
				pzPos.x = iop.gameObject.transform.localPosition.x * -1f;
				pzPos.y = iop.gameObject.transform.localPosition.y * -1f;
				parts.gameObject.transform.localPosition = pzPos;
			}

			// Panel depths start one above the current screen's highest depth so the chat draws
			// over it.
			UIBase.NormalizePanelDepth(parts.gameObject, 0, iop.culculateMaxDepth() + 1);
			iop.culculateMaxDepth();
		}
		// Init must run before OpenChat, because the activation coroutine relies on TabType and on
		// Init having hidden every part.
		parts.Init(Type);
		parts.OpenChat();
		return parts;
	}

	public void Init(eTabType _tabType = eTabType.None)
	{
		this.TabType = _tabType;

		if (TabType == eTabType.GuildBattle)
		{
			// Moves the bottom edge up by 302 and the top edge down by 95; a bottom offset of 0
			// becomes 302.
			Sprite_MainBg.bottomAnchor.absolute = Sprite_MainBg.bottomAnchor.absolute + 302;
			Sprite_MainBg.topAnchor.absolute = Sprite_MainBg.topAnchor.absolute - 95;
			Sprite_MainBg.ResetAndUpdateAnchors();

			// The targets are cleared after the anchors are applied, so the shrunken layout stays
			// fixed instead of being stretched again.
			Sprite_MainBg.bottomAnchor.target = null;
			Sprite_MainBg.topAnchor.target = null;
			Widget_GuildChatScroll.topAnchor.absolute = -5;
			Widget_GuildChatScroll.ResetAndUpdateAnchors();
		}

		Barrier.gameObject.SetActive(false);
		Sprite_MainBg.gameObject.SetActive(false);
		Parts_GuildChat.gameObject.SetActive(false);
		// Back reference so the guild chat part can reach this tab.
		Parts_GuildChat.TabChat = this;
		Parts_WorldChat.gameObject.SetActive(false);
		Parts_WorldChatCategory.gameObject.SetActive(false);
		footerInputArea.gameObject.SetActive(false);
		Parts_StampList.gameObject.SetActive(false);
		Parts_PhraseList.gameObject.SetActive(false);

		if (Obj_GuildChatTitle) Obj_GuildChatTitle.SetActive(false);
		if (Obj_PushBtn) Obj_PushBtn.SetActive(false);

		canvas.CanvasIn();
	}

	public void OpenChat()
	{
		ActivateContent();
	}

	void OpenAdjustDepth()
	{
		if (TabType != eTabType.GuildBattle)
		{
			Barrier.gameObject.SetActive(true);
		}

		UIBase iop;
		iop = RsGUIManager.currentUI;

		// The main panel depth is saved before renormalizing so CloseAdjustDepth can put it back.
		MainPanelOrgDepth = MainPanel.depth;
		UIBase.NormalizePanelDepth(this.gameObject, 0, iop.culculateMaxDepth() + 1);
		iop.maxDepth = -1;
	}

	void CloseAdjustDepth()
	{
		Barrier.gameObject.SetActive(false);

		UIBase.NormalizePanelDepth(this.gameObject, 0, MainPanelOrgDepth);
		MainPanel.depth = MainPanelOrgDepth;
	}

	void OnClick_CloseButton()
	{
		DeactivateContent();
		// 既読処理
		RsSingleton<ChatManager>.Instance.ChatUnreadCnt = 0;
		APIRequestTeamBbsList api = new APIRequestTeamBbsList();
		APIAgent.Instance.AccessHidden<APIResponseBase>(api, (APIResponseBase res) => { }, (APIError e) => { });
	}

	void ActivateContent()
	{
		OpenAdjustDepth();
		RsUtil.StartCoroutineSafe(this, ActivateContentCoroutine());
	}

	public IEnumerator ActivateContentCoroutine()
	{
		Sprite_MainBg.gameObject.SetActive(true);

		footerInputArea.gameObject.SetActive(true);

		Parts_GuildChat.gameObject.SetActive(true);
		Parts_GuildChat.Init(IsBattleMode);
		// Players without team data get the footer barrier instead of the push button.
		if (masterDataManager.Instance.UserTeamInfoSimple == null || masterDataManager.Instance.UserTeamInfoSimple.teamData == null)
		{
			if (BarrierFooter != null) BarrierFooter.gameObject.SetActive(true);
		}
		else if (Obj_PushBtn) Obj_PushBtn.SetActive(true);

		if (TabType != eTabType.GuildBattle && Obj_GuildChatTitle) Obj_GuildChatTitle.SetActive(true);

		// The back button is registered only after the fade-in finishes.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));

		RsGUIManager.SetBackButton(Button_Close);
	}

	public void DeactivateContent()
	{
		RsUtil.StartCoroutineSafe(this, DeactivateCoroutine());
	}

	IEnumerator DeactivateCoroutine()
	{
		LogHelper.Log("dbg_log @@@@@ CCC");
		// The stamp and phrase panel is closed first so its slide-out and edit mode reset begin
		// before the fade.
		CloseStampPhrasePanel();

		Sprite_MainBg.bottomAnchor.target = null;
		Sprite_MainBg.topAnchor.target = null;

		// Parts are hidden, the depth restored and the back button unregistered only after the
		// fade-out finishes; destroying the object is the last step.
		canvas.CanvasOut();
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		Parts_GuildChat.gameObject.SetActive(false);
		Parts_WorldChat.gameObject.SetActive(false);
		Parts_WorldChatCategory.gameObject.SetActive(false);
		footerInputArea.gameObject.SetActive(false);
		CloseAdjustDepth();
		LogHelper.Log("dbg_log @@@@@ DDD");
		RsGUIManager.UnsetBackButton(Button_Close);

		Destroy(gameObject);
	}

	bool onInsertValidate(string text)
	{
		return InputMessageController.IsEnableChange(input, text);
	}

	void OnClick_GuildTab()
	{
		LogHelper.LogWarning("OnClick_GuildTab");
		// As in activation, players without team data get the footer barrier; the guild chat part
		// is initialized again on each tab press.
		if (masterDataManager.Instance.UserTeamInfoSimple == null || masterDataManager.Instance.UserTeamInfoSimple.teamData == null)
		{
			if (BarrierFooter != null) BarrierFooter.gameObject.SetActive(true);
		}
		Parts_WorldChatCategory.gameObject.SetActive(false);
		Parts_WorldChat.gameObject.SetActive(false);

		Parts_GuildChat.gameObject.SetActive(true);
		Parts_GuildChat.Init(IsBattleMode);
		isGuildChatMode = true;
		// Content is switched before the panel closes so the input refresh works on the guild chat
		// state.
		CurrentActiveContent = ActiveContent.GuildChat;
		CloseStampPhrasePanel();
	}

	void OnClick_WorldTab()
	{
		LogHelper.LogWarning("OnClick_WorldTab");
		if (BarrierFooter != null) BarrierFooter.gameObject.SetActive(false);
		Parts_GuildChat.gameObject.SetActive(false);
		// Returning to the open board skips Init, so the earlier board stays loaded; otherwise the
		// board list is rebuilt and its callback bound again.
		if (ChatIsLastInWorldTab)
		{
			Parts_WorldChatCategory.gameObject.SetActive(false);
			Parts_WorldChat.gameObject.SetActive(true);
			CurrentActiveContent = ActiveContent.WorldChat;
		}
		else
		{
			Parts_WorldChat.gameObject.SetActive(false);
			Parts_WorldChatCategory.gameObject.SetActive(true);
			Parts_WorldChatCategory.Init();
			Parts_WorldChatCategory.OnClickBbsCallback = OnClick_SelectBbs;
			CurrentActiveContent = ActiveContent.WorldCategory;
		}

		isGuildChatMode = false;
		CloseStampPhrasePanel();
	}

	void OnClick_SelectBbs(uCommunityBbs info)
	{
		ChatIsLastInWorldTab = true;

		Parts_WorldChatCategory.gameObject.SetActive(false);
		Parts_WorldChat.gameObject.SetActive(true);
		Parts_WorldChat.Init(info);
		// Binding the back callback here lets the board return to the list through
		// OnClick_WorldCatBack.
		Parts_WorldChat.OnClickBackCallback = OnClick_WorldCatBack;
		CurrentActiveContent = ActiveContent.WorldChat;
		SetInputAreaActive();
	}

	void OnClick_WorldCatBack()
	{
		ChatIsLastInWorldTab = false;

		Parts_WorldChat.gameObject.SetActive(false);
		Parts_WorldChatCategory.gameObject.SetActive(true);
		Parts_WorldChatCategory.Init();
		CurrentActiveContent = ActiveContent.WorldCategory;
		CloseStampPhrasePanel();
	}

	/// <summary>
	/// A second press on the same button closes the panel; otherwise the panel opens or switches to
	/// stamps.
	/// </summary>
	void OnClick_StampButton()
	{
		if (CurrentEditMode == EditMode.Stamp)
		{
			CloseStampPhrasePanel();
		}
		else
		{
			TweenPosition tp;
			// Slides the panel to y -320 in 0.04 seconds; from the closed y of -615 that gives
			// delta.y of 295, which shifts the guild chat list once the tween ends (not in guild
			// battle).
			tp = TweenPosition.Begin(Obj_StampPhrasePanel.gameObject, 0.04f, new Vector3(Obj_StampPhrasePanel.transform.localPosition.x, -320f));
			if (TabType != eTabType.GuildBattle)
			{
				Vector3 delta = tp.to - tp.from;
				tp.SetOnFinished(() => {
					if (Parts_GuildChat != null)
					{
						repositionDelta = Parts_GuildChat.RePosition(delta.y);
					}
				});
			}
			Parts_PhraseList.gameObject.SetActive(false);
			Parts_StampList.gameObject.SetActive(true);
			Parts_StampList.Init();
			Parts_StampList.OnClickStampCallback = OnClick_Stamp;
			CurrentEditMode = EditMode.Stamp;
			SetInputAreaActive();
		}
	}

	void OnClick_MsgButton()
	{
		if (CurrentEditMode == EditMode.Phrase)
		{
			CloseStampPhrasePanel();
		}
		else
		{
			TweenPosition tp;
			tp = TweenPosition.Begin(Obj_StampPhrasePanel.gameObject, 0.04f, new Vector3(Obj_StampPhrasePanel.transform.localPosition.x, -320f));
			if (TabType != eTabType.GuildBattle)
			{
				Vector3 delta = tp.to - tp.from;
				tp.SetOnFinished(() => {
					if (Parts_GuildChat != null)
					{
						repositionDelta = Parts_GuildChat.RePosition(delta.y);
					}
				});
			}
			Parts_StampList.gameObject.SetActive(false);
			Parts_PhraseList.gameObject.SetActive(true);
			Parts_PhraseList.Init();
			Parts_PhraseList.OnClickPhraseCallback = OnClick_Phrase;
			CurrentEditMode = EditMode.Phrase;
			SetInputAreaActive();
		}
	}

	void CloseStampPhrasePanel()
	{
		// With nothing open, only the input controls are refreshed and no tween runs.
		if (CurrentEditMode == EditMode.None)
		{
			SetInputAreaActive();
			return;
		}
		// Slides back to y -615, then undoes the earlier guild chat shift with -repositionDelta.
		TweenPosition tp = TweenPosition.Begin(Obj_StampPhrasePanel.gameObject, 0.04f, new Vector3(Obj_StampPhrasePanel.transform.localPosition.x, -615f));
		if (TabType != eTabType.GuildBattle)
		{
			Vector3 delta = tp.to - tp.from;
			tp.SetOnFinished(() => {
				if (Parts_GuildChat != null)
				{
					Parts_GuildChat.RePosition(-repositionDelta, true);
				}
			});
		}
		RsUtil.StartCoroutineSafe(this, CloseStampPhrasePanelCoroutine());
	}

	IEnumerator CloseStampPhrasePanelCoroutine()
	{
		// Waits for the 0.04 second tween, so a button press during the slide still sees the old
		// edit mode.
		yield return new WaitForSeconds(0.04f);
		CurrentEditMode = EditMode.None;
		SetInputAreaActive();
	}

	void OnClick_PhraseList()
	{
		RsGUIManager.ReqDialog("Chat/UIDialogChatFixedPhraseEditList", true, Parts_PhraseList.OnClose_PhraseEdit);
	}

	void OnChange_Input()
	{
		// The board list has no text entry, so submit is disabled and the text is left as it is.
		if (CurrentActiveContent == ActiveContent.WorldCategory)
		{
			Toggle_SubmitBtn.booleanValue = false;
			return;
		}
		else if (CurrentActiveContent == ActiveContent.WorldChat)
		{
			Toggle_InputArea.booleanValue = false;
		}

		// The text is corrected even on a world board; submit is enabled only if text remains
		// after correction.
		input.value = InputMessageController.CorrectUserInput(input.value);
		Toggle_SubmitBtn.booleanValue = !string.IsNullOrEmpty(input.value);
	}

	void OnChange_InputArea()
	{
		// On a world board the inline input area is hidden and the Col_WorldChat collider is
		// enabled instead.
		if (CurrentActiveContent == ActiveContent.WorldChat)
		{
			Toggle_InputArea.booleanValue = false;
			Col_WorldChat.enabled = true;
		}
		else
		{
			Toggle_InputArea.booleanValue = true;
			Col_WorldChat.enabled = false;
		}
	}

	void SetInputAreaActive()
	{
		// The board list takes precedence over the edit mode. The button toggles use index 2 for
		// the open list and 1 for the other, 0 for both when the panel is closed, and 1 for both
		// on the board list.
		if (CurrentActiveContent == ActiveContent.WorldCategory)
		{
			cToggleStampBtn.indexValue = 1;
			cToggleMsgBtn.indexValue = 1;
			Obj_InputSubmit.SetActive(true);
			Toggle_InputArea.booleanValue = false;
			Toggle_SubmitBtn.booleanValue = false;
			Btn_PhraseEdit.SetActive(false);
			Col_WorldChat.enabled = false;
		}
		else if (CurrentEditMode == EditMode.Stamp)
		{
			cToggleStampBtn.indexValue = 2;
			cToggleMsgBtn.indexValue = 1;
			Obj_InputSubmit.SetActive(true);
			Toggle_InputArea.booleanValue = false;
			Toggle_SubmitBtn.booleanValue = false;
			Btn_PhraseEdit.SetActive(false);
			Col_WorldChat.enabled = false;
		}
		else if (CurrentEditMode == EditMode.Phrase)
		{
			cToggleStampBtn.indexValue = 1;
			cToggleMsgBtn.indexValue = 2;
			Obj_InputSubmit.SetActive(true);
			Toggle_InputArea.booleanValue = false;
			Toggle_SubmitBtn.booleanValue = false;
			Btn_PhraseEdit.SetActive(true);
			Col_WorldChat.enabled = false;
		}
		else
		{
			// Only this branch, with the panel closed on a chat view, reads the text input to set
			// the toggles.
			cToggleStampBtn.indexValue = 0;
			cToggleMsgBtn.indexValue = 0;
			Obj_InputSubmit.SetActive(true);
			OnChange_Input();
			OnChange_InputArea();
			Btn_PhraseEdit.SetActive(false);
		}
	}

	void OnClick_SubmitButton()
	{
		// Empty text is ignored, and on the board list nothing is sent; the text is cleared only
		// after a send.
		if (string.IsNullOrEmpty(input.value))
		{
			return;
		}

		if (CurrentActiveContent == ActiveContent.GuildChat)
		{
			Parts_GuildChat.SendChatMessage(this.input.value);
			input.value = null;
		}
		else if (CurrentActiveContent == ActiveContent.WorldChat)
		{
			Parts_WorldChat.SendChatMessage(this.input.value);
			input.value = null;
		}
	}

	void OnClick_Stamp(ChatStampData _stamp)
	{
		// Stamps and phrases go to the active chat; on the board list they are dropped.
		if (CurrentActiveContent == ActiveContent.GuildChat)
		{
			Parts_GuildChat.SendChatStamp(_stamp);
		}
		else if (CurrentActiveContent == ActiveContent.WorldChat)
		{
			Parts_WorldChat.SendChatStamp(_stamp);
		}
	}

	void OnClick_Phrase(ChatFixedPhraseData _phrase)
	{
		if (CurrentActiveContent == ActiveContent.GuildChat)
		{
			Parts_GuildChat.SendChatMessage(_phrase.phrase);
		}
		else if (CurrentActiveContent == ActiveContent.WorldChat)
		{
			Parts_WorldChat.SendChatMessage(_phrase.phrase);
		}
	}

	void OnClick_WorldChatEdit()
	{
		if (CurrentActiveContent == ActiveContent.WorldChat)
		{
			// The dialog's text is sent to the world board only when it is confirmed through the
			// callback.
			var dialog = RsGUIManager.ReqDialog<UIDialogWorldChatEdit>("Chat/UIDialogWorldChatEdit");
			dialog.Callback = (text) => {
				Parts_WorldChat.SendChatMessage(text);
			};
		}
	}
}
