/*
 * Selection screen whose enable step sets the badge's fixed label, and whose handlers open the
 * limit-break screen or the shared sort dialog.
 */
using System.Collections;
using UnityEngine;

public class UIScreenSmithLimitSelect : UIScreen
{
	[SerializeField]
	private UIBadge badgeIsSet;

	public UIScreenSmithLimitSelect()
	{
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// A badge left unassigned is skipped rather than touched.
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

	private void OnClick_SmithLimitBreak(UIButtonTween _v)
	{
		RsGUIManager.ReqScreen("UIScreenSmithLimitBreak");
	}

	private void OnClick_SmithDecompoSort()
	{
		RsGUIManager.ReqDialog("Smith/UIDialogSmithSort", true, null, null);
	}
}
