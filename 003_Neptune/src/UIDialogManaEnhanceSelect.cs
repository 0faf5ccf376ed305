/*
 * Shows the evolution choice for the player's card in series CardSeriesId. Init finds the user
 * card and starts loading its image. If there is no next evolution step, Init shows only the
 * current name, max level and fixed toggle states. Otherwise it fills the before and after level,
 * rarity and star toggles, adds one icon per required material while checking stock, and compares
 * the mana needed with the player's game money. Init leaves the user card, the next-step card data
 * and the mana shortage flag in fields that OnClick_EvolutionButton reads later. Both confirmation
 * paths report back through AnimCardEvolutionDelegate to mCallBack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogManaEnhanceSelect : UIDialog {

	[SerializeField] UISprite Window;
	[SerializeField] UISprite ButtomBG;
	/// <summary>
	/// The noFullMoon heights are used when any required material is short, and the normal heights
	/// when all of them are held.
	/// </summary>
	[SerializeField] int noFullMoonWindowHeight = 100;
	[SerializeField] int normalWindowHeight = 100;
	[SerializeField] int noFullMoonButtomBGHeight = 100;
	[SerializeField] int normalButtomBGHeight = 100;

	/// <summary>
	/// Extra gap taken off Window.height together with the height of the hidden EvoAlert label.
	/// </summary>
	[SerializeField] int AlertMargine;

	[SerializeField] UITexture CardTexture;
	[SerializeField] UILabel CardNameLabel;
	[SerializeField] UIAutoTable ItemTable;

	[SerializeField] GameObject noLimitObj;

	[SerializeField] UICompositeToggle tollgeFullmoon;
	[SerializeField] UICompositeToggle toggleStarRare;
	[SerializeField] UILabel HaveMana;
	[SerializeField] UILabel NeedMana;

	[SerializeField] UILabel BeforeLvl;
	[SerializeField] UILabel AfterLvl;
	[SerializeField] UILabel EvoAlert;

	[SerializeField] UICompositeToggle CurrentRarityToggle;
	[SerializeField] UICompositeToggle NextRarityToggle;
	[SerializeField] UICompositeToggle StarToggle;
	[SerializeField] UICompositeToggle NextStarToggle;

	[SerializeField] UICanvasWidgetBase canvas;

	public int CardSeriesId;
	public AnimCardEvolution mCallBack;

	/// <summary>
	/// Set by Init when the needed mana exceeds the held game money, which includes the case where
	/// no player info is found.
	/// </summary>
	private bool isNoMana = false;
	private uUserCard _userCardData;
	private CardData _cardDataAfter;

	/// <summary>
	/// Same shape as the confirmation dialogs' callbacks: the card ids before and after evolution.
	/// </summary>
	public delegate void AnimCardEvolution( int BeforeCardId, int AfterCardId );

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();

		// A null result means the player does not own a card of this series, so a message is shown
		// and its OK button goes to the my-page screen.
		uUserCard userCardData = masterDataManager.Instance.GetSpecialUserCardBySeriesId( CardSeriesId );

		_userCardData = userCardData;

		if( userCardData == null )
		{
			UIDialogMsg.ShowDialog(string.Empty, "カードを持っていません\nホームに戻ります", UIDialog.CommandType.OK, x=> {  UISupporter.ReqScreenMyPage(null); } );
			yield break;
		}

		// The image arrives later, so the callback checks both the material and CardTexture before
		// assigning.
		RsSingleton<RsAssetManager>.Instance.LoadCardImageAsyncBySeriesId (userCardData.cardData.CardSeriesId, delegate(Material x) {
			if(x != null && CardTexture != null)
			{
				CardTexture.material = x; 
			}
		}); 

		CardData masterCardData = masterDataManager.Instance.GetCardData( userCardData.cardId );

		// Asks for the card one step above the current one; null means no further step exists,
		// e.g. a card at step 5 with no step 6 entry.
		CardData cardDataAfter = masterDataManager.Instance.GetCardDataEvolution( CardSeriesId, masterCardData.EvolutionStep+1 );

		_cardDataAfter = cardDataAfter;

		// Final-step view: the after level, rarity toggles, materials and mana are never filled,
		// and Init ends here.
		if(cardDataAfter == null)
		{
			if(noLimitObj != null)
			{
				noLimitObj.SetActive(false);
			}

			CardNameLabel.text = masterCardData.Name;

			BeforeLvl.text = masterCardData.MaxLevel.ToString();

			tollgeFullmoon.indexValue = 2;

			toggleStarRare.indexValue = 0;

			// The stars are drawn from EvolutionStep minus one, so step 3 gives a count and index
			// of 2.
			StarToggle.countValue = masterCardData.EvolutionStep-1;

			NextStarToggle.indexValue = masterCardData.EvolutionStep-1;

			yield break;
		}

		// A next step above 6 switches toggleStarRare to state 1, e.g. current step 6 gives 7.
		if (masterCardData.EvolutionStep + 1 > 6) {
			toggleStarRare.indexValue = 1;
		}

		CardNameLabel.text = masterCardData.Name;

		BeforeLvl.text = masterCardData.MaxLevel.ToString();

		AfterLvl.text = cardDataAfter.MaxLevel.ToString();

		// Rare is 1-based while the toggle index is 0-based, so Rare 3 selects index 2.
		CurrentRarityToggle.indexValue = (int)masterCardData.Rare-1;

		NextRarityToggle.indexValue = (int)cardDataAfter.Rare-1;

		StarToggle.countValue = masterCardData.EvolutionStep-1;

		NextStarToggle.indexValue = masterCardData.EvolutionStep-1;


		// The materials for the current step, not the next one, define what this evolution
		// consumes.
		uAssetData assetData = masterDataManager.Instance.GetCardEvolutionNeedAssetList ( CardEvolutionNeedAssetData.eEvolutionType.Item, userCardData.cardId, masterCardData.EvolutionStep);

		bool bNoHave = false;

		// bNoHave becomes true if any item is missing or held in a smaller amount than needed.
		// That item's icon also hides its use label.
		foreach( uAssetItemData data in assetData.itemList)
		{
			UIPartsEnhanceSelectLimitItem _icon = RsGUIManager.CreateUI<UIPartsEnhanceSelectLimitItem>("UIPartsEvoItemIconBlockSummary", ItemTable.gameObject, true);

			_icon.ItemId = data.data.ItemId;
			_icon.gameObject.SetActive(true);
			_icon.UseItemNum = data.num;
			_icon.GetItemNum = data.num;
			_icon.isUseLabel = true;

			uUserItemListData item = masterDataManager.Instance.GetUserItem(data.data.ItemId);

			if( item == null )
			{
				bNoHave = true;
				_icon.isUseLabel = false;
			}
			else if( data.num > item.itemLife )
			{
				bNoHave = true;
				_icon.isUseLabel = false;
			}
		}

		// Called once after every icon is added, so the table lays them all out together.
		ItemTable.Reposition();

		// Toggle state 1 with the normal heights means every material is held. State 0 with the
		// noFullMoon heights means at least one is short.
		if( bNoHave == false )
		{
			tollgeFullmoon.indexValue = 1;
			Window.height = normalWindowHeight;
			ButtomBG.height = normalButtomBGHeight;
			yield return null;
		}
		else
		{
			tollgeFullmoon.indexValue = 0;
			Window.height = noFullMoonWindowHeight; 
			ButtomBG.height = noFullMoonButtomBGHeight;
		}

		EvoAlert.gameObject.SetActive(false);
		// EvoAlert is hidden in both cases, so its height plus AlertMargine is taken off the
		// height just chosen.
		Window.height -= (int)(EvoAlert.localSize.y+AlertMargine);

		int haveManaValue = 0;

		int needManaValue = assetData.money;

		uUserStatusData playerinfo = (masterDataManager.Instance.UserStatus == null) ? null : masterDataManager.Instance.UserStatus.playerInfo;

		if (playerinfo != null) {
			haveManaValue = playerinfo.gamemoney;
		}

		string haveColor = "[ffffff]";

		isNoMana = false;

		// Example: 5000 needed against 3000 held sets isNoMana, and the held amount gets a
		// different color tag.
		if (needManaValue > haveManaValue ) {
			isNoMana = true;
			haveColor = "[ff346b]";

		}
			
		HaveMana.text = haveColor + NumberDisp.Instance.ConvNum( haveManaValue, 7, true); 
		// N0 adds group separators with no decimals, e.g. 12000 shows as 12,000 under an English
		// culture.
		NeedMana.text = needManaValue.ToString("N0");

	}

	protected override void OnShown()
	{
		base.OnShown();
		// The fade-in starts only once the dialog is shown, after Init has filled it.
		RsUtil.StartCoroutineSafe (this, StartInitAnim ());
	}

	IEnumerator StartInitAnim ()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	/// <summary>
	/// With enough mana, the card's current level is compared with the next step's max level. For
	/// example, level 80 against max 70 opens the ManaEnhanceSelectConfirm dialog with the card id
	/// and level. Otherwise the fountain evolution confirm dialog opens and runs the evolution from
	/// CardSeriesId. Without enough mana, a message is shown and its OK button closes this dialog
	/// through the back button.
	/// </summary>
	void OnClick_EvolutionButton()
	{
		if (!isNoMana) {

			int beforeRank = _userCardData.level;
			int afterRank = _cardDataAfter.MaxLevel;
			LogHelper.Log ("dev_log @@@@@ beforeRank : " + beforeRank);
			LogHelper.Log ("dev_log @@@@@ afterRank : " + afterRank);

			if (beforeRank > afterRank) {
				UIDialogManaEnhanceSelectConfirm dialog = RsGUIManager.ReqDialog<UIDialogManaEnhanceSelectConfirm>("UIDialogManaEnhanceSelectConfirm", true);
				dialog.Boot (_userCardData.cardId, _userCardData.level, AnimCardEvolutionDelegate);
			} else {
				UIDialogPalaceManaFountainEvolutionConfirm dialog = RsGUIManager.ReqDialog<UIDialogPalaceManaFountainEvolutionConfirm>( "Town/UIDialogPalaceManaFountainEvolutionConfirm", true );
				dialog.CardSeriesId = CardSeriesId;
				dialog.mCallBack = this.AnimCardEvolutionDelegate;
			}

		} else {
			UIDialogMsg.ShowDialog(string.Empty, masterDataManager.Instance.MessageForKey("SMITH_SKEXE_SKILL_MANAEMP"), UIDialog.CommandType.OK, x=>{ OnClick_BackButton(); } );

		}

	}

	/// <summary>
	/// Forwards to mCallBack, which whoever opened this dialog must have set.
	/// </summary>
	void AnimCardEvolutionDelegate( int BeforeCardId, int AfterCardId )
	{
		mCallBack( BeforeCardId, AfterCardId );
	}

	void OnClick_NoMaterial()
	{
		// Shows the validation message stored under the LEGENT_EVOLUTION_NO_MATERIAL key.
		UISupporter.ReqValidateMsg( "LEGENT_EVOLUTION_NO_MATERIAL", null, null, string.Empty );
	}
}
