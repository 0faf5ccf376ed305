/*
 * Places a quest header at a percentage of half the screen size from the center, then sets its
 * title text and base depth.
 */
using UnityEngine;
using TalkScript;

public class UIPartsTalkQuestHeader : UIPartsTalkBase
{
	[SerializeField] private UILabel labelTitle;

	public void Initialize(string Title, float PosPerX, float PosPerY, int Depth)
	{
		int ScreenHeight = TalkManager.GetScreenHeight();
		int ScreenWidth = TalkManager.GetScreenWidth();

		// Example: PosPerY -80 on a screen 720 high gives y = -288.
		gameObject.transform.localPosition = new Vector3(ScreenWidth / 2 * (PosPerX / 100.0f), ScreenHeight / 2 * (PosPerY / 100.0f), 0);

		//タイトルの設定
		labelTitle.text = Title;
		BaseDepth = Depth;
	}
}
