using UnityEngine;

/// <summary>
/// テキスト帯: a band of text across the screen, with a black mask behind it or without.
/// </summary>
public class UIPartsTalkBelt : UIPartsTalkBase
{
	public enum TYPE
	{
		NO_BLACK,
		BLACK,
	}

	[SerializeField] private UILabel labelMessage;
	[SerializeField] private GameObject objBlackMask;

	/// <summary>
	/// PageSpeed is the message's page speed from the script; the text is shown whole.
	/// </summary>
	public void Initialize(TYPE Type, string Message, int PageSpeed)
	{
		if (objBlackMask != null)
		{
			objBlackMask.SetActive(Type == TYPE.BLACK);
		}
		labelMessage.text = RsSingleton<TalkManager>.Instance.ReplaceNewLine(Message);
	}
}
