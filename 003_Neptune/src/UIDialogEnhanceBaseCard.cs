/*
 * Runs the smithing dialog where a base card is chosen and then levelled or limit-broken with the
 * left toggle, or skill-enhanced with the right toggle. Init reads the chosen user card id from
 * masterDataManager.smithWork (limitBreakData or enhanceData, depending on
 * CurrentCardInventoryType), checks it and copies it into smithWork's current-card fields.
 * CheckResetBaseCard then pushes that card into the summary view and sets the flags that decide
 * which toggles are active. The click handlers branch on the same inventory type and flags, so
 * CheckResetBaseCard must run first; it runs again when the base-arms inventory dialog closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using master;
using UnityEngine;

public class UIDialogEnhanceBaseCard : UIDialog
{
	public TMPro.TextMeshPro textMeshPro;

	public bool FadeIn;

	private UIHeaderTitle headerTitle;

	private UIViewCardEnhanceSummary partsCardSummary;

	[SerializeField]
	private UICompositeToggle toggleButtonLvup;

	[SerializeField]
	private UICompositeToggle toggleButtonSkill;

	[SerializeField]
	private UITexture levelUpManaTexture;

	[SerializeField]
	private UILabel labelOwnedMoney_levelUp;

	[SerializeField]
	private UITexture skillStoneTexture;

	[SerializeField]
	private UILabel useSkillStoneCountLabel;

	[SerializeField]
	private UILabel labelOwnedMoney;

	[SerializeField]
	private UIWidget widgetBaseCard;

	/// <summary>
	/// True only when CheckResetBaseCard found a user card for the stored id and the summary then
	/// reports a card id or user card id above zero.
	/// </summary>
	private bool isSetBaseCard;

	/// <summary>
	/// Set by CheckResetBaseCard and read by OnClick_LeftButton to choose between opening the next
	/// dialog and showing a message.
	/// </summary>
	private bool isLeftActive;

	/// <summary>
	/// Recomputed only in enhance mode by CheckResetBaseCard; the limit-break branch there leaves
	/// it as it was.
	/// </summary>
	private bool isRightActive;

	private CardData ___cardData;

	/// <summary>
	/// Read by SetEnableRightButton for the skill level, so it must be assigned before that method
	/// is called with true.
	/// </summary>
	private uUserCard __userCardData;

	private uAssetData _skillneedAssetList;

	/// <summary>
	/// Copied from the player status in Init; keeps its previous value when no status is loaded.
	/// </summary>
	public int gameMoney;

	[SerializeField]
	private UIWidget widgetEnhancePartsBase;

	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	[SerializeField]
	private UIPanel footer;

	private UIPartsCommonBack commonBack;

	private void SetEnableLeftButton(bool _isEnable)
	{
		toggleButtonLvup.SetBooleanValue(_isEnable);
	}

	/// <summary>
	/// Disabling only flips the toggle and leaves the stone label and icon as they were. Enabling
	/// also looks up what the next skill level costs and shows that stone's icon and the owned
	/// count.
	/// </summary>
	private void SetEnableRightButton(bool _isEnable)
	{
		toggleButtonSkill.SetBooleanValue(_isEnable);
		ItemData itemData = null;
		if (_isEnable)
		{
			// The cost is for the level after the current one: a card at skill level 2 asks for
			// the assets of level 3. Only the first entry of itemList is treated as the skill
			// stone.
			_skillneedAssetList = masterDataManager.Instance.GetCardSkillNeedAssetList(__userCardData.cardId, __userCardData.cardSkillLevel + 1);
			itemData = masterDataManager.Instance.GetItemData(_skillneedAssetList.itemList[0].data.ItemId);
			uUserItemListData userItem = masterDataManager.Instance.GetUserItem(itemData.ItemId);
			if (userItem != null)
			{
				useSkillStoneCountLabel.text = userItem.itemLife.ToString();
			}
			else
			{
				// A user who has never owned the stone has no user item record, so the count reads
				// zero.
				useSkillStoneCountLabel.text = "0";
			}
			AssetSupport.LoadAsync(skillStoneTexture, masterDataManager.eAssetCategory.ITEM, itemData.ItemId, delegate(Texture2D x)
			{
				skillStoneTexture.mainTexture = x;
			}, null);
		}
	}

	protected override IEnumerator Init()
	{
		// Paired with FinishAutoPlay at the end of StartInitAnim, which runs after the dialog is
		// shown.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		canvasAnim.CanvasIn();
		commonBack = UIPartsCommonBack.Create(footer, false);
		commonBack.isDialog = true;
		partsCardSummary = RsGUIManager.CreateUI<UIViewCardEnhanceSummary>("UIPartsCardSummary", widgetBaseCard.gameObject);
		partsCardSummary.gameObject.transform.localPosition = new Vector2(0f, 0f);
		// Guards against a missing UserStatus; when absent, gameMoney is not overwritten.
		uUserStatusData status = ((masterDataManager.Instance.UserStatus != null) ? masterDataManager.Instance.UserStatus.playerInfo : null);
		if (status != null)
		{
			gameMoney = status.gamemoney;
		}
		labelOwnedMoney.text = NumberDisp.Instance.ConvNum(gameMoney);
		labelOwnedMoney_levelUp.text = NumberDisp.Instance.ConvNum(gameMoney);
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak)
		{
			textMeshPro.text = "限界突破";
			int userCardId = masterDataManager.smithWork.limitBreakData.userCardId;
			if (userCardId > 0)
			{
				uUserCard userCard = masterDataManager.Instance.GetUserCard(userCardId);
				if (userCard != null)
				{
					CardData cardData = masterDataManager.Instance.GetCardData(userCard.cardId);
					// A card already at its last evolution step, or with BitConfig 1 or 3, is
					// dropped from the limit-break selection, so the dialog opens with no base
					// card.
					if (cardData.EvolutionStep >= cardData.LastEvolutionStep || cardData.BitConfig == 1 || cardData.BitConfig == 3)
					{
						masterDataManager.smithWork.limitBreakData.userCardId = 0;
						masterDataManager.smithWork.CurrentUserCardData = null;
						masterDataManager.smithWork.CurrentUserCardId = 0;
					}
					else
					{
						masterDataManager.smithWork.CurrentUserCardData = userCard;
						masterDataManager.smithWork.CurrentUserCardId = userCardId;
					}
				}
			}
		}
		else
		{
			textMeshPro.text = "武具強化";
			int userCardId2 = masterDataManager.smithWork.enhanceData.userCardId;
			if (userCardId2 > 0)
			{
				uUserCard userCard2 = masterDataManager.Instance.GetUserCard(userCardId2);
				if (userCard2 != null)
				{
					CardData cardData2 = masterDataManager.Instance.GetCardData(userCard2.cardId);
					// The same id is also written into skillUpData, so a later skill enhance acts
					// on the card that was levelled here.
					masterDataManager.smithWork.CurrentUserCardData = masterDataManager.Instance.GetUserCard(userCardId2);
					masterDataManager.smithWork.CurrentUserCardId = userCardId2;
					masterDataManager.smithWork.skillUpData.userCardId = userCardId2;
					masterDataManager.smithWork.enhanceData.cardId = masterDataManager.smithWork.CurrentUserCardData.cardId;
					masterDataManager.smithWork.skillUpData.cardId = masterDataManager.smithWork.CurrentUserCardData.cardId;
				}
			}
		}
		// The cast uses Unity's object truth test, so a destroyed button also counts as absent.
		// The first-base button is hooked only when the main change button exists.
		if ((bool)partsCardSummary.buttonChangeBaseArms)
		{
			EventDelegate.Add(partsCardSummary.buttonChangeBaseArms.CallbackOnClick, OnClick_ChangeBaseArms);
			if (partsCardSummary.buttonChangeFirstBaseArms != null)
			{
				EventDelegate.Add(partsCardSummary.buttonChangeFirstBaseArms.CallbackOnClick, OnClick_ChangeBaseArms);
			}
		}
		// The argument is ignored; the int parameter only lets the same method serve as the
		// inventory dialog's close callback.
		CheckResetBaseCard(0);
		// Waits one frame before the optional fade from black.
		yield return null;
		if (FadeIn)
		{
			RsGUIManager.CameraFadeBlackIn(0.8f);
		}
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		checkSubTutorial();
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
		yield return null;
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	private void checkSubTutorial()
	{
		// Plays the talk only when the tutorial manager says this sub-tutorial should start; when
		// the talk ends, the sub-tutorial is reported as finished.
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SMITH_ENHANCE_SUB1))
		{
			RsSingleton<TalkManager>.Instance.ResetCloseTalk();
			RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_tutorial_001");
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_SMITH_ENHANCE_002", delegate
			{
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.SMITH_ENHANCE_SUB1, delegate
				{
				});
			}, TalkCommand.POSITION.SMITH);
		}
	}

	/// <summary>
	/// Starts from "no base card" every call, so a failed lookup always leaves both toggles
	/// disabled.
	/// </summary>
	private void CheckResetBaseCard(int _v)
	{
		isSetBaseCard = false;
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak)
		{
			int userCardId = masterDataManager.smithWork.limitBreakData.userCardId;
			if (masterDataManager.Instance.GetUserCard(userCardId) != null)
			{
				partsCardSummary.UserCardId = userCardId;
				if (partsCardSummary.CardId > 0 || partsCardSummary.UserCardId > 0)
				{
					isSetBaseCard = true;
				}
				else
				{
					isSetBaseCard = false;
				}
			}
			else
			{
				isSetBaseCard = false;
			}
		}
		else
		{
			int userCardId2 = masterDataManager.smithWork.enhanceData.userCardId;
			if (masterDataManager.Instance.GetUserCard(userCardId2) != null)
			{
				partsCardSummary.UserCardId = userCardId2;
				if (partsCardSummary.CardId > 0 || partsCardSummary.UserCardId > 0)
				{
					isSetBaseCard = true;
				}
				else
				{
					isSetBaseCard = false;
				}
			}
			else
			{
				isSetBaseCard = false;
			}
		}
		// In enhance mode the right toggle needs a skill on the card and a skill level below the
		// cap. The left toggle needs the summary level to differ from MaxLevel.
		if (isSetBaseCard)
		{
			if (masterDataManager.Instance.CurrentCardInventoryType != masterDataManager.ProcessType.LimitBreak)
			{
				___cardData = masterDataManager.Instance.GetCardData(masterDataManager.smithWork.CurrentUserCardData.cardId);
				__userCardData = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.CurrentUserCardData.userCardId);
				if (___cardData.CardSkillId == 0)
				{
					SetEnableRightButton(false);
					isRightActive = false;
				}
				else
				{
					// With LastSkillLevel 5, a card at skill level 5 disables skill enhance, while
					// one at 4 keeps it active.
					if (CardData.LastSkillLevel == __userCardData.cardSkillLevel)
					{
						SetEnableRightButton(false);
						isRightActive = false;
					}
					else
					{
						isRightActive = true;
					}
				}
				// Equality test: with MaxLevel 50, a summary level of 50 disables level-up and 49
				// keeps it active.
				if (___cardData.MaxLevel == partsCardSummary.Level)
				{
					SetEnableLeftButton(false);
					isLeftActive = false;
				}
				else
				{
					isLeftActive = true;
				}
			}
			else
			{
				// In limit-break mode the left toggle is active when at least one card of the same
				// series is owned, since those can serve as material.
				___cardData = masterDataManager.Instance.GetCardData(partsCardSummary.CardId);
				__userCardData = masterDataManager.Instance.GetUserCard(partsCardSummary.UserCardId);
				List<uUserCard> userCardListSeries = masterDataManager.Instance.GetUserCardListSeries(__userCardData);
				isLeftActive = ((userCardListSeries.Count >= 1) ? true : false);
			}
			// Reapplies both flags. An active right toggle also refreshes the skill stone count
			// and icon through SetEnableRightButton.
			SetEnableLeftButton(isLeftActive);
			SetEnableRightButton(isRightActive);
		}
		else
		{
			SetEnableLeftButton(false);
			SetEnableRightButton(false);
		}
		partsCardSummary.SetLayout(true);
	}

	public override void OnClick_BackButton()
	{
		// Clears the process type so later inventory screens do not open in smithing mode.
		masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.None;
		base.OnClick_BackButton();
	}

	/// <summary>
	/// In limit-break mode it opens the material inventory. In enhance mode it opens the level-up
	/// selection when allowed, or otherwise explains why it cannot.
	/// </summary>
	private void OnClick_LeftButton(UICompactToggle _v)
	{
		string message = string.Empty;
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak)
		{
			if (!isLeftActive)
			{
				message = "素材にできる武具がありません";
				UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate
				{
				});
				return;
			}
			masterDataManager.smithWork.limitBreakData.type = LimitBreakData.Type.ByCard;
			masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreakMaterial;
			masterDataManager.Instance.CurrentCardInventoryKind = masterDataManager.Instance.CurrentLimitBreakCardKind;
			// Clears earlier material picks and the extra evolution step so a new material
			// selection starts empty.
			masterDataManager.smithWork.SelectedUserCardIdList.Clear();
			masterDataManager.smithWork.limitBreakData.materialUserCardIdList.Clear();
			masterDataManager.smithWork.limitBreakData.additionalEvolutionStep = 0;
			RsGUIManager.ReqDialog("UIDialogCommonCardInventory", false, Callback_CloseInventory);
		}
		else
		{
			if (isLeftActive)
			{
				masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.Enhance;
				UIDialogSmithEnhanceSelect selectDialog = RsGUIManager.ReqDialog<UIDialogSmithEnhanceSelect>("Smith/UIDialogSmithEnhanceSelect");
				return;
			}
			if (!isSetBaseCard)
			{
				UIDialogMsg.ShowDialog(string.Empty, "レベルアップする武具を\n選択してください", UIDialog.CommandType.OK, delegate
				{
				});
				return;
			}
			CardData cardData = masterDataManager.Instance.GetCardData(masterDataManager.smithWork.CurrentUserCardData.cardId);
			// A disabled toggle with a base card means the card is at max level. The message also
			// depends on whether evolution is complete.
			if (cardData.EvolutionStep == cardData.LastEvolutionStep)
			{
				message = masterDataManager.Instance.MessageForKey("SMITH_EXE_LEVEL_EVO_MAX_SKILL_MAX");
			}
			else
			{
				message = masterDataManager.Instance.MessageForKey("SMITH_EXE_LEVEL_MAX");
			}
			UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate
			{
			});
		}
	}

	private void OnClick_RightButton(UICompactToggle _v)
	{
		// In limit-break mode the item-based path opens without checking isRightActive.
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak)
		{
			masterDataManager.smithWork.limitBreakData.type = LimitBreakData.Type.ByItem;
			UIDialogSmithEnhanceSelect selectDialog = RsGUIManager.ReqDialog<UIDialogSmithEnhanceSelect>("Smith/UIDialogSmithEnhanceSelect");
		}
		else if (isRightActive)
		{
			masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.SkillEnhance;
			RsGUIManager.ReqDialog("Smith/UIDialogSmithEnhanceSelectSkill", true, null, null, false);
		}
		else if (!isSetBaseCard)
		{
			UIDialogMsg.ShowDialog(string.Empty, "スキル強化する武具を\n選択してください", UIDialog.CommandType.OK, delegate
			{
			});
		}
		else
		{
			CardData cardData = masterDataManager.Instance.GetCardData(masterDataManager.smithWork.CurrentUserCardData.cardId);
			string message = string.Empty;
			// A disabled right toggle with a base card means either the card has no skill or its
			// skill is already at the cap.
			message = ((cardData.CardSkillId <= 0) ? masterDataManager.Instance.MessageForKey("SMITH_SKEXE_NO_SKILL") : masterDataManager.Instance.MessageForKey("SMITH_SKEXE_SKILL_MAX"));
			UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate
			{
			});
		}
	}

	private void OnClick_ChangeBaseArms()
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk();
		// Closing the inventory calls CheckResetBaseCard, so the summary and toggles pick up the
		// newly chosen card.
		UIDialogCommonCardInventory inventoryDialog = RsGUIManager.ReqDialog<UIDialogCommonCardInventory>("UIDialogCommonCardInventory", false, CheckResetBaseCard);
	}

	private void OnClick_HelpButton()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=4&isWebViewLaunch=1&id=section04", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	private void Callback_CloseInventory(int _v)
	{
	}

	private void OnClick_SkillstoneListButton()
	{
		UIDialogHaveSkillStoneList skillStoneListDialog = RsGUIManager.ReqDialog<UIDialogHaveSkillStoneList>("Smith/UIDialogHaveSkillStoneList");
	}
}
