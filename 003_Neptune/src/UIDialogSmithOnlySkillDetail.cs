/*
 * Points the card summary view at smithWork.CurrentUserCardId when the dialog initializes; it has
 * no other behaviour.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UIDialogSmithOnlySkillDetail
/// </summary>
public class UIDialogSmithOnlySkillDetail : UIDialog
{
	[SerializeField]
	private UIViewCardSummary viewCardSummary;

	protected override IEnumerator Init()
	{
		viewCardSummary.UserCardId = masterDataManager.smithWork.CurrentUserCardId;
		yield break;
	}
}
