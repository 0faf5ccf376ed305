/*
 * Edits one fixed chat phrase. Init loads PhraseData.phrase into the input, and each change is
 * corrected to a single line. Submit and Back both end in OnClick_BackButton. There, a text that
 * differs from the original is stored with SetPhrase under the phrase number, and OnChangeCallback
 * receives it before the dialog closes. PhraseData must be set before Init runs.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogChatFixedPhraseEdit : UIDialog
{
	#region SerializeField
	[SerializeField]
	private UIInput Input_Phrase;
	[SerializeField]
	private UILabel Label_Phrase;
	#endregion

	#region Field
	private ChatFixedPhraseData	_phraseData;
	public	Action<string>		OnChangeCallback;
	#endregion

	#region Accessor
	public ChatFixedPhraseData PhraseData
	{
		get { return _phraseData; }
		set { _phraseData = value; }
	}
	#endregion

	#region UIDialog
	protected override IEnumerator Init()
	{
		// 入力欄初期化
		this.Input_Phrase.isSelected	= true;
		this.Input_Phrase.defaultText	= this.PhraseData.phrase;
		this.Input_Phrase.value			= this.PhraseData.phrase;
		
		yield break;
	}
	#endregion

	#region UI Event
	private void OnChange_InputText()
	{
		LogHelper.Log("OnChange_InputText value=" + this.Input_Phrase.value);
		// Writing the corrected value back replaces what the player typed.
		this.Input_Phrase.value = InputMessageController.CorrectUserInputSingleLine(this.Input_Phrase.value);
	}

	private void OnSubmit_Input()
	{
		LogHelper.Log("OnSubmit_Input value=" + this.Input_Phrase.value);
		
		this.OnClick_BackButton();
	}

	public override void OnClick_BackButton()
	{
		// 変更されていたら情報更新
		if (this.Input_Phrase.value != this.PhraseData.phrase)
		{
			masterDataManager.Instance.UserChatPhraseList.SetPhrase(this.PhraseData.no, this.Input_Phrase.value);
			
			if (this.OnChangeCallback != null)
			{
				this.OnChangeCallback(this.Input_Phrase.value);
			}
		}
		
		base.OnClick_BackButton();
	}
	#endregion
}
