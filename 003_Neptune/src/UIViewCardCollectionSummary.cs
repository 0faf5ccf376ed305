/*
 * Shows a card summary for the collection screen and replaces the icon with a question mark when
 * the player owns no copy of the card.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIViewCardCollectionSummary : UIViewCardSummary
{
	public override int CardId
	{
		get
		{
			return base.CardId;
		}
		set
		{
			base.CardId = value;
			// The base setter runs first, so the question-mark icon overrides whatever icon it
			// applied.
			AddApplyParam();
		}
	}

	// 未所持カードの処理
	private void AddApplyParam()
	{
		List<uUserCard> userCardList;
		// Scans all the user's cards for this card id, and an empty match means the card is not
		// owned.
		userCardList = masterDataManager.Instance.UserCardList.userCardList.FindAll(x => x.cardId == CardId);

		// 未所持の場合は、
		if ( userCardList.Count == 0 )
		{
			// クエスチョンマークに置き換える
			if (textureIcon)	textureIcon.mainTexture = Resources.Load("Images/GUI/CommonUI01/CommonUI01_Icon_Question", typeof(Texture2D)) as Texture2D;
		}
	}
}
