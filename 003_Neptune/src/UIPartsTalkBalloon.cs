using UnityEngine;

/// <summary>
/// 吹き出し: a balloon with a message, its tail on the side PosType names.
/// </summary>
public class UIPartsTalkBalloon : UIPartsTalkBase
{
	[SerializeField] private UILabel labelMessage;
	[SerializeField] private UISprite spriteBalloon;

	public void Initialize(string Message, int FontSize, TalkCommand.POSITION PosType)
	{
		spriteBalloon.flip = (PosType == TalkCommand.POSITION.RIGHT) ? UIBasicSprite.Flip.Horizontally : UIBasicSprite.Flip.Nothing;
		labelMessage.text = RsSingleton<TalkManager>.Instance.ReplaceNewLine(Message);
		labelMessage.fontSize = FontSize;
	}
}
