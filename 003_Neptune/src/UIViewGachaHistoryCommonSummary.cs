/*
 * Renders one gacha history row. Assigning HistoryCardData stores the record and sets the base
 * view's isChanged flag. The CoApplyParam coroutine copies the record's ids and time, shows the
 * gacha theme name and the acquisition time, and looks up the reward. A card reward sets the card
 * name and the avatar, kira, kind, type and attribute icons, while any other category sets only a
 * name-and-count text. The table is repositioned last, so the row's layout follows the new text.
 */
using Network;
using UnityEngine;
using System.Collections;




public class UIViewGachaHistoryCommonSummary : UIView
{
	[SerializeField][Header("Common")]
	private UITable						table;
	[SerializeField]
	private UITexture                   texImage;
	[SerializeField]
	private UILabel                     labelName;
	[SerializeField]
	private UILabel                     labelTime;
	[SerializeField]
	private UILabel                     labelGachaName;
	[SerializeField]
	private UISprite                    spriteIconPickUp;
	[SerializeField]
	private UISprite                    spriteIconAvatar;
	[SerializeField]
	private UISprite                    spriteIconKira;
	[SerializeField]
	private UICompositeToggle           toggleIconOffDefType;
	[SerializeField]
	private UICompositeToggle           toggleIconType;
	[SerializeField]
	private UICompositeToggle           toggleIconAttribute;

	[HideInInspector]public int			m_gachaThemeId;
	[HideInInspector]public int			m_extendRewardId;
	private int			                m_extendRewardIdAvatar;
	[HideInInspector]public string		m_createTime;

	[HideInInspector]public string		itemName;
	[HideInInspector]public string		getTime;
	[HideInInspector]public string		gachaName;
	
	[HideInInspector]public bool		isAvatar;
	[HideInInspector]public int			realIndex;

    private uGachaHistoryCardData historyCardData;

    public uGachaHistoryCardData HistoryCardData
    {
        get { return historyCardData; }
        set
        {
            historyCardData = value;
            // The flag is set on every assignment, including one with the same record.
            isChanged = true;
        }
    }
    private void viewUpdate()
    {
        isChanged = false;
    }


	/// <summary>
	/// historyCardData must be assigned before this runs, because its fields are read without a
	/// null check.
	/// </summary>
	protected override IEnumerator CoApplyParam()
	{
		LogHelper.Log ("GachaHistory : ======================> CoApplyParam");
		
		m_extendRewardId					= historyCardData.extendRewardId;
		m_gachaThemeId						= historyCardData.gachaThemeId;
		m_createTime						= historyCardData.createTime;
		m_extendRewardIdAvatar				= historyCardData.extendRewardIdAvatar;

		GachaThemeData _themeData = masterDataManager.Instance.GetGachaThemeData(m_gachaThemeId);
		if(_themeData != null)
		{
			if (labelGachaName) labelGachaName.text           = _themeData.GachaName;
		}
		// DateTime.Parse uses the current culture and throws on text it cannot read. A throw ends
		// the coroutine before the table is repositioned.
		System.DateTime acquiredDate = System.DateTime.Parse(m_createTime);
	    // Month and day are not padded but hour and minute are, so a month of 3 prints as 3 while
	    // an hour of 3 prints as 03.
	    if (labelTime)	labelTime.text = acquiredDate.Year+"/" + acquiredDate.Month + "/" + acquiredDate.Day + " " + acquiredDate.Hour.ToString("00") + ":" + acquiredDate.Minute.ToString("00");

		ExtendRewardData rewardDataCard 	= UISupporter.GetExtendRewardGachaData(m_extendRewardId);
		// rewardDataCard must be non-null, since its category is read here before any check.
		if (rewardDataCard.AssetCategoryId == masterDataManager.eAssetCategory.CARD)
		{
			int         assetId = rewardDataCard != null ? rewardDataCard.AssetValue : 0;
			bool        isKira = false;
			bool		isAttack = false ;
			int			typeId = 0;
			int			attributeId = 0;
			CardData cardData = masterDataManager.Instance.GetCardData(assetId);
			if(cardData != null)
			{
				if(cardData.KiraFlg)
				{
					isKira = true;
				}
				if (labelName) labelName.text                = cardData.Name;
				// isAttack drives toggleIconOffDefType below. Any kind other than ATTACK gives
				// false.
				isAttack                                    = cardData.CardKindId == CardData.eCardKind.ATTACK ? true : false;
				typeId                                      = (int)cardData.CardTypeId;
				if (toggleIconAttribute)
				{
				   // Attributes map to toggle indices: FIRE 0, ICE 1, THUNDER 2, LIGHT 3, DARK 4.
				   // ALL_ATTRIBUTE and any other value fall back to 0, the same as FIRE. The
				   // mapping runs only when toggleIconAttribute is assigned.
				   switch (cardData.Attribute)
				   {
						case CardData.eCardAttribute.FIRE:
							attributeId = 0;
							break;
						case CardData.eCardAttribute.ICE:
							attributeId = 1;
							break;
						case CardData.eCardAttribute.THUNDER:
							attributeId = 2;
							break;
						case CardData.eCardAttribute.LIGHT:
							attributeId = 3;
							break;
						case CardData.eCardAttribute.DARK:
							attributeId = 4;
							break;
						case CardData.eCardAttribute.ALL_ATTRIBUTE:
						default:
							attributeId = 0;
							break;
					}
				}
			}
			// The avatar icon is shown only when the entry has a positive extendRewardIdAvatar.
			if (spriteIconAvatar)                   spriteIconAvatar.gameObject.SetActive((m_extendRewardIdAvatar > 0));
			
			
			// For card rewards the pick-up icon is always hidden.
			if (spriteIconPickUp)                   spriteIconPickUp.gameObject.SetActive(false);
			
			if (spriteIconKira)                   	spriteIconKira.gameObject.SetActive(isKira);
			
			if (toggleIconOffDefType)               toggleIconOffDefType.SetBooleanValue(isAttack);
			
			if (toggleIconType)                     toggleIconType.indexValue = typeId;
			
			if (toggleIconAttribute)                toggleIconAttribute.SetIndexValue(attributeId);			
		}
		else
		{
			// Non-card rewards set only the name label, built from the asset's category, value and
			// count.
			if (labelName) labelName.text            = AssetSupport.GetAssetNameAndNum(rewardDataCard.AssetCategoryId,rewardDataCard.AssetValue,rewardDataCard.AssetNum);
		}

		// 要素更新
		table.Reposition();

		// The coroutine finishes in a single step, and yield break is what makes this method an
		// iterator.
		yield break;
	}
}
