/*
 * Lists fixed chat phrases as editable rows and sends edits to the server. Rows come from the
 * master phrase list, up to the user's phrase limit, with saved user messages shown over the
 * master text. Selecting a row sends its changed text at once. The edit button opens the
 * single-phrase dialog for the selected row, and submit hands the selected phrase to
 * OnSubmitCallback. Closing sends every entry still marked dirty in one batch and waits for that
 * response before closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogChatFixedPhraseEditList : UIDialog
{
	#region SerializeField
	[SerializeField]
	private UIScrollView					Scroll_PhraseList;
	[SerializeField]
	private UITable							Table_PhraseList;
	[SerializeField]
	private UICompositeToggle				Toggle_EditButton;
	[SerializeField]
	private UICompositeToggle				Toggle_SubmitButton;
	#endregion

	#region Field
	private UIPartsChatFixedPhraseEdit		CurrentSelectedParts;
	public	Action<string>					OnSubmitCallback;
	#endregion

	#region UIDialog
	protected override IEnumerator Init ()
	{
		// Started as its own coroutine, so Init returns without waiting for the API call.
		RsUtil.StartCoroutineSafe(this, this.CreateList());
		
		yield break;
	}
	#endregion

	#region CreatePhraseList
	private IEnumerator CreateList()
	{
		// APIで定型文を取得
		yield return RsUtil.StartCoroutineSafe(this, this.APIAccessPhraseList());
		
		List<ChatFixedPhraseData> list = masterDataManager.Instance.MasterChatFixedPhraseList;
		
		uUserChatPhraseList listChat = masterDataManager.Instance.UserChatPhraseList;
		
		// 10 is used only when no user phrase list is cached.
		int listMax = 10;
		if (listChat != null)
		{
			listMax = listChat.setPhrasesLimit;
		}
		
		int listCount = 0;

		foreach (ChatFixedPhraseData data in list)
		{
			//保存したデータよりもマスタの内容が増えていた場合は、新規メッセージが入っているはず
			if (listChat != null && listChat.setPhrasesList != null)
			{
				// Saved messages are matched by id against the master entry's no and are written
				// into the master data object itself. Master entries with no saved message keep
				// their own text.
				uUserChatPhraseData uData = listChat.setPhrasesList.Find(x => x.id == data.no);
				
				if ( uData != null ){
					data.phrase = uData.message;
				}
			}
			
			UIPartsChatFixedPhraseEdit item = RsGUIManager.CreateUI<UIPartsChatFixedPhraseEdit>("UIPartsChatFixedPhraseEdit", this.Table_PhraseList.gameObject, true);
			item.PhraseData			= data;
			item.OnSelectCallback	= this.OnSelectParts;
			
			//リストカウント
			if (++listCount >= listMax){
				break;
			}
		}
		
		//Tableの一番下にWidget追加し、２ピクセルの大きさにすることで一番下にマージンができることを利用する
		NGUITools.AddWidget<UIWidget>(this.Table_PhraseList.gameObject, int.MaxValue).height = 2;
		
		this.Table_PhraseList.Reposition();
	}

	private IEnumerator APIAccessPhraseList()
	{
		// No request is made when the user phrase list is already cached.
		if (masterDataManager.Instance.UserChatPhraseList != null)
		{
			yield break;
		}

		APIRequestUserChatPhraseList request = new APIRequestUserChatPhraseList();
		yield return APIAgent.Instance.Access<uUserChatPhraseList>(request,
			(uUserChatPhraseList res) =>
			{
			},
			(APIError error) =>
			{
			}
		);
	}
	#endregion

	#region UI Event
	/// <summary>
	/// Sends only when the row's input is non-empty and differs from its stored phrase. The request
	/// carries one entry, with chatFixedPhraseId as id and the corrected text as message.
	/// </summary>
	private void OnSelectParts(UIPartsChatFixedPhraseEdit _parts)
	{
		LogHelper.LogWarning("UIDialogChatFixedPhrase.OnSelectParts()");
		this.CurrentSelectedParts = _parts;

		if (!string.IsNullOrEmpty(_parts.input.value))
		{
			if (_parts.PhraseData.phrase != _parts.input.value)
			{
				LogHelper.Log("========okkkk");

				string _input = _parts.input.value;
				_input = InputMessageController.CorrectUserInputSingleLine(_input);

				APIRequestUserChatPhraseEdit request = new APIRequestUserChatPhraseEdit();


				List<object> sendList = new List<object>();
				
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("id", _parts.PhraseData.chatFixedPhraseId);
				dictionary.Add("message", _input);
				sendList.Add(dictionary);
				
				request.setPhrasesList = sendList;


				APIAgent.Instance.Access<APIResponseBase>( request,
				                                          ( APIResponseBase res ) => {

					// An error key or an API error puts focus back on the input. On success, the
					// input and the user list both take the corrected text, with SetPhrase keyed
					// by no.
					if (res.errorListKey != null)
					{
						_parts.input.isSelected = true;
					}
					else
					{
						_parts.input.value = _input;

						masterDataManager.Instance.UserChatPhraseList.SetPhrase(_parts.PhraseData.no, _input);
						// A successful single send clears this row's dirty flag only; other
						// pending rows are still sent when the dialog closes.
						masterDataManager.Instance.UserChatPhraseList.setPhrasesList.Find(x => x.id == _parts.PhraseData.no).DirtyFlg = false;
					}
				},
				                                          ( APIError error ) => { 
					_parts.input.isSelected = true;
				}
				);

			}
		}
	}

	private void OnClick_EditButton()
	{
		UIDialogChatFixedPhraseEdit uiDialog = RsGUIManager.ReqDialog<UIDialogChatFixedPhraseEdit>(
			"Guild/UIDialogChatFixedPhraseEdit", true, null, null);
		// Uses the last selected row. The dialog's change comes back through OnChange_Phrase.
		uiDialog.PhraseData			= this.CurrentSelectedParts.PhraseData;
		uiDialog.OnChangeCallback	= this.OnChange_Phrase;
	}
	


	private void OnChange_Phrase(string _phrase)
	{
		this.CurrentSelectedParts.PhraseData.phrase = _phrase;
		// ApplyParam redraws the row from the updated phrase.
		this.CurrentSelectedParts.ApplyParam();
	}

	
	private void OnClick_SubmitButton()
	{
		LogHelper.LogWarning("UIDialogChatFixedPhrase.OnClick_SubmitButton()");
		
		if (this.CurrentSelectedParts == null)
		{
			// Nothing happens until a row has been selected.
			return;
		}
		
		if (this.OnSubmitCallback != null)
		{
			 this.OnSubmitCallback(this.CurrentSelectedParts.PhraseData.phrase);
		}

		this.OnClick_BackButton();
	}
	#endregion

	#region UIDialog
	public override void OnClick_BackButton()
	{
		// With the list-level dirty flag set, only the entries flagged dirty are sent. The dialog
		// closes after the response, whether it succeeds or fails.
		if (masterDataManager.Instance.UserChatPhraseList != null && masterDataManager.Instance.UserChatPhraseList.DirtyFlg)
		{
			APIAccessParameter param = new APIAccessParameter();

			param.m_ChatPhraseList = masterDataManager.Instance.UserChatPhraseList.setPhrasesList.FindAll(x => x.DirtyFlg);

			APIAgent.Instance.AccessUserChatPhraseEdit(param,
			                                           (res) => { OnFinAPIPhraseEdit(); },
			                                           (error) => { OnFinAPIPhraseEdit(); }
			);
		}
		else
		{
			base.OnClick_BackButton();
		}
	}

	/// <summary>
	/// Clears the list-level flag, so the next close does not send again.
	/// </summary>
	void OnFinAPIPhraseEdit()
	{
		masterDataManager.Instance.UserChatPhraseList.DirtyFlg = false;
		base.OnClick_BackButton();
	}
	#endregion
}
