using System.Collections;
using UnityEngine;

/// <summary>
/// 満月クエスト画面: shows how far the full-moon event has come, the current floor or, in the
/// extra stage, the loop count. AnimController plays the screen's mission-clear animation.
/// </summary>
public class UIScreenFullMoonQuest : UIScreen
{
	public AnimationTransformController AnimController;

	[SerializeField]
	private UIPartsFullMoonQuest partsQuest;

	/// <summary>
	/// Progress is the share of floors cleared, from 0 to 1, as on the full-moon top screen.
	/// </summary>
	protected override IEnumerator Init()
	{
		if (partsQuest != null)
		{
			float per = (float)UIFullMoon.FloorCount / (float)UIFullMoon.MaxFloor();
			if (UIFullMoon.IsExtraStage())
			{
				partsQuest.InitializeExtra(per, UIFullMoon.ExtraLoopCount());
			}
			else
			{
				partsQuest.InitializeNormal(per, UIFullMoon.FloorCount);
			}
		}
		yield return null;
	}

	//! クエスト開始: the current floor's quest (UIFullMoon.GotoQuest checks the AP it needs).
	private void OnClick_Quest()
	{
		UIFullMoon.GotoQuest();
	}
}
