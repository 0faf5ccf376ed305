/*
 * Formation slot for one guild member in GvG, shown either filled with the member's summary or as
 * an empty placeholder. ApplyParam, after the base class fills the summary, shows the main widget,
 * sets the rank toggle and number, and enables the button collider from IsBtnActive. DefaultLayout
 * shows the empty state with a default icon. ChangeButtonActive updates the flag and the collider
 * together.
 */
using UnityEngine;

public class UIPartsGVGFormationUser : UIViewGuildMemberCommonSummary
{
	[SerializeField]
	private UIWidget widgetMainObj;

	[SerializeField]
	private UIToggleGroup toggleRank;

	public int index = -1;

	public UISprite spriteSelected;

	public UIButtonTween buttonObj;

	[SerializeField]
	public BoxCollider buttonCollider;

	public bool isUser;

	public UISprite spriteBarrier;

	[SerializeField]
	private UITable tableRank;

	[SerializeField]
	private GameObject objNone;

	public int debug_index;

	private bool m_isBtnActive;

	public bool IsBtnActive
	{
		get
		{
			return m_isBtnActive;
		}
		set
		{
			m_isBtnActive = value;
		}
	}

	protected override void ApplyParam()
	{
		base.ApplyParam();
		LogHelper.Log("rin_log !!!!! ApplyParam : " + base.gameObject.name);
		LogHelper.Log("rin_log !!!!! IsBtnActive1 : " + IsBtnActive);
		if (buttonCollider != null)
		{
			buttonCollider.enabled = IsBtnActive;
		}
		// A non-zero debug_index replaces the member's rank index before it is displayed.
		if (debug_index != 0)
		{
			UserBattlepowerRankIndex = debug_index;
		}
		// Ranks 1 to 3 map to toggle indices 0 to 2, and any rank of 4 or more shares index 3;
		// rank 2, for example, selects index 1. Only ranks below 4 ask the rank table to
		// reposition.
		if (UserBattlepowerRankIndex >= 4)
		{
			toggleRank.indexValue = 3;
		}
		else
		{
			toggleRank.indexValue = UserBattlepowerRankIndex - 1;
			tableRank.repositionNow = true;
		}
		// isUser tells callers whether this slot holds a member; DefaultLayout clears it.
		isUser = true;
		widgetMainObj.gameObject.SetActive(true);
		objNone.SetActive(false);
		spriteBarrier.gameObject.SetActive(false);
		if ((bool)tmBattlepowerRank)
		{
			tmBattlepowerRank.text = $"{UserBattlepowerRankIndex}";
		}
		if ((bool)labelBattlepowerRank)
		{
			labelBattlepowerRank.text = $"{UserBattlepowerRankIndex}";
		}
	}

	public void DefaultLayout()
	{
		LogHelper.Log("rin_log !!!!! DefaultLayout : " + base.gameObject.name);
		LogHelper.Log("rin_log !!!!! IsBtnActive2 : " + IsBtnActive);
		if (buttonCollider != null)
		{
			buttonCollider.enabled = IsBtnActive;
		}
		widgetMainObj.gameObject.SetActive(false);
		objNone.SetActive(true);
		if ((bool)textureUserIcon)
		{
			textureUserIcon.mainTexture = Resources.Load("Images/Single/Avatar_Default_Icon", typeof(Texture2D)) as Texture2D;
		}
		isUser = false;
	}

	public void ChangeButtonActive(bool _is = false)
	{
		IsBtnActive = _is;
		if (buttonCollider != null)
		{
			buttonCollider.enabled = IsBtnActive;
		}
	}
}
