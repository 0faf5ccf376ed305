/*
 * Shows a pointing balloon with a message. Awake saves the label's authored position, and
 * Initialize mirrors the balloon, line toggle and label x by side, then sets the text after
 * TalkManager's newline replacement, along with the font size.
 */
using UnityEngine;
using TalkScript;

public class UIPartsTalkPointing : UIPartsTalkBase
{
	[SerializeField] private UILabel labelMessage;
	[SerializeField] private UISprite spriteBalloon;
	[SerializeField] private UICompositeToggle toggleLine;

	Vector3 m_DefaultPosition = Vector3.zero;

	private void Awake()
	{
		// Each Initialize starts from this saved position, so repeated LEFT calls don't flip the
		// label back and forth.
		m_DefaultPosition = labelMessage.transform.localPosition;
	}

	public void Initialize(string Message, int FontSize, TalkCommand.POSITION PosType)
	{
		//位置調整
		Vector3 pos = m_DefaultPosition;
		// Other positions leave the label, line and flip as they were.
		switch(PosType) {
		case TalkCommand.POSITION.LEFT:
			spriteBalloon.flip = UIBasicSprite.Flip.Nothing;
			toggleLine.booleanValue = true;
			// Example: a saved label x of 40 becomes -40 for LEFT, while RIGHT keeps 40.
			pos.x = pos.x * -1.0f;
			labelMessage.transform.localPosition = pos;
			break;
		case TalkCommand.POSITION.RIGHT:
			spriteBalloon.flip = UIBasicSprite.Flip.Horizontally;
			toggleLine.booleanValue = false;
			labelMessage.transform.localPosition = pos;
			break;
		}

		//メッセージ
		labelMessage.text = RsSingleton<TalkManager>.Instance.ReplaceNewLine(Message);
		labelMessage.fontSize = FontSize;
	}

	public void SetPosition(float PosPerX, float PosPerY)
	{
		gameObject.transform.localPosition = new Vector3((TalkManager.GetScreenWidth() / 2) * (PosPerX / 100.0f), (TalkManager.GetScreenHeight() / 2) * (PosPerY / 100.0f), 0);
	}
}
