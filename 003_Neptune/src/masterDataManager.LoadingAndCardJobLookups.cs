/*
 * Loads the game's master tables through coroutines and answers lookups over the loaded lists for
 * cards, skills, jobs, abilities, avatars, items and arena ranks. Loading runs from LoadAllMaster
 * or LoadTutorialMaster into chained LoadMasterAsync calls. Each call takes the matching entries
 * from MasterSettings, passes each to RsAssetManager with that entry's LoadedAction, and marks it
 * Loaded so that later calls skip it unless a reload is asked for. Completion is recorded per type
 * in isLoadEndDic. The lookup methods only read the Master*List fields and never start loading
 * themselves, and the asset-list methods fold matching requirement rows into one uAssetData of
 * cards, items, money and friend points.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class masterDataManager : MonoBehaviour
{
	//***********************************************************************
	/// <summary>
	/// マスターデータロード
	/// </summary>
	//***********************************************************************
	public IEnumerator LoadMasterAsync(LoadMasterType _masterType,bool _reload = false)
	{
		// マスターセッティングが未作成であれば作る
		if (this.MasterSettings == null)
		{
            // Settings are built lazily here, so either LoadMasterAsync overload can be the first
            // call made on a fresh manager.
            this.LoadSettings();
        }

		// 指定のマスタータイプに属するマスターセッティングを取得する
		List<MasterSetting> _settings = this.MasterSettings.FindAll(x => x.MasterType == _masterType);

		// Entries load one after another, because each yield waits for the previous asset before
		// the next request starts.
		foreach (MasterSetting _masterSetting in _settings)
		{
			// マスター読み込みチェック
			if (_reload == false && _masterSetting.Loaded == true) continue;

			// 指定タイプに応じてマスターを取得する
			yield return RsAssetManager.LoadMasterAsync<ScriptableObject>(_masterSetting.MasterName, _masterSetting.LoadedAction);
			// Loaded is set only after the yield returns, so an entry whose load is still in
			// flight is not yet marked and would be requested again by a concurrent call.
			_masterSetting.Loaded = true;
		}

		// The type is marked finished even when no setting matched it, since an empty list just
		// skips the loop; waiters on isLoadEndDic therefore proceed for types with no entries.
		this.isLoadEndDic[_masterType] = true;
		LogHelper.Log("============================== LoadMasterAsync(" + _masterType + ") ==============================");
	}

	//***********************************************************************
	/// <summary>
	/// マスタデータロード
	/// </summary>
	//***********************************************************************
	public IEnumerator LoadMasterAsync(string _masterName,bool _reload = false)
	{
		// マスターセッティングが未作成であれば作る
		if (this.MasterSettings == null)
		{
			// Same lazy creation as the type-based overload, so a name lookup works before any
			// type load has run.
			this.LoadSettings();
		}

		// マスターセッティングを取得
		MasterSetting _masterSetting = this.MasterSettings.Find(x => x.MasterName == _masterName);
		
		// 読み込もうとしているマスターが存在しない
		if (_masterSetting == null)
		{
			// An unknown name only logs and stops; no flag is set and isLoadEndDic is not touched,
			// so the caller's chain simply moves on to its next step.
			LogHelper.LogError("illigal masterName = " + _masterName);
			yield break;
		}

		// マスター読み込みチェック
		if(_reload == false && _masterSetting.Loaded)
		{
			// Without _reload an entry already loaded by any earlier call, type-based or
			// name-based, is skipped, so the same master can be listed in several load sequences
			// without being fetched twice.
			yield break;
        }

		// The name-based overload never writes isLoadEndDic, so loading single masters does not
		// mark their type as finished.
		yield return RsAssetManager.LoadMasterAsync<ScriptableObject>(_masterSetting.MasterName, _masterSetting.LoadedAction);
		_masterSetting.Loaded = true;
    }

	public Coroutine LoadTutorialMaster()
	{
		// Returns the started coroutine so the caller can yield on it and wait for the whole
		// tutorial set.
		return RsUtil.StartCoroutineSafe(this, LoadTutorialMasterAsync());
    }

	public Coroutine LoadAllMaster()
	{
		// Sort preferences are read from PlayerPrefs before loading starts, with 8 as the default
		// target and 1 as the default order; the order ints go through Convert.ToBoolean, so any
		// nonzero stored value becomes true.
		attackCardSortTargetSort	= PlayerPrefs.GetInt("cardSortTargetSort", 8);
		attackCardSortOrderBy		= Convert.ToBoolean(PlayerPrefs.GetInt ("cardSortOrderBy", 1));
		defenseCardSortTargetSort	= PlayerPrefs.GetInt("cardDefenseSortTargetSort", 8);
		defenseCardSortOrderBy		= Convert.ToBoolean(PlayerPrefs.GetInt("cardDefenseSortOrderBy", 1));

		// Returns the coroutine so callers can wait on it, or poll
		// isLoadEndDic[LoadMasterType.ALL], which is set only when the whole chain has finished.
		return RsUtil.StartCoroutineSafe(this, LoadAllMasterAsync());
	}


	//***********************************************************************
	/// <summary>
	/// マスターデータをロードする
	/// </summary>
	//***********************************************************************
	private IEnumerator LoadTutorialMasterAsync()
	{
		// The NEED_MYPAGE group loads first, and every name after it waits for the step before, so
		// the loads run strictly in this order.
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.NEED_MYPAGE));
		// Named masters that NEED_MYPAGE already covered are skipped by the Loaded check, so
		// overlap between the group and this list costs nothing.
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync("simple_message_m"));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync("opening_scene_m"));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync("quest_area_m"));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync("quest_stage_m"));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync("quest_mission_m"));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync("job_experience_m"));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync("ability_scene_m"));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync("asset_download_m"));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync("card_skill_m"));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync("item_m"));
		// No completion flag is set for the tutorial set as a whole; only the NEED_MYPAGE entry in
		// isLoadEndDic changes here.
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync("enemy_m"));
	}

	//***********************************************************************
	/// <summary>
	/// マスターデータをロードする
	/// </summary>
	//***********************************************************************
	private IEnumerator LoadAllMasterAsync()
	{
		// NEED_MYPAGE comes first, so the data it covers is available before the other groups;
		// entries loaded earlier by the tutorial chain are skipped rather than fetched again.
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.NEED_MYPAGE));

        // Each group waits for the one before it, so a later group's LoadedAction can rely on
        // lists filled by earlier groups.
        yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.CARD));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.JOB_ABI_AVATOR));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.GUILD));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.AREANA));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.ITEM));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.RAID));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.ANIMATION));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.QUEST));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.STORY));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.LOGINBONUS));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.FULL_MOON));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.METAL_RUSH));
        yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.GACHA));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.LOCAL));
		yield return RsUtil.StartCoroutineSafe(this, this.LoadMasterAsync(LoadMasterType.COMMON));

		// ALL is set only after every group above has returned, so it means the full chain has
		// completed even if some individual groups had no entries.
		this.isLoadEndDic[LoadMasterType.ALL] = true;
	}

	//***********************************************************************
	/// <summary>
	/// ミラージュ関連のマスターデータをロードする
	/// </summary>
	//***********************************************************************
	private IEnumerator LoadMirageMaster()
	{
		// Mirage masters are loaded directly by name with typed callbacks rather than through
		// MasterSettings, so they carry no Loaded flag and each run of this coroutine fetches all
		// five again.
		yield return RsAssetManager.LoadMasterAsync<MirageAreaMasterData>
		(
			"mirage_area_m",
			x =>
			{
				// The callback replaces the list reference with the loaded asset's list instead of
				// merging it, so a reload fully overwrites the earlier data.
				this.MasterMirageAreaList = x.list;
			}
		);
		
		yield return RsAssetManager.LoadMasterAsync<MirageStageMasterData>
		(
			"mirage_stage_m",
			x =>
			{
				this.MasterMirageStageList = x.list;
			}
        );
		
		yield return RsAssetManager.LoadMasterAsync<MirageMissionMasterData>
		(
			"mirage_mission_m",
			x =>
			{
				this.MasterMirageMissionList = x.list;
			}
        );

		yield return RsAssetManager.LoadMasterAsync<MirageRaidbossMasterData>
		(
			"mirage_raidboss_m",
			x =>
			{
				this.MasterMirageRaidbossList = x.list;
			}
		);
		
		yield return RsAssetManager.LoadMasterAsync<MirageCompItemDropMasterData>
		(
			"mirage_comp_item_drop_m",
			x => 
			{
				this.MasterMirageCompItemDropList = x.list;
			}
        );

		// MIRAGE is flagged only after all five masters have been assigned, in the order shown.
		this.isLoadEndDic[LoadMasterType.MIRAGE] = true;
		LogHelper.Log("============================== LoadMirageMaster ==============================");
	}

	//***********************************************************************
	/// <summary>
	/// マスター関連のロードを開始する
	/// </summary>
	//***********************************************************************
	public void co_Start_old()
	{
		// リモートマスターをロードしないように設定
		RsAssetManager.Instance.ForceLocalMaster = true;

		// ForceLocalMaster is set before loading starts so it applies to every load in the chain;
		// the returned coroutine is discarded, so this call does not wait for the load to finish.
		this.LoadAllMaster();
	}

	//***********************************************************************
	/// <summary>
	/// カードIDよりカードの情報を取得
	/// </summary>
	//***********************************************************************
	public CardData GetCardData(int cardId)
	{
		// Returns the first card in master order with that ID, or null when none exists.
		return this.MasterCardList.Find(x => x.CardId == cardId);
	}

	/// <summary>
	/// カードシリーズIDよりカードのリストを取得
	/// </summary>
	public List<CardData> GetCardListBySeriesId(int cardSeriesId)
	{
		// Returns every card in the series in master order, across all evolution steps and both
		// kira and non-kira variants; the list is empty when nothing matches.
		return this.MasterCardList.FindAll(x => x.CardSeriesId == cardSeriesId);
	}

	//***********************************************************************
	/// <summary>
	/// カードIDよりカードの情報を取得(キラカードｴﾗｰ)
	/// </summary>
	//***********************************************************************
	public CardData GetNormalCardData(int cardId)
	{
		// A missing card stays null and is returned as is.
		CardData _cardData = this.MasterCardList.Find(x => x.CardId == cardId);
		if (_cardData != null && _cardData.KiraFlg == true)
		{
            // A kira card is swapped for the first non-kira card with the same series and rarity;
            // if no such card exists, Find returns null and that null is what gets returned.
            _cardData = this.MasterCardList.Find(x => x.CardSeriesId == _cardData.CardSeriesId && x.Rare == _cardData.Rare && x.KiraFlg == false);
        }

        return _cardData;
	}

	//***********************************************************************
	/// <summary>
	/// カードシリーズIDよりカードシリーズの情報を取得
	/// </summary>
	//***********************************************************************
	public CardSeriesData GetCardSeriesData(int cardSeriesId)
	{
		return this.MasterCardSeriesList.Find(x => x.CardSeriesId == cardSeriesId);
	}

	//***********************************************************************
	/// <summary>
	/// カードの現在の進化情報から、進化後の情報を取得
	/// </summary>
	//***********************************************************************
	public CardData GetCardEvolutionData(int cardId)
	{
		// The starting card's series and kira flag are what each later card is compared against.
		CardData cardData	= this.GetCardData(cardId);

		CardData _card		= cardData;
		// If cardId has no card, the loop body never runs and this fresh CardData is returned
		// instead of null.
		CardData _result	= new CardData();

		// 自分とシリーズ・キラが一緒で、ステップだけの
		// カードが続くうちはリストをたどって検索する
		int _id		= cardId;
		// The walk relies on evolution steps having consecutive card IDs. For example, starting at
		// 1001 with 1002 in the same series and kira state and 1003 in another series, the loop
		// stops at 1003 and returns 1002, the last matching step.
		while (_card != null
			&& _card.CardSeriesId == cardData.CardSeriesId
			&& _card.KiraFlg == cardData.KiraFlg)
		{
			_result = _card;
			_id++;
			_card		= this.GetCardData(_id);
		}

		return _result;
	}

	//***********************************************************************
	/// <summary>
	/// カードに必要な素材情報を取得
	/// </summary>
	//***********************************************************************
	public uAssetData GetCardDivideList(int cardId, int cardSkillLevel, int cardLevel = 1)
	{
		CardData cardData = this.GetCardData(cardId);

		// Requirement rows are chosen by the card's rarity, its evolution step and the requested
		// skill level, and every matching row adds to the result.
		List<CardDivideData> cardDivideList = this.MasterCardDivideList.FindAll(x => x.Rare == cardData.Rare
																						&& x.EvolutionStep == cardData.EvolutionStep
																						&& x.CardSkillLevel == cardSkillLevel);

		LogHelper.Log("count = " + cardDivideList.Count() + " : rare = " + cardData.Rare + " : evolutionStep = " + cardData.EvolutionStep + " : cardSkillLevel = " + cardSkillLevel); 

		uAssetData retAssetData = new uAssetData();

		foreach (CardDivideData data in cardDivideList)
		{
			LogHelper.Log("category = " + data.AssetCategoryId);
            // Only the four categories below are handled; rows with any other category are
            // ignored.
            switch (data.AssetCategoryId)
			{
			case eAssetCategory.CARD:
				uAssetCardData cardAsset = new uAssetCardData();
				// A card reward whose ID is not in the card master is still added, with null data.
				cardAsset.data = this.GetCardData(data.AssetValue);
				cardAsset.num = data.AssetNum;
				retAssetData.cardList.Add(cardAsset);
				break;
			case eAssetCategory.MONEY:
				// Money and friend points from several rows are summed, not replaced.
				retAssetData.money += data.AssetNum;
				break;
			case eAssetCategory.ITEM:
				uAssetItemData itemAsset = new uAssetItemData();
				itemAsset.data = this.GetItemData(data.AssetValue);
				itemAsset.num = data.AssetNum;
				retAssetData.itemList.Add(itemAsset);
				break;
			case eAssetCategory.FRIEND_POINT:
				retAssetData.friendPoint += data.AssetNum;
				break;
			}
		}

		if (cardData != null)
		{
			int price	= cardData.Price;
			// The sell price grows linearly with level; for example, Price 100 with PrizeRise 10
			// at level 5 gives 100 + 10 * 4 = 140, added on top of any money from the rows.
			int up	= cardData.PrizeRise * (cardLevel - 1);

			retAssetData.money += price + up;
		}

		return retAssetData;
	}

	//***********************************************************************
	/// <summary>
	/// スキル情報を取得
	/// </summary>
	//***********************************************************************
	public CardSkillData GetCardSkillData(int id)
	{
		// Returns the first skill with that ID, or null when none exists.
		return this.MasterCardSkillList.Find(x => x.CardSkillId == id);
	}

	//***********************************************************************
	/// <summary>
	/// 指定スキルレベルからCPを算出
	/// </summary>
	//***********************************************************************
	public int GetCardSkillLot(CardSkillData data, int nowSkillLevel)
	{
		// The whole product is computed in int, so division truncates before FloorToInt runs. With
		// SkillLot 10, MaxSkillLot 30 and a divisor of 4, level 3 gives 2 * 20 / 4 = 10, plus 10 =
		// 20; level 1 always gives SkillLot.
		return Mathf.FloorToInt((nowSkillLevel - 1) * (data.MaxSkillLot - data.SkillLot) / (CardData.LastSkillLevel - 2)) + data.SkillLot;
	}

	//***********************************************************************
	/// <summary>
	/// スキル強化に必要な素材リストを取得
	/// </summary>
	//***********************************************************************
	public uAssetData GetCardSkillNeedAssetList(int cardId, int selectSkillLevel)
	{
		CardData cardData = this.GetCardData(cardId);
		
		// Skill-up requirements depend only on the card's rarity and the target skill level, not
		// on its series or evolution step.
		List<CardSkillNeedAssetData> skillLevelUpDataList = this.MasterCardSkillNeedAssetList.FindAll(x => x.Rare == cardData.Rare
																									&& x.SkillLevel == selectSkillLevel);

		uAssetData retAssetData = new uAssetData();
		
		foreach (CardSkillNeedAssetData data in skillLevelUpDataList)
		{
			// Same folding rule as the divide list: card and item rows each become entries, money
			// and friend-point rows are summed, and other categories are ignored.
			switch (data.AssetCategoryId)
			{
			case eAssetCategory.CARD:
				uAssetCardData cardAsset = new uAssetCardData();
				cardAsset.data = this.GetCardData(data.AssetValue);
				cardAsset.num = data.AssetNum;
				retAssetData.cardList.Add(cardAsset);
				break;
			case eAssetCategory.MONEY:
				retAssetData.money += data.AssetNum;
				break;
			case eAssetCategory.ITEM:
				uAssetItemData itemAsset = new uAssetItemData();
				itemAsset.data = this.GetItemData(data.AssetValue);
				itemAsset.num = data.AssetNum;
				retAssetData.itemList.Add(itemAsset);
				break;
			case eAssetCategory.FRIEND_POINT:
				retAssetData.friendPoint += data.AssetNum;
				break;
			}
		}
		


		// No card price is added here, unlike the divide list, so the money total comes only from
		// the rows.
		return retAssetData;
	}

	//***********************************************************************
	/// <summary>
	/// 指定シリーズの次の進化のカードIDを取得
	/// </summary>
	//***********************************************************************
	public CardData GetCardDataEvolution(int series,int step)
	{
		// A direct match on series and step in the card master comes first.
		CardData _card = this.MasterCardList.Find(x => x.CardSeriesId == series && x.EvolutionStep == step);
		if(_card != null)
		{
			// A matched card whose ID is 0 is treated as "no evolution" and gives null.
			if(_card.CardId == 0)
			{
				return null;
			}
			return _card;
		}

		// Without a direct match, the series' evolution entry supplies the card ID for the step.
		CardEvolutionData _card_evoDt = this.MasterCardEvolutionList.Find(x => x.CardSeriesId == series);
		// The ID is read by reflection from a field named EvolutionStep plus the step number, so
		// step 2 reads field EvolutionStep2; a step with no such field makes InvokeMember throw
		// instead of returning null.
		int _evolutionCardId = Convert.ToInt32( _card_evoDt.GetType().InvokeMember("EvolutionStep"+step,System.Reflection.BindingFlags.GetField,
		                                                      null,
		                                                      _card_evoDt,
		                                                      null));

		// An ID of 0 in the evolution entry means no next card for that step.
		if ( _evolutionCardId == 0)
			return null;

		return this.GetCardData(_evolutionCardId);
	}

	//***********************************************************************
	/// <summary>
	/// カードの進化に必要な素材情報を取得
	/// </summary>
	//***********************************************************************
	public uAssetData GetCardEvolutionNeedAssetList(CardEvolutionNeedAssetData.eEvolutionType evolutionType, int cardId, int selectEvolutionStep)
	{
		CardData cardData = this.GetCardData(cardId);

		// This lookup only decides whether the series has rows of its own in the requirement
		// master.
		CardEvolutionNeedAssetData series = this.MasterCardEvolutionNeedAssetList.Find(x => x.CardSeriesId == cardData.CardSeriesId);

		int cardSeriesId = 0;

		if (series != null)
		{
			// Series with their own rows use them; every other series keeps 0 and falls back to
			// the shared rows stored under series ID 0.
			cardSeriesId = cardData.CardSeriesId;
		}

		// Rows must match the evolution type, the card's rarity, the target step and the chosen
		// series ID (its own or 0), and all matches are summed into one result.
		List<CardEvolutionNeedAssetData> skillLevelUpDataList = this.MasterCardEvolutionNeedAssetList.FindAll(x => x.EvolutionType == evolutionType
																												&& x.Rare == cardData.Rare
																												&& x.EvolutionStep == selectEvolutionStep
																												&& x.CardSeriesId == cardSeriesId);

		uAssetData retAssetData = new uAssetData();
		foreach (CardEvolutionNeedAssetData data in skillLevelUpDataList)
		{	
			// Same category handling as the other asset lists; categories other than these four
			// are ignored.
			switch (data.AssetCategoryId)
			{
			case eAssetCategory.CARD:
				uAssetCardData cardAsset = new uAssetCardData();
				cardAsset.data = this.GetCardData(data.AssetValue);
				cardAsset.num = data.AssetNum;
				retAssetData.cardList.Add(cardAsset);
				break;
			case eAssetCategory.MONEY:
				retAssetData.money += data.AssetNum;
				break;
			case eAssetCategory.ITEM:
				uAssetItemData itemAsset = new uAssetItemData();
				itemAsset.data = this.GetItemData(data.AssetValue);
				itemAsset.num = data.AssetNum;
				retAssetData.itemList.Add(itemAsset);
				break;
			case eAssetCategory.FRIEND_POINT:
				retAssetData.friendPoint += data.AssetNum;
				break;
			}
		}

		return retAssetData;
	}

	//***********************************************************************
	/// <summary>
	/// カードのレベルアップに必要な経験値をreturnする
	/// </summary>
	//***********************************************************************
	public int GetCardExperienceTargetLevelMoney(uUserCard userCard, int targetLevel)
	{
		// ターゲットレベルが２未満の場合は０を返す
		if (targetLevel < 2)
		{
			// Levels below 2 need no experience, so 0 is returned before any lookup.
			return 0;
		}

		// 現在のカード情報を取得する
		CardData cardData = this.GetCardData(userCard.cardId);
		
		CardExperienceData cardExperienceCData;
		CardExperienceData cardExperienceTData;

		int _exp;
		// The value returned is experience, not money: for a card below level 2 it is the target
		// level's total threshold.
		if (userCard.level < 2)
		{
			// ターゲットレベルに必要な経験値を取得する
			cardExperienceTData = this.MasterCardExperienceList.Find(x => x.ExperienceType == cardData.ExperienceType && x.Level == targetLevel);
			_exp = cardExperienceTData.ExperienceNum;
		}
		else
		{
			// 現在のレベルに必要な経験値とターゲットレベルに必要な経験値の差分で
			// 必要な経験値を取得する

			// 現在のレベルに必要な経験値を取得する
			cardExperienceCData = this.MasterCardExperienceList.Find(x => x.ExperienceType == cardData.ExperienceType
				                                           && x.Level == userCard.level);
			// ターゲットレベルに必要な経験値を取得する
			cardExperienceTData = this.MasterCardExperienceList.Find(x => x.ExperienceType == cardData.ExperienceType
				                                           && x.Level == targetLevel);
			// Otherwise it is the gap between the two cumulative thresholds; for example, a target
			// threshold of 500 and a current one of 200 give 300.
			_exp = cardExperienceTData.ExperienceNum - cardExperienceCData.ExperienceNum;
		}
		return _exp;
	}

	//***********************************************************************
	/// <summary>
	/// ステータス情報を取得
	/// </summary>
	//***********************************************************************
	public uUserCard GetCardStatusValue(int targetLevel, CardData cardData, uUserCard userCard)
	{
		// Base values are grown from userCard.level to targetLevel using the card's maximums and
		// grow type; userCard.level itself is not changed here, and the same object passed in is
		// modified and returned.
		userCard.originalPhysicalValue	= this.GetCardStatusValue(targetLevel, userCard.level, cardData.MaxLevel, userCard.originalPhysicalValue, cardData.MaxPhysicalValue, cardData.GrowType);
		userCard.originalMagicValue		= this.GetCardStatusValue(targetLevel, userCard.level, cardData.MaxLevel, userCard.originalMagicValue, cardData.MaxMagicValue, cardData.GrowType);

		// The bonus uses UserJob's current avatar and level, not anything stored on the card.
		JobAvatarData jobAvatarData			= this.GetJobAvatarData(UserJob.jobAvatarId);

		// 派生Avatarをｶｳﾝﾄ
		List<JobAvatarData> avatarList	= Instance.GetUserAvatarDataFromJobId(UserJob.jobId);
		// Only avatars without CharaAvatarFlg are counted. For example, a job with three avatars
		// where one is flagged gives a count of 2, which CalcValue receives.
		int avatarCnt				= 0;
		if(avatarList != null && avatarList.Count > 0)
		{
			foreach(JobAvatarData avatar in avatarList)
			{
				if(avatar.CharaAvatarFlg == false)
				{
					avatarCnt++;
				}
			}
		}

		// Final values are derived from the freshly recomputed originals, so the two assignments
		// above must run first.
		userCard.physicalValue			= jobAvatarData.CalcValue(userCard.originalPhysicalValue	, UserJob.level	, cardData.CardTypeId, cardData.CardKindId, avatarCnt);
		userCard.magicValue				= jobAvatarData.CalcValue(userCard.originalMagicValue		, UserJob.level	, cardData.CardTypeId, cardData.CardKindId, avatarCnt);

		return userCard;
	}

	//***********************************************************************
	/// <summary>
	/// ステータス情報を取得
	/// </summary>
	//***********************************************************************
	public int GetCardStatusValue(int targetLevel, int nowLevel, int maxLevel, int nowValue, int maxValue, CardData.eCardGrowType growType)
	{
		int val = 0;

		switch (growType)
		{
		case CardData.eCardGrowType.PRECOCIOUS:
			// The precocious factor is log base maxLevel of targetLevel, which is 0 at level 1 and
			// 1 at maxLevel, so most growth comes early. With maxLevel 50 and target 7, the factor
			// is about 0.5 and the value is roughly halfway to the maximum.
			float a1 = Mathf.Log(targetLevel, maxLevel);
			val = Mathf.FloorToInt((maxValue - nowValue) * a1 + nowValue);
			break;
		case CardData.eCardGrowType.NORMAL:
			// A level gap of 0 is replaced by 1 so that a card already at maxLevel does not divide
			// by zero.
			int a2 = (maxLevel - nowLevel);
			int b2 = (a2 == 0) ? 1 : a2;
			// Multiplying before dividing in int keeps precision. From level 1 to 25 with max
			// level 50, now 100 and max 1000, the result is 24 * 900 / 49 = 440, plus 100 = 540.
			val = Mathf.FloorToInt((targetLevel - nowLevel) * (maxValue - nowValue) / b2) + nowValue;
			break;
		case CardData.eCardGrowType.MATURE_LATE:
			// The precocious curve mirrored, so the factor is 0 at level 1 and 1 at maxLevel and
			// growth comes late.
			float a3 = 1.0f - Mathf.Log(maxLevel - targetLevel + 1, maxLevel);
			val = Mathf.FloorToInt((maxValue - nowValue) * a3 + nowValue);
			break;
		default:
			int a4 = (maxLevel - nowLevel);
			int b4 = (a4 == 0) ? 1 : a4;
			// Here division happens before multiplication, so the same inputs give 900 / 49 = 18,
			// times 24 = 432, plus 100 = 532, which is lower than the NORMAL case.
			val = Mathf.FloorToInt((maxValue - nowValue) / b4 * (targetLevel - nowLevel) + nowValue);
			break;
		}

		// Results from every grow type are capped at maxValue.
		if (val > maxValue)
		{
			val = maxValue;
		}
		
		return val;
	}

	//***********************************************************************
	/// <summary>
	/// スキルのステータス情報を取得
	/// </summary>
	//***********************************************************************
	public CardSkillEffectData GetCardSkillEffectData(int cardSkillId)
	{
		// Returns the first effect row for the skill, or null.
		return this.MasterSkillEffectList.Find(x => x.CardSkillId == cardSkillId);
	}

	//***********************************************************************
	/// <summary>
	/// スキルのステータス情報を取得
	/// </summary>
	//***********************************************************************
	public int GetCardSkillEffectValue(int targetLevel, int cardSkillId)
	{
		CardSkillEffectData data = this.GetCardSkillEffectData(cardSkillId);
		if (data == null)
		{
			// A skill without an effect row yields 0 instead of throwing.
			return 0;
		}

		// The interpolation from EffectValue at level 1 to MaxEffectValue at LastSkillLevel is
		// done in int, so it truncates before the final multiply by 4. For example, 5 to 20 over a
		// divisor of 9 at level 4 gives 3 * 15 / 9 = 5, plus 5 = 10, times 4 = 40.
		return Mathf.FloorToInt((((targetLevel - 1) * (data.MaxEffectValue - data.EffectValue)) / (CardData.LastSkillLevel - 1) + data.EffectValue) * 4);
	}

	//***********************************************************************
	/// <summary>
	/// ジョブデータの取得
	/// </summary>
	//***********************************************************************
	public JobData GetJobData(int id)
	{
		// Returns the first job with that ID, or null.
		return this.MasterJobList.Find(x => x.JobId == id);
	}

	//***********************************************************************
	/// <summary>
	/// ジョブリスト取得
	/// </summary>
	//***********************************************************************
	public List<JobData> GetJobListRank(JobData.JOB_RANK rank)
	{
		// Returns all jobs of the rank in master order; the list is empty when none match.
		return this.MasterJobList.FindAll(x => x.JobRank == rank);
	}


	//***********************************************************************
	/// <summary>
	/// 特性データの取得
	/// </summary>
	//***********************************************************************
	public AbilityData GetAbilityData(int AbilityId)
	{
		// Returns the first ability with that ID, or null.
		return this.MasterAbilityList.Find(x => x.AbilityId == AbilityId);
	}

	//***********************************************************************
	/// <summary>
	/// 特性リストの取得
	/// </summary>
	//***********************************************************************
	public List<AbilityData> GetAbilityList(int jobId)
	{
		// Returns the job's abilities in master order.
		return this.MasterAbilityList.FindAll(x => x.JobId == jobId);
	}
	//***********************************************************************
	/// <summary>
	/// 特性リストをレベル順で取得
	/// </summary>
	//***********************************************************************
	public List<AbilityData> GetAbilitySortUseLvList(int jobId)
	{
		List<AbilityData> abilityList = this.MasterAbilityList.FindAll(x => x.JobId == jobId);
		// The comparison subtracts the two job levels, so abilities are ordered by ascending
		// MaterialJobLevel; List.Sort does not keep master order among equal levels.
		abilityList.Sort((a, b) => a.MaterialJobLevel - b.MaterialJobLevel);

		return abilityList;
	}

 	/// <summary>
 	/// Filters the job's abilities by type, keeping master order.
 	/// </summary>
 	public List<AbilityData> GetAbilityTypeList(int jobId, AbilityData.eType type)
	{
		return this.MasterAbilityList.FindAll(x => x.JobId == jobId && x.AbilityType == type);
	}

	//***********************************************************************
	/// <summary>
	/// 特性効果データの取得
	/// </summary>
	//***********************************************************************
	public AbilityEffectData GetAbilityEffectDataByAbilityId(int AbilityId)
	{
		// Only the first effect row for the ability is returned; use the list variant when an
		// ability has several effects.
		return this.MasterAbilityEffectList.Find(x => x.AbilityId == AbilityId);
	}

	/// <summary>
	/// Returns every effect row of the ability in master order.
	/// </summary>
	public List<AbilityEffectData> GetAbilityEffectDataByAbilityIdList(int AbilityId)
	{
		return this.MasterAbilityEffectList.FindAll(x => x.AbilityId == AbilityId);
	}

	//***********************************************************************
	/// <summary>
	/// 特性効果タイプデータの取得
	/// </summary>
	//***********************************************************************
	public AbilityEffectData GetAbilityEffectData(int _effectType)
	{
		// Looks up by EffectType rather than by ability, returning the first row of any ability
		// that uses that effect type.
		return this.MasterAbilityEffectList.Find(x => x.EffectType == _effectType);
	}

	//***********************************************************************
	/// <summary>
	/// 特性効果タイプマスターデータの取得
	/// </summary>
	//***********************************************************************
	public AbilityEffectTypeData GetAbilityEffectTypeData(int _abilityEffectTypeId)
	{
		// Returns the first effect-type entry with that ID, or null.
		return this.MasterAbilityEffectTypeList.Find(x => x.AbilityEffectTypeId == _abilityEffectTypeId);
	}

	//***********************************************************************
	/// <summary>
	/// 特性効果タイプ別メッセージマスターデータの取得
	/// </summary>
	//***********************************************************************
	public AbilityEffectTypeMessageData GetAbilityEffectTypeMessageData(int _abilityEffectTypeId, int _effectValue)
	{
		// A row matches when both bounds are 0, acting as a catch-all, or when the value lies
		// within its inclusive range. The first match in master order wins, so a catch-all placed
		// before ranged rows of the same type hides them.
		return this.MasterAbilityEffectTypeMessageList.Find(x => x.AbilityEffectTypeId == _abilityEffectTypeId && (x.effectValueMin == 0 && x.effectValueMax == 0 || _effectValue >= x.effectValueMin && _effectValue <= x.effectValueMax));
    }

	//***********************************************************************
	/// <summary>
	/// ジョブの派生関係リストの取得
	/// </summary>
	//***********************************************************************
	public List<JobRelationData> GetJobRelationMasterList(int masterJobId)
	{
		// Lists the relation rows whose master job is the given ID.
		return this.MasterJobRelationList.FindAll(x => x.MasterJobId == masterJobId);
	}

	//***********************************************************************
	/// <summary>
	/// ジョブの派生関係リストの取得
	/// </summary>
	//***********************************************************************
	public List<JobRelationData> GetJobRelationOpenList(int openJobId)
	{
		// Lists the relation rows that open the given job.
		return this.MasterJobRelationList.FindAll(x => x.OpenJobId == openJobId);
	}

	//***********************************************************************
	/// <summary>
	/// レベル指定で経験値と最大熟練度の取得
	/// </summary>
	//***********************************************************************
	public JobExperienceData GetJobExperience(int experienceType, int targetLevel)
	{
		// Exact match on experience type and level; null when the level has no row.
		return this.MasterJobExperienceList.Find(x => x.ExperienceType == experienceType && x.Level == targetLevel);
	}

	//***********************************************************************
	/// <summary>
	/// 経験値指定でレベルと最大熟練度の取得
	/// </summary>
	//***********************************************************************
	public JobExperienceData GetJobExperienceByAccumExp(int experienceType, int accumExp)
	{
		// Keeps every level whose cumulative threshold has been reached.
		List<JobExperienceData> list = MasterJobExperienceList.FindAll(x => x.ExperienceType == experienceType && x.ExperienceNum <= accumExp);

		if(list != null && list.Count > 0)
		{
			// The highest reached level wins. With thresholds 0, 100 and 250 at levels 1 to 3, 180
			// accumulated experience gives the level 2 row.
			return list.OrderByDescending(x => x.Level).First();
		}
		else
		{
			// Experience below every threshold of the type, or an unknown type, gives null.
			return null;
		}
	}

	//***********************************************************************
	/// <summary>
	/// アバター情報の取得
	/// </summary>
	//***********************************************************************
	public JobAvatarData GetJobAvatarData(int avatarId)
	{
		// Returns the first avatar with that ID, or null.
		return this.MasterJobAvatarList.Find(x => x.JobAvatarId == avatarId);
	}

	//***********************************************************************
	/// <summary>
	/// アバター情報の取得
	/// </summary>
	//***********************************************************************
	public List<JobAvatarData> GetJobAvatarListData(int jobId)
	{
		// Returns all avatars of the job in master order.
		return this.MasterJobAvatarList.FindAll(x => x.JobId == jobId);
	}

	//***********************************************************************
	/// <summary>
	/// アバター情報デフォルト（オス）の取得
	/// </summary>
	//***********************************************************************
	public JobAvatarData GetJobAvatarDefaultData(int jobId)
	{
		List<JobAvatarData> jobAvatarList = this.GetJobAvatarListData(jobId);

		// The default is simply the first avatar of the job in master order; null when the job has
		// none.
		return (jobAvatarList != null && jobAvatarList.Count > 0) ? jobAvatarList[0] : null;
	}

	//***********************************************************************
	/// <summary>
	/// アバター情報デフォルト（オス・メス）の取得
	/// </summary>
	//***********************************************************************
	public JobAvatarData GetJobAvatarDefaultData(int jobId, JobAvatarData.eSex sex)
	{
		List<JobAvatarData> jobAvatarList = this.GetJobAvatarListData(jobId);

		if(jobAvatarList == null)
		{
			return null;
		}
		else
		{
			// Returns the job's first avatar of the given sex, or null when none exists.
			return jobAvatarList.Find(x => x.Sex == sex);
		}
	}

	//***********************************************************************
	/// <summary>
	/// アバター情報デフォルト（表示はキャラクターのみ）の取得
	/// </summary>
	//***********************************************************************
	public List<JobAvatarData> GetJobAvatarDefaultList(int jobId)
	{
		// Avatars with SpecialAvatarFlg are excluded before picking defaults.
		List<JobAvatarData> jobAvatarList = this.MasterJobAvatarList.FindAll(x => x.JobId == jobId
																				&& x.SpecialAvatarFlg == false);

		// All remaining rows share the same JobId, and LINQ OrderBy is stable, so this keeps
		// master order.
		jobAvatarList = jobAvatarList.Select(x => new { x }).OrderBy(x => x.x.JobId).Select(x => x.x).ToList();

		List<JobAvatarData> list = new List<JobAvatarData>();

		foreach(JobAvatarData data in jobAvatarList)
		{
			list.Add(data);

			// The loop stops once two avatars have been added, so at most the first two are
			// returned.
			if(list.Count > 1)
			{
				break;
			}
		}
		
		// An empty result is returned as null, not as an empty list.
		return (list != null && list.Count > 0) ? list : null;
	}

	//***********************************************************************
	/// <summary>
	/// 派生タイプボーナス情報の取得
	/// </summary>
	//***********************************************************************
	public List<JobTypeBonusData> GetJobTypeBonusData(int jobBonusRank)
	{
		// Returns all bonus rows of the rank, across rarities.
		return this.MasterJobTypeBonusList.FindAll(x => x.JobBonusRank == jobBonusRank);
	}

	//***********************************************************************
	/// <summary>
	/// 派生タイプボーナス情報の取得
	/// </summary>
	//***********************************************************************
	public List<JobTypeBonusData> GetJobTypeBonusDataFromRare(int rare)
	{
		// Returns all bonus rows of the rarity, across ranks.
		return this.MasterJobTypeBonusList.FindAll(x => x.Rare == rare);
	}

	//***********************************************************************
	/// <summary>
	/// 派生タイプボーナス値の取得
	/// </summary>
	//***********************************************************************
	public int GetJobTypeBonusNum(int jobBonusRank, int rare = 1)
	{
		// Rarity defaults to 1 when not given; the first row with both the rank and the rarity
		// supplies the value.
		JobTypeBonusData data = this.MasterJobTypeBonusList.Find(x => x.JobBonusRank == jobBonusRank
																&& x.Rare == rare);

		// A missing combination gives a bonus of 0.
		return (data == null) ? 0 : data.BonusValue;
	}

	//***********************************************************************
	/// <summary>
	/// 派生タイプ（アバター数）情報の取得
	/// </summary>
	//***********************************************************************
	public List<JobTypeBonusRankData> GetJobTypeBonusRankData(int jobId)
	{
		// Lists the job's rank rows for every avatar count.
		return this.MasterJobTypeBonusRankList.FindAll(x => x.JobId == jobId);
	}

	//***********************************************************************
	/// <summary>
	/// 派生タイプ（アバター数）値の取得
	/// </summary>
	//***********************************************************************
	public int GetJobTypeBonusRankNum(int jobId, int avatarCnt)
	{
		// Needs an exact avatar count; counts between rows do not match any row.
		JobTypeBonusRankData data = this.MasterJobTypeBonusRankList.Find(x => x.JobId == jobId
																		&& x.AvatarCnt == avatarCnt);
		
		// No row for that count means bonus rank 0.
		return (data == null) ? 0 : data.JobBonusRank;
	}

	//***********************************************************************
	/// <summary>
	/// アイテムIDよりアイテムの情報を取得
	/// </summary>
	//***********************************************************************
	public ItemData GetItemData(int id)
	{
		// Returns the first item with that ID, or null.
		return this.MasterItemList.Find(x => x.ItemId == id);
	}

	//***********************************************************************
	/// <summary>
	/// アイテムリスト取得
	/// </summary>
	//***********************************************************************
	public List<ItemData> GetItemCategoryList(ItemData.eItemCategory itemCategory)
	{
		// Each item is fetched again by its ID, so its category is read from the first master
		// entry with that ID.
		return this.MasterItemList.FindAll(x => this.GetItemData(x.ItemId).ItemCategory == itemCategory);
	}

	//***********************************************************************
	/// <summary>
	/// 表示用アイテムリスト取得
	/// </summary>
	//***********************************************************************
	public List<ItemData> GetViewItemCategoryList(ItemData.eItemViewCategory viewCategory)
	{
		// Same re-fetch as the category list, filtered by the display category instead.
		return this.MasterItemList.FindAll(x => this.GetItemData(x.ItemId).ViewItemCategory == viewCategory);
	}

	//***********************************************************************
	/// <summary>
	/// 闘技場ランク情報を取得
	/// </summary>
	//***********************************************************************
	public BattleTowerRankData GetBattleTowerRankData(int id)
	{
		// 闘技場未解放の場合、ランクが０なので
		// ランクが０のときは適当にデータを生成して返す
		if (id == 0)
		{
			// Rank 0 gets a freshly built placeholder with rank 0 and a fixed name instead of a
			// master row, so callers get a non-null value for an arena that is not yet unlocked.
			BattleTowerRankData rankData = response_BASE.CreateInstanceMethod<BattleTowerRankData>((Dictionary<string, object>)null);
			rankData.Rank = 0;
			rankData.RankName = "闘技場未解放";
			return rankData;
		}

		// Any other rank that is not in the master gives null.
		return this.MasterBattleRankList.Find(x => x.Rank == id);
	}

	//***********************************************************************
	/// <summary>
	/// 現在の闘技場最高ランク情報を取得
	/// </summary>
	//***********************************************************************
	public BattleTowerRankData CurrentTopPvpLeague
	{
		// The player's highest released rank goes through the same lookup, so a value of 0 yields
		// the placeholder rank rather than null.
		get
		{
			return this.GetBattleTowerRankData(instance.BattleTowerUserStatus.topReleaseRank);
		}
	}
}
