/*
 * Runs an item evolution for the player's card in CardSeriesId. Init resolves the current and
 * next-step card data, stores both card ids, and fills the before and after summaries. Whichever
 * branch it takes, Init then calls OnClick_YesButton, so the request goes out as soon as the
 * dialog initializes. On success, a hidden batch refreshes user status, cards, decks and items,
 * after which mCallBack receives the stored ids. A failed evolution is only logged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogPalaceManaFountainEvolutionConfirm : UIDialog {

	[SerializeField] private UIViewCardSummary		summaryCardBefore;
	[SerializeField] private UIViewCardSummary		summaryCardAfter;
	[SerializeField] private GameObject ObjMain;

	public int CardSeriesId;
		
	public AnimCardEvolution mCallBack;

	public delegate void AnimCardEvolution( int BeforeCardId, int AfterCardId );



	public bool doEvolution;

	/// <summary>
	/// Captured in Init so CbWeponListSuccess can report them after the refresh.
	/// </summary>
	private int beforeCardId;

	private int afterCardId;

	protected override IEnumerator Init()
	{
		uUserCard userCardData = masterDataManager.Instance.GetSpecialUserCardBySeriesId( CardSeriesId );

		CardData masterCardData = masterDataManager.Instance.GetCardData( userCardData.cardId );

		CardData masterCardDataAfter = masterDataManager.Instance.GetCardDataEvolution( CardSeriesId, masterCardData.EvolutionStep + 1 );

		beforeCardId = masterCardData.CardId;
        afterCardId = masterCardDataAfter.CardId;



		summaryCardBefore.UserCardId = userCardData.userCardId;



		// If the next step stays in the same series, only the before summary's UserCardId is set.
		// Otherwise both summaries get card ids. The request is sent in both cases.
		if( masterCardData.CardSeriesId == masterCardDataAfter.CardSeriesId )
		{
			OnClick_YesButton();
			yield break;
		}


		summaryCardBefore.CardId = masterCardData.CardId;
		summaryCardAfter.CardId = masterCardDataAfter.CardId;

			OnClick_YesButton();
	}

	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton ();
	}

	void OnClick_YesButton()
	{
		uUserCard userCardData = masterDataManager.Instance.GetSpecialUserCardBySeriesId( CardSeriesId );

		CardData masterCardData = masterDataManager.Instance.GetCardData( userCardData.cardId );

		// The Clone() result is stored before the request, so the card as it was before evolving
		// remains available after the refresh.
		masterDataManager.smithWork.limitBreakData.BeforeUserCard = (uUserCard)userCardData.Clone();

		APIRequestCardItemEvolution request = new APIRequestCardItemEvolution();
		request.baseCard = userCardData.userCardId;
		// Asks the server for the step directly above the current one.
		request.selectEvolutionStep = masterCardData.EvolutionStep + 1;

		APIAgent.Instance.Access<uCardItemEvolution>( request, res => 
			{ 
				OnSuccess_CardItemEvolution();
			}, e => { OnFailed_CardItemEvolution(); },null,false,false,false,false,-1,-1,0,false);
	}

	void OnSuccess_CardItemEvolution()
	{
		LogHelper.Log( "OnSuccess_CardItemEvolution" );

		List<APIRequestBase> list = new List<APIRequestBase>();
		list.Add( new APIRequestUserStatus());
		list.Add( new APIRequestCardList());
		list.Add( new APIRequestCardDeckList());
		list.Add( new APIRequestItemList());

		// Four requests are refreshed in one hidden call, and only its success leads to mCallBack.
		APIAgent.Instance.AccessHidden<uUserStatus>( list, res2 => { CbWeponListSuccess(); }, e2 => { CbWeponListError(); } );
	}

	void OnFailed_CardItemEvolution()
	{
		LogHelper.Log( "OnFailed_CardItemEvolution" );
	}

	void CbWeponListSuccess()
	{
		LogHelper.Log("CbWeponListSuccess");

		mCallBack(beforeCardId, afterCardId);
	}

	void CbWeponListError()
	{

	}

}
