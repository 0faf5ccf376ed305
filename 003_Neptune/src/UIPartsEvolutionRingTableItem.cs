/*
 * One card slot in the evolution-ring list. The owner sets Id (a card series id), IsHave and
 * IsNew, then calls SetView. SetView resolves a card, either the player's own card for that series
 * or the series' first master card, and loads its image asynchronously. IsLoadTexture turns true
 * once that attempt ends, including when no card is found. Black waits on that flag before
 * swapping the material's shader between grayscale and default. Taps go out through ClickCallBack.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CardRarity = CardData.eCardRare;

/// <summary>
/// ストーリー　上へ展開ビュー　進化の輪UI
/// </summary>
public class UIPartsEvolutionRingTableItem : UIParts {

	#region public var
	public UIPartsCardEffect cardEffect;
    #endregion

    #region private var

    [SerializeField]
	Shader defaultShader;
	[SerializeField]
	Shader grayscaleShader;
    [SerializeField]
    UITexture itemTexture;            //!< 報酬テクスチャー
	/// <summary>
	/// Material returned by the image load. It stays null until the load delivers one, and shader
	/// swaps have nothing to change before then.
	/// </summary>
	UnityEngine.Material itemTextureMat;
	[SerializeField]
	GameObject newObject;
	[SerializeField]
	GameObject glowObject;
	#endregion

	private int index;
	private int id;
	private bool isNew;

    public int SpecialCardInfoId;

    private bool isLoadTexture = false;
	private bool isEndFade = false;
	private bool isHave;
	private CardData cardData;
	
	private string hintMessage;

	private Action<UIPartsEvolutionRingTableItem> clickCallBack;

	#region property
	public int Index {
		get {
			return index;
		}
		set {
			index = value;
		}
	}
	public int Id {
		get {
			return id;
		}
		set {
			id = value;
		}
	}
    public bool IsNew
    {
        get
        {
            return isNew;
        }
        set
        {
            isNew = value;
        }
    }
    public bool IsLoadTexture {
		get {
			return isLoadTexture;
		}
	}
	public bool IsEndFade {
		get {
			return isEndFade;
		}
	}
	public bool IsHave {
		get {
			return isHave;
		}
        set {
            isHave = value;
        }
	}
	public CardData Data {
		get {
			return cardData;
		}
	}
	public string HintMessage {
		get {
			return hintMessage;
		}
        set{
            hintMessage = value;
        }
	}
	public Action<UIPartsEvolutionRingTableItem> ClickCallBack {
		set {
			clickCallBack = value;
		}
	}
	#endregion
	public void SetView() {

		// Owned series use the player's own card, while unowned ones show the first master card of
		// the series.
		if(isHave) {
			uUserCard userCard = masterDataManager.Instance.GetSpecialUserCardBySeriesId(id);
			if(userCard == null) {
				// Setting the flag on every early exit lets co_ChangeShader stop waiting even when
				// there is nothing to show.
				isLoadTexture = true;
				return;
			}
			cardData = masterDataManager.Instance.GetCardData(userCard.cardId);
		}
		else {
			LogHelper.Log ("dev_log @@@@@ SeriesId : " + id);
			List<CardData> cardList = masterDataManager.Instance.GetCardListBySeriesId(id);
			if(cardList.Count>0) {
				cardData = cardList[0];
			}
		}

		if(cardData == null) {
			isLoadTexture = true;
			return;
		}

		LogHelper.Log ("dev_log @@@@@ CardId : " + cardData.CardId);

		// The callback sets isLoadTexture even when no material arrives, so waiters in
		// co_ChangeShader still resume.
		RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(cardData.CardId,itemTexture,(x)=>
		{
			if(x != null && itemTexture != null)
			{
				itemTextureMat = x;
				itemTexture.material = x;
				RsUtil.StartCoroutineSafe(this, co_SearchCardEffect());
			}
			isLoadTexture = true;
		},true);

		DispNew(isNew);

	}

	public void DispNew(bool _isNew) {
		isNew = _isNew;
		if(newObject != null) {
			newObject.SetActive(_isNew);
		}
	}

	public void Black(bool isBlack) {
		RsUtil.StartCoroutineSafe(this, co_ChangeShader(isBlack));
	}

	private IEnumerator co_SearchCardEffect() {

		// Waits one frame before looking for the UIPartsCardEffect child under the texture.
		yield return null;

		Transform _tra = itemTexture.transform.FindChild("UIPartsCardEffect");
		if(_tra != null) {
			cardEffect = _tra.GetComponent<UIPartsCardEffect>();
			// Unowned cards keep the card effect hidden.
			if(!isHave && cardEffect != null) {
				cardEffect.gameObject.SetActive(false);
			}
		}
	}

	private IEnumerator co_ChangeShader(bool isBlack) {
		// Black is meant to follow SetView, because this loop polls each frame until the load flag
		// is set.
		while(!isLoadTexture) {
			yield return null;
		}
		LogHelper.Log("dev_log >@>@>@>@> >@>@>@>@> >@>@>@>@> >@>@>@>@> >@>@>@>@> >@>@>@>@> >@>@>@>@> >@>@>@>@>");

		LogHelper.Log("dev_log >@>@>@>@> Black - isBlack : " + isBlack);
		LogHelper.Log("dev_log >@>@>@>@> Black - isHave : " + isHave);
		LogHelper.Log("dev_log >@>@>@>@> Black - grayscaleShader : " + (grayscaleShader != null));
		LogHelper.Log("dev_log >@>@>@>@> Black - itemTextureMat : " + (itemTextureMat != null));
		if(isBlack) {
			// Owned cards are never greyed, even when Black(true) is requested.
			if(grayscaleShader != null && itemTextureMat != null && !IsHave) {
				itemTextureMat.shader = grayscaleShader;
				LogHelper.Log("dev_log >@>@>@>@> Black - 1");
			}
		}
		else {
			if(defaultShader != null && itemTextureMat != null) {
				itemTextureMat.shader = defaultShader;
				LogHelper.Log("dev_log >@>@>@>@> Black - 2");
			}
		}

		if(itemTexture != null && itemTextureMat != null) {
			itemTexture.material = itemTextureMat;
			LogHelper.Log("dev_log >@>@>@>@> Black - 3");
		}
	}

	//! 揺れ演出中か (such an item gets no new-item notice)
	public bool IsSwayAnim { get; set; }

	/// <summary>
	/// Turns the item's colliders on or off, so it takes taps or lets them through.
	/// </summary>
	public void Raycast(bool enable) {
		// Passing true also reaches colliders on inactive children.
		foreach (Collider col in GetComponentsInChildren<Collider>(true)) {
			col.enabled = enable;
		}
	}

	public void Glow(bool isGlow) {
		glowObject.SetActive(isGlow);
	}

	#region Act
	/// <summary>
	/// Only sets IsEndFade, and nothing here clears it again.
	/// </summary>
	private void OnEndFade() {
		isEndFade = true;
	}
	/// <summary>
	/// 自作ボタン
	/// </summary>
	private void OnClick_Parts()
	{
		// Taps do nothing until ClickCallBack is set.
		if(clickCallBack != null) {
			clickCallBack(this);
		}
	}
	#endregion
}
