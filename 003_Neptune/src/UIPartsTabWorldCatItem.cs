/*
 * Shows one world-chat category row: assigning Info stores the record and at once fills the title,
 * time and count labels from it.
 */
using UnityEngine;

public class UIPartsTabWorldCatItem : MonoBehaviour
{
	[SerializeField]
	private UILabel LabelTitle;

	[SerializeField]
	private UILabel LabelTime;

	[SerializeField]
	private UILabel LabelCommentNum;

	public UIButtonTween buttonSelectBbs;

	private uCommunityBbs info;

	public uCommunityBbs Info
	{
		set
		{
			info = value;
			SetView();
		}
	}

	private void SetView()
	{
		LabelTitle.text = info.communityBbsName;
		LabelTime.text = info.updateTime;
		LabelCommentNum.text = $"{info.communityBbsResId}";
	}
}
