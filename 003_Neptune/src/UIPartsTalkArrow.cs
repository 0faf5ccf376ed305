using UnityEngine;

/// <summary>
/// 矢印: an arrow pointing the way PosType names (down unless TOP, LEFT or RIGHT).
/// </summary>
public class UIPartsTalkArrow : UIPartsTalkBase
{
	public void Initialize(TalkCommand.POSITION PosType)
	{
		float angle = 0f;
		switch (PosType)
		{
			case TalkCommand.POSITION.TOP: angle = 180f; break;
			case TalkCommand.POSITION.LEFT: angle = -90f; break;
			case TalkCommand.POSITION.RIGHT: angle = 90f; break;
		}
		transform.localEulerAngles = new Vector3(0f, 0f, angle);
	}
}
