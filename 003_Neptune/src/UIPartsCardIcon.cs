/*
 * Drives one card icon in list screens. Given a user card id or a master card id, it looks the
 * card up through masterDataManager, loads its picture through RsAssetManager and labels it with
 * one value chosen by the current sort type. Optional overlays (level, skill level, limit break,
 * lock, equip, selection frame, alerts, deck number and the like) are cloned on demand from the
 * template icon in AllInParts and destroyed again when turned off, so their fields are null while
 * hidden. Setting CardId, UserCardId or iconType re-runs ApplyParam at once, which rebuilds the
 * label and overlays. RefleshIcon clears the per-use overlays so an icon can be reused, and
 * Actived or the Set...Max calls choose which alert shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsCardIcon : MonoBehaviour
{
	/// <summary>
	/// Maps each sort choice to the value shown on the icon. The static constructor fills it once
	/// and SortType2IconType reads it.
	/// </summary>
	public static Dictionary<SelectedSortType, IconType> SortIconMapping;

	[SerializeField]
	private UIPartsCardIcon AllInParts;

	[SerializeField]
	public UITexture textureIcon;

	[SerializeField]
	private UIButtonTween _button;

	[SerializeField]
	private UICompactToggle enhanceActived;

	/// <summary>
	/// Value label. ApplyParam sets its text and left anchor offset from the sort type.
	/// </summary>
	[SerializeField]
	private UILabel lavelMainValue;

	/// <summary>
	/// Small icon beside the value label. ApplyParam picks its indexValue from the sort type and
	/// the card kind.
	/// </summary>
	[SerializeField]
	private UICompositeToggle cToggleSortIcon;

	[SerializeField]
	private UILabel Label_Lv;

	[SerializeField]
	private UILabel Label_SkillLv;

	[SerializeField]
	private UILabel Label_NoSkill;

	[SerializeField]
	private UICompositeToggle Toggle_LimitBreakMax;

	[SerializeField]
	private UICompositeToggle Toggle_LimitBreakVal;

	[SerializeField]
	private UILabel Label_AlertMsg;

	[SerializeField]
	private GameObject Obj_AlertLvMax;

	[SerializeField]
	private GameObject Obj_AlertSLvMax;

	[SerializeField]
	private GameObject Obj_AlertLvSLvMax;

	[SerializeField]
	private GameObject Obj_AlertLimitMax;

	[SerializeField]
	private GameObject spriteSelector;

	[SerializeField]
	private UILabel Label_CostShortage;

	[SerializeField]
	private UISprite Sprite_SelectIcon;

	[SerializeField]
	private UISprite spriteLockIcon;

	[SerializeField]
	private UISprite spriteEquipIcon;

	[SerializeField]
	private UISprite Sprite_MainWeapon;

	[SerializeField]
	private UISprite Sprite_MainArmor;

	[SerializeField]
	private UILabel Label_DeckIndex;

	[SerializeField]
	private GameObject Obj_Empty;

	private int m_playTween;

	/// <summary>
	/// Current sort choice, written through iconType.
	/// </summary>
	private SelectedSortType _iconType;

	/// <summary>
	/// Read by the Actived setter during limit break selection to show the limit-max alert object
	/// instead of a text label.
	/// </summary>
	public bool IsLastEvolutionStep;

	/// <summary>
	/// Shared by every instance, so the frame texture is loaded at most once while the load
	/// succeeds.
	/// </summary>
	private static Texture2D m_defaultTexture;

	/// <summary>
	/// -1 means no deck number is shown; see DeckCardIdx.
	/// </summary>
	private int deckCardIdx = -1;

	/// <summary>
	/// Mirrors the last SetCostShortage call.
	/// </summary>
	public bool isCostOver;

	private int cardId;

	private int userCardId;

	private int collectionCardId;

	private int collectionUserCardId;

	/// <summary>
	/// Status bits copied from the user card by ApplyParam; 0 for an icon showing only a master
	/// card.
	/// </summary>
	public int StatusFlg;

	/// <summary>
	/// True when the card's BitConfig is 1 or 3. It makes the mana value show fixed text instead of
	/// a number and gives limit break selection its own alert label.
	/// </summary>
	public bool SpecialEvolutionFlg;

	private bool isEquipNumOver;

	/// <summary>
	/// True until the first ApplyParam that gets past the user card lookup. While it is true,
	/// loading a picture does not first swap in the default frame.
	/// </summary>
	private bool Initial = true;

	/// <summary>
	/// When false, ApplyParam hides the value label and sort icon after filling them in; this class
	/// never shows them again.
	/// </summary>
	public bool IsLabel = true;

	static UIPartsCardIcon()
	{
		Dictionary<SelectedSortType, IconType> mapping = new Dictionary<SelectedSortType, IconType>();
		// TypeGet shares the physical value display with TypePhisical.
		mapping.Add(SelectedSortType.TypeGet, IconType.Phisical);
		mapping.Add(SelectedSortType.TypeLv, IconType.Level);
		mapping.Add(SelectedSortType.TypeCost, IconType.Cost);
		mapping.Add(SelectedSortType.TypeLimit, IconType.Limit);
		mapping.Add(SelectedSortType.TypePhisical, IconType.Phisical);
		mapping.Add(SelectedSortType.TypeMagic, IconType.Magic);
		mapping.Add(SelectedSortType.TypeSkillLv, IconType.SkillLv);
		mapping.Add(SelectedSortType.TypeMana, IconType.Mana);
		mapping.Add(SelectedSortType.TypeRare, IconType.Rare);
		mapping.Add(SelectedSortType.TypeTotal, IconType.Total);
		SortIconMapping = mapping;
	}

	/// <summary>
	/// Sort types missing from the table fall back to Total, so an icon with data always gets a
	/// value.
	/// </summary>
	public static IconType SortType2IconType(SelectedSortType sortType)
	{
		if (SortIconMapping.ContainsKey(sortType))
		{
			return SortIconMapping[sortType];
		}
		return IconType.Total;
	}

	/// <summary>
	/// Sets IsDisableGlobalBlock on the UIButtonTween found on _button's GameObject. Nothing
	/// happens when _button is unassigned.
	/// </summary>
	private void Awake()
	{
		if (this._button)
		{
			UIButtonTween buttonTween = this._button.gameObject.GetComponent<UIButtonTween>();
			if (buttonTween != null)
			{
				buttonTween.IsDisableGlobalBlock = true;
			}
		}
	}

	/// <summary>
	/// Clears the per-use state (main badge, frame, equip and select marks, lock, cost shortage,
	/// alerts, deck number, sort icon, value text and picture). It leaves cardId, userCardId and
	/// the level overlays alone and does not call ApplyParam.
	/// </summary>
	public void RefleshIcon()
	{
		this.IsMainIcon = false;
		this.FrameSelected = false;
		this.SetWorkDeckSelectEquiped(false);
		this.SetWorkDeckEquiped(false);
		this.SetProtected(false);
		this.SetCostShortage(false);
		this.SetAlertLabel(null);
		this.SetAlertObj(0);
		// The Set...(false) calls above already set enhanceActived.actived to true; this sets it
		// again behind a null check.
		if (this.enhanceActived)
		{
			this.enhanceActived.actived = true;
		}
		this.DeckCardIdx = -1;
		this.m_playTween = 0;
		if (this.cToggleSortIcon)
		{
			this.cToggleSortIcon.indexValue = 0;
		}
		if (this.lavelMainValue)
		{
			this.lavelMainValue.text = string.Empty;
		}
		// Only the picture is dropped. The ids stay, so the next ApplyParam shows the same card
		// again.
		if (this.textureIcon != null)
		{
			this.textureIcon.mainTexture = null;
		}
	}

	public bool IsMainIcon
	{
		get
		{
			// Only one badge exists at a time, because the setter destroys the other one. The
			// getter therefore reads whichever badge exists, and false means neither does.
			if (this.Sprite_MainWeapon)
			{
				return this.Sprite_MainWeapon.gameObject.activeSelf;
			}
			return this.Sprite_MainArmor && this.Sprite_MainArmor.gameObject.activeSelf;
		}
		set
		{
			// Setting true needs userCardId above 0 and a user card and card data that can be
			// found; otherwise nothing changes. Only ATTACK and DEFENSE cards get a badge.
			LogHelper.Log("dev_log >>>>> IsMainIcon : " + value);
			if (value)
			{
				if (this.userCardId > 0)
				{
					uUserCard userCard = masterDataManager.Instance.GetUserCard(this.userCardId);
					if (userCard != null)
					{
						CardData cardData = masterDataManager.Instance.GetCardData(userCard.cardId);
						if (cardData != null)
						{
							LogHelper.Log("dev_log >>>>> cardData.CardKindId : " + cardData.CardKindId);
							// ATTACK gets the weapon badge and loses any armor badge. DEFENSE
							// below does the reverse.
							if (cardData.CardKindId == CardData.eCardKind.ATTACK)
							{
								if (!this.Sprite_MainWeapon)
								{
									this.Sprite_MainWeapon = UnityEngine.Object.Instantiate(this.AllInParts.Sprite_MainWeapon);
									this.Sprite_MainWeapon.transform.parent = base.transform;
									this.Sprite_MainWeapon.transform.localPosition = this.AllInParts.Sprite_MainWeapon.transform.localPosition;
									this.Sprite_MainWeapon.transform.localScale = this.AllInParts.Sprite_MainWeapon.transform.localScale;
								}
								this.Sprite_MainWeapon.gameObject.SetActive(true);
								if (this.Sprite_MainArmor)
								{
									UnityEngine.Object.Destroy(this.Sprite_MainArmor.gameObject);
									this.Sprite_MainArmor = null;
								}
							}
							else if (cardData.CardKindId == CardData.eCardKind.DEFENSE)
							{
								if (!this.Sprite_MainArmor)
								{
									this.Sprite_MainArmor = UnityEngine.Object.Instantiate(this.AllInParts.Sprite_MainArmor);
									this.Sprite_MainArmor.transform.parent = base.transform;
									this.Sprite_MainArmor.transform.localPosition = this.AllInParts.Sprite_MainArmor.transform.localPosition;
									this.Sprite_MainArmor.transform.localScale = this.AllInParts.Sprite_MainArmor.transform.localScale;
								}
								this.Sprite_MainArmor.gameObject.SetActive(true);
								if (this.Sprite_MainWeapon)
								{
									UnityEngine.Object.Destroy(this.Sprite_MainWeapon.gameObject);
									this.Sprite_MainWeapon = null;
								}
							}
						}
					}
				}
			}
			else
			{
				// Setting false destroys both badges.
				if (this.Sprite_MainWeapon)
				{
					UnityEngine.Object.Destroy(this.Sprite_MainWeapon.gameObject);
					this.Sprite_MainWeapon = null;
				}
				if (this.Sprite_MainArmor)
				{
					UnityEngine.Object.Destroy(this.Sprite_MainArmor.gameObject);
					this.Sprite_MainArmor = null;
				}
			}
		}
	}

	public SelectedSortType iconType
	{
		get
		{
			return this._iconType;
		}
		set
		{
			// ApplyParam(false) rebuilds the label and overlays for the new sort type without
			// reloading the picture.
			this._iconType = value;
			this.ApplyParam(false);
		}
	}

	public bool Actived
	{
		get
		{
			return this.enhanceActived.actived;
		}
		// Setting true removes every alert. Setting false chooses an alert by the inventory
		// process that masterDataManager currently reports.
		set
		{
			if (this.enhanceActived)
			{
				this.enhanceActived.actived = value;
			}
			if (value)
			{
				this.SetAlertLabel(null);
				this.SetAlertObj(0);
			}
			else
			{
				switch (masterDataManager.Instance.CurrentCardInventoryType)
				{
				// Enhance and SkillEnhance only remove the label. Any alert object set earlier,
				// e.g. by SetLvMax, stays in place.
				case masterDataManager.ProcessType.Enhance:
					this.SetAlertLabel(null);
					break;
				case masterDataManager.ProcessType.SkillEnhance:
					this.SetAlertLabel(null);
					break;
				case masterDataManager.ProcessType.LimitBreak:
				case masterDataManager.ProcessType.LimitBreakMaterial:
					// The checks run in order, so a special evolution card gets its label even
					// when it is also at its last evolution step.
					if (this.SpecialEvolutionFlg)
					{
						this.SetAlertLabel("特殊進化武具");
						this.SetAlertObj(0);
					}
					else if (this.IsLastEvolutionStep)
					{
						this.SetAlertLabel(null);
						this.SetAlertObj(3);
					}
					else if ((this.StatusFlg & 3) > 0)
					{
						this.SetAlertLabel("選択\nできません");
						this.SetAlertObj(0);
					}
					else
					{
						this.SetAlertLabel("選択\nできません");
						this.SetAlertObj(0);
					}
					break;
				// Decomposition shows the same not-selectable label for every card and clears the
				// alert objects.
				case masterDataManager.ProcessType.Decomposition:
					this.SetAlertLabel("選択\nできません");
					this.SetAlertObj(0);
					break;
				default:
					this.SetAlertLabel(null);
					this.SetAlertObj(0);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Shows at most one of the four alert objects: 1 level max, 2 skill level max, 3 limit max, 4
	/// the combined level and skill level max. Any other value, including 0, removes all four. E.g.
	/// 3 destroys the other three and clones the limit object if it is missing.
	/// </summary>
	private void SetAlertObj(int _index)
	{
		this.SetActiveLvMaxAlert(_index == 1);
		this.SetActiveSLvMaxAlert(_index == 2);
		this.SetActiveLimitMaxAlert(_index == 3);
		this.SetActiveLvSLvMaxAlert(_index == 4);
	}

	/// <summary>
	/// Null destroys the label; any other text, even empty, creates the label if needed and shows
	/// it.
	/// </summary>
	private void SetAlertLabel(string _text)
	{
		if (_text != null)
		{
			if (!this.Label_AlertMsg)
			{
				this.Label_AlertMsg = (UnityEngine.Object.Instantiate(this.AllInParts.Label_AlertMsg) as UILabel);
				this.Label_AlertMsg.transform.parent = base.transform;
				this.Label_AlertMsg.transform.localPosition = this.AllInParts.Label_AlertMsg.transform.localPosition;
				this.Label_AlertMsg.transform.localScale = this.AllInParts.Label_AlertMsg.transform.localScale;
			}
			this.Label_AlertMsg.text = _text;
			this.Label_AlertMsg.gameObject.SetActive(true);
		}
		else if (this.Label_AlertMsg)
		{
			UnityEngine.Object.Destroy(this.Label_AlertMsg.gameObject);
			this.Label_AlertMsg = null;
		}
	}

	/// <summary>
	/// Uses the clone-or-destroy pattern shared by every optional part. `!field` is true for null
	/// and for a destroyed Unity object, so a missing part is cloned from AllInParts. Destroy only
	/// takes effect at the end of the frame, so the field is nulled at once to keep later calls in
	/// the same frame from reusing the dying object.
	/// </summary>
	private void SetActiveLvMaxAlert(bool _active)
	{
		if (_active)
		{
			if (!this.Obj_AlertLvMax)
			{
				this.Obj_AlertLvMax = (UnityEngine.Object.Instantiate(this.AllInParts.Obj_AlertLvMax) as GameObject);
				this.Obj_AlertLvMax.transform.parent = base.transform;
				this.Obj_AlertLvMax.transform.localPosition = this.AllInParts.Obj_AlertLvMax.transform.localPosition;
				this.Obj_AlertLvMax.transform.localScale = this.AllInParts.Obj_AlertLvMax.transform.localScale;
			}
			this.Obj_AlertLvMax.gameObject.SetActive(true);
		}
		else if (this.Obj_AlertLvMax)
		{
			UnityEngine.Object.Destroy(this.Obj_AlertLvMax.gameObject);
			this.Obj_AlertLvMax = null;
		}
	}

	private void SetActiveSLvMaxAlert(bool _active)
	{
		if (_active)
		{
			if (!this.Obj_AlertSLvMax)
			{
				this.Obj_AlertSLvMax = (UnityEngine.Object.Instantiate(this.AllInParts.Obj_AlertSLvMax) as GameObject);
				this.Obj_AlertSLvMax.transform.parent = base.transform;
				this.Obj_AlertSLvMax.transform.localPosition = this.AllInParts.Obj_AlertSLvMax.transform.localPosition;
				this.Obj_AlertSLvMax.transform.localScale = this.AllInParts.Obj_AlertSLvMax.transform.localScale;
			}
			this.Obj_AlertSLvMax.gameObject.SetActive(true);
		}
		else if (this.Obj_AlertSLvMax)
		{
			UnityEngine.Object.Destroy(this.Obj_AlertSLvMax.gameObject);
			this.Obj_AlertSLvMax = null;
		}
	}

	private void SetActiveLimitMaxAlert(bool _active)
	{
		if (_active)
		{
			if (!this.Obj_AlertLimitMax)
			{
				this.Obj_AlertLimitMax = (UnityEngine.Object.Instantiate(this.AllInParts.Obj_AlertLimitMax) as GameObject);
				this.Obj_AlertLimitMax.transform.parent = base.transform;
				this.Obj_AlertLimitMax.transform.localPosition = this.AllInParts.Obj_AlertLimitMax.transform.localPosition;
				this.Obj_AlertLimitMax.transform.localScale = this.AllInParts.Obj_AlertLimitMax.transform.localScale;
			}
			this.Obj_AlertLimitMax.gameObject.SetActive(true);
		}
		else if (this.Obj_AlertLimitMax)
		{
			UnityEngine.Object.Destroy(this.Obj_AlertLimitMax.gameObject);
			this.Obj_AlertLimitMax = null;
		}
	}

	private void SetActiveLvSLvMaxAlert(bool _active)
	{
		if (_active)
		{
			if (!this.Obj_AlertLvSLvMax)
			{
				this.Obj_AlertLvSLvMax = (UnityEngine.Object.Instantiate(this.AllInParts.Obj_AlertLvSLvMax) as GameObject);
				this.Obj_AlertLvSLvMax.transform.parent = base.transform;
				this.Obj_AlertLvSLvMax.transform.localPosition = this.AllInParts.Obj_AlertLvSLvMax.transform.localPosition;
				this.Obj_AlertLvSLvMax.transform.localScale = this.AllInParts.Obj_AlertLvSLvMax.transform.localScale;
			}
			this.Obj_AlertLvSLvMax.gameObject.SetActive(true);
		}
		else if (this.Obj_AlertLvSLvMax)
		{
			UnityEngine.Object.Destroy(this.Obj_AlertLvSLvMax.gameObject);
			this.Obj_AlertLvSLvMax = null;
		}
	}

	/// <summary>
	/// Sets the active state without touching alerts, unlike Actived.
	/// </summary>
	public bool ActivedOnly
	{
		get
		{
			return this.enhanceActived && this.enhanceActived.actived;
		}
		set
		{
			if (this.enhanceActived)
			{
				this.enhanceActived.actived = value;
			}
		}
	}

	public UIButtonTween Button
	{
		get
		{
			return this._button;
		}
	}

	public int Index { get; set; }

	/// <summary>
	/// Loaded from Resources on first use. If the load yields null, the next access tries again.
	/// </summary>
	private static Texture2D DefaultTexture
	{
		get
		{
			if (UIPartsCardIcon.m_defaultTexture == null)
			{
				UIPartsCardIcon.m_defaultTexture = (Resources.Load("Images/GUI/Smith01/Smith_weapon_frame", typeof(Texture2D)) as Texture2D);
			}
			return UIPartsCardIcon.m_defaultTexture;
		}
	}

	/// <summary>
	/// Marks the icon as selected for the work deck: equip true greys it out through enhanceActived
	/// and shows the select mark, false re-enables it and removes the mark.
	/// </summary>
	public void SetWorkDeckSelectEquiped(bool equip)
	{
		this.enhanceActived.actived = !equip;
		if (equip)
		{
			if (!this.Sprite_SelectIcon)
			{
				this.Sprite_SelectIcon = (UnityEngine.Object.Instantiate(this.AllInParts.Sprite_SelectIcon) as UISprite);
				this.Sprite_SelectIcon.transform.parent = base.transform;
				this.Sprite_SelectIcon.transform.localPosition = this.AllInParts.Sprite_SelectIcon.transform.localPosition;
				this.Sprite_SelectIcon.transform.localScale = this.AllInParts.Sprite_SelectIcon.transform.localScale;
			}
			this.Sprite_SelectIcon.gameObject.SetActive(true);
		}
		else if (this.Sprite_SelectIcon)
		{
			UnityEngine.Object.Destroy(this.Sprite_SelectIcon.gameObject);
			this.Sprite_SelectIcon = null;
		}
	}

	/// <summary>
	/// Like SetWorkDeckEquipedOnly, but also sets enhanceActived.actived to the opposite of equip.
	/// </summary>
	public void SetWorkDeckEquiped(bool equip)
	{
		this.enhanceActived.actived = !equip;
		this.SetWorkDeckEquipedOnly(equip);
	}

	public void SetWorkDeckEquipedOnly(bool equip)
	{
		if (equip)
		{
			if (!this.spriteEquipIcon)
			{
				this.spriteEquipIcon = (UnityEngine.Object.Instantiate(this.AllInParts.spriteEquipIcon) as UISprite);
				this.spriteEquipIcon.transform.parent = base.transform;
				this.spriteEquipIcon.transform.localPosition = this.AllInParts.spriteEquipIcon.transform.localPosition;
				this.spriteEquipIcon.transform.localScale = this.AllInParts.spriteEquipIcon.transform.localScale;
			}
			this.spriteEquipIcon.gameObject.SetActive(true);
		}
		else if (this.spriteEquipIcon)
		{
			UnityEngine.Object.Destroy(this.spriteEquipIcon.gameObject);
			this.spriteEquipIcon = null;
		}
	}

	/// <summary>
	/// Shows or removes the lock mark; the active state is left as it is.
	/// </summary>
	public void SetProtected(bool v)
	{
		if (v)
		{
			if (!this.spriteLockIcon)
			{
				this.spriteLockIcon = (UnityEngine.Object.Instantiate(this.AllInParts.spriteLockIcon) as UISprite);
				this.spriteLockIcon.transform.parent = base.transform;
				this.spriteLockIcon.transform.localPosition = this.AllInParts.spriteLockIcon.transform.localPosition;
				this.spriteLockIcon.transform.localScale = this.AllInParts.spriteLockIcon.transform.localScale;
			}
			this.spriteLockIcon.gameObject.SetActive(true);
		}
		else if (this.spriteLockIcon)
		{
			UnityEngine.Object.Destroy(this.spriteLockIcon.gameObject);
			this.spriteLockIcon = null;
		}
	}

	/// <summary>
	/// A shortage sets isCostOver, switches enhanceActived off and shows the cost-shortage label.
	/// Passing false undoes all three.
	/// </summary>
	public void SetCostShortage(bool shortage)
	{
		this.isCostOver = shortage;
		this.enhanceActived.actived = !shortage;
		if (shortage)
		{
			if (!this.Label_CostShortage)
			{
				this.Label_CostShortage = (UnityEngine.Object.Instantiate(this.AllInParts.Label_CostShortage) as UILabel);
				this.Label_CostShortage.transform.parent = base.transform;
				this.Label_CostShortage.transform.localPosition = this.AllInParts.Label_CostShortage.transform.localPosition;
				this.Label_CostShortage.transform.localScale = this.AllInParts.Label_CostShortage.transform.localScale;
			}
			this.Label_CostShortage.gameObject.SetActive(true);
		}
		else if (this.Label_CostShortage)
		{
			UnityEngine.Object.Destroy(this.Label_CostShortage.gameObject);
			this.Label_CostShortage = null;
		}
	}

	public void SetIconAlpha(bool flag)
	{
		if (this.textureIcon)
		{
			// True makes the picture half transparent; false restores full opacity.
			this.textureIcon.alpha = ((!flag) ? 1f : 0.5f);
		}
	}

	public bool FrameSelected
	{
		get
		{
			return this.spriteSelector && this.spriteSelector.activeSelf;
		}
		set
		{
			// spriteSelector is a GameObject, so unlike the other parts it is destroyed directly,
			// not through .gameObject.
			LogHelper.Log("dev_log !!!!! " + base.gameObject.name + " - FrameSelected : " + value);
			if (value)
			{
				if (!this.spriteSelector)
				{
					this.spriteSelector = (UnityEngine.Object.Instantiate(this.AllInParts.spriteSelector) as GameObject);
					this.spriteSelector.transform.parent = base.transform;
					this.spriteSelector.transform.localPosition = this.AllInParts.spriteSelector.transform.localPosition;
					this.spriteSelector.transform.localScale = this.AllInParts.spriteSelector.transform.localScale;
				}
			}
			else if (this.spriteSelector)
			{
				UnityEngine.Object.Destroy(this.spriteSelector);
				this.spriteSelector = null;
			}
			// After the branch above the selector exists only when value is true, so it is only
			// ever set active here.
			if (this.spriteSelector)
			{
				this.spriteSelector.SetActive(value);
			}
		}
	}

	/// <summary>
	/// A negative level removes the label. Otherwise the level is shown with group separators, e.g.
	/// 1234 as "1,234" in a culture that uses commas.
	/// </summary>
	private void SetLv(int _level)
	{
		if (_level > -1)
		{
			if (!this.Label_Lv)
			{
				this.Label_Lv = (UnityEngine.Object.Instantiate(this.AllInParts.Label_Lv) as UILabel);
				this.Label_Lv.transform.parent = base.transform;
				this.Label_Lv.transform.localPosition = this.AllInParts.Label_Lv.transform.localPosition;
				this.Label_Lv.transform.localScale = this.AllInParts.Label_Lv.transform.localScale;
			}
			this.Label_Lv.text = _level.ToString("#,0");
			this.Label_Lv.gameObject.SetActive(true);
		}
		else if (this.Label_Lv)
		{
			UnityEngine.Object.Destroy(this.Label_Lv.gameObject);
			this.Label_Lv = null;
		}
	}

	/// <summary>
	/// At most one of the two labels exists. A negative value removes both, 0 shows the no-skill
	/// label, and 1 or more shows the number and removes the no-skill label.
	/// </summary>
	private void SetSkillLv(int _skillLevel)
	{
		if (_skillLevel > -1)
		{
			if (_skillLevel == 0)
			{
				if (this.Label_SkillLv)
				{
					UnityEngine.Object.Destroy(this.Label_SkillLv.gameObject);
					this.Label_SkillLv = null;
				}
				if (!this.Label_NoSkill)
				{
					this.Label_NoSkill = (UnityEngine.Object.Instantiate(this.AllInParts.Label_NoSkill) as UILabel);
					this.Label_NoSkill.transform.parent = base.transform;
					this.Label_NoSkill.transform.localPosition = this.AllInParts.Label_NoSkill.transform.localPosition;
					this.Label_NoSkill.transform.localScale = this.AllInParts.Label_NoSkill.transform.localScale;
				}
				this.Label_NoSkill.gameObject.SetActive(true);
			}
			else
			{
				if (!this.Label_SkillLv)
				{
					this.Label_SkillLv = (UnityEngine.Object.Instantiate(this.AllInParts.Label_SkillLv) as UILabel);
					this.Label_SkillLv.transform.parent = base.transform;
					this.Label_SkillLv.transform.localPosition = this.AllInParts.Label_SkillLv.transform.localPosition;
					this.Label_SkillLv.transform.localScale = this.AllInParts.Label_SkillLv.transform.localScale;
				}
				this.Label_SkillLv.text = _skillLevel.ToString("#,0");
				this.Label_SkillLv.gameObject.SetActive(true);
				if (this.Label_NoSkill)
				{
					UnityEngine.Object.Destroy(this.Label_NoSkill.gameObject);
					this.Label_NoSkill = null;
				}
			}
		}
		else
		{
			if (this.Label_SkillLv)
			{
				UnityEngine.Object.Destroy(this.Label_SkillLv.gameObject);
				this.Label_SkillLv = null;
			}
			if (this.Label_NoSkill)
			{
				UnityEngine.Object.Destroy(this.Label_NoSkill.gameObject);
				this.Label_NoSkill = null;
			}
		}
	}

	/// <summary>
	/// Each argument is handled on its own. A negative value removes its toggle; otherwise
	/// countValue is the step minus one, e.g. last step 5 and current step 3 give counts 4 and 2.
	/// </summary>
	private void SetLimitBreak(int _lastEvolutionStep, int _evolutionStep)
	{
		if (_lastEvolutionStep > -1)
		{
			if (!this.Toggle_LimitBreakMax)
			{
				this.Toggle_LimitBreakMax = (UnityEngine.Object.Instantiate(this.AllInParts.Toggle_LimitBreakMax) as UICompositeToggle);
				this.Toggle_LimitBreakMax.transform.parent = base.transform;
				this.Toggle_LimitBreakMax.transform.localPosition = this.AllInParts.Toggle_LimitBreakMax.transform.localPosition;
				this.Toggle_LimitBreakMax.transform.localScale = this.AllInParts.Toggle_LimitBreakMax.transform.localScale;
			}
			this.Toggle_LimitBreakMax.countValue = _lastEvolutionStep - 1;
			this.Toggle_LimitBreakMax.gameObject.SetActive(true);
		}
		else if (this.Toggle_LimitBreakMax)
		{
			UnityEngine.Object.Destroy(this.Toggle_LimitBreakMax.gameObject);
			this.Toggle_LimitBreakMax = null;
		}
		if (_evolutionStep > -1)
		{
			if (!this.Toggle_LimitBreakVal)
			{
				this.Toggle_LimitBreakVal = (UnityEngine.Object.Instantiate(this.AllInParts.Toggle_LimitBreakVal) as UICompositeToggle);
				this.Toggle_LimitBreakVal.transform.parent = base.transform;
				this.Toggle_LimitBreakVal.transform.localPosition = this.AllInParts.Toggle_LimitBreakVal.transform.localPosition;
				this.Toggle_LimitBreakVal.transform.localScale = this.AllInParts.Toggle_LimitBreakVal.transform.localScale;
			}
			this.Toggle_LimitBreakVal.countValue = _evolutionStep - 1;
			this.Toggle_LimitBreakVal.gameObject.SetActive(true);
		}
		else if (this.Toggle_LimitBreakVal)
		{
			UnityEngine.Object.Destroy(this.Toggle_LimitBreakVal.gameObject);
			this.Toggle_LimitBreakVal = null;
		}
	}

	/// <summary>
	/// Shows or removes the empty-slot marker; the picture and ids are untouched.
	/// </summary>
	public void SetEmplty(bool _empty)
	{
		if (_empty)
		{
			if (!this.Obj_Empty)
			{
				this.Obj_Empty = (UnityEngine.Object.Instantiate(this.AllInParts.Obj_Empty) as GameObject);
				this.Obj_Empty.transform.parent = base.transform;
				this.Obj_Empty.transform.localPosition = this.AllInParts.Obj_Empty.transform.localPosition;
				this.Obj_Empty.transform.localScale = this.AllInParts.Obj_Empty.transform.localScale;
			}
			this.Obj_Empty.gameObject.SetActive(true);
		}
		else if (this.Obj_Empty)
		{
			UnityEngine.Object.Destroy(this.Obj_Empty.gameObject);
			this.Obj_Empty = null;
		}
	}

	/// <summary>
	/// Replaces any other alert object; the same holds for the three methods below.
	/// </summary>
	public void SetLvMax()
	{
		this.SetAlertObj(1);
	}

	public void SetSkillLvMax()
	{
		this.SetAlertObj(2);
	}

	public void SetLimitMax()
	{
		this.SetAlertObj(3);
	}

	public void SetLvSkillLvMax()
	{
		this.SetAlertObj(4);
	}

	public int CardId
	{
		get
		{
			return this.cardId;
		}
		// ApplyParam runs at once. While userCardId is above 0, ApplyParam overwrites this value
		// with the user card's cardId, so showing a bare master card needs UserCardId to be 0.
		set
		{
			this.cardId = value;
			this.ApplyParam(true);
		}
	}

	public int UserCardId
	{
		get
		{
			return this.userCardId;
		}
		set
		{
			this.userCardId = value;
			this.ApplyParam(true);
		}
	}

	/// <summary>
	/// Reads and writes the same cardId as CardId. CollectionUserCardId below likewise shares
	/// userCardId with UserCardId.
	/// </summary>
	public int CollectionCardId
	{
		get
		{
			return this.cardId;
		}
		set
		{
			this.cardId = value;
			this.ApplyParam(true);
		}
	}

	public int CollectionUserCardId
	{
		get
		{
			return this.userCardId;
		}
		set
		{
			this.userCardId = value;
			this.ApplyParam(true);
		}
	}

	/// <summary>
	/// True from the start of a picture load until a load callback runs; ApplyParam resets it to
	/// false on each call.
	/// </summary>
	public bool IsTextureLoading { get; set; }

	public int DeckCardIdx
	{
		get
		{
			return this.deckCardIdx;
		}
		// Any value from 0 up shows the number as is, so slot 0 reads "0". Negative values remove
		// the label.
		set
		{
			this.deckCardIdx = value;
			if (value > -1)
			{
				if (!this.Label_DeckIndex)
				{
					this.Label_DeckIndex = (UnityEngine.Object.Instantiate(this.AllInParts.Label_DeckIndex) as UILabel);
					this.Label_DeckIndex.transform.parent = base.transform;
					this.Label_DeckIndex.transform.localPosition = this.AllInParts.Label_DeckIndex.transform.localPosition;
					this.Label_DeckIndex.transform.localScale = this.AllInParts.Label_DeckIndex.transform.localScale;
				}
				this.Label_DeckIndex.text = value.ToString();
				this.Label_DeckIndex.gameObject.SetActive(true);
			}
			else if (this.Label_DeckIndex)
			{
				UnityEngine.Object.Destroy(this.Label_DeckIndex.gameObject);
				this.Label_DeckIndex = null;
			}
		}
	}

	public bool IsEquipNumOver
	{
		get
		{
			return this.isEquipNumOver;
		}
		// Setting it, to either value, clears both ids and re-applies. The icon then shows the
		// empty state, which is the locked picture when the value is true.
		set
		{
			this.isEquipNumOver = value;
			this.ResetParam();
		}
	}

	/// <summary>
	/// Zeroes both ids so ApplyParam takes its no-data branch.
	/// </summary>
	public void ResetParam()
	{
		this.cardId = 0;
		this.userCardId = 0;
		this.ApplyParam(true);
	}

	/// <summary>
	/// Clears the ids, picture and value text without calling ApplyParam, and greys the picture
	/// through SetSelectedSp. The level, skill and limit break overlays stay as they were.
	/// </summary>
	public void ResetParamSmall()
	{
		this.cardId = 0;
		this.userCardId = 0;
		this.textureIcon.mainTexture = null;
		this.textureIcon.gameObject.SetActive(false);
		if (this.lavelMainValue)
		{
			this.lavelMainValue.text = string.Empty;
		}
		this.SetSelectedSp(false, string.Empty);
	}

	/// <summary>
	/// Drops the texture reference and hides the picture. The texture itself is not unloaded here.
	/// </summary>
	public void DestroyResources()
	{
		if (this.textureIcon != null)
		{
			this.textureIcon.mainTexture = null;
			this.textureIcon.gameObject.SetActive(false);
		}
	}

	private void OnDestroy()
	{
		this.DestroyResources();
	}

	/// <summary>
	/// Rebuilds the icon from userCardId and cardId. It resolves the card, sets the level, skill or
	/// limit overlay and the value text for the current sort type, then, when isLoadTexture is
	/// true, starts the picture load. A user card id that cannot be found returns before anything
	/// changes, including Initial.
	/// </summary>
	private void ApplyParam(bool isLoadTexture = true)
	{
		CardData cardData = null;
		uUserCard userCard = null;
		this.IsTextureLoading = false;
		if (this.userCardId > 0)
		{
			userCard = masterDataManager.Instance.GetUserCard(this.userCardId);
			if (userCard == null)
			{
				return;
			}
			// The user card decides which master card is shown and replaces any cardId set
			// earlier.
			this.cardId = userCard.cardId;
		}
		if (this.cardId > 0)
		{
			cardData = masterDataManager.Instance.GetCardData(this.cardId);
		}
		// No master data (cardId 0 or unknown) shows the empty state: the picture is hidden unless
		// the slot is over the equip number, and the level, skill level and limit break parts are
		// destroyed.
		if (cardData == null)
		{
			if (this.isEquipNumOver)
			{
				// The picture is replaced whenever the asynchronous load calls back.
				RsSingleton<RsAssetManager>.Instance.LoadEquipNumOverCardIconAsync(delegate(Texture2D x)
				{
					this.textureIcon.mainTexture = x;
				});
				if (this.lavelMainValue)
				{
					this.lavelMainValue.text = "未解放";
				}
			}
			else
			{
				this.textureIcon.mainTexture = UIPartsCardIcon.DefaultTexture;
				if (this.lavelMainValue)
				{
					this.lavelMainValue.text = string.Empty;
				}
			}
			// Visible only for the over-limit slot. In the normal empty case the default frame is
			// assigned but stays hidden.
			this.textureIcon.gameObject.SetActive(this.isEquipNumOver);
			this.SetLv(-1);
			this.SetSkillLv(-1);
			this.SetLimitBreak(-1, -1);
		}
		else
		{
			// A master card shown without a user card counts as level 1 with skill level 1 and
			// uses the master card's own stats.
			int level = (userCard != null) ? userCard.level : 1;
			int cost = cardData.Cost;
			int physical = (userCard != null) ? userCard.physicalValue : cardData.PhysicalValue;
			int magic = (userCard != null) ? userCard.magicValue : cardData.MagicValue;
			int skillLevel = (userCard != null) ? userCard.cardSkillLevel : 1;
			// Mana grows by PrizeRise per level above 1, e.g. Price 100, PrizeRise 20 and level 5
			// give 100 + 20 * 4 = 180.
			int mana = cardData.Price + cardData.PrizeRise * (level - 1);
			int rare = (int)cardData.Rare;
			int total = (userCard != null) ? userCard.totalValue : cardData.TotalValue;
			this.StatusFlg = ((userCard == null) ? 0 : ((int)userCard.statusFlgs));
			this.SpecialEvolutionFlg = (cardData.BitConfig == 1 || cardData.BitConfig == 3);
			int sortValue = 0;
			string sortText = string.Empty;
			// With a user card, the displayed stats are its original values, not the
			// physicalValue, magicValue and totalValue read above.
			if (userCard != null)
			{
				physical = userCard.originalPhysicalValue;
				magic = userCard.originalMagicValue;
				total = userCard.originalTotalValue;
			}
			if (this.lavelMainValue)
			{
				// 18 is the default offset; the Cost and Rare cases below move the label to 2.
				this.lavelMainValue.leftAnchor.absolute = 18;
			}
			// Only one of the level, skill level and limit break overlays can show, and only for
			// its own sort type; every other type removes all three.
			IconType iconType = UIPartsCardIcon.SortType2IconType(this._iconType);
			if (iconType != IconType.Level)
			{
				if (iconType != IconType.SkillLv)
				{
					if (iconType != IconType.Limit)
					{
						this.SetLv(-1);
						this.SetSkillLv(-1);
						this.SetLimitBreak(-1, -1);
					}
					else
					{
						this.SetLv(-1);
						this.SetSkillLv(-1);
						this.SetLimitBreak(cardData.LastEvolutionStep, cardData.EvolutionStep);
					}
				}
				else
				{
					this.SetLv(-1);
					this.SetSkillLv(skillLevel);
					this.SetLimitBreak(-1, -1);
				}
			}
			else
			{
				this.SetLv(level);
				this.SetSkillLv(-1);
				this.SetLimitBreak(-1, -1);
			}
			switch (UIPartsCardIcon.SortType2IconType(this._iconType))
			{
			case IconType.Cost:
			case IconType.Rare:
				if (this.cToggleSortIcon)
				{
					this.cToggleSortIcon.indexValue = 0;
				}
				if (this.lavelMainValue)
				{
					this.lavelMainValue.leftAnchor.absolute = 2;
				}
				break;
			}
			// Level, SkillLv and Limit fall through with empty text and leave the sort icon's
			// index as it was, so the overlay carries the value.
			switch (UIPartsCardIcon.SortType2IconType(this._iconType))
			{
			case IconType.Phisical:
				sortValue = physical;
				sortText = string.Format("{0:#,0}", sortValue);
				if (this.cToggleSortIcon)
				{
					if (cardData.CardKindId == CardData.eCardKind.ATTACK)
					{
						this.cToggleSortIcon.indexValue = 1;
					}
					else if (cardData.CardKindId == CardData.eCardKind.DEFENSE)
					{
						this.cToggleSortIcon.indexValue = 7;
					}
				}
				break;
			case IconType.Magic:
				sortValue = magic;
				sortText = string.Format("{0:#,0}", sortValue);
				if (this.cToggleSortIcon)
				{
					if (cardData.CardKindId == CardData.eCardKind.ATTACK)
					{
						this.cToggleSortIcon.indexValue = 2;
					}
					else if (cardData.CardKindId == CardData.eCardKind.DEFENSE)
					{
						this.cToggleSortIcon.indexValue = 8;
					}
				}
				break;
			case IconType.Cost:
				sortValue = cost;
				sortText = string.Format("コスト {0:#,0}", sortValue);
				break;
			case IconType.Mana:
				// Special evolution cards show fixed text instead of a mana amount.
				if (this.SpecialEvolutionFlg)
				{
					sortValue = 0;
					sortText = "分解不可";
				}
				else
				{
					sortValue = mana;
					sortText = string.Format("{0:#,0}", sortValue);
				}
				if (this.cToggleSortIcon)
				{
					this.cToggleSortIcon.indexValue = 5;
				}
				break;
			case IconType.Rare:
				sortValue = rare;
				// Shows the rarity's alias rather than its number; sortValue still holds the
				// number.
				sortText = string.Format("{0:#,0}", cardData.Rare.GetAlias());
				break;
			case IconType.Total:
				sortValue = total;
				sortText = string.Format("{0:#,0}", sortValue);
				if (this.cToggleSortIcon)
				{
					if (cardData.CardKindId == CardData.eCardKind.ATTACK)
					{
						this.cToggleSortIcon.indexValue = 3;
					}
					else if (cardData.CardKindId == CardData.eCardKind.DEFENSE)
					{
						this.cToggleSortIcon.indexValue = 6;
					}
				}
				break;
			}
			if (this.lavelMainValue)
			{
				this.lavelMainValue.text = sortText;
				this.lavelMainValue.Update();
			}
			if (this.textureIcon && isLoadTexture)
			{
				this.textureIcon.gameObject.SetActive(true);
				// After the first apply, a card whose icon is not cached shows the default frame
				// until its own picture arrives.
				if (!this.Initial && !RsSingleton<RsAssetManager>.Instance.CardIconIsCached(this.CardId))
				{
					this.textureIcon.mainTexture = UIPartsCardIcon.DefaultTexture;
				}
				this.IsTextureLoading = true;
				// A card effect child left from a previous card is removed before the new picture
				// loads.
				UIPartsCardEffect componentInChildren = base.gameObject.GetComponentInChildren<UIPartsCardEffect>();
				if (componentInChildren != null)
				{
					UnityEngine.Object.Destroy(componentInChildren.gameObject);
					componentInChildren = null;
				}
				if (!RsSingleton<RsAssetManager>.Instance.CardIconIsPooled(this.CardId) && RsSingleton<RsAssetManager>.Instance.CardIconIsPooled(0))
				{
					RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(0, this.textureIcon, delegate(Texture2D x)
					{
						this.IsTextureLoading = false;
						this.textureIcon.mainTexture = x;
					}, true);
				}
				RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(this.CardId, this.textureIcon, delegate(Texture2D x)
				{
					this.IsTextureLoading = false;
					this.textureIcon.mainTexture = x;
				}, true);
			}
			if (!this.IsLabel)
			{
				this.lavelMainValue.gameObject.SetActive(false);
				if (this.cToggleSortIcon != null)
				{
					this.cToggleSortIcon.gameObject.SetActive(false);
				}
			}
		}
		// Only reached after the user card lookup succeeded or was skipped.
		this.Initial = false;
	}

	/// <summary>
	/// Always hides the sort icon. Active tints the picture white, inactive tints it gray.
	/// </summary>
	public void SetSelectedSp(bool Active, string Text = "")
	{
		if (this.cToggleSortIcon != null)
		{
			this.cToggleSortIcon.gameObject.SetActive(false);
		}
		if (this.textureIcon != null)
		{
			if (Active)
			{
				this.textureIcon.color = Color.white;
			}
			else
			{
				this.textureIcon.color = Color.gray;
			}
		}
	}

	/// <summary>
	/// Value category shown on the icon, derived from the sort type by SortType2IconType.
	/// </summary>
	public enum IconType
	{
		Phisical,
		Magic,
		Cost,
		SkillLv,
		Level,
		Limit,
		Mana,
		Rare,
		Total
	}
}
