using UnityEngine;

/// <summary>
/// チェック: a check mark at a place on the talk screen.
/// </summary>
public class UIPartsTalkCheck : UIPartsTalkBase
{
	/// <summary>
	/// The position is percent of half the screen, the scale percent.
	/// </summary>
	public void Initialize(float PosPerX, float PosPerY, float ScalePerX, float ScalePerY)
	{
		SetPosition(PosPerX, PosPerY);
		SetPercentScale(ScalePerX, ScalePerY);
	}
}
