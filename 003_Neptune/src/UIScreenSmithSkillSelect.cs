/*
 * Counterpart of the limit selection screen. Enabling it sets the badge's fixed label; the
 * skill-enhance and select handlers both open the skill enhance screen, and the sort handler opens
 * the shared sort dialog.
 */
using System.Collections;
using UnityEngine;

public class UIScreenSmithSkillSelect : UIScreen
{
	[SerializeField]
	private UIBadge badgeIsSet;

	public UIScreenSmithSkillSelect()
	{
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (badgeIsSet != null)
		{
			badgeIsSet.text = "装備中";
		}
	}

	protected override IEnumerator Init()
	{
		yield break;
	}

	protected override void OnUpdate()
	{
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_SmithSkillEnhance()
	{
		RsGUIManager.ReqScreen("UIScreenSmithSkillEnhance");
	}

	private void OnClick_SmithDecompoSort()
	{
		RsGUIManager.ReqDialog("Smith/UIDialogSmithSort", true, null, null);
	}

	private void OnClick_SelectButton(UIButtonTween _v)
	{
		LogHelper.Log("=======smith click");
		RsGUIManager.ReqScreen("UIScreenSmithSkillEnhance");
	}
}
