/*
 * Catalog row for a gacha card: Boot reads the card's master data into fields and calls SetView,
 * which loads the icon and sets the name, type, attribute and flag icons. A running icon load is
 * stopped before a new one starts, so an earlier, slower load cannot replace the newer icon, and
 * its handle is cleared when the load finishes.
 */
using UnityEngine;

public class UIPartsGachaDischargeCatalogList : MonoBehaviour
{
	public void Boot(int cardId, string title = "", bool isLast = false, bool isOmega72 = false, bool isRaidKiller = false)
	{
		// An empty title hides the title object; the title is applied even when the card lookup
		// below fails, in which case the rest of the row keeps its previous values.
		this.rarityTitleObject.SetActive(!(title == string.Empty));
		this.gameObjectTitle.text = title;
		CardData cardData = masterDataManager.Instance.GetCardData(cardId);
		if (cardData == null)
		{
			return;
		}
		this.loadedImageId = this.imageId;
		this.imageId = cardId;
		this.weaponName = cardData.Name;
		// CardTypeId is shifted to a zero-based toggle index, e.g. type 1 selects index 0.
		this.typeId = (int)(cardData.CardTypeId - 1);
		this.attributeId = cardData.AttributeIndex;
		// The toggle is on only for cards of DEFENSE kind.
		this.toggleIcon.booleanValue = (cardData.CardKindId == CardData.eCardKind.DEFENSE);
		this.isOmega72 = isOmega72;
		this.isRaidKiller = isRaidKiller;
		this.blackObject.SetActive(isLast);
		this.SetView();
	}

	public void SetView()
	{
		// Clearing the texture first keeps the previous card's icon from showing while the new one
		// loads.
		if (this.texImage.mainTexture != null)
		{
			this.texImage.mainTexture = null;
		}
		if (this.coroutine != null)
		{
			RsUtil.StopCoroutineSafe(this, this.coroutine);
			this.coroutine = null;
		}
		this.coroutine = RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(this.imageId, this.texImage, delegate(Texture2D x)
		{
			this.texImage.mainTexture = x;
			this.coroutine = null;
		}, true);
		this.labelWeaponName.text = this.weaponName;
		this.toggleIconType.SetIndexValue(this.typeId);
		this.toggleAttributeType.SetIndexValue(this.attributeId);
		// Bits 6 and 7 are CATALOG_ICON_OMEGA72 and CATALOG_ICON_RAID_KILLER; each is set or
		// cleared, so a reused row drops the flags of its previous card.
		if (this.isOmega72)
		{
			this.toggleTableIcons.AddBitMaskValue(6);
		}
		else
		{
			this.toggleTableIcons.SubBitMaskValue(6);
		}
		if (this.isRaidKiller)
		{
			this.toggleTableIcons.AddBitMaskValue(7);
		}
		else
		{
			this.toggleTableIcons.SubBitMaskValue(7);
		}
		// Runs after every label and toggle update so the layout sees the final content.
		UILayoutOrder.AdjustLayout(base.gameObject);
	}

	[SerializeField]
	private UILabel gameObjectTitle;

	[SerializeField]
	private GameObject rarityTitleObject;

	[SerializeField]
	private UILabel labelWeaponName;

	[SerializeField]
	private UITexture texImage;

	[SerializeField]
	private UICompositeToggle toggleIcon;

	[SerializeField]
	private UICompositeToggle toggleIconType;

	[SerializeField]
	private UICompositeToggle toggleAttributeType;

	[SerializeField]
	private GameObject blackObject;

	[SerializeField]
	private UITable tableIcons;

	[SerializeField]
	private UICompositeToggle toggleTableIcons;

	[HideInInspector]
	public string weaponName;

	[HideInInspector]
	public int imageId;

	[HideInInspector]
	public int typeId;

	[HideInInspector]
	public int attributeId;

	[HideInInspector]
	public string rarityTitle;

	private int loadedImageId;

	private bool isLoadedImage;

	private bool isOmega72;

	private bool isRaidKiller;

	private Coroutine coroutine;

	/// <summary>
	/// Bit indexes for toggleTableIcons; SetView uses 6 and 7.
	/// </summary>
	public const int CATALOG_ICON_ARMS = 0;

	public const int CATALOG_ICON_TYPE = 1;

	public const int CATALOG_ICON_ATTRIBUTE = 2;

	public const int CATALOG_ICON_PICKUP = 3;

	public const int CATALOG_ICON_AVA_ARMS = 4;

	public const int CATALOG_ICON_KIRA_ARMS = 5;

	public const int CATALOG_ICON_OMEGA72 = 6;

	public const int CATALOG_ICON_RAID_KILLER = 7;
}
