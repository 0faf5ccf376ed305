/*
 * Shows a single quest drop as an item, card or mana panel. Boot copies the drop's category, value
 * and amount and sets IsBoot. Init waits for that flag and then runs InitQuest as a nested
 * coroutine. InitQuest starts the thumbnail load for the matching panel, fills its labels from
 * master and user data, and waits until a load callback reports completion. Only then does it
 * switch mainToggle to that panel. Input stays blocked from the start of Init until OnShown, and
 * the back button runs the callback once before the base handling.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIDialogQuestItemGet : UIDialog
{
	[SerializeField]
	private AnimationTransformController animTrans = null;

    [SerializeField]
    private UICompositeToggle mainToggle = null;
	[SerializeField]
	private TMPro.TextMeshPro labelTitleItem = null;
	[SerializeField]
	private UITexture thumbItem = null;
	[SerializeField]
	private UILabel labelItemName = null;

	[SerializeField]
	private UITexture thumbCard = null;
	[SerializeField]
	private UILabel labelCardName = null;
    [SerializeField]
    private UILabel labelHaveCardNum = null;

	[SerializeField]
	private UITexture thumbMana = null;
	[SerializeField]
	private UILabel labelManaNum = null;
    [SerializeField]
    private UILabel labelHaveManaNum = null;

	[SerializeField]
	private GameObject btnGoToQuest = null;
	[SerializeField]
	private GameObject btnBackToHome = null;


	private System.Action m_callback = null;
	private bool m_isInput = false;
    private int m_ownedCardNum = 0;		// 所持カード.
    private int m_ownedCardNumMax = 0;	// 所持枠.
    /// <summary>
    /// Category, value and amount copied from the drop at Boot; InitQuest reads these instead of
    /// the drop object.
    /// </summary>
    private int assetCategoryId = 0;
    private int assetValue = 0;
    private int assetNum = 0;

	public bool IsBoot = false;

	/// <summary>
	/// Card master entry for the dropped card, set only in the card case.
	/// </summary>
	private CardData __cardData = null;



	/// <summary>
	/// ダイアログ起動.
	/// </summary>
    public void Boot(uQuestRewardData _dropItem, System.Action _callback = null)
	{
		this.m_callback = _callback;

        assetCategoryId = _dropItem.assetCategoryId;
        assetValue = _dropItem.assetValue;
        assetNum = _dropItem.assetNum;

		this.IsBoot = true;
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override IEnumerator Init()
	{
        LogHelper.Log("UIDialogQuestItemGet >>>>> >>>>> >>>>> >>>>> >>>>> Init START");
		this.m_isInput = true;

		while (!this.IsBoot)
		{
			yield return null;
		}

        LogHelper.Log("UIDialogQuestItemGet >>>>> >>>>> >>>>> >>>>> >>>>> Init END1");

        // Init finishes only after InitQuest has completed, including its waits for asset loads.
        yield return RsUtil.StartCoroutineSafe(this, InitQuest());

        LogHelper.Log("UIDialogQuestItemGet >>>>> >>>>> >>>>> >>>>> >>>>> Init END2");
    }

    /// <summary>
    /// クエストの報酬表示初期化.
    /// </summary>
    private IEnumerator InitQuest()
    {
        SoundManager.SeStagingPlay("gacha_item");

        yield return null;

        uUserStatusData _status = masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo;


        // Panel index: 0 for item, 1 for card, 2 for mana; a category outside these three leaves
        // 0.
        int _index = 0;

        switch ((masterDataManager.eAssetCategory)assetCategoryId)
        {
            case masterDataManager.eAssetCategory.CARD:
                {
                    _index = 1;

                    // Set by either load callback; the loop further down polls it each frame so
                    // the panel appears with its thumbnail in place.
                    bool _is_loadCard = false;

                    AssetSupport.LoadAsync(this.thumbCard, (masterDataManager.eAssetCategory)this.assetCategoryId, this.assetValue,
                                                    null, (Texture2D x) => { this.thumbCard.mainTexture = x; _is_loadCard = true; }, (Material x) => { this.thumbCard.material = x; _is_loadCard = true; }, this.assetNum, true);

                    this.__cardData = masterDataManager.Instance.GetCardData(this.assetValue);
                    if (this.labelCardName != null)
                    {
                        // The label is the rarity alias, a space, then the card name.
                        this.labelCardName.text = string.Empty + this.__cardData.Rare.GetAlias() + " " + this.__cardData.Name;
                    }

                    // Max stays 0 when the card list or the status is absent: with 12 cards but no
                    // status, the label reads "12/0".
                    this.m_ownedCardNumMax = 0;
                    List<uUserCard> ownerCardList = masterDataManager.Instance.UserCardList == null ? null : masterDataManager.Instance.UserCardList.userCardList;
                    if (ownerCardList != null)
                    {
                        this.m_ownedCardNum = ownerCardList.Count;

                        if (_status != null)
                        {
                            this.m_ownedCardNumMax = _status.cardMaxCount;
                        }
                    }
                    else
                    {
                        this.m_ownedCardNum = 0;
                    }

                    if (this.labelHaveCardNum != null)
                    {
                        this.labelHaveCardNum.text = string.Empty + this.m_ownedCardNum + "/" + this.m_ownedCardNumMax;
                    }

                    while (!_is_loadCard)
                    {
                        yield return null;
                    }

                    break;
                }
            case masterDataManager.eAssetCategory.MONEY:
                {
                    _index = 2;

                    bool _is_loadMana = false;

                    AssetSupport.LoadAsync(this.thumbMana, (masterDataManager.eAssetCategory)this.assetCategoryId, this.assetValue,
                                                    null, (Texture2D x) => { this.thumbMana.mainTexture = x; _is_loadMana = true; }, (Material x) => { this.thumbMana.material = x; _is_loadMana = true; }, this.assetNum, true);

                    if (this.labelManaNum != null)
                    {
                        // The amount gets thousands separators, so 12500 shows as "12,500".
                        this.labelManaNum.text = string.Format("{0:#,0}", this.assetNum);
                    }

                    if (this.labelHaveManaNum != null)
                    {
                        this.labelHaveManaNum.text = string.Format("{0:#,0}", _status.gamemoney);
                    }
                    while (!_is_loadMana)
                    {
                        yield return null;
                    }

                    // During the tutorial the home button is hidden, and the QUEST_GET_MANA flag
                    // is set the first time this panel appears; later showings find it already
                    // set.
                    if (RsSingleton<TutorialManager>.Instance.IsTutorial)
                    {
                        btnBackToHome.SetActive(false);
                        if (!RsSingleton<TutorialManager>.Instance.GetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_GET_MANA))
                        {
                            RsSingleton<TutorialManager>.Instance.SetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_GET_MANA, true);
                        }
                    }


                    break;
                }
            case masterDataManager.eAssetCategory.ITEM:
                {
                    _index = 0;

                    this.labelTitleItem.text = "アイテムを獲得しました";

                    bool _is_loadItem = false;
                    AssetSupport.LoadAsync(this.thumbItem, (masterDataManager.eAssetCategory)this.assetCategoryId, this.assetValue,
                                                    null, (Texture2D x) => { this.thumbItem.mainTexture = x; _is_loadItem = true; }, (Material x) => { this.thumbItem.material = x; _is_loadItem = true; }, this.assetNum, true);

                    ItemData _item = masterDataManager.Instance.GetItemData(this.assetValue);
                    if (this.labelItemName != null)
                    {
                        // The name is the item title, a multiplication sign and the amount; an
                        // amount of 3 ends in "×3".
                        this.labelItemName.text = string.Empty + _item.ItemTitle + "×" + this.assetNum;
                    }

                    while (!_is_loadItem)
                    {
                        yield return null;
                    }

                    break;
                }
        }

        // The panel is switched only after its thumbnail has loaded, one frame before InitQuest
        // ends.
        mainToggle.indexValue = _index;
        yield return null;



        LogHelper.Log("UIDialogQuestItemGet >>>>> >>>>> >>>>> >>>>> >>>>> InitQuest");
    }

	/// <summary>
	/// アクティブになった時.
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	/// <summary>
	/// 非アクティブになった時.
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
	}

	/// <summary>
	/// ダイアログが表示された時.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();

        LogHelper.Log("UIDialogQuestItemGet >>>>> >>>>> >>>>> >>>>> >>>>> OnShown");

		// Input is accepted only from here on; the buttons return early before this.
		this.m_isInput = false;

		animTrans.AnimationSequence();
	}

	/// <summary>
	/// ダイアログが隠れた時.
	/// </summary>
	protected override void OnHidden()
	{
		base.OnHidden();
	}


    /// <summary>
    /// 戻るボタンが押された時.
    /// </summary>
    public override void OnClick_BackButton ()
	{
		// The first press sets the latch, so the callback runs at most once.
		if (this.m_isInput)
		{
			return;
		}
		this.m_isInput = true;

		if (this.m_callback != null)
			this.m_callback ();

		base.OnClick_BackButton ();
	}

	/// <summary>
	/// ホームボタンが押された時.
	/// </summary>
	private void OnClick_HomeButton()
	{
		if (this.m_isInput)
		{
			return;
		}
		// Sets the same latch as the back button, so the back button is ignored after this press.
		this.m_isInput = true;

		
	}
}
