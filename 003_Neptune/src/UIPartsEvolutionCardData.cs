/*
 * Shows one card's details on an evolution screen, with a separate panel for owned and unowned
 * cards. The caller sets CardData, and optionally UserCardData, then calls SetView. SetView starts
 * an async image load only when the card id differs from the last one loaded, and keeps the loaded
 * material so that Grayscale can swap its shader later. After the image arrives, a coroutine finds
 * the card's effect component and hides it when no user card is set.
 */
using UnityEngine;

using System.Collections;

public class UIPartsEvolutionCardData : UIParts
{

	// シェーダー
	[SerializeField]
	private Shader defaultShader;

	[SerializeField]
	private Shader grayscaleShader;

    // カード画像
    [SerializeField]
    private UITexture cardTexture;

	// 未入手フラグのオブジェクト
	[SerializeField]
	private GameObject noHaveObject;

	// 入手フラグのオブジェクト
	[SerializeField]
	private GameObject haveObject;

	// カード名
	[SerializeField]
	private UILabel cardNameLabel;

	// カード属性
	[SerializeField]
	private UILabel cardAttributeLabel;

	// カード種
	[SerializeField]
	private UILabel cardTypeLabel;

	// カードレベル
	[SerializeField]
	private UILabel cardCurrentLevelLabel;
	[SerializeField]
	private UILabel cardMaxLevelLabel;

	// カードコスト
	[SerializeField]
	private UILabel cardCostLabel;

	// カード物攻　データが未所持の場合
	[SerializeField]
	private UILabel Label_PhysicType;
	[SerializeField]
	private UILabel Label_PhysicTypeNoHave;
	[SerializeField]
	private UILabel cardPhysicPowerLabel;

	// カード魔攻　データが未所持の場合
	[SerializeField]
	private UILabel Label_MagicType;
	[SerializeField]
	private UILabel Label_MagicTypeNoHave;
	[SerializeField]
	private UILabel cardMagicPowerLabel;

	// カードレアリティ
	[SerializeField]
	private UICompositeToggle	currentRarityToggle;

	// カード属性
	[SerializeField]
	private UICompositeToggle	cardAttributeToggle;

	// カード攻撃タイプ
	[SerializeField]
	private UICompositeToggle	cardTypeToggle;

	// カード星
	[SerializeField]
	private UICompositeToggle	starToggle;

	// カード後ろ星
	[SerializeField]
	private UICompositeToggle	bgStarToggle;

	private Material	cardTextureMat;

	public bool is_glayscale = false;

	private uUserCard	uCardData;
	private CardData	cardData;

	public UIPartsCardEffect cardEffect;

	/// <summary>
	/// Id of the last card whose image load was started; -1 makes the first SetView load the image
	/// for any card id other than -1.
	/// </summary>
	private int		oldId = -1;

	public uUserCard UserCardData
	{
		set
		{
			uCardData = value;
		}
	}

	public CardData CardData
	{
		set
		{
			cardData = value;
		}
	}

	/**
	*	カード情報更新
	*/ 
	public void SetView()
	{

		// oldId is updated before the async load finishes, so calling again for the same card only
		// reapplies the grayscale state to the cached material.
		if (oldId != this.cardData.CardId)
		{
			oldId = this.cardData.CardId;

			// カードを初めて表示する場合はCardEffectがnullになっているので存在確認を入れとく
			bool isFirstView = cardEffect == null;

			RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(cardData.CardId, cardTexture, delegate(Material x)
			{
				if (x != null)
				{
					// Checked again inside the callback because the callback runs after the load,
					// not during SetView.
					if (cardTexture != null)
					{
						cardTexture.mainTexture = x.mainTexture;
						// The material is cached so that Grayscale can change the shader on the
						// very material the texture uses.
						cardTextureMat = x;
						cardTexture.material = x;

						RsUtil.StartCoroutineSafe(this, co_SearchCardEffect());

						// Grayscale is applied here because before the load finished there was no
						// material for it to act on.
						Grayscale(is_glayscale);
					}
				}
            }, isFirstView);
		}
        else
        {
            Grayscale(is_glayscale);
        }

        // レアリティ
		if (cardData.Rare == CardData.eCardRare.STAR1 )
		{
			currentRarityToggle.gameObject.SetActive(false);
		}
		else
		{
			// Every rarity other than STAR1 maps to its enum integer value minus one.
			currentRarityToggle.indexValue = (int)cardData.Rare - 1;
		}

		// 属性
		switch(cardData.Attribute)
		{
		// The five attributes map to fixed indexes 0 to 4; any other attribute leaves the toggle's
		// previous index in place.
		case CardData.eCardAttribute.FIRE:
			cardAttributeToggle.indexValue = 0;
			break;
		case CardData.eCardAttribute.ICE:
			cardAttributeToggle.indexValue = 1;
			break;
		case CardData.eCardAttribute.THUNDER:
			cardAttributeToggle.indexValue = 2;
			break;
		case CardData.eCardAttribute.LIGHT:
			cardAttributeToggle.indexValue = 3;
			break;
		case CardData.eCardAttribute.DARK:
			cardAttributeToggle.indexValue = 4;
			break;
		}
		cardAttributeLabel.text = cardData.Attribute.GetAlias();

		// 攻撃タイプ
		cardTypeToggle.indexValue = (int)cardData.CardTypeId - 1;
		cardTypeLabel.text = cardData.CardTypeId.GetAlias();

		// カード名
		cardNameLabel.text = cardData.Name;

        LogHelper.Log("debug_log _____ CardKindId : " + cardData.CardKindId);

		// タイプ名
		if (Label_PhysicType != null)
		{
			// Only ATTACK cards get the attack wording; every other kind gets the defence wording.
			Label_PhysicType.text = cardData.CardKindId == CardData.eCardKind.ATTACK ? "物攻" : "物防";
		}
		if (Label_PhysicTypeNoHave != null)
		{
			Label_PhysicTypeNoHave.text = cardData.CardKindId == CardData.eCardKind.ATTACK ? "物攻" : "物防";
		}
		if (Label_MagicType != null)
		{
			Label_MagicType.text = cardData.CardKindId == CardData.eCardKind.ATTACK ? "魔攻" : "魔防";
		}
		if (Label_MagicTypeNoHave != null)
		{
			Label_MagicTypeNoHave.text = cardData.CardKindId == CardData.eCardKind.ATTACK ? "魔攻" : "魔防";
		}


		// With user data the numbers are filled in and the owned panel is shown; without it only
		// the unowned panel is shown.
		if (uCardData != null)
		{
			cardCurrentLevelLabel.text	= uCardData.level.ToString();
			cardMaxLevelLabel.text		= cardData.MaxLevel.ToString();

			cardCostLabel.text = cardData.Cost.ToString ();

			cardPhysicPowerLabel.text = uCardData.physicalValue.ToString("N0");
			cardMagicPowerLabel.text = uCardData.magicValue.ToString("N0");

			// The star count comes from the user card's own cardData, one less than its evolution
			// step: step 3 shows 2 stars.
			starToggle.countValue = uCardData.cardData.EvolutionStep - 1;

			SetPramObjectAvtive(true);
		}
		else
		{
			SetPramObjectAvtive(false);
		}

	}

	IEnumerator co_SearchCardEffect()
	{
		// The search for the named effect child under the card texture waits one frame first.
		yield return null;

		Transform _tra = cardTexture.transform.FindChild("UIPartsCardEffect");

		if (_tra != null)
		{
			cardEffect = _tra.GetComponent<UIPartsCardEffect>();

			// Unowned cards keep their effect hidden.
			if (uCardData == null)
			{
				if (cardEffect != null) cardEffect.gameObject.SetActive(false);
			}
		}
	}

	private void SetPramObjectAvtive(bool status)
	{
		// The two panels are always set to opposite states.
		haveObject.SetActive(status);
		noHaveObject.SetActive(!status);
	}

	/**
	 * グレースケールに設定
	 */ 
	public void Grayscale(bool isGrayscale)
	{

		// Nothing changes when no material is loaded yet or when the target shader is unassigned.
		if (isGrayscale)
		{
			// グレースケール
			if (grayscaleShader != null && cardTextureMat != null)
				cardTextureMat.shader = grayscaleShader;
		}
		else
		{
			// 元の画像に戻す
			if(defaultShader != null && cardTextureMat!= null)
				cardTextureMat.shader = defaultShader;
		}

		if(cardTexture != null && cardTextureMat!= null)
			cardTexture.material = cardTextureMat;
	}
}
