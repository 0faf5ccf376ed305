/*
 * Computes a character's physical and magic attack and defense from two card decks, the job
 * avatar, equipped support abilities and player-wide master and level-up bonuses, reading master
 * data through masterDataManager.Instance. SetValue zeroes the four fields and calls ApplyParam,
 * whose switch adds one share per ValueType. Total chains several cases and the SetValue* helpers,
 * all of which only add to the shared fields, so their order does not change the sums.
 * CurrentTotalValueMisc gathers regular or PvP inputs and returns a new instance filled with the
 * Total.
 */
using System.Collections.Generic;

public class ValueMisc : APIResponseBase
{
	/// <summary>
	/// Running sums: card-based shares go to attack from the attack deck and to defense from the
	/// defense deck, while skill and level-up shares add directly.
	/// </summary>
	public int physicalAttack;
	public int magicAttack;
	public int physicalDefense;
	public int magicDefense;

	/// <summary>
	/// None, and any value without a case, adds nothing, so SetValue leaves all four stats at zero
	/// for it.
	/// </summary>
	public enum ValueType
	{
		None,
		Card,
		Master,
		Avatar,
		Skill,
		Total,
		LevelUp,
	}

	/// <summary>
	/// Recomputed on each read; stats of 120, 80, 60 and 40 give 300.
	/// </summary>
	public int totalValue { get { return this.physicalAttack + this.magicAttack + this.physicalDefense + this.magicDefense; } }

	/// <summary>
	/// The reset stops results carrying over between calls; calling ApplyParam directly, even with
	/// Total, adds on top of whatever is already stored.
	/// </summary>
	public void SetValue(
			ValueType valueType,
		uJobListData			userJobData,
		JobAvatarData			avatarData,
		uUserCardDeck			attackDeck,
		uUserCardDeck			defenseDeck,
		CollectionUserAbility	CurrentAbility
	){
		this.physicalAttack = 0;
		this.magicAttack   = 0;
		this.physicalDefense = 0;
		this.magicDefense  = 0;

		this.ApplyParam ( valueType, userJobData, avatarData, attackDeck, defenseDeck, CurrentAbility );
	}

	/// <summary>
	/// Every case only adds, so applying the same type twice doubles that share.
	/// </summary>
	protected virtual void ApplyParam(
		ValueType valueType,
		uJobListData			userJobData,
		JobAvatarData			avatarData,
		uUserCardDeck			attackDeck,
		uUserCardDeck			defenseDeck,
		CollectionUserAbility	CurrentAbility
	)
	{
		switch (valueType)
		{
			case ValueType.Card:
				// カード素のパラメータ
				foreach (uUserCard card in attackDeck.cards)
				{
					// Null deck slots are skipped; this case needs no card master data, so a card
					// with an unknown id still counts.
					if (card == null) continue;
					this.physicalAttack += card.originalPhysicalValue;
					this.magicAttack   += card.originalMagicValue;
				}

				foreach (uUserCard card in defenseDeck.cards)
				{
					if (card == null) continue;
					this.physicalDefense += card.originalPhysicalValue;
					this.magicDefense  += card.originalMagicValue;
				}
				break;

			case ValueType.Master:
				// マスターボーナス
				float physicalAttackBonus  = masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.physicalAttack;
				float magicAttackBonus     = masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.magicAttack;
				float physicalDefenseBonus = masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.physicalDefense;
				float magicDefenseBonus    = masterDataManager.Instance.UserStatus.playerInfo.jobMasterBonus.magicDefense;

				// Counts the job's avatar entries whose CharaAvatarFlg is false and passes the
				// count to BonusValue; a null or empty list leaves it at zero.
				List<JobAvatarData> jadList = masterDataManager.Instance.GetUserAvatarDataAllFromJobId(userJobData.jobId);
				int unlockCharacterNum = 0;
				if(jadList != null && jadList.Count > 0)
				{
					foreach(JobAvatarData jad in jadList)
					{
						if(jad.CharaAvatarFlg == false)
						{
							unlockCharacterNum += 1;
						}
					}
				}

				int physicalAttack = 0;
				int magicAttack = 0;
				int physicalDefense = 0;
				int magicDefense = 0;
				int bonusPhysical = 0;
				int bonusMagic = 0;

				// アタックデッキ
				foreach (uUserCard card in attackDeck.cards)
				{
					if (card == null) continue;
					CardData cardData = masterDataManager.Instance.GetCardData(card.cardId);
					// Cards without master data are skipped, since BonusValue needs their card
					// type.
					if(cardData == null)
					{
						continue;
					}
					CardData.eCardType cardType = cardData.CardTypeId;
					bonusPhysical = card.originalPhysicalValue + avatarData.BonusValue(card.originalPhysicalValue, userJobData.level, cardType, CardData.eCardKind.ATTACK, unlockCharacterNum);
					bonusMagic = card.originalMagicValue + avatarData.BonusValue(card.originalMagicValue, userJobData.level, cardType, CardData.eCardKind.ATTACK, unlockCharacterNum);
					// The card value plus its avatar bonus is scaled and truncated per card: a
					// combined 125 with a ratio of 0.1 adds 12, not 12.5, and the lost fractions
					// add up across the deck.
					this.physicalAttack += (int)(bonusPhysical * (physicalAttackBonus/JobAvatarData.bonusRate));
					this.magicAttack += (int)(bonusMagic * (magicAttackBonus/JobAvatarData.bonusRate));
				}

				bonusPhysical = 0;
				bonusMagic = 0;

				// ディフェンスデッキ
				foreach (uUserCard card in defenseDeck.cards)
				{
					if (card == null) continue;
					CardData cardData = masterDataManager.Instance.GetCardData(card.cardId);
					if(cardData == null)
					{
						continue;
					}
					CardData.eCardType cardType = cardData.CardTypeId;
					bonusPhysical = card.originalPhysicalValue + avatarData.BonusValue(card.originalPhysicalValue, userJobData.level, cardType, CardData.eCardKind.DEFENSE, unlockCharacterNum);
					bonusMagic = card.originalMagicValue + avatarData.BonusValue(card.originalMagicValue, userJobData.level, cardType, CardData.eCardKind.DEFENSE, unlockCharacterNum);
					this.physicalDefense += (int)(bonusPhysical * (physicalDefenseBonus/JobAvatarData.bonusRate));
					this.magicDefense += (int)(bonusMagic * (magicDefenseBonus/JobAvatarData.bonusRate));
				}
				break;

			case ValueType.Avatar:
				// カードの属性補正
				this.SetValueBonus ( attackDeck.cards,  CardData.eCardKind.ATTACK,  userJobData, avatarData );
				this.SetValueBonus ( defenseDeck.cards, CardData.eCardKind.DEFENSE, userJobData, avatarData );
				break;

			case ValueType.Skill:
				// スキルのパラメータ
				List<CollectionUserAbilityData> supportList = CurrentAbility.GetAbilityList(
					CollectionUserAbilityCategory.CATEGORY.MYSET,
					AbilityData.eType.Support
				);

				// An ability counts only if its slot is neither invalid nor locked and the ability
				// itself is valid and mastered.
				foreach (var data in supportList)
				{
					if (!data.IsSlotInvalid && !data.IsSlotLock)
					{
						if (!data.IsInvalid && data.IsMaster)
						{
							List<AbilityEffectData> abilityEffectList = masterDataManager.Instance.GetAbilityEffectDataByAbilityIdList(data.Data.AbilityId);

							if (abilityEffectList != null)
							{
								foreach (var abilityEffect in abilityEffectList)
								{
									// Effects whose EffectType is not 3 or 4 are ignored;
									// EffectTarget 1 feeds the physical stat, 2 the magic stat,
									// and any other target adds nothing.
									if (abilityEffect.EffectType != 3 && abilityEffect.EffectType != 4)
									continue;

									// IsAttackUp is checked first, so an effect flagged as both
									// raises only attack; EffectValue is added flat.
									if (abilityEffect.IsAttackUp)
									{
										if (abilityEffect.EffectTarget == 1)
											this.physicalAttack += abilityEffect.EffectValue;
										else if (abilityEffect.EffectTarget == 2)
											this.magicAttack += abilityEffect.EffectValue;
									}
									else if (abilityEffect.IsDefenseUp)
									{
										if (abilityEffect.EffectTarget == 1)
											this.physicalDefense += abilityEffect.EffectValue;
										else if (abilityEffect.EffectTarget == 2)
											this.magicDefense += abilityEffect.EffectValue;
									}
								}
							}
						}
					}
				}
				break;

			case ValueType.Total:
					// The Card case is not used; SetValueTotalBase adds the same original values
					// instead. A card lacking master data is skipped by Master and Avatar, so in
					// the Total it adds only its original values.
					this.ApplyParam ( ValueType.Master, userJobData, avatarData, attackDeck, defenseDeck, CurrentAbility );
					this.ApplyParam ( ValueType.Skill,  userJobData, avatarData, attackDeck, defenseDeck, CurrentAbility );
					this.ApplyParam ( ValueType.Avatar, userJobData, avatarData, attackDeck, defenseDeck, CurrentAbility );
					this.SetValueTotalBase ( attackDeck.cards,  CardData.eCardKind.ATTACK,  userJobData, avatarData );
					this.SetValueTotalBase ( defenseDeck.cards, CardData.eCardKind.DEFENSE, userJobData, avatarData );
					this.ApplyParam ( ValueType.LevelUp, userJobData, avatarData, attackDeck, defenseDeck, CurrentAbility );
				break;

			case ValueType.LevelUp:
				// Read from player info alone, so the same for every deck and job.
				this.physicalAttack += masterDataManager.Instance.UserStatus.playerInfo.levelUpBonus.physicalAttack;
				this.magicAttack   += masterDataManager.Instance.UserStatus.playerInfo.levelUpBonus.magicAttack;
				this.physicalDefense += masterDataManager.Instance.UserStatus.playerInfo.levelUpBonus.physicalDefense;
				this.magicDefense  += masterDataManager.Instance.UserStatus.playerInfo.levelUpBonus.magicDefense;
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Adds only each card's BonusValue result, to attack for ATTACK and to defense for any other
	/// kind; null cards and cards without master data add nothing.
	/// </summary>
	protected virtual void SetValueBonus ( List<uUserCard> cards, CardData.eCardKind kind, uJobListData jobData, JobAvatarData avatarData )
	{
		int physicalValue = 0;
		int magicValue    = 0;

		// Recomputed per call, so Total queries the avatar list three times: once in Master and
		// once per deck here.
		List<JobAvatarData> jadList = masterDataManager.Instance.GetUserAvatarDataAllFromJobId(jobData.jobId);
		int unlockCharacterNum = 0;
		if(jadList != null && jadList.Count > 0)
		{
			foreach(JobAvatarData jad in jadList)
			{
				if(jad.CharaAvatarFlg == false)
				{
					unlockCharacterNum += 1;
				}
			}
		}

		foreach (uUserCard card in cards)
		{
			if (card == null) continue;
			CardData cardData = masterDataManager.Instance.GetCardData(card.cardId);
			if(cardData == null)
			{
				continue;
			}
			CardData.eCardType cardType = cardData.CardTypeId;
			physicalValue += avatarData.BonusValue ( card.originalPhysicalValue, jobData.level, cardType, kind, unlockCharacterNum );
			magicValue    += avatarData.BonusValue ( card.originalMagicValue, jobData.level, cardType, kind, unlockCharacterNum );
		}

		if ( kind == CardData.eCardKind.ATTACK )
		{
			this.physicalAttack += physicalValue;
			this.magicAttack    += magicValue;
		}
		else
		{
			this.physicalDefense += physicalValue;
			this.magicDefense    += magicValue;
		}
	}

	// カード本来のパラメーターにアバター補正を含めた合計
	protected virtual void SetValueTotal ( List<uUserCard> cards, CardData.eCardKind kind, uJobListData jobData, JobAvatarData avatarData )
	{
		int physicalValue = 0;
		int magicValue    = 0;

		List<JobAvatarData> jadList = masterDataManager.Instance.GetUserAvatarDataAllFromJobId(jobData.jobId);
		int unlockCharacterNum = 0;
		if(jadList != null && jadList.Count > 0)
		{
			foreach(JobAvatarData jad in jadList)
			{
				if(jad.CharaAvatarFlg == false)
				{
					unlockCharacterNum += 1;
				}
			}
		}

		foreach (uUserCard card in cards)
		{
			if (card == null) continue;
			CardData cardData = masterDataManager.Instance.GetCardData(card.cardId);
			if(cardData == null)
			{
				continue;
			}
			CardData.eCardType cardType = cardData.CardTypeId;
			// Unlike SetValueBonus, CalcValue's result is added alone, with no separate original
			// value, so whatever it returns is the card's whole contribution.
			int wk1 = avatarData.CalcValue ( card.originalPhysicalValue, jobData.level, cardType, kind, unlockCharacterNum );
			physicalValue += wk1;
			int wk2 = avatarData.CalcValue ( card.originalMagicValue,    jobData.level, cardType, kind, unlockCharacterNum );
			magicValue    += wk2;
		}

		if ( kind == CardData.eCardKind.ATTACK )
		{
			this.physicalAttack += physicalValue;
			this.magicAttack    += magicValue;
		}
		else
		{
			this.physicalDefense += physicalValue;
			this.magicDefense    += magicValue;
		}
	}

	/// <summary>
	/// No master data lookup, so every non-null card counts; attack cards worth 100/50 and 80/30
	/// add 180 physical and 80 magic attack.
	/// </summary>
	protected virtual void SetValueTotalBase ( List<uUserCard> cards, CardData.eCardKind kind, uJobListData jobData, JobAvatarData avatarData )
	{
		int physicalValue = 0;
		int magicValue    = 0;

		foreach (uUserCard card in cards)
		{
			if (card == null)
				continue;
			int wk1 = card.originalPhysicalValue;
			physicalValue += wk1;
			int wk2 = card.originalMagicValue;
			magicValue    += wk2;
		}

		if ( kind == CardData.eCardKind.ATTACK )
		{
			this.physicalAttack += physicalValue;
			this.magicAttack    += magicValue;
		}
		else
		{
			this.physicalDefense += physicalValue;
			this.magicDefense    += magicValue;
		}
	}

	/// <summary>
	/// With _pvp true it uses the colosseum job, its pvpAvatarId, the battle tower decks and the
	/// Colosseum ability category; otherwise the regular job, jobAvatarId, decks and Regular
	/// category.
	/// </summary>
	public static ValueMisc CurrentTotalValueMisc ( bool _pvp )
	{
		uJobListData				userJobData = _pvp ? masterDataManager.Instance.UserJobColosseum   : masterDataManager.Instance.UserJob;
		int							jobAvatarId = _pvp ? userJobData.pvpAvatarId : userJobData.jobAvatarId;
		JobAvatarData				avatarData  = masterDataManager.Instance.GetJobAvatarData ( jobAvatarId );
		uUserCardDeckSet.DECK_NUM	attackDeckNum;
		uUserCardDeckSet.DECK_NUM	defenseDeckNum;

		if ( _pvp )
		{
			attackDeckNum  = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
			defenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
		}
		else
		{
			attackDeckNum  = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
			defenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
		}

		uUserCardDeck			attackDeck  = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck ( attackDeckNum,  uUserCardDeck.DECK_KIND.ATTACK );
		uUserCardDeck			defenseDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck ( defenseDeckNum, uUserCardDeck.DECK_KIND.DEFENSE );
		uAbilityDeck.eDeckCategory	category    = _pvp ? uAbilityDeck.eDeckCategory.Colosseum : uAbilityDeck.eDeckCategory.Regular;
		CollectionUserAbility		ability     = masterDataManager.Instance.getCurrentUserAbility (category);
		// Each call returns a new object, so an earlier result does not reflect later deck or
		// ability changes.
		ValueMisc					valueMisc   = CreateInstance<ValueMisc> ();

		valueMisc.SetValue ( ValueType.Total, userJobData, avatarData, attackDeck, defenseDeck, ability );
		return valueMisc;
	}
}
