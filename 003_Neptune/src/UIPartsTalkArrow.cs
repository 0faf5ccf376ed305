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

	/// <summary>
	/// 拡大率を百分率で設定する, e.g. 150 for one and a half times.
	/// </summary>
	public void SetPercentScale(float ScalePerX, float ScalePerY)
	{
		transform.localScale = new Vector3(ScalePerX / 100f, ScalePerY / 100f, 1f);
	}
}
