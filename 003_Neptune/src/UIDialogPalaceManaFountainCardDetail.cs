/*
 * Shows one card's evolution details for CardSeriesId: its enhancement summary, its icon, and an
 * icon for each required material. If any material is short or no next evolution step exists, Init
 * swaps the evolution button for an alert label. The evolution button opens the fountain evolution
 * confirm dialog, and that dialog's result is relayed to mCallBack through
 * AnimCardEvolutionDelegate.
 */
using UnityEngine;
using System.Collections;

public class UIDialogPalaceManaFountainCardDetail : UIDialog {

	[SerializeField] private UIViewCardEnhanceSummary		summaryCardEnhance;
	[SerializeField] private UITexture						textureCardIcon;
	[SerializeField] private UIGrid							gridMaterialItem;
	[SerializeField] private GameObject						objectMaterialItem;
	[SerializeField] private GameObject						objectButtonEvolution;
	[SerializeField] private GameObject						objectButtonAlert;
	[SerializeField] private UILabel						labelAlert;
	[SerializeField] private UILabel						labelNeedManaNum;
	[SerializeField] private UILabel						labelHaveManaNum;

	public int CardSeriesId;
	public AnimCardEvolution mCallBack;

	public delegate void AnimCardEvolution( int BeforeCardId, int AfterCardId );

	protected override IEnumerator Init()
	{
		yield return null;

		uUserCard userCardData = masterDataManager.Instance.GetSpecialUserCardBySeriesId( CardSeriesId );

		if( userCardData == null )
		{
			UIDialogMsg.ShowDialog(string.Empty, "カードを持っていません\nホームに戻ります", UIDialog.CommandType.OK, x=>{ UISupporter.ReqScreenMyPage(null);} );
			yield break;
		}

		// A Unity object reference tests false when it is unassigned or destroyed, so these
		// optional views are skipped.
		if( summaryCardEnhance )
		{
			summaryCardEnhance.UserCardId = userCardData.userCardId;
		}

		if( textureCardIcon )
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync( userCardData.cardId, textureCardIcon, x => { textureCardIcon.material = x; } );
		}

		CardData masterCardData = masterDataManager.Instance.GetCardData( userCardData.cardId );

		uAssetData assetData = masterDataManager.Instance.GetCardEvolutionNeedAssetList ( CardEvolutionNeedAssetData.eEvolutionType.Item, userCardData.cardId, masterCardData.EvolutionStep);

		// Each short material hides the evolution button and shows the alert. This loop only ever
		// turns the button off, so with all materials held the button keeps its prefab state.
		foreach( uAssetItemData iconData in assetData.itemList )
		{
			UIPartsItemIconBlockSummary _icon = RsGUIManager.CreateUI<UIPartsItemIconBlockSummary>("UIPartsItemIconBlockSummary", gridMaterialItem.gameObject, true);

			_icon.ItemId = iconData.data.ItemId;
			_icon.gameObject.SetActive( true );
			// The icon's displayed maximum comes from the item's itemLifeMaxView.
			_icon.DispNumMax = iconData.data.itemLifeMaxView;
			_icon.UseItemNum = iconData.num;

			uUserItemListData item = masterDataManager.Instance.GetUserItem( iconData.data.ItemId );

			if( item == null )
			{
				objectButtonEvolution.SetActive( false );
				objectButtonAlert.SetActive( true );

				labelAlert.text = "素材が\n足りません";
			}
			else if( iconData.num > item.itemLife )
			{
				objectButtonEvolution.SetActive( false );
				objectButtonAlert.SetActive( true );

				labelAlert.text = "素材が\n足りません";
			}
		}
	

		// Checked after the materials, so the fully-evolved text replaces any material-shortage
		// text.
		CardData masterCardEvolutionData = masterDataManager.Instance.GetCardDataEvolution( CardSeriesId, masterCardData.EvolutionStep + 1 );
		if( masterCardEvolutionData == null )
		{
			objectButtonEvolution.SetActive( false );
			objectButtonAlert.SetActive( true );
			labelAlert.text = "最終まで\n進化済みです";
		}

		gridMaterialItem.Reposition();
	}

	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton ();
	}

	void OnClick_EvolutionButton()
	{
		// The confirm dialog sends the evolution request itself, using CardSeriesId.
		UIDialogPalaceManaFountainEvolutionConfirm dialog = RsGUIManager.ReqDialog<UIDialogPalaceManaFountainEvolutionConfirm>( "Town/UIDialogPalaceManaFountainEvolutionConfirm", true );
		dialog.CardSeriesId = CardSeriesId;
		dialog.mCallBack = this.AnimCardEvolutionDelegate;
	}

	void AnimCardEvolutionDelegate( int BeforeCardId, int AfterCardId )
	{
		// mCallBack must be set by the opener, since it is called without a null check.
		mCallBack( BeforeCardId, AfterCardId );
	}
}
