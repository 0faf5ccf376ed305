/*
 * Computes a job's battle status from the master data manager and writes it into whichever UILabel
 * and TextMeshPro fields are assigned in the inspector. Setting JobId or AvatarId runs ApplyParam,
 * which does nothing until both ids are positive. Once they are, it resolves the attack deck, the
 * defense deck and the ability set for the current DeckCategory. It then reuses one ValueMisc,
 * calling SetValue for Total, Card, Master, Avatar, Skill and LevelUp in turn, and each label
 * group reads the four stat fields right after its own call. GetBaseStatus and GetBonusStatus
 * rebuild the same inputs to show card values beside the summed remaining bonuses, and
 * GetValueString formats every number.
 */
using System;
using TMPro;
using UnityEngine;

public class UIViewBattleStatusSummary : MonoBehaviour
{
	/// <summary>
	/// Holds the total from the last ApplyParam run; the setter only stores the value, updates no
	/// label, and the next ApplyParam overwrites it.
	/// </summary>
	public int TotalBattlePower
	{
		get
		{
			return this.totalBattlePower;
		}
		set
		{
			this.totalBattlePower = value;
		}
	}

	/// <summary>
	/// REGULAR selects the normal attack and defense deck numbers and the Regular ability deck; any
	/// other value selects the battle-tower decks and the Colosseum ability deck. It is a plain
	/// field, so changing it refreshes nothing until Reset or an id setter runs.
	/// </summary>
	public uUserCardDeckSet.DECK_CATEGORY DeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;

	/// <summary>
	/// The setter refreshes at once, but while AvatarId is still zero or negative the refresh
	/// returns early and the labels keep their old text.
	/// </summary>
	public int JobId
	{
		get
		{
			return this.m_JobId;
		}
		set
		{
			this.m_JobId = value;
			this.ApplyParam();
		}
	}

	public int AvatarId
	{
		get
		{
			return this.m_AvatarId;
		}
		set
		{
			this.m_AvatarId = value;
			this.ApplyParam();
		}
	}

	/// <summary>
	/// Controls whether the four per-stat total labels get a "+" prefix; the setter does not
	/// refresh, so call Reset afterwards.
	/// </summary>
	public bool Sign
	{
		get
		{
			return this.m_Sign;
		}
		set
		{
			this.m_Sign = value;
		}
	}

	/// <summary>
	/// Recomputes with the current ids and settings. Unity also calls a MonoBehaviour method named
	/// Reset when the component is reset in the editor.
	/// </summary>
	public void Reset()
	{
		this.ApplyParam();
	}

	/// <summary>
	/// Subclasses override this to add their own labels, calling the base first so that the shared
	/// status labels are filled.
	/// </summary>
	protected virtual void ApplyParam()
	{
		// Both ids must be positive; otherwise nothing is looked up and no label changes.
		if (this.m_JobId <= 0 || this.m_AvatarId <= 0)
		{
			return;
		}
		JobData jobData = masterDataManager.Instance.GetJobData(this.m_JobId);
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(this.m_AvatarId);
		// This one instance is refilled by each later SetValue call, so each label block must stay
		// right after the SetValue whose values it shows.
		ValueMisc valueMisc = APIResponseBase.CreateInstance<ValueMisc>(null);
		uJobListData userJobData = masterDataManager.Instance.GetUserJobData(this.m_JobId);
		uUserCardDeckSet.DECK_NUM decknum;
		uUserCardDeckSet.DECK_NUM decknum2;
		// Deck numbers come in pairs, one for attack and one for defense, and DeckCategory picks
		// which pair is used.
		if (this.DeckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
		{
			decknum = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
			decknum2 = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
		}
		else
		{
			decknum = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
			decknum2 = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
		}
		uUserCardDeck userCardDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(decknum, uUserCardDeck.DECK_KIND.ATTACK);
		uUserCardDeck userCardDeck2 = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(decknum2, uUserCardDeck.DECK_KIND.DEFENSE);
		CollectionUserAbility userAbility;
		// With ChangeAbility set, a new ability object is built from the main or colosseum ability
		// deck ids for action and support, and Change() is called before use. Otherwise the
		// manager's current ability set for the category is used.
		if (this.ChangeAbility)
		{
			userAbility = new CollectionUserAbility();
			if (this.DeckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
			{
				userAbility.DeckCategory = uAbilityDeck.eDeckCategory.Regular;
				userAbility.UserJobId = this.JobId;
				userAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Action);
				userAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Support);
			}
			else
			{
				userAbility.DeckCategory = uAbilityDeck.eDeckCategory.Colosseum;
				userAbility.UserJobId = this.JobId;
				userAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdColosseum(AbilityData.eType.Action);
				userAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdColosseum(AbilityData.eType.Support);
			}
			userAbility.Change();
		}
		else if (this.DeckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
		{
			userAbility = masterDataManager.Instance.getCurrentUserAbility(uAbilityDeck.eDeckCategory.Regular);
		}
		else
		{
			userAbility = masterDataManager.Instance.getCurrentUserAbility(uAbilityDeck.eDeckCategory.Colosseum);
		}
		// Total is the only pass whose totalValue is read; it also backs TotalBattlePower.
		valueMisc.SetValue(ValueMisc.ValueType.Total, userJobData, jobAvatarData, userCardDeck, userCardDeck2, userAbility);
		this.totalBattlePower = valueMisc.totalValue;
		// The implicit Unity object check skips labels that are unassigned or destroyed, so every
		// label on this component is optional.
		if (this.labelTotalBattlePower)
		{
			int value = valueMisc.totalValue;
			this.labelTotalBattlePower.text = UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		if (this.textMeshTotalBattlePower)
		{
			int value = valueMisc.totalValue;
			this.textMeshTotalBattlePower.text = UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		if (this.textMeshTotalBattlePowerNoItalic)
		{
			int value = valueMisc.totalValue;
			this.textMeshTotalBattlePowerNoItalic.text = UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		if (this.labelTotalAttack)
		{
			// Attack is physical plus magic, for example 1,200 physical and 800 magic show as
			// "2,000".
			int value = valueMisc.physicalAttack + valueMisc.magicAttack;
			LogHelper.Log("labelTotalAttack:" + value);
			this.labelTotalAttack.text = UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		if (this.textMeshTotalAttack)
		{
			int value = valueMisc.physicalAttack + valueMisc.magicAttack;
			this.textMeshTotalAttack.text = UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		if (this.labelTotalDefence)
		{
			int value = valueMisc.physicalDefense + valueMisc.magicDefense;
			LogHelper.Log("labelTotalAttack:" + value);
			this.labelTotalDefence.text = UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		if (this.textMeshTotalDefense)
		{
			int value = valueMisc.physicalDefense + valueMisc.magicDefense;
			this.textMeshTotalDefense.text = UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		if (this.labelTotalPhysicalAttack)
		{
			int value = valueMisc.physicalAttack;
			// These four labels honour m_Sign; with it set, 1500 shows as "+1,500".
			this.labelTotalPhysicalAttack.text = UIViewBattleStatusSummary.GetValueString(value, this.m_Sign, false);
		}
		if (this.labelTotalMagicAttack)
		{
			int value = valueMisc.magicAttack;
			this.labelTotalMagicAttack.text = UIViewBattleStatusSummary.GetValueString(value, this.m_Sign, false);
		}
		if (this.labelTotalPhysicalDefense)
		{
			int value = valueMisc.physicalDefense;
			this.labelTotalPhysicalDefense.text = UIViewBattleStatusSummary.GetValueString(value, this.m_Sign, false);
		}
		if (this.labelTotalMagicDefense)
		{
			int value = valueMisc.magicDefense;
			this.labelTotalMagicDefense.text = UIViewBattleStatusSummary.GetValueString(value, this.m_Sign, false);
		}
		// Base and bonus use separate instances, so the Total values in valueMisc are not
		// disturbed. Both always read the manager's current ability set, even when ChangeAbility
		// built a different one above.
		ValueMisc baseStatus = this.GetBaseStatus();
		ValueMisc bonusStatus = this.GetBonusStatus();
		if (this.labelBaseAndBonusPhysicalAttack)
		{
			// Shows the base value followed by the bonus in colour markup, for example base 1200
			// and bonus 340 give "1200[00FFFF](+340)"; the base number is not passed through
			// GetValueString, so it has no thousands separator.
			this.labelBaseAndBonusPhysicalAttack.text = string.Concat(new object[]
			{
				baseStatus.physicalAttack,
				"[00FFFF](",
				UIViewBattleStatusSummary.GetValueString(bonusStatus.physicalAttack, true, false),
				")"
			});
		}
		if (this.labelBaseAndBonusMagicAttack)
		{
			this.labelBaseAndBonusMagicAttack.text = string.Concat(new object[]
			{
				baseStatus.magicAttack,
				"[00FFFF](",
				UIViewBattleStatusSummary.GetValueString(bonusStatus.magicAttack, true, false),
				")"
			});
		}
		if (this.labelBaseAndBonusPhysicalDefense)
		{
			this.labelBaseAndBonusPhysicalDefense.text = string.Concat(new object[]
			{
				baseStatus.physicalDefense,
				"[00FFFF](",
				UIViewBattleStatusSummary.GetValueString(bonusStatus.physicalDefense, true, false),
				")"
			});
		}
		if (this.labelBaseAndBonusMagicDefense)
		{
			this.labelBaseAndBonusMagicDefense.text = string.Concat(new object[]
			{
				baseStatus.magicDefense,
				"[00FFFF](",
				UIViewBattleStatusSummary.GetValueString(bonusStatus.magicDefense, true, false),
				")"
			});
		}
		// Bonus-only labels show the signed sum of the Master, Avatar, Skill and LevelUp parts.
		if (this.labelBonusPhysicalAttack)
		{
			this.labelBonusPhysicalAttack.text = UIViewBattleStatusSummary.GetValueString(bonusStatus.physicalAttack, true, false);
		}
		if (this.labelBonusMagicAttack)
		{
			this.labelBonusMagicAttack.text = UIViewBattleStatusSummary.GetValueString(bonusStatus.magicAttack, true, false);
		}
		if (this.labelBonusPhysicalDefense)
		{
			this.labelBonusPhysicalDefense.text = UIViewBattleStatusSummary.GetValueString(bonusStatus.physicalDefense, true, false);
		}
		if (this.labelBonusMagicDefense)
		{
			this.labelBonusMagicDefense.text = UIViewBattleStatusSummary.GetValueString(bonusStatus.magicDefense, true, false);
		}
		// From here on valueMisc holds card values only.
		valueMisc.SetValue(ValueMisc.ValueType.Card, userJobData, jobAvatarData, userCardDeck, userCardDeck2, userAbility);
		if (this.labelEquipPhysicalAttack)
		{
			int value = valueMisc.physicalAttack;
			// The "+" is added outside GetValueString, so a value of 500 shows as "+500".
			this.labelEquipPhysicalAttack.text = "+" + UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		if (this.labelEquipMagicAttack)
		{
			int value = valueMisc.magicAttack;
			this.labelEquipMagicAttack.text = "+" + UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		if (this.labelEquipPhysicalDefense)
		{
			int value = valueMisc.physicalDefense;
			this.labelEquipPhysicalDefense.text = "+" + UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		if (this.labelEquipMagicDefense)
		{
			int value = valueMisc.magicDefense;
			this.labelEquipMagicDefense.text = "+" + UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		if (this.labelEquipTotal != null)
		{
			int value = valueMisc.physicalAttack + valueMisc.magicAttack + valueMisc.physicalDefense + valueMisc.magicDefense;
			this.labelEquipTotal.text = "+" + UIViewBattleStatusSummary.GetValueString(value, false, false);
		}
		// Overwrites valueMisc with master values; the master labels and labelMasterTotal below
		// read them.
		valueMisc.SetValue(ValueMisc.ValueType.Master, userJobData, jobAvatarData, userCardDeck, userCardDeck2, userAbility);
		if (this.labelMasterPhysicalAttack)
		{
			int value = valueMisc.physicalAttack;
			this.labelMasterPhysicalAttack.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelMasterMagicAttack)
		{
			int value = valueMisc.magicAttack;
			this.labelMasterMagicAttack.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelMasterPhysicalDefense)
		{
			int value = valueMisc.physicalDefense;
			this.labelMasterPhysicalDefense.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelMasterMagicDefense)
		{
			int value = valueMisc.magicDefense;
			this.labelMasterMagicDefense.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		ValueMisc valueMisc2 = null;
		// A second instance is filled with card values only when at least one master percent label
		// is assigned.
		if (this.labelMasterPercentPhysicalAttack != null || this.labelMasterPercentMagicAttack != null || this.labelMasterPercentPhysicalDefense != null || this.labelMasterPercentMagicDefense != null)
		{
			valueMisc2 = APIResponseBase.CreateInstance<ValueMisc>(null);
			valueMisc2.SetValue(ValueMisc.ValueType.Card, userJobData, jobAvatarData, userCardDeck, userCardDeck2, userAbility);
		}
		if (this.labelMasterPercentPhysicalAttack != null)
		{
			// A zero bonus shows as plain "0%", with no sign and no decimal place.
			if (masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.physicalAttack == 0)
			{
				this.labelMasterPercentPhysicalAttack.text = "0%";
			}
			else
			{
				// The stored bonus is divided by 100 and shown with one decimal, so 250 becomes
				// "+2.5%".
				float percent = masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.physicalAttack / 100f;
				this.labelMasterPercentPhysicalAttack.text = "+" + string.Format("{0:0.0}%", percent);
			}
		}
		if (this.labelMasterPercentMagicAttack != null)
		{
			if (masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.magicAttack == 0)
			{
				this.labelMasterPercentMagicAttack.text = "0%";
			}
			else
			{
				float percent = masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.magicAttack / 100f;
				this.labelMasterPercentMagicAttack.text = "+" + string.Format("{0:0.0}%", percent);
			}
		}
		if (this.labelMasterPercentPhysicalDefense != null)
		{
			if (masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.physicalDefense == 0)
			{
				this.labelMasterPercentPhysicalDefense.text = "0%";
			}
			else
			{
				float percent = masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.physicalDefense / 100f;
				this.labelMasterPercentPhysicalDefense.text = "+" + string.Format("{0:0.0}%", percent);
			}
		}
		if (this.labelMasterPercentMagicDefense != null)
		{
			if (masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.magicDefense == 0)
			{
				this.labelMasterPercentMagicDefense.text = "0%";
			}
			else
			{
				float percent = masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.magicDefense / 100f;
				this.labelMasterPercentMagicDefense.text = "+" + string.Format("{0:0.0}%", percent);
			}
		}
		// valueMisc still holds master values here, because the percent block above used only
		// separate instances and player data.
		if (this.labelMasterTotal != null)
		{
			int value = valueMisc.physicalAttack + valueMisc.magicAttack + valueMisc.physicalDefense + valueMisc.magicDefense;
			this.labelMasterTotal.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		// Overwrites valueMisc with avatar values, used by the type labels and as the numerator of
		// the type percentages.
		valueMisc.SetValue(ValueMisc.ValueType.Avatar, userJobData, jobAvatarData, userCardDeck, userCardDeck2, userAbility);
		if (this.labelTypePhysicalAttack)
		{
			int value = valueMisc.physicalAttack;
			this.labelTypePhysicalAttack.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelTypeMagicAttack)
		{
			int value = valueMisc.magicAttack;
			this.labelTypeMagicAttack.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelTypePhysicalDefense)
		{
			int value = valueMisc.physicalDefense;
			this.labelTypePhysicalDefense.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelTypeMagicDefense)
		{
			int value = valueMisc.magicDefense;
			this.labelTypeMagicDefense.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelTypeTotal != null)
		{
			int value = valueMisc.physicalAttack + valueMisc.magicAttack + valueMisc.physicalDefense + valueMisc.magicDefense;
			this.labelTypeTotal.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		// Card values serve as the denominator for the type percentages. The instance is created
		// only when a type percent label exists, and each use below sits behind that label's own
		// check, so it is never read while null.
		ValueMisc valueMisc3 = null;
		if (this.labelTypePercentPhysicalAttack != null || this.labelTypePercentMagicAttack != null || this.labelTypePercentPhysicalDefense != null || this.labelTypePercentMagicDefense != null)
		{
			valueMisc3 = APIResponseBase.CreateInstance<ValueMisc>(null);
			valueMisc3.SetValue(ValueMisc.ValueType.Card, userJobData, jobAvatarData, userCardDeck, userCardDeck2, userAbility);
		}
		if (this.labelTypePercentPhysicalAttack != null)
		{
			// Integer percent of avatar over card value, truncated; avatar 30 and card 200 give
			// 3000 / 200 = 15, shown as "+15％". A card value of zero gives 0.
			int value = (valueMisc3.physicalAttack == 0) ? 0 : (100 * valueMisc.physicalAttack / valueMisc3.physicalAttack);
			// These labels end with a full-width percent sign, unlike the "%" used by the master
			// percent labels.
			this.labelTypePercentPhysicalAttack.text = UIViewBattleStatusSummary.GetValueString(value, true, false) + "％";
		}
		if (this.labelTypePercentMagicAttack != null)
		{
			int value = (valueMisc3.magicAttack == 0) ? 0 : (100 * valueMisc.magicAttack / valueMisc3.magicAttack);
			this.labelTypePercentMagicAttack.text = UIViewBattleStatusSummary.GetValueString(value, true, false) + "％";
		}
		if (this.labelTypePercentPhysicalDefense != null)
		{
			int value = (valueMisc3.physicalDefense == 0) ? 0 : (100 * valueMisc.physicalDefense / valueMisc3.physicalDefense);
			this.labelTypePercentPhysicalDefense.text = UIViewBattleStatusSummary.GetValueString(value, true, false) + "％";
		}
		if (this.labelTypePercentMagicDefense != null)
		{
			int value = (valueMisc3.magicDefense == 0) ? 0 : (100 * valueMisc.magicDefense / valueMisc3.magicDefense);
			this.labelTypePercentMagicDefense.text = UIViewBattleStatusSummary.GetValueString(value, true, false) + "％";
		}
		// Overwrites valueMisc with skill values for the ability labels.
		valueMisc.SetValue(ValueMisc.ValueType.Skill, userJobData, jobAvatarData, userCardDeck, userCardDeck2, userAbility);
		if (this.labelAbilityPhysicalAttack)
		{
			int value = valueMisc.physicalAttack;
			this.labelAbilityPhysicalAttack.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelAbilityMagicAttack)
		{
			int value = valueMisc.magicAttack;
			this.labelAbilityMagicAttack.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelAbilityPhysicalDefense)
		{
			int value = valueMisc.physicalDefense;
			this.labelAbilityPhysicalDefense.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelAbilityMagicDefense)
		{
			int value = valueMisc.magicDefense;
			this.labelAbilityMagicDefense.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelAbilityTotal != null)
		{
			int value = valueMisc.physicalAttack + valueMisc.magicAttack + valueMisc.physicalDefense + valueMisc.magicDefense;
			this.labelAbilityTotal.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		// LevelUp is the final pass, so valueMisc ends holding level-up values.
		valueMisc.SetValue(ValueMisc.ValueType.LevelUp, userJobData, jobAvatarData, userCardDeck, userCardDeck2, userAbility);
		if (this.labelLvUpPhysicalAttack)
		{
			int value = valueMisc.physicalAttack;
			this.labelLvUpPhysicalAttack.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelLvUpMagicAttack)
		{
			int value = valueMisc.magicAttack;
			this.labelLvUpMagicAttack.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelLvUpPhysicalDefense)
		{
			int value = valueMisc.physicalDefense;
			this.labelLvUpPhysicalDefense.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelLvUpMagicDefense)
		{
			int value = valueMisc.magicDefense;
			this.labelLvUpMagicDefense.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
		if (this.labelLvUpTotal != null)
		{
			int value = valueMisc.physicalAttack + valueMisc.magicAttack + valueMisc.physicalDefense + valueMisc.magicDefense;
			this.labelLvUpTotal.text = UIViewBattleStatusSummary.GetValueString(value, true, false);
		}
	}

	/// <summary>
	/// Returns card-only values for the current ids and DeckCategory, always using the manager's
	/// current ability set. It builds its own inputs, so it works even when called outside
	/// ApplyParam.
	/// </summary>
	public ValueMisc GetBaseStatus()
	{
		ValueMisc valueMisc = APIResponseBase.CreateInstance<ValueMisc>(null);
		uJobListData userJobData = masterDataManager.Instance.GetUserJobData(this.m_JobId);
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(this.m_AvatarId);
		uUserCardDeckSet.DECK_NUM decknum;
		uUserCardDeckSet.DECK_NUM decknum2;
		uAbilityDeck.eDeckCategory eDeckCategory;
		if (this.DeckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
		{
			decknum = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
			decknum2 = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
			eDeckCategory = uAbilityDeck.eDeckCategory.Regular;
		}
		else
		{
			decknum = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
			decknum2 = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
			eDeckCategory = uAbilityDeck.eDeckCategory.Colosseum;
		}
		uUserCardDeck userCardDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(decknum, uUserCardDeck.DECK_KIND.ATTACK);
		uUserCardDeck userCardDeck2 = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(decknum2, uUserCardDeck.DECK_KIND.DEFENSE);
		CollectionUserAbility currentUserAbility = masterDataManager.Instance.getCurrentUserAbility(eDeckCategory);
		// Only the Card pass is taken, so "base" here means the card contribution.
		valueMisc.SetValue(ValueMisc.ValueType.Card, userJobData, jobAvatarData, userCardDeck, userCardDeck2, currentUserAbility);
		return valueMisc;
	}

	/// <summary>
	/// Returns the sum of the Master, Avatar, Skill and LevelUp contributions, adding each stat
	/// field onto a newly created instance. For example, master 100, avatar 50, skill 20 and
	/// level-up 10 give 180 for that stat.
	/// </summary>
	public ValueMisc GetBonusStatus()
	{
		uJobListData userJobData = masterDataManager.Instance.GetUserJobData(this.m_JobId);
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(this.m_AvatarId);
		uUserCardDeckSet.DECK_NUM decknum;
		uUserCardDeckSet.DECK_NUM decknum2;
		uAbilityDeck.eDeckCategory eDeckCategory;
		if (this.DeckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
		{
			decknum = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
			decknum2 = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
			eDeckCategory = uAbilityDeck.eDeckCategory.Regular;
		}
		else
		{
			decknum = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
			decknum2 = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
			eDeckCategory = uAbilityDeck.eDeckCategory.Colosseum;
		}
		uUserCardDeck userCardDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(decknum, uUserCardDeck.DECK_KIND.ATTACK);
		uUserCardDeck userCardDeck2 = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(decknum2, uUserCardDeck.DECK_KIND.DEFENSE);
		CollectionUserAbility currentUserAbility = masterDataManager.Instance.getCurrentUserAbility(eDeckCategory);
		ValueMisc valueMisc = APIResponseBase.CreateInstance<ValueMisc>(null);
		// One scratch instance is refilled for each of the four passes, and after each pass its
		// fields are added into the result.
		ValueMisc valueMisc2 = APIResponseBase.CreateInstance<ValueMisc>(null);
		valueMisc2.SetValue(ValueMisc.ValueType.Master, userJobData, jobAvatarData, userCardDeck, userCardDeck2, currentUserAbility);
		valueMisc.physicalAttack += valueMisc2.physicalAttack;
		valueMisc.magicAttack += valueMisc2.magicAttack;
		valueMisc.physicalDefense += valueMisc2.physicalDefense;
		valueMisc.magicDefense += valueMisc2.magicDefense;
		valueMisc2.SetValue(ValueMisc.ValueType.Avatar, userJobData, jobAvatarData, userCardDeck, userCardDeck2, currentUserAbility);
		valueMisc.physicalAttack += valueMisc2.physicalAttack;
		valueMisc.magicAttack += valueMisc2.magicAttack;
		valueMisc.physicalDefense += valueMisc2.physicalDefense;
		valueMisc.magicDefense += valueMisc2.magicDefense;
		valueMisc2.SetValue(ValueMisc.ValueType.Skill, userJobData, jobAvatarData, userCardDeck, userCardDeck2, currentUserAbility);
		valueMisc.physicalAttack += valueMisc2.physicalAttack;
		valueMisc.magicAttack += valueMisc2.magicAttack;
		valueMisc.physicalDefense += valueMisc2.physicalDefense;
		valueMisc.magicDefense += valueMisc2.magicDefense;
		valueMisc2.SetValue(ValueMisc.ValueType.LevelUp, userJobData, jobAvatarData, userCardDeck, userCardDeck2, currentUserAbility);
		valueMisc.physicalAttack += valueMisc2.physicalAttack;
		valueMisc.magicAttack += valueMisc2.magicAttack;
		valueMisc.physicalDefense += valueMisc2.physicalDefense;
		valueMisc.magicDefense += valueMisc2.magicDefense;
		return valueMisc;
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	/// <summary>
	/// Formats an integer with thousands separators. Sign puts "+" before a positive value, and
	/// Percent appends "%". For example, (1234, true, true) gives "+1,234%", and zero never gets a
	/// sign.
	/// </summary>
	public static string GetValueString(int Value, bool Sign = false, bool Percent = false)
	{
		string result = string.Empty;
		string suffix = (!Percent) ? string.Empty : "%";
		if (Sign)
		{
			if (Value > 0)
			{
				result = "+";
			}
			else if (Value < 0)
			{
				result = "+";
			}
		}
		// "#,0" always keeps at least one digit, so 0 gives "0". The group separator follows the
		// current culture.
		result += string.Format("{0:#,0}", Value);
		return result + suffix;
	}

	/// <summary>
	/// Empties the total labels and the per-stat equip, master, type and ability labels. The
	/// TextMeshPro fields and the base/bonus, bonus, percent, row-total and level-up labels keep
	/// their text.
	/// </summary>
	public virtual void Clear()
	{
		if (this.labelTotalBattlePower)
		{
			this.labelTotalBattlePower.text = string.Empty;
		}
		if (this.labelTotalAttack)
		{
			this.labelTotalAttack.text = string.Empty;
		}
		if (this.labelTotalDefence)
		{
			this.labelTotalDefence.text = string.Empty;
		}
		if (this.labelTotalPhysicalAttack)
		{
			this.labelTotalPhysicalAttack.text = string.Empty;
		}
		if (this.labelTotalMagicAttack)
		{
			this.labelTotalMagicAttack.text = string.Empty;
		}
		if (this.labelTotalPhysicalDefense)
		{
			this.labelTotalPhysicalDefense.text = string.Empty;
		}
		if (this.labelTotalMagicDefense)
		{
			this.labelTotalMagicDefense.text = string.Empty;
		}
		if (this.labelEquipPhysicalAttack)
		{
			this.labelEquipPhysicalAttack.text = string.Empty;
		}
		if (this.labelEquipMagicAttack)
		{
			this.labelEquipMagicAttack.text = string.Empty;
		}
		if (this.labelEquipPhysicalDefense)
		{
			this.labelEquipPhysicalDefense.text = string.Empty;
		}
		if (this.labelEquipMagicDefense)
		{
			this.labelEquipMagicDefense.text = string.Empty;
		}
		if (this.labelMasterPhysicalAttack)
		{
			this.labelMasterPhysicalAttack.text = string.Empty;
		}
		if (this.labelMasterMagicAttack)
		{
			this.labelMasterMagicAttack.text = string.Empty;
		}
		if (this.labelMasterPhysicalDefense)
		{
			this.labelMasterPhysicalDefense.text = string.Empty;
		}
		if (this.labelMasterMagicDefense)
		{
			this.labelMasterMagicDefense.text = string.Empty;
		}
		if (this.labelTypePhysicalAttack)
		{
			this.labelTypePhysicalAttack.text = string.Empty;
		}
		if (this.labelTypeMagicAttack)
		{
			this.labelTypeMagicAttack.text = string.Empty;
		}
		if (this.labelTypePhysicalDefense)
		{
			this.labelTypePhysicalDefense.text = string.Empty;
		}
		if (this.labelTypeMagicDefense)
		{
			this.labelTypeMagicDefense.text = string.Empty;
		}
		if (this.labelAbilityPhysicalAttack)
		{
			this.labelAbilityPhysicalAttack.text = string.Empty;
		}
		if (this.labelAbilityMagicAttack)
		{
			this.labelAbilityMagicAttack.text = string.Empty;
		}
		if (this.labelAbilityPhysicalDefense)
		{
			this.labelAbilityPhysicalDefense.text = string.Empty;
		}
		if (this.labelAbilityMagicDefense)
		{
			this.labelAbilityMagicDefense.text = string.Empty;
		}
	}

	/// <summary>
	/// Each label is optional; ApplyParam and Clear skip any field left unassigned.
	/// </summary>
	[SerializeField]
	public UILabel labelTotalBattlePower;

	[SerializeField]
	public TextMeshPro textMeshTotalBattlePower;

	[SerializeField]
	public TextMeshPro textMeshTotalBattlePowerNoItalic;

	[SerializeField]
	public UILabel labelTotalAttack;

	[SerializeField]
	public TextMeshPro textMeshTotalAttack;

	[SerializeField]
	public UILabel labelTotalDefence;

	[SerializeField]
	public TextMeshPro textMeshTotalDefense;

	[SerializeField]
	public UILabel labelTotalPhysicalAttack;

	[SerializeField]
	public UILabel labelTotalMagicAttack;

	[SerializeField]
	public UILabel labelTotalPhysicalDefense;

	[SerializeField]
	public UILabel labelTotalMagicDefense;

	[SerializeField]
	public UILabel labelBaseAndBonusPhysicalAttack;

	[SerializeField]
	public UILabel labelBaseAndBonusMagicAttack;

	[SerializeField]
	public UILabel labelBaseAndBonusPhysicalDefense;

	[SerializeField]
	public UILabel labelBaseAndBonusMagicDefense;

	[SerializeField]
	public UILabel labelBonusPhysicalAttack;

	[SerializeField]
	public UILabel labelBonusMagicAttack;

	[SerializeField]
	public UILabel labelBonusPhysicalDefense;

	[SerializeField]
	public UILabel labelBonusMagicDefense;

	[SerializeField]
	public UILabel labelEquipPhysicalAttack;

	[SerializeField]
	public UILabel labelEquipMagicAttack;

	[SerializeField]
	public UILabel labelEquipPhysicalDefense;

	[SerializeField]
	public UILabel labelEquipMagicDefense;

	[SerializeField]
	public UILabel labelEquipTotal;

	[SerializeField]
	public UILabel labelMasterPhysicalAttack;

	[SerializeField]
	public UILabel labelMasterMagicAttack;

	[SerializeField]
	public UILabel labelMasterPhysicalDefense;

	[SerializeField]
	public UILabel labelMasterMagicDefense;

	[SerializeField]
	public UILabel labelMasterTotal;

	[SerializeField]
	public UILabel labelMasterPercentPhysicalAttack;

	[SerializeField]
	public UILabel labelMasterPercentMagicAttack;

	[SerializeField]
	public UILabel labelMasterPercentPhysicalDefense;

	[SerializeField]
	public UILabel labelMasterPercentMagicDefense;

	[SerializeField]
	public UILabel labelTypePhysicalAttack;

	[SerializeField]
	public UILabel labelTypeMagicAttack;

	[SerializeField]
	public UILabel labelTypePhysicalDefense;

	[SerializeField]
	public UILabel labelTypeMagicDefense;

	[SerializeField]
	public UILabel labelTypeTotal;

	[SerializeField]
	public UILabel labelTypePercentPhysicalAttack;

	[SerializeField]
	public UILabel labelTypePercentMagicAttack;

	[SerializeField]
	public UILabel labelTypePercentPhysicalDefense;

	[SerializeField]
	public UILabel labelTypePercentMagicDefense;

	[SerializeField]
	public UILabel labelAbilityPhysicalAttack;

	[SerializeField]
	public UILabel labelAbilityMagicAttack;

	[SerializeField]
	public UILabel labelAbilityPhysicalDefense;

	[SerializeField]
	public UILabel labelAbilityMagicDefense;

	[SerializeField]
	public UILabel labelAbilityTotal;

	[SerializeField]
	public UILabel labelLvUpPhysicalAttack;

	[SerializeField]
	public UILabel labelLvUpMagicAttack;

	[SerializeField]
	public UILabel labelLvUpPhysicalDefense;

	[SerializeField]
	public UILabel labelLvUpMagicDefense;

	[SerializeField]
	public UILabel labelLvUpTotal;

	/// <summary>
	/// Read by ApplyParam to choose between building an ability set from the deck ids and using the
	/// manager's current one.
	/// </summary>
	public bool ChangeAbility;

	private int totalBattlePower;

	private int m_JobId;

	private int m_AvatarId;

	/// <summary>
	/// Backing field of Sign, serialized so the prefix choice can be set in the inspector.
	/// </summary>
	[SerializeField]
	public bool m_Sign;
}
