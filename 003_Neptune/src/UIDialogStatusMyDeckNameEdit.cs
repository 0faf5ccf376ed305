/*
 * Renames the attack or defense deck selected in statusWork.deckEditData. Initialize must be
 * called from outside: it fills the title, info and name fields from the selected deck and sets
 * m_isInitialized, which Init waits on before showing the canvas. Applying stores the name locally
 * and sends APIRequestDeckNameEdit. On success, EndCallback runs once, the dialog closes and a
 * confirmation appears; on failure, an error message is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogStatusMyDeckNameEdit : UIDialog
{

	[SerializeField]
	private UILabel labelInputName;
	

	[SerializeField]
	private UIInput inputNewName;

	[SerializeField]
	private UILabel labelTitle;
	
	[SerializeField]
	private UILabel labelInfo;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	private int m_DeckNum;

	private bool m_isInitialized = false;

	public System.Action EndCallback;

	/// <summary>
	/// Returns an empty string for any deck kind other than ATTACK or DEFENSE, leaving only the
	/// suffix in the title and info text.
	/// </summary>
	private string GetKindName()
	{
		switch(masterDataManager.statusWork.deckEditData.SelectingDeckKind)
		{
			case uUserCardDeck.DECK_KIND.ATTACK:
				return "武器";
			case uUserCardDeck.DECK_KIND.DEFENSE:
				return "防具";
		}
		return string.Empty;
	}
	public void Initialize()
	{
		// 現状のデータを取ってくる
		m_isInitialized = false;
		
		
		LogHelper.Log(">@>@>@>@> SelectingDeckNum : " + masterDataManager.statusWork.deckEditData.SelectingDeckNum);

		// ユーザーデータを取得
		var _userDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck( masterDataManager.statusWork.deckEditData.SelectingDeckNum, masterDataManager.statusWork.deckEditData.SelectingDeckKind);
		
		labelTitle.text = GetKindName() + "デッキ名変更";
		labelInfo.text = GetKindName() + "デッキ名を入力してください";
		LogHelper.Log(">@>@>@>@> _userDeck.DeckNum : " + _userDeck.DeckNum);
		// This number is sent in the request, while the local rename in OnClick_ApplyButton uses
		// SelectingDeckNum.
		m_DeckNum = (int)_userDeck.DeckNum;
		labelInputName.text = _userDeck.DeckName;
		inputNewName.value = _userDeck.DeckName;
		
		// 初期化成功
		m_isInitialized = true;
	}

	// Use this for initialization
	protected override IEnumerator Init()
	{
		// Init waits one frame at a time; if Initialize is never called, the canvas is never
		// shown.
		while(!m_isInitialized)
		{
			yield return null;
		}

		// 表示
		canvas.CanvasIn();		
		yield break;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	private void OnClick_ApplyButton()
	{
		// 最初に名前を変更
		masterDataManager.Instance.UserCardDeckInfo.setDeckName(masterDataManager.statusWork.deckEditData.SelectingDeckNum, masterDataManager.statusWork.deckEditData.SelectingDeckKind, labelInputName.text);
		// 送信
		CommandDeckEdit();
	}
	private void OnClick_CloseButton()
	{
		OnClick_BackButton();
	}
	
	/// <summary>
	/// コメントに入力変化があったとき
	/// </summary>
	public void CommentChanged()
	{
		LogHelper.Log("UserComment=" + inputNewName.value);

		// 入力風整形
		string correctStr = inputNewName.value;
		// Each edit replaces the input with its single-line corrected form.
		correctStr = InputMessageController.CorrectUserInputSingleLine(correctStr);
		inputNewName.value = correctStr;
	}
	
	private void CommandDeckEdit()
	{
		APIAccessParameter accessParam = masterDataManager.Instance.UserCardDeckInfo.CreateAccessParameter();
		
		APIRequestDeckNameEdit request = new APIRequestDeckNameEdit();
		request.deckType = (int)masterDataManager.statusWork.deckEditData.SelectingDeckKind;
		request.deckNum = m_DeckNum;
		// The new name is read from labelInputName rather than from inputNewName.value.
		request.deckName = labelInputName.text;

		APIAgent.Instance.Access(request, (APIResponseBase res) =>
		{
			// When errorListKey is set, nothing happens and the dialog stays open.
			if(res.errorListKey == null )
			{
				OnSuccess_DeckEdit();
			}
			else
			{
			}
		}, (e) =>
		{
			OnFailed_DeckEdit();
		});
	}
	
	private void OnSuccess_DeckEdit()
	{
		var DeckData = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, masterDataManager.statusWork.deckEditData.SelectingDeckKind);
		if(EndCallback != null)
		{
			EndCallback();
			// Cleared after the call so that a later success does not fire it again.
			EndCallback = null;
		}
		OnClick_BackButton();

		// ok表示
		UIDialogMsg.ShowDialog(string.Empty, DeckData.DeckName + "\nデッキ名を変更しました", string.Empty, UIDialog.CommandType.OK
							   , (x) => 
							   { 
							   });
		// The deck is read again after success, so the message and input show the stored name.
		inputNewName.value = DeckData.DeckName;
	}

	private void OnFailed_DeckEdit()
	{
		// ok表示
		UIDialogMsg.ShowDialog(string.Empty, "デッキ名称の変更に失敗しました", UIDialog.CommandType.OK, null);
		var DeckData = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, masterDataManager.statusWork.deckEditData.SelectingDeckKind);
	}
}
