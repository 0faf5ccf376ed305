/*
 * Shows one reward or asset, described by a category id and a value, in optional UI labels and
 * texture widgets. Setting AssetCategoryId, AssetValue or AssetNum stores the field and at once
 * reruns ApplyParam. ApplyParam looks up master data for that category, caches name, description,
 * rank and owned count, and starts asynchronous icon and image loads through the shared asset
 * manager. It then writes the cached text into whichever labels are assigned. Textures and the
 * material arrive later through callbacks that write the private fields and the widgets, so the
 * texture getters may return earlier values until those loads finish.
 */
using System;
using TMPro;
using UnityEngine;

public class UIViewAssetSummary : MonoBehaviour
{
	/// <summary>
	/// Reads back the text on screen, not m_AssetName, checking the name label first, then the
	/// name-and-count UILabel, then the TextMeshPro label. It returns an empty string when none of
	/// the three is assigned.
	/// </summary>
	public string BindAssetName
	{
		get
		{
			if (this.labelAssetName != null)
			{
				return this.labelAssetName.text;
			}
			if (this.labelAssetNameAndNum != null)
			{
				return this.labelAssetNameAndNum.text;
			}
			if (this.TmlabelAssetNameAndNum != null)
			{
				return this.TmlabelAssetNameAndNum.text;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Each of these three setters runs the full ApplyParam. On a fresh component, setting the
	/// category first returns early because the value is still 0. Setting the value next does the
	/// lookup, and setting AssetNum afterwards repeats the whole lookup and restarts every load.
	/// </summary>
	public int AssetCategoryId
	{
		get
		{
			return this.m_AssetCategoryId;
		}
		set
		{
			this.m_AssetCategoryId = value;
			this.ApplyParam();
		}
	}

	public int AssetValue
	{
		get
		{
			return this.m_AssetValue;
		}
		set
		{
			this.m_AssetValue = value;
			this.ApplyParam();
		}
	}

	public int AssetNum
	{
		get
		{
			return this.m_AssetNum;
		}
		set
		{
			this.m_AssetNum = value;
			this.ApplyParam();
		}
	}

	/// <summary>
	/// Holds the name from the last ApplyParam that assigned one; it stays null until then.
	/// Branches that skip the name, such as FRIEND_POINT, leave the previous asset's name in place.
	/// </summary>
	public string AssetName
	{
		get
		{
			return this.m_AssetName;
		}
	}

	/// <summary>
	/// Only the ITEM branch assigns this, so other categories keep the count from an earlier item.
	/// </summary>
	public int AssetUserOwnNum
	{
		get
		{
			return this.m_AssetUserOwnNum;
		}
	}

	/// <summary>
	/// Filled only by image-load callbacks (JOB, STAR_PIECE, the limit and cost categories,
	/// ABILITY), so it is null or stale until the callback runs.
	/// </summary>
	public Texture2D TextureImage
	{
		get
		{
			return this.m_TextureImage;
		}
	}

	public Material TextureMaterial
	{
		get
		{
			return this.m_Material;
		}
	}

	/// <summary>
	/// Set to true by the CARD and ITEM image callbacks; nothing shown here sets it back to false.
	/// </summary>
	public bool MaterialLoaded
	{
		get
		{
			return this.m_MaterialLoaded;
		}
	}

	/// <summary>
	/// Returns whatever texture the icon widget currently shows, or null when no icon widget is
	/// assigned.
	/// </summary>
	public Texture TextureIcon
	{
		get
		{
			if (null == this.textureAssetIcon)
			{
				return null;
			}
			return this.textureAssetIcon.mainTexture;
		}
	}

	/// <summary>
	/// Builds name, separator and count, for example name "A" with count 3 gives "A×3". The limit
	/// and cost categories use "+", so FRIEND_LIMIT with count 5 gives "フレンド上限+5". JOB, AVATAR and
	/// ABILITY return the bare name. Any other category falls through with "×".
	/// </summary>
	public string AssetNameAndNum
	{
		get
		{
			string separator = "×";
			switch ((masterDataManager.eAssetCategory)this.m_AssetCategoryId)
			{
			case masterDataManager.eAssetCategory.EQUIP_LIMIT:
			case masterDataManager.eAssetCategory.ABILITY_LIMIT:
			case masterDataManager.eAssetCategory.CARD_LIMIT:
			case masterDataManager.eAssetCategory.FRIEND_LIMIT:
			case masterDataManager.eAssetCategory.DECK_COST:
				separator = "+";
				break;
			case masterDataManager.eAssetCategory.JOB:
			case masterDataManager.eAssetCategory.AVATAR:
			case masterDataManager.eAssetCategory.ABILITY:
				return this.m_AssetName;
			}
			return this.m_AssetName + separator + this.m_AssetNum;
		}
	}

	/// <summary>
	/// Destroys the material received from card or item image loads and clears the field, so a
	/// second call does nothing.
	/// </summary>
	private void DestroyMaterial()
	{
		if (this.m_Material != null)
		{
			UnityEngine.Object.Destroy(this.m_Material);
			this.m_Material = null;
		}
	}

	private void OnDestroy()
	{
		this.DestroyMaterial();
	}

	/// <summary>
	/// Both ids must be positive. A zero or negative id skips the lookup and the label refresh, so
	/// the labels keep their old text.
	/// </summary>
	protected virtual void ApplyParam()
	{
		LogHelper.Log("=======apply param1:id " + this.m_AssetCategoryId);
		LogHelper.Log("=======apply param1:value " + this.m_AssetValue);
		if (this.m_AssetCategoryId <= 0 || this.m_AssetValue <= 0)
		{
			return;
		}
		LogHelper.Log("=======apply param2:id " + this.m_AssetCategoryId);
		// Releases the previous lookup's material before new loads can replace the field.
		this.DestroyMaterial();
		switch ((masterDataManager.eAssetCategory)this.m_AssetCategoryId)
		{
		case masterDataManager.eAssetCategory.CARD:
		{
			// When the card is not found, the name, description and rank from the previous asset
			// remain and are still written to the labels below.
			CardData cardData = masterDataManager.Instance.GetCardData(this.m_AssetValue);
			if (cardData != null)
			{
				this.m_AssetName = cardData.Name;
				this.m_AssetDescription = cardData.Description;
				this.m_AssetRank = ((int)cardData.Rare).ToString();
				if (this.textureAssetIcon != null)
				{
					RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(cardData.CardId, this.textureAssetIcon, delegate(Texture2D x)
					{
						this.textureAssetIcon.mainTexture = x;
					}, true);
				}
				// Requested even without an image widget, so TextureMaterial and MaterialLoaded
				// are filled either way.
				RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(cardData.CardId, this.textureAssetImage, delegate(Material x)
				{
					this.m_Material = x;
					this.m_MaterialLoaded = true;
					if (this.textureAssetImage != null)
					{
						this.textureAssetImage.material = x;
					}
				}, true);
			}
			break;
		}
		case masterDataManager.eAssetCategory.MONEY:
			// Sets only a fixed name; description and rank keep their earlier values.
			this.m_AssetName = "マナ";
			break;
		case masterDataManager.eAssetCategory.ITEM:
		{
			LogHelper.Log("=======item はいってるid: " + this.m_AssetValue);
			ItemData itemData = masterDataManager.Instance.GetItemData(this.m_AssetValue);
			if (itemData != null)
			{
				LogHelper.Log("=======item はいってる 2");
				// The owned count falls back to 0 when the user has no entry for this item.
				uUserItemListData userItem = masterDataManager.Instance.GetUserItem(this.m_AssetValue);
				this.m_AssetName = itemData.ItemTitle;
				this.m_AssetDescription = itemData.ItemDescription;
				this.m_AssetUserOwnNum = ((userItem != null) ? userItem.itemLife : 0);
				// Only DIVIDE items get a maximum. A nonzero maximum switches the owned label to
				// the "own/max" form further down.
				if (itemData.ItemCategory == ItemData.eItemCategory.DIVIDE)
				{
					this.m_AssetMaxNum = itemData.itemLifeMaxView;
				}
				else
				{
					this.m_AssetMaxNum = 0;
				}
				// Takes the first open ticket entry whose item id matches and shows its end date.
				// If none matches, the limit and note labels are left as they were, not hidden.
				if (itemData.ViewItemCategory == ItemData.eItemViewCategory.TICKET)
				{
					bool flag = false;
					string limitDispEndDate = string.Empty;
					foreach (APIExchangeTicketLimitData apiexchangeTicketLimitData in masterDataManager.Instance.SimpleExchangeTicketLimitList.ticketList)
					{
						if (apiexchangeTicketLimitData.isOpen != 0)
						{
							if (apiexchangeTicketLimitData.itemId == itemData.ItemId)
							{
								flag = true;
								limitDispEndDate = apiexchangeTicketLimitData.limitDispEndDate;
								break;
							}
						}
					}
					if (flag)
					{
						if (this.Label_LimitText != null)
						{
							this.Label_LimitText.gameObject.SetActive(true);
							this.Label_LimitText.text = string.Format("有効期限：{0}", UtilsOmega.ToTimeFormat(limitDispEndDate, "yyyy年M月d日 H:mmまで"));
						}
						if (this.Label_TicketNote != null)
						{
							this.Label_TicketNote.gameObject.SetActive(true);
							string text = masterDataManager.Instance.MessageForKey("ITEM_DETAIL_EXCHANGE_TICKET_NOTE");
							this.Label_TicketNote.text = text;
						}
					}
				}
				if (this.textureAssetIcon != null)
				{
					LogHelper.Log("=======item はいってる 3");
					RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(itemData.ItemId, delegate(Texture2D x)
					{
						this.textureAssetIcon.mainTexture = x;
					});
				}
				// Two separate image loads: this one always fills the material field and the
				// loaded flag, and the next one runs only to put the material on the image widget.
				RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync(itemData.ItemId, delegate(Material x)
				{
					this.m_Material = x;
					this.m_MaterialLoaded = true;
				});
				if (this.textureAssetImage != null)
				{
					RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync(itemData.ItemId, delegate(Material x)
					{
						this.textureAssetImage.material = x;
					});
				}
			}
			break;
		}
		// Assigns nothing, so the label refresh below rewrites the previous asset's text.
		case masterDataManager.eAssetCategory.FRIEND_POINT:
			break;
		case masterDataManager.eAssetCategory.JOB:
		{
			// The job's default avatar image is used for both the image widget and the icon.
			JobData jobData = masterDataManager.Instance.GetJobData(this.m_AssetValue);
			this.m_AssetName = jobData.JobName;
			this.m_AssetDescription = jobData.JobDescription;
			this.m_AssetRank = jobData.JobRank.ToString();
			JobAvatarData jobAvatarDefaultData = masterDataManager.Instance.GetJobAvatarDefaultData(jobData.JobId);
			RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(jobAvatarDefaultData.JobAvatarId, delegate(Texture2D x)
			{
				this.m_TextureImage = x;
				if (this.textureAssetImage != null)
				{
					this.textureAssetImage.mainTexture = x;
				}
			});
			if (this.textureAssetIcon != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(jobAvatarDefaultData.JobAvatarId, delegate(Texture2D x)
				{
					this.textureAssetIcon.mainTexture = x;
				});
			}
			if (this.textureAssetImage != null)
			{
				// If the callback has already run, this reapplies the new texture. Otherwise it
				// shows the texture left by an earlier lookup until the callback replaces it. The
				// same pattern repeats in the branches below.
				this.textureAssetImage.mainTexture = this.m_TextureImage;
			}
			break;
		}
		case masterDataManager.eAssetCategory.AVATAR:
		{
			JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(this.m_AssetValue);
			this.m_AssetName = jobAvatarData.JobAvatarTitle;
			this.m_AssetDescription = jobAvatarData.JobAvatarText;
			if (this.textureAssetIcon != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(this.m_AssetValue, delegate(Texture2D x)
				{
					this.textureAssetIcon.mainTexture = x;
				});
			}
			if (this.textureAssetImage != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(this.m_AssetValue, delegate(Texture2D x)
				{
					this.textureAssetImage.mainTexture = x;
				});
			}
			break;
		}
		// Only values 1 and 2 get a name from the message table; other values keep the previous
		// name. The description is looked up for any value.
		case masterDataManager.eAssetCategory.STAR_PIECE:
			if (this.m_AssetValue == 1)
			{
				this.m_AssetName = masterDataManager.Instance.MessageForKey("KURISUTARU_MEISYO1");
			}
			else if (this.m_AssetValue == 2)
			{
				this.m_AssetName = masterDataManager.Instance.MessageForKey("KURISUTARU_MEISYO2");
			}
			this.m_AssetDescription = AssetSupport.GetAssetDescription(masterDataManager.eAssetCategory.STAR_PIECE, this.m_AssetValue);
			RsSingleton<RsAssetManager>.Instance.LoadCristalImageAsync(this.m_AssetValue, delegate(Texture2D x)
			{
				this.m_TextureImage = x;
				if (this.textureAssetImage != null)
				{
					this.textureAssetImage.mainTexture = this.m_TextureImage;
				}
			});
			if (this.textureAssetIcon != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadCristalIconAsync(this.m_AssetValue, delegate(Texture2D x)
				{
					this.textureAssetIcon.mainTexture = x;
				});
			}
			break;
		// Name and description are fixed strings; only the images are loaded.
		case masterDataManager.eAssetCategory.EQUIP_LIMIT:
			this.m_AssetName = "武具装備可能数";
			this.m_AssetDescription = " 武具を装備できる数が\n1個増加します";
			RsSingleton<RsAssetManager>.Instance.LoadArmEquipAddImageAsync(delegate(Texture2D x)
			{
				this.m_TextureImage = x;
				if (this.textureAssetImage != null)
				{
					this.textureAssetImage.mainTexture = x;
				}
			});
			if (this.textureAssetImage != null)
			{
				this.textureAssetImage.mainTexture = this.m_TextureImage;
			}
			if (this.textureAssetIcon != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadArmEquipAddIconAsync(delegate(Texture2D x)
				{
					this.textureAssetIcon.mainTexture = x;
				});
			}
			break;
		case masterDataManager.eAssetCategory.ABILITY_LIMIT:
			// Values 1 and 2 share the same text but load different image and icon assets. Any
			// other value loads nothing and keeps the earlier text.
			if (this.m_AssetValue == 1)
			{
				this.m_AssetName = "マテリアルスロット";
				this.m_AssetDescription = "所持できる武具数が\n5個増加します";
				RsSingleton<RsAssetManager>.Instance.LoadMatCmdAddImageAsync(delegate(Texture2D x)
				{
					this.m_TextureImage = x;
					if (this.textureAssetImage != null)
					{
						this.textureAssetImage.mainTexture = x;
					}
				});
				if (this.textureAssetImage != null)
				{
					this.textureAssetImage.mainTexture = this.m_TextureImage;
				}
				if (this.textureAssetIcon != null)
				{
					RsSingleton<RsAssetManager>.Instance.LoadMatCmdAddIconAsync(delegate(Texture2D x)
					{
						this.textureAssetIcon.mainTexture = x;
					});
				}
			}
			else if (this.m_AssetValue == 2)
			{
				this.m_AssetName = "マテリアルスロット";
				this.m_AssetDescription = "所持できる武具数が\n5個増加します";
				RsSingleton<RsAssetManager>.Instance.LoadMatSupAddImageAsync(delegate(Texture2D x)
				{
					this.m_TextureImage = x;
					if (this.textureAssetImage != null)
					{
						this.textureAssetImage.mainTexture = x;
					}
				});
				if (this.textureAssetImage != null)
				{
					this.textureAssetImage.mainTexture = this.m_TextureImage;
				}
				if (this.textureAssetIcon != null)
				{
					RsSingleton<RsAssetManager>.Instance.LoadMatSupAddIconAsync(delegate(Texture2D x)
					{
						this.textureAssetIcon.mainTexture = x;
					});
				}
			}
			break;
		case masterDataManager.eAssetCategory.CARD_LIMIT:
			this.m_AssetName = "武具所持数";
			this.m_AssetDescription = "所持できる武具数が\n5個増加します";
			RsSingleton<RsAssetManager>.Instance.LoadCardNumAddImageAsync(delegate(Texture2D x)
			{
				this.m_TextureImage = x;
				if (this.textureAssetImage != null)
				{
					this.textureAssetImage.mainTexture = x;
				}
			});
			if (this.textureAssetImage != null)
			{
				this.textureAssetImage.mainTexture = this.m_TextureImage;
			}
			if (this.textureAssetIcon != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadCardNumAddIconAsync(delegate(Texture2D x)
				{
					// Unlike the other icon callbacks, this one ignores a null texture and keeps
					// the icon already shown.
					if (x != null)
					{
						this.textureAssetIcon.mainTexture = x;
					}
				});
			}
			break;
		case masterDataManager.eAssetCategory.DECK_COST:
			this.m_AssetName = "振り分けコスト";
			this.m_AssetDescription = "武具装備コストが\n1増加します";
			RsSingleton<RsAssetManager>.Instance.LoadDeckCostAddImageAsync(delegate(Texture2D x)
			{
				this.m_TextureImage = x;
				if (this.textureAssetImage != null)
				{
					this.textureAssetImage.mainTexture = x;
				}
			});
			if (this.textureAssetImage != null)
			{
				this.textureAssetImage.mainTexture = this.m_TextureImage;
			}
			if (this.textureAssetIcon != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadDeckCostAddIconAsync(delegate(Texture2D x)
				{
					this.textureAssetIcon.mainTexture = x;
				});
			}
			break;
		case masterDataManager.eAssetCategory.FRIEND_LIMIT:
			this.m_AssetName = "フレンド上限";
			this.m_AssetDescription = "フレンド上限数が\n5人増加します";
			RsSingleton<RsAssetManager>.Instance.LoadRewardFriendAddImageAsync(delegate(Texture2D x)
			{
				this.m_TextureImage = x;
				if (this.textureAssetImage != null)
				{
					this.textureAssetImage.mainTexture = x;
				}
			});
			if (this.textureAssetImage != null)
			{
				this.textureAssetImage.mainTexture = this.m_TextureImage;
			}
			if (this.textureAssetIcon != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadRewardFriendAddIconAsync(delegate(Texture2D x)
				{
					this.textureAssetIcon.mainTexture = x;
				});
			}
			break;
		case masterDataManager.eAssetCategory.ABILITY:
		{
			// Only the name is taken from the ability data. The same ability icon is loaded for
			// both the image widget and the icon widget.
			AbilityData abilityData = masterDataManager.Instance.GetAbilityData(this.m_AssetValue);
			if (abilityData != null)
			{
				this.m_AssetName = abilityData.AbilityTitle;
			}
			RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(this.m_AssetValue, delegate(Texture2D x)
			{
				this.m_TextureImage = x;
				if (this.textureAssetImage != null)
				{
					this.textureAssetImage.mainTexture = x;
				}
			});
			if (this.textureAssetImage != null)
			{
				this.textureAssetImage.mainTexture = this.m_TextureImage;
			}
			if (this.textureAssetIcon != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(this.m_AssetValue, delegate(Texture2D x)
				{
					this.textureAssetIcon.mainTexture = x;
				});
			}
			break;
		}
		}
		// Runs for every category that passed the guard, including ones with no case, writing the
		// cached fields whether or not the branch updated them.
		if (this.labelAssetName != null)
		{
			this.labelAssetName.text = this.m_AssetName;
		}
		if (this.labelAssetDescription != null)
		{
			this.labelAssetDescription.text = this.m_AssetDescription;
		}
		if (this.labelAssetRank != null)
		{
			this.labelAssetRank.text = this.m_AssetRank;
		}
		if (this.labelAssetNum != null)
		{
			this.labelAssetNum.text = this.m_AssetNum.ToString();
		}
		if (this.labelAssetNameAndNum != null)
		{
			this.labelAssetNameAndNum.text = this.AssetNameAndNum;
		}
		if (this.labelAssetUserOwnNum != null)
		{
			this.labelAssetUserOwnNum.text = this.m_AssetUserOwnNum.ToString();
		}
		if (this.labelAssetUserOwnNumAndMax != null)
		{
			// For example, owning 3 with a maximum of 10 gives "3/10", and a maximum of 0 gives
			// "3". Only the ITEM branch sets the maximum, so a later non-item asset keeps the
			// item's maximum.
			if (this.m_AssetMaxNum > 0)
			{
				this.labelAssetUserOwnNumAndMax.text = string.Format("{0}/{1}", this.m_AssetUserOwnNum, this.m_AssetMaxNum);
			}
			else
			{
				this.labelAssetUserOwnNumAndMax.text = string.Format("{0}", this.m_AssetUserOwnNum);
			}
		}
		if (this.TmlabelAssetNameAndNum != null)
		{
			this.TmlabelAssetNameAndNum.text = this.AssetNameAndNum;
		}
	}

	/// <summary>
	/// Does nothing unless the category is ABILITY. Otherwise it requests the ability detail dialog
	/// by its resource path and passes the ability's type and the stored value as its id.
	/// </summary>
	private void OnClick_PartsMaterial()
	{
		if ((masterDataManager.eAssetCategory)this.m_AssetCategoryId != masterDataManager.eAssetCategory.ABILITY)
		{
			return;
		}
		AbilityData abilityData = masterDataManager.Instance.GetAbilityData(this.m_AssetValue);
		UIDialogStatusAbilityDetail uidialogStatusAbilityDetail = RsGUIManager.ReqDialog<UIDialogStatusAbilityDetail>("Ability/UIDialogStatusAbilityDetail", true, null, null);
		uidialogStatusAbilityDetail.SetAbilityId(0, false, abilityData.AbilityType, this.m_AssetValue, false);
	}

	/// <summary>
	/// Optional icon widget; every icon load is started only when this is assigned.
	/// </summary>
	[SerializeField]
	public UITexture textureAssetIcon;

	/// <summary>
	/// Optional large-image widget; textures or materials are assigned to it from the load
	/// callbacks.
	/// </summary>
	[SerializeField]
	private UITexture textureAssetImage;

	public UILabel labelAssetName;

	[SerializeField]
	private UILabel labelAssetDescription;

	[SerializeField]
	private UILabel labelAssetRank;

	public UILabel labelAssetNum;

	[SerializeField]
	public UILabel labelAssetNameAndNum;

	[SerializeField]
	private UILabel labelAssetUserOwnNum;

	[SerializeField]
	private UILabel labelAssetUserOwnNumAndMax;

	[SerializeField]
	public TextMeshPro TmlabelAssetNameAndNum;

	[SerializeField]
	private UILabel Label_LimitText;

	[SerializeField]
	private UILabel Label_TicketNote;

	/// <summary>
	/// Cast to masterDataManager.eAssetCategory. A value with no case skips all lookups but still
	/// refreshes the labels.
	/// </summary>
	protected int m_AssetCategoryId;

	protected int m_AssetValue;

	private int m_AssetNum;

	protected UITexture m_TextureIcon;

	protected string m_AssetName;

	protected string m_AssetDescription;

	protected string m_AssetRank;

	protected int m_AssetUserOwnNum;

	/// <summary>
	/// Latest texture from an image callback; it is also read at once after each load request.
	/// </summary>
	private Texture2D m_TextureImage;

	private Material m_Material;

	/// <summary>
	/// Zero means the owned label shows the count alone.
	/// </summary>
	private int m_AssetMaxNum;

	private bool m_MaterialLoaded;
}
