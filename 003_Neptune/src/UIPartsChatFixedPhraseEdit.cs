/*
 * Editable variant of the fixed phrase entry. Assigning PhraseData copies the phrase into the
 * input field. A tap only reports the entry through OnSelectCallback and leaves the selection
 * toggle for the receiver to set through Selected.
 */
using System;
using UnityEngine;

public class UIPartsChatFixedPhraseEdit : MonoBehaviour
{
	[SerializeField] private UICompositeToggle	Toggle_Selected = null;
	[SerializeField] private UILabel			Label_Phrase = null;
	public UIInput input;


	// 要素リスト選択イベント
	public Action<UIPartsChatFixedPhraseEdit> OnSelectCallback;

    
	ChatFixedPhraseData _phraseData;	// 定型文依頼文データ


	public ChatFixedPhraseData PhraseData
	{
		get
		{
			return _phraseData;
		}
		set
		{
			_phraseData = value;
			ApplyParam ();
		}
	}


	public void ApplyParam ()
	{
		if (input)
		{
			// Writes into the input rather than the label, so the shown text can be edited.
			input.value = _phraseData.phrase;
		}
	}

	/// <summary>
	/// 選択ボタンタップ
	/// </summary>
	void OnClick_Select ()
	{
		LogHelper.LogWarning ("UIPartsChatFixedPhrase.OnClick_Select()");

		// 選択コールバック
        if (OnSelectCallback != null)
        {
            OnSelectCallback(this);
        }
	}


    /// <summary>
	/// 選択状態設定
    /// </summary>
    /// <param name="_selected">選択状態を設定します</param>
	public void Selected (bool _selected)
	{
        if (Toggle_Selected)
        {
            Toggle_Selected.booleanValue = _selected;
        }
	}
}
