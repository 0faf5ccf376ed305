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
		transform.localScale = new Vector3(ScalePerX / 100f, ScalePerY / 100f, 1f);
	}
}
