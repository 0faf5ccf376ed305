using UnityEngine;

/// <summary>
/// 枠付きラベル: a framed message, aligned as PosType names, with a black mask behind it when
/// InBackMask is 1.
/// </summary>
public class UIPartsTalkLabel : UIPartsTalkBase
{
	[SerializeField] private UILabel labelMessage;
	[SerializeField] private GameObject objBackMask;

	/// <summary>
	/// FontSize is the script's type; MessageSpeed is the message's speed, and the text is shown
	/// whole.
	/// </summary>
	public void Initialize(string Message, float MessageSpeed, int FontSize, TalkCommand.POSITION PosType, int InBackMask)
	{
		labelMessage.text = RsSingleton<TalkManager>.Instance.ReplaceNewLine(Message);
		labelMessage.fontSize = FontSize;
		switch (PosType)
		{
			case TalkCommand.POSITION.LEFT: labelMessage.alignment = NGUIText.Alignment.Left; break;
			case TalkCommand.POSITION.RIGHT: labelMessage.alignment = NGUIText.Alignment.Right; break;
			default: labelMessage.alignment = NGUIText.Alignment.Center; break;
		}
		if (objBackMask != null)
		{
			objBackMask.SetActive(InBackMask == 1);
		}
	}
}
