using UnityEngine;

/// <summary>
/// UIパーツ:定型文ボタン. A fixed chat phrase on a button of the chat tab's phrase list.
/// </summary>
public class UIPartsTabMessageFormatBtn : MonoBehaviour
{
	[SerializeField]	public	UIButtonTween	buttonFormatMsg;	//! 定型文ボタン
	[SerializeField]	private	UILabel			Label_Phrase;		//! 定型文

	private ChatFixedPhraseData _phraseData;

	/// <summary>
	/// 定型文ID (chatFixedPhraseId of the phrase shown, 0 when none is set)
	/// </summary>
	public int PhraseId
	{
		get { return (_phraseData != null) ? _phraseData.chatFixedPhraseId : 0; }
	}

	public ChatFixedPhraseData PhraseData
	{
		get { return _phraseData; }
		set
		{
			_phraseData = value;
			if (Label_Phrase != null)
			{
				Label_Phrase.text = _phraseData.phrase;
			}
		}
	}
}
