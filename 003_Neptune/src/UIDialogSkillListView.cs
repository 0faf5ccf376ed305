/*
 * Shows the skills that can trigger for the deck being edited. DeckKind and DeckCategory read and
 * write the shared deckEditData, so a change is visible to every other screen that reads that
 * state. Init runs DeckRefresh, which loads the selected deck into the summary view, sizes the
 * backgrounds and checks whether anything is shown.
 */
using UnityEngine;
using System.Collections;

public class UIDialogSkillListView : UIDialog
{
	[SerializeField] private UIGrid gridSkillList;
	[SerializeField] private GameObject skillListItemPrefab;
	[SerializeField] private UIViewDeckSummary viewDeckSummary;

	[SerializeField] private UISprite spriteSkillAllBg;
	[SerializeField] private UISprite spriteSkillDetailBg;
	
	[SerializeField] private GameObject objMain;

	public uUserCardDeck.DECK_KIND DeckKind
	{
		get { return masterDataManager.statusWork.deckEditData.SelectingDeckKind; }
		set { masterDataManager.statusWork.deckEditData.SelectingDeckKind = value; }
	}
	public uUserCardDeckSet.DECK_CATEGORY DeckCategory
	{
		get { return masterDataManager.statusWork.deckEditData.SelectingDeckCategory; }
		set { masterDataManager.statusWork.deckEditData.SelectingDeckCategory = value; }
	}

	protected override IEnumerator Init () 
	{
		this.DeckRefresh();

		yield return null;
	}

	public void DeckRefresh()
	{
		uUserCardDeck deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind);
		viewDeckSummary.SetDeckData(deck);
		// The background is 20 pixels taller than the summary's tallest toggle.
		spriteSkillAllBg.height = viewDeckSummary.GetToggleMaxHeightSize(0) + 20;

		CheckData();
	}

	public void SetData(uUserCardDeck deck)
	{
		foreach(uUserCard c in deck.cards)
		{
			// A card is skipped if it is null, has no card id, has no skill level, or has a master
			// skill id of 0 or less.
			if(c == null) continue;
			if(c.cardId <= 0) continue;
			if(c.cardSkillLevel <= 0) continue;
			
			CardData cardData = masterDataManager.Instance.GetCardData(c.cardId);
			if(cardData.CardSkillId <= 0) continue;

			UIPartsDeckSkillListContent contents = RsGUIManager.CreateUI<UIPartsDeckSkillListContent>("UIPartsDeckSkillListContent", gridSkillList.gameObject);

			contents.SetCardId(c.userCardId);
		}

		// The height grows with the number of rows: three children with a cellHeight of 100 give
		// 320.
		spriteSkillDetailBg.height = (int)(gridSkillList.cellHeight * gridSkillList.GetChildList().Count) + 20;
	}

	void CheckData()
	{
		// When both the grid and the summary are empty, the main content is hidden and a message
		// is shown; its OK button closes the dialog.
		if(gridSkillList.GetChildList().Count <= 0 && viewDeckSummary.GetToggleMaxCount() <= 0 )
		{
			objMain.SetActive(false);

			string message_ = "発動できるスキルはありません\n\nスキルを持った武具を装備することで\nバトル時にスキルが発動します";
			UIDialogMsg.ShowDialog( string.Empty, message_, UIDialog.CommandType.OK,
			                       (int x) =>
			                       {
				OnClick_BackButton();
			});
		}
	}

	protected override void OnDisable () 
	{
		base.OnDisable();
	}

	protected override void OnShown()
	{
		base.OnShown ();
	}

	protected override void OnHidden()
	{
		base.OnHidden ();	
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	void OnClick_Detail()
	{
		RsGUIManager.ReqDialog("UIdialogSummonDetails");
	}
}
