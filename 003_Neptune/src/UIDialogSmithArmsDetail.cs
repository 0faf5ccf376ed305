/*
 * Shows a card summary for the card the smithy is currently working on. CardId and UserCardId pass
 * through to viewCardSummary, reading 0 and ignoring assignments when it is missing. The favorite
 * toggle starts off, and clicking it only logs its state.
 */
using UnityEngine;
using System.Collections;

public class UIDialogSmithArmsDetail : UIDialog
{
	[SerializeField] private UIViewCardSummary viewCardSummary;

	[SerializeField] private UICompactToggle toggleFavoriteIcon;

	public int CardId
	{
		get
		{
			return viewCardSummary != null ? viewCardSummary.CardId : 0;
		}
		set
		{
			if ( viewCardSummary )
			{
				viewCardSummary.CardId = value;
			}
		}
	}

	public int UserCardId
	{
		get
		{
			return viewCardSummary != null ? viewCardSummary.UserCardId : 0;
		}
		set
		{
			if ( viewCardSummary )
			{
				viewCardSummary.UserCardId = value;
			}
		}
	}
	
	protected override IEnumerator Init () 
	{
		viewCardSummary.UserCardId = masterDataManager.smithWork.CurrentUserCardId;

		toggleFavoriteIcon.actived = false;

		yield break;
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	} 

	void OnClick_Favorite()
	{
		LogHelper.Log("favorite = " + toggleFavoriteIcon.actived);
	}

}
