/*
 * Lookup helpers for locally held master tables and the signed-in user's data, all on the shared
 * masterDataManager instance. Most methods do a linear Find or FindAll over a master or user list
 * and return the first match, all matches, or null. A few add fallbacks: a "DEFAULT" asset row, a
 * marker string for a missing message key, or 0 or 1 when no row matches. The user-side members
 * edit the in-memory lists directly: they flip equip and tutorial bits, add or remove cards and
 * items, and cache the equipped jobs. Load state is tracked per LoadMasterType in isLoadEndDic,
 * and a coroutine polls it each frame before firing a callback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;


public partial class masterDataManager : MonoBehaviour
{
	/// <summary>
	/// None of the members has an explicit value, so ordinals run from 0 in declaration order.
	/// ShowEndFlagLog depends on that when it casts 0..Length-1 back to this type.
	/// </summary>
	[Serializable]
	public enum LoadMasterType : int
	{
		Card,
		Gacha,
		Jobset,
		Quest,
		Story,
		Colosseum,
		COMMON,
		ALL, NEED_MYPAGE, CARD, JOB_ABI_AVATOR, GUILD, AREANA, RAID, ANIMATION, STORY, GACHA, QUEST, LOGINBONUS, ITEM, METAL_RUSH, FULL_MOON, LOCAL, MIRAGE,
		CardSeries, CardDivide, CardSkill, CardSkillNeedAsset, CardEvolution, CardEvolutionNeedAsset, CardExperience, CardSkillEffect,
		Job, Ability, AbilityEffect, AbilityEffectType, AbilityEffectTypeMessage, JobRelation, JobExperience, JobAvatar,
		JobTypeBonus, JobTypeBonusRank, Item, BattleTowerRank, Trophy, TeamRole, TeamEffect, TeamAdditionalMember,
		GuildbattleTime, Raidboss, RaidbossReward, RareRaidboss, RareRaidbossEvent, RareRaidbossLeague, RareRaidbossFirstAttackRankReward, RareRaidbossRaidPointRankReward,
		PlatinaRaidboss, PlatinaRaidbossReward, PlatinaRaidbossSchedule, RaidQuest, BattleTowerReward, PvpMonthlyPointMapping, BattleTowerWinCountReward, BattleSE,
		StagingSE, AvatarSkeleton, AbilityScene, SubjugationRaidbossAbilityScene, Effect, StoryScene, OpeningScene, GachaScene,
		GachaLocalBall, GachaLocalDischarge, GachaLocalOp, SocialDialogMessage, ValidateDialogMessage, ErrorDialogMessage, EnemyGroup, Monitor,
		QuestLocalEffect, QuestLocalEffectExtend, NgWord, UserExperience, GuildbattleLeague, GuildbattleReward, QuestWorld, QuestArea,
		QuestStage, QuestMission, QuestMissionClearReward, QuestAreaClearReward, QuestAreaClearChoiceReward, QuestStageCompleteReward, Enemy, MissionResultBanner,
		QuestStageBoss, QuestJobAvatarMotion, MissionRookie, MissionRookieReward, MissionReward, MissionCategory, MissionSpecialReward, MissionNormal,
		LoginBonus, LoginBonusReward, LoginBonusCampaign, MirageArea, MirageStage, MirageMission, MirageRaidboss, MirageCompItemDrop,
		FullmoonAreaBoss, FullmoonRaidboss, MetalRushEgg, MetalRushEggPoint, Hunt, HuntMission, HuntSchedule, GachaTheme,
		GachaThemePriceType, AvatarGachaJobMapping, AvalonGachaJobMapping, LocalGachaSR10, GachaTop, AvalonGacha, GachaLocalAvalonInfo, GachaLocalLimit,
		Omega72Gacha, GachaLocalOpMapping, GachaLocalStep, MasterCardSkillShow, AbilityText, GvgLocalEventResources, SimpleMessage, SimpleNumber,
		SimpleBgm, SimpleSe, SimpleJson, SimpleJsonResponse, WebviewUrl, StoryLocalBgm, StoryLocalNpcList, StoryLocalMovieCategory,
		StoryLocalMovie, StoryQuestStageClearReward, StoryQuestMission, StoryQuestArea, StoryQuestAttendCharacter, StoryQuestMovie, StoryQuestNpc, StoryQuestStage,
		StoryTalk, StoryQuestStageBoss, LoadingImage, ChatStamp, ChatFixedPhrase, GuiScreen, GuiDialog, RankingRankPointMapping,
		ExtendReward, ExtendStartEndTime, GeneralAssetBundle, MaintenanceVersion, HomeLocalTopBg, GuildBattleLocalSubjugationEventMovie, EventLocalMovie, HomeLocalNotice,
		ShopPurchase, AssetDownload
	}

	#region Gacha

	// ガチャAVALON情報Getメソッド
	public GachaLocalAvalonInfoData GetGachaLocalAvalonInfoData( int gachaThemeId)
	{
		// Returns null when no AVALON info row has this theme id.
		return MasterGachaLocalAvalonInfoList.Find(x => x.GachaThemeId == gachaThemeId);
	}

	// ガチャボールリストGetメソッド
	public GachaLocalBallData GetGachaLocalBallList(int sceneId, int gachaThemeId)
	{
		// Both the scene id and the theme id must match; the first matching row wins.
		return MasterGachaLocalBallDataList.Find(x => x.GachaSceneId == sceneId && x.GachaThemeId == gachaThemeId);
	}

	// ガチャOPリストGetメソッド
	public List<GachaLocalOpData> GetGachaLocalOpList(int gachaThemeId)
	{
		// Returns every OP row for the theme, or an empty list when none match.
		return MasterGachaLocalOpList.FindAll(x => x.GachaThemeId == gachaThemeId);
	}

	// ガチャ制限リストGetメソッド
	public List<GachaLocalLimitData> GetGachaLocalLimitData(int gachaThemeId)
	{
		return MasterGachaLocalLimitList.FindAll(x => x.GachaThemeId == gachaThemeId);
	}

	// OMEGA72データGetメソッド
	public Omega72GachaData GetOmega72GachaData(int stepNum, bool isLoop = true)
	{
		//ステップ番号を取得
		int maxStepNum = MasterOmega72GachaList[MasterOmega72GachaList.Count - 1].StepNum;

		//stepNumが変わった時、最後のステップNoを取ってしまった場合、最後のステップで止める処理
		if (isLoop && maxStepNum < stepNum) stepNum = maxStepNum;

		// The highest step is read from the last element, so this assumes the list is in ascending
		// StepNum order. Example: with a last StepNum of 5, a request for 7 with isLoop clamps to
		// step 5. With isLoop false it searches for 7 and returns null.
		return MasterOmega72GachaList.Find(x => x.StepNum == stepNum);
	}

	// ガチャOPマッピングGetメソッド
	public GachaLocalOpMappingData GetGachaLocalOpMappingData(int gachaThemaId)
	{
		// The match test belongs to the mapping row (IsGachaThemeId), so one row may cover several
		// theme ids.
		return GachaLocalOpMappingList.Find(x => x.IsGachaThemeId(gachaThemaId));
	}

	// ガチャステップリストGetメソッド
	public GachaLocalStepData GetGachaLocalStepData(int gachaThemeId, int stepNum, bool isRange = false)
	{
		if(isRange)
		{
			// Range mode treats both bounds as inclusive. Example: a row with StepFrom 3 and
			// StepTo 6 answers stepNum 3, 4, 5 or 6 for its theme.
			return MasterGachaLocalStepList.Find( x => ( x.GachaThemeId == gachaThemeId ) && ( x.StepFrom <= stepNum && stepNum <= x.StepTo) );
		}

		// Exact mode ignores StepFrom/StepTo and matches StepNum alone.
		return MasterGachaLocalStepList.Find(x => (x.GachaThemeId == gachaThemeId) && (x.StepNum == stepNum));

	}
	#endregion 

	// 能力表示データのマスタ値を取得
	public CardSkillShowData GetCardSkillShowData(int themeId) {
		// The parameter is compared against CardSkillShowId, not a theme column.
		return MasterCardSkillShowList.Find(x=> x.CardSkillShowId == themeId);
	}

	// 能力テキストデータ
	public AbilityTextData GetAbilityTextData(int AbilityType, int AbilityNum) {
		// Type and number together pick one text row; use GetAbilityTextDataList for every row of
		// a type.
		return MasterAbilityTextList.Find(x => x.AbilityType == AbilityType && x.AbilityNum == AbilityNum);
	}

	public List<AbilityTextData> GetAbilityTextDataList(int AbilityType)
	{
		return MasterAbilityTextList.FindAll(x => x.AbilityType == AbilityType);
	}

	// イベント
	public GvgLocalEventResourcesData GetGvgLocalEventResourcesData(int EventType)
	{
		// Returns the first resources row for the event type, or null.
		return MasterGvgLocalEventResourcesList.Find(x => x.EventTypeId == EventType);
	}

	/*
		カード能力の表示タイプ
	*/
	public enum SKILL_SHOW_TYPE : int
	{
		/// <summary>
		/// The four values are 0 to 3, and GetCardDisplayPower and GetCardShowType cast master ints
		/// straight into this enum.
		/// </summary>
		NONE,   // なし
		INPUT,  // 投入
		INFO,   // 現状
		GOAL,   // 目標
	}

	/*
		カード能力の表示タイプを取得
	*/
	public SKILL_SHOW_TYPE GetCardDisplayPower(int targetSkillLevel, int cardSkillId) {

		// An unknown skill id leaves displayPower at 0, so the result is NONE.
		CardSkillData skillData = MasterCardSkillList.Find(x=>x.CardSkillId == cardSkillId);
		int displayPower = 0;
		if(skillData != null) {

			// At or beyond CardData.LastSkillLevel the max-level column is used instead of the
			// normal one.
			if(targetSkillLevel >= CardData.LastSkillLevel) {
				displayPower = skillData.DisplayPowerMaxLevel;
			}
			else {
				displayPower = skillData.DisplayPower;
			}
		}

		// The master int is cast directly. For example, a DisplayPower of 2 yields INFO.
		return (SKILL_SHOW_TYPE)displayPower;
	}

	/*
		指定した値の、能力表示タイプを取得
	*/
	public SKILL_SHOW_TYPE GetCardShowType(int value) {

		// The range is half-open, Min <= value < Max. With a row Min 10, Max 20, a value of 20
		// falls to the next row.
		CardSkillShowData data = MasterCardSkillShowList.Find(x=>x.Min <= value && value < x.Max);
		if(data == null) {
			return SKILL_SHOW_TYPE.NONE;
		}

		// The row's id doubles as the show type, so a matched row with id 3 yields GOAL.
		return (SKILL_SHOW_TYPE)data.CardSkillShowId;
	}

	/// <summary>
	/// 該当するSimpleMessageマスタを返す
	/// </summary>
	/// <returns>The simple message.</returns>
	/// <param name="_key">Key.</param>
	public SimpleMessageData GetSimpleMessageForKey(string _key)
	{
		// This is the only message lookup here that checks for an unloaded list before searching.
		if (null == MasterSimpleMessageList)
		{
			return null;
		}
		
		return MasterSimpleMessageList.Find(x => x.MessageKey == _key);
	}

	/// <summary>
	/// メッセージマスタからkeyに対応するメッセージを探して返す
	/// </summary>
	/// <returns>The for key.</returns>
	/// <param name="_key">Key.</param>
	public string MessageForKey(string _key)
	{
		// Searches the common message list first; a key found there shadows the same key in the
		// AvalonWar list.
		SimpleMessageData data = MasterSimpleMessageList.Find(x => x.MessageKey == _key);

		if (null != data)
		{
			return data.Message;
		}

		data = MasterSimpleMessageAvalonWarList.Find(x => x.MessageKey == _key);
		
		if (null != data)
		{
			return data.Message;
		}

		// Callers get this visible marker text instead of null, so a missing key appears on screen
		// and not as an exception.
		return "no exist key : " + _key;
	}


	/// <summary>
	/// SimpleMessageのタイトルだけ返す
	/// </summary>
	/// <returns>The title for key.</returns>
	/// <param name="_key">Key.</param>
	public string MessageTitleForKey(string _key)
	{
		SimpleMessageData data = MasterSimpleMessageList.Find(x => x.MessageKey == _key);

		if (null != data)
		{	
			// A title of "0" in the master means the message has no title, and that becomes an
			// empty string.
			if (data.MessageTitle == "0")
			{
				return string.Empty;
			}
			return data.MessageTitle;
		}
		
		// This searches only the common list, not the AvalonWar one.
		return "no exist title : " + _key;
	}

	/// <summary>
	/// Number指定のメッセージを毎回Parse処理をして数字にして返す
	/// </summary>
	/// <returns>The for key.</returns>
	/// <param name="_key">Key.</param>
	public int NumberForKey(string _key)
	{
		SimpleMessageData data = MasterSimpleMessageList.Find(x => x.MessageKey == _key);
		
		if (null == data) 
		{
			// 登録なしの場合は0で返す
			return 0;
		}

		int retValue = 0;
		// If TryParse fails, retValue is set to 0. An unregistered key and a non-numeric message
		// therefore both give 0.
		Int32.TryParse (data.Message, out retValue);
		return retValue;
	}

	/// <summary>
	/// スクリーンIDによるアセット指定データからデータを取得する
	/// ヒットしない場合はデフォルトの設定群を返す
	/// </summary>
	/// <returns>The asset download for screen identifier.</returns>
	/// <param name="screenId">Screen identifier.</param>
	public  AssetDownloadLocalData GetAssetDownloadForScreenId(string screenId)
	{
		// An exact screen id match takes precedence over the default row.
		AssetDownloadLocalData data = MasterAssetDownloadList.Find(x => x.ScreenId == screenId);
		if (null != data) 
		{
			return data;
		}

		// DEFAULTを返すように変更
		data = MasterAssetDownloadList.Find(x => x.ScreenId == "DEFAULT");
		// This is null if the master has no "DEFAULT" row either.
		return data;
	}
	
	/// <summary>
	/// スクリーンIDによるアセット指定データから、スクリーンIDとログイン数によるデータを取得する
	/// ヒットしない場合はデフォルトの設定群を返す
	/// </summary>
	/// <returns>The asset download for screen identifier and login count.</returns>
	/// <param name="screenId">Screen identifier.</param>
	/// <param name="loginCount">Login count.</param>
	public  AssetDownloadLocalData GetAssetDownloadForScreenIdAndLoginCount(string screenId, int loginCount)
	{
		// No default fallback here. Both day bounds are inclusive: a row with days 1 to 7 matches
		// login counts 1 through 7.
		return MasterAssetDownloadList.Find(x => x.ScreenId == screenId && x.LoginStartDay <= loginCount && loginCount <= x.LoginEndDay);
	}
	
	/// <summary>
	/// ストーリークエストNPCのマスタ登録件数を返す
	/// </summary>
	/// <returns>The story local npc list enable number.</returns>
	public int GetStoryLocalNpcListEnableNum()
	{
		int count = 0;
		// Counting stops at the first row whose id is 0, so rows after it are never counted. Ids
		// 4, 7, 0, 9 give 2.
		foreach (StoryLocalNpcListData data in MasterStoryLocalNpcListList)
		{
			if (0 == data.StoryLocalNpcListId)
			{
				return count;
			}
			++count;
		}

		return count;
	}



	/// <summary>
	/// 指定したお知らせマスタを返す
	/// </summary>
	/// <returns>The home local notice data.</returns>
	/// <param name="noticeId">Notice identifier.</param>
	public HomeLocalNoticeData GetHomeLocalNoticeData(HomeLocalNoticeData.NOTICE_ID noticeId)
	{
		// The match is by the NOTICE_ID enum.
		HomeLocalNoticeData data = MasterHomeLocalNoticeList.Find(x => x.HomeLocalNoticeId == noticeId);
		if (null != data)
		{
			return data;
		}
		return null;
	}

	/// <summary>
	/// 指定したお知らせマスタの表示を抑制するバージョン番号を返す
	/// </summary>
	/// <returns>The home local notice data.</returns>
	/// <param name="noticeId">Notice identifier.</param>
	public int GetHomeLocalNoticeVersion(HomeLocalNoticeData.NOTICE_ID noticeId)
	{
		// Returns 1 when the notice has no master row.
		HomeLocalNoticeData data = MasterHomeLocalNoticeList.Find(x => x.HomeLocalNoticeId == noticeId);
		if (null != data)
		{
			return data.NoticeVersion;
		}
		return 1;
	}

	/// <summary>
	/// StoryQuestMissionマスタを取得する
	/// </summary>
	/// <returns>The story quest mission data.</returns>
	/// <param name="id">Identifier.</param>
	public StoryQuestMissionData GetStoryQuestMissionData(int id)
	{ 
		// The id compared here is the mission id, not the stage id.
		return MasterStoryQuestMissionList.Find(x => x.StoryQuestMissionId == id);
	}

	public StoryQuestMissionData GetStoryQuestLastMissionData(int id)
	{
		// Selects the stage's missions with ClearTextType <= 0 and orders them by mission id. The
		// highest id is returned, and the stage needs at least one such mission, because the last
		// element is indexed directly.
		var dataList = MasterStoryQuestMissionList.FindAll(x => x.StoryQuestStageId == id);
		var filterData = dataList.FindAll(x => x.ClearTextType <= 0);
		var sortData = filterData.OrderBy(x => x.StoryQuestMissionId).ToList();

		return sortData[sortData.Count - 1];
	}

	public StoryQuestAreaData GetStoryQuestAreaData(int id)
	{
		// Returns null when no area row has this id.
		return MasterStoryQuestAreaList.Find(x => x.StoryQuestAreaId == id);
	}

	public StoryQuestAttendCharacterData GetStoryQuestAttendCharacterData(int missionId)
	{
		// This is keyed by mission id, and only the first attend-character row for the mission is
		// returned.
		return MasterStoryQuestAttendCharacterList.Find(x => x.StoryQuestMissionId == missionId);
	}

	public StoryQuestMovieData GetStoryQuestMovieData(int id)
	{
		// Returns null when no movie row has this id.
		return MasterStoryQuestMovieList.Find(x => x.StoryQuestMovieId == id);
	}

	public StoryQuestNpcData GetStoryQuestNpcData(int id)
	{
		// This looks up by the NPC's own id; the next method looks up by area instead.
		return MasterStoryQuestNpcList.Find(x => x.StoryQuestNpcId == id);
	}

	public StoryQuestNpcData GetStoryQuestNpcDataFromAreaId(int areaId)
	{
		// Only the first NPC placed in the area is returned.
		return MasterStoryQuestNpcList.Find(x => x.StoryQuestAreaId == areaId);
	}

	public StoryQuestStageData GetStoryQuestStageData(int id)
	{
		// Returns null when no stage row has this id.
		return MasterStoryQuestStageList.Find(x => x.StoryQuestStageId == id);
	}
	
	public StoryTalkData GetStoryTalkData(int storyTalkId)
	{
		// Returns null when no talk row has this id.
		return MasterStoryTalkDataList.Find(x => x.StoryTalkId == storyTalkId);
	}

	public StoryQuestStageBossData GetStoryQuestStageBossData(int storyQuestStageBossId)
	{
		// Returns null when no boss row has this id.
		return MasterStoryQuestStageBossList.Find(x => x.StoryQuestStageBossId == storyQuestStageBossId);
	}

	public ChatStampData GetChatStampData(int stampId)
	{
		// The stamp field is lower-camel (chatStampId), unlike the other master rows.
		return MasterChatStampList.Find(x => x.chatStampId == stampId);
	}

	/// <summary>
	/// Asking about a type that has never been reported lazily registers it as false. That adds an
	/// entry to isLoadEndDic as a side effect of reading.
	/// </summary>
	public static bool IsLoadEnd(LoadMasterType type) {
		if (!Instance.isLoadEndDic.ContainsKey (type)) {
			Instance.isLoadEndDic.Add (type , false);
		}
		return Instance.isLoadEndDic[type];
	}

	public static void ShowEndFlagLog()
	{
		LogHelper.Log("===ShowLoadEndFlag=======================================");
		// Each enum ordinal is logged through IsLoadEnd, so this also registers every type not yet
		// in the dictionary.
		for (int i = 0; i < Enum.GetValues(typeof(LoadMasterType)).Length; i++)
		{
			LoadMasterType lmt = (LoadMasterType)i;
			LogHelper.Log(lmt + "\t:" + IsLoadEnd(lmt));
		}
		LogHelper.Log("=========================================================");
	}

	public static Coroutine WaitForLoadMaster(LoadMasterType type, Action callback, bool isParallel = false) {
		// The callback runs once the masters of the type have loaded: at once when they already have.
		Instance.isWaitLoadMaster = true;
		// isWaitLoadMaster stays true until the polling coroutine below finishes, and it is
		// cleared just before the callback runs.
		return RsUtil.StartCoroutineSafe(Instance, _WaitForLoadMaster(type, callback));
	}

	private static IEnumerator _WaitForLoadMaster(LoadMasterType type, Action callback) {
		// Polls once per frame. If the type is never marked loaded, the coroutine never completes
		// and the callback never runs.
		while(!IsLoadEnd(type)) {
			yield return null;
		}

		Instance.isWaitLoadMaster = false;
		callback();
	}

	//全体レスポンスは受信した段階で格納
	public void SetAssetData()
	{
		// The summary is rebuilt from scratch on each call, so earlier totals are discarded.
		AssetData = new uAssetData();


		// Cards and items become one entry per reward row, while money and friend points are
		// summed. Any other category is skipped. Two MONEY rows of 100 and 50 give money 150.
		foreach (uRewardListData rewardData in RewardList.rewardList)
		{
			switch (rewardData.AssetCategoryId)
			{
				// カードの場合
				case masterDataManager.eAssetCategory.CARD:
					uAssetCardData cardData = new uAssetCardData();
					// The master record is looked up by AssetValue, and AssetNum is kept
					// separately as the count.
					cardData.data = GetCardData(rewardData.AssetValue);
					cardData.num = rewardData.AssetNum;
					AssetData.cardList.Add(cardData);
					break;
				// 所持金の場合
				case masterDataManager.eAssetCategory.MONEY:
					AssetData.money += rewardData.AssetNum;
					break;
				// アイテムの場合
				case masterDataManager.eAssetCategory.ITEM:
					uAssetItemData itemData = new uAssetItemData();
					itemData.data = GetItemData(rewardData.AssetValue);
					itemData.num = rewardData.AssetNum;
					AssetData.itemList.Add(itemData);
					break;
				// フレンドPの場合
				case masterDataManager.eAssetCategory.FRIEND_POINT:
					AssetData.friendPoint += rewardData.AssetNum;
					break;
			}
		}
	}

	//サブチュートリアルのステータスを返却
	public bool GetSubTutorialStatus(int StatusId, int Bit)
	{
		// A bit that is clear means not yet done and returns true. Status 5 (0b101) with Bit 2
		// gives 5 & 2 = 0, so the result is true.
		uBitStatusList data = UserBitStatus.bitStatusList.Find(x => x.bitStatusId == StatusId);

		return ((data.status & Bit) == 0) ? true : false;
	}
	//サブチュートリアルのステータスをセット
	public void SetSubTutorialStatus(int StatusId, uint Bit, bool BitOn = true)
	{
		// Edits the status of the shared user bit-status entry in place. BitOn sets the bit, and
		// false clears it with the complement mask.
		uBitStatusList data = UserBitStatus.bitStatusList.Find(x => x.bitStatusId == StatusId);
		
		if(BitOn)	data.status |= Bit;
		else data.status &= ~Bit;
		
	}

	//ストーリートーク獲得報酬ステータスを取得
	public int GetTalkEventStatus(int TalkEventId)
	{
		// Stored ids are bit masks, so the argument is shifted before comparing. TalkEventId 3 is
		// looked up as 8. An unknown event reads as status 0.
		uTalkEventStatusData data = TalkEventStatus.talkEventStatus.Find(x => x.talkEventId == (1 << TalkEventId));
		return (data != null) ? data.receiveStatus : 0;
	}
	//ストーリートーク獲得報酬ステータスをセット
	public void SetTalkEventStatus(int TalkEventId, int Status)
	{
		// When no entry matches, nothing is stored and no entry is created.
		uTalkEventStatusData data = TalkEventStatus.talkEventStatus.Find(x => x.talkEventId == (1 << TalkEventId));
		if(data != null)
		{
			data.receiveStatus = Status;
		}
	}

	//ユーザーカードの取得処理
	public uUserCard GetUserCard(int userCardId)
	{
		// Id 0 is treated as no card and returns null without searching.
		if (userCardId == 0)return null;
		if (UserCardList == null)return null;
		return UserCardList.userCardList.Find(x => x.userCardId == userCardId);
	}
	public bool IsHaveUserCardFromCardId(int cardId)
	{
		// True when the user holds at least one card of this master card id.
		return null != this.UserCardList.userCardList.Find(x => x.cardId == cardId);
	}

	public bool RemoveUserCard(uUserCard userCard)
	{
		if (userCard == null)
		{
			return false;
		}

		// Removes every entry with the same userCardId and reports whether at least one went.
		return 0 < UserCardList.userCardList.RemoveAll(x => x.userCardId == userCard.userCardId);
	}
	
	//納品用
	public int RemoveAllUserCardByEvolutionNum(List<int> userCardIds)
	{
		// A null or empty id list removes nothing and returns 0.
		if (userCardIds == null || userCardIds.Count <= 0)
		{
			return 0;
		}
		int total = 0;
		foreach (int id in userCardIds)
		{
			// Ids that are not held give null, RemoveUserCard returns false, and those ids add
			// nothing to the total.
			uUserCard card = GetUserCard(id);
			if (RemoveUserCard(card))
			{
				// Each removed card adds its master EvolutionStep. Removing cards with steps 2 and
				// 3 returns 5.
				total += GetCardData(card.cardId).EvolutionStep;
			}
		}
		return total;
	}

	/// <summary>
	/// ユーザーの持っているカードの中から、指定したシリーズと一致する
	/// ものの中から最初に見つかったものを返す。見つからなかったら
	/// nullを返す。
	/// </summary>
	/// <returns>The user card by series identifier.</returns>
	/// <param name="cardSeriesId">Card series identifier.</param>
	public uUserCard GetSpecialUserCardBySeriesId(int cardSeriesId)
	{
		// The series' master cards are tried in list order, so the first owned card from the
		// earliest master card is returned.
		List<CardData> cardList = GetCardListBySeriesId(cardSeriesId);
		uUserCard userCard = null;
		foreach (CardData cardData in cardList)
		{
			// userCard is reassigned each pass, so after a full loop with no match it is still
			// null.
			if (null != (userCard = UserCardList.userCardList.Find(y => cardData.CardId == y.cardId)))
			{
				return userCard;
			}
		}
		return userCard;
	}

	/// <summary>
	/// 同系カードを取得
	/// </summary>
	/// <returns>The user card list series.</returns>
	public List<uUserCard> GetUserCardListSeries(uUserCard userCard)
	{
		// Any missing piece (card, master row, or user list) returns null rather than an empty
		// list.
		if (userCard == null)return null;
		CardData card = GetCardData(userCard.cardId);
		if (card == null)return null;
		if (UserCardList == null)return null;
		if (UserCardList.userCardList == null)return null;

		List<uUserCard> sameList = new List<uUserCard>();
		foreach (uUserCard uc in UserCardList.userCardList)
		{
			// User cards with no master row are skipped, because their series cannot be compared.
			CardData c = GetCardData(uc.cardId);
			if (c == null)continue;
			//シリーズ比較
			if (c.CardSeriesId == card.CardSeriesId)
			{
				// The given card is excluded by userCardId, so other copies of the same master
				// card still count as same-series.
				if (uc.userCardId != userCard.userCardId)
				{
					sameList.Add(uc);//ユーザーカード単位認識
				}
			}
		}
		return sameList;
	}

	//ユーザーアイテムの取得処理
	public uUserItemListData GetUserItem(int itemId)
	{
		// Item id 0 returns null without searching.
		if (itemId == 0)return null;
		if (UserItemList == null)return null;
		return UserItemList.userItemList.Find(x => x.itemId == itemId);
	}
	public uUserItemListData GetUserItemByUserItemId(int userItemId)
	{
		// Matches on the per-user userItemId, not the master itemId.
		if (userItemId == 0)return null;
		if (UserItemList == null)return null;
		return UserItemList.userItemList.Find(x => x.userItemId == userItemId);
	}

	public List<uUserItemListData> GetUserItemCategoryList(ItemData.eItemCategory itemCategory)
	{
		if (UserItemList == null)return null;
		// Entries with no item master row are left out. The master is looked up twice per entry.
		return UserItemList.userItemList.FindAll(x => Instance.GetItemData(x.itemId) != null && Instance.GetItemData(x.itemId).ItemCategory == itemCategory);
	}

	public void AddUserItemLife(int itemId, int additionalLife)
	{
		// Adds to the life of an existing entry for this item.
		uUserItemListData user = this.GetUserItem(itemId);
		if (user != null)
		{
			// あるときは、足し算
			user.itemLife += additionalLife;
		}
		else
		{
			// 無いときは、新規追加
			uUserItemListData addUser = APIResponseBase.CreateInstanceMethod<uUserItemListData>(null);
			// New local entries get userItemId 0 because no server id is known yet.
			addUser.userItemId = 0;
			addUser.itemId = itemId;
			addUser.itemLife = additionalLife;
			UserItemList.userItemList.Add(addUser);
		}
	}

	public void SetUserItemLife(int itemId, int life)
	{
		// Unlike AddUserItemLife, an existing entry's life is replaced, not increased.
		uUserItemListData user = this.GetUserItem(itemId);
		if (user != null)
		{
			// あるときは、上書き
			user.itemLife = life;
		}
		else
		{
			// 無いときは、新規追加
			uUserItemListData addUser = APIResponseBase.CreateInstanceMethod<uUserItemListData>(null);
			// The new entry is added with userItemId 0, as in AddUserItemLife.
			addUser.userItemId = 0;
			addUser.itemId = itemId;
			addUser.itemLife = life;
			UserItemList.userItemList.Add(addUser);
		}
	}

	// ショップ
	public uShopListData GetShopListDataExchange()
	{
		// Only the first exchange entry is returned.
		if (ShopList == null)return null;
		if (ShopList.exchange == null)return null;
		return Instance.ShopList.exchange[0];
	}

	public uShopListData GetShopListDataPurchase()
	{
		// Only the first purchase entry is returned.
		if (ShopList == null)return null;
		if (ShopList.purchase == null)return null;
		return Instance.ShopList.purchase[0];
	}

	/// <summary>
	/// ユーザーのメインジョブ設定処理
	/// UserJobにセットする
	/// </summary>
	public uJobListData UserJob
	{
		get{
			// The main job is found by bit 0x01 of equipFlg and cached in userJob until
			// RefreshJobData clears it.
			if(userJob == null)
			{
				if(UserJobList != null && UserJobList.userJobList != null){
					userJob = UserJobList.userJobList.Find(x => (x.equipFlg & 0x01) != 0);
				}
			}
			return userJob;
		}
		set{
			// The setter expects one job to already carry bit 0x01 and the new value's jobAvatarId
			// to exist in the list. It moves the bit from the old holder to that entry and updates
			// the cache.
			UserJobList.userJobList.Find(x => (x.equipFlg & 0x01) != 0).equipFlg &= ~0x01;
			uJobListData data = UserJobList.userJobList.Find(x => x.jobAvatarId == value.jobAvatarId);
			data.equipFlg |= 0x01;
			userJob = data;
		}
	}

	public void RefreshJobData()
	{
		// Clears both cached jobs so the next read of UserJob or UserJobColosseum searches
		// UserJobList again, for example after the list is replaced.
		userJob = null;
		userJobColosseum = null;
	}

	/// <summary>
	/// ユーザーの討伐戦用ジョブ設定処理
	/// </summary>
	public uJobListData UserJobColosseum
	{
		get{
			if(userJobColosseum == null)
			{
				if(UserJobList != null && UserJobList.userJobList != null){
					// The colosseum job is marked by bit 0x02. If no job has the bit, the first
					// job in the list is used.
					userJobColosseum = UserJobList.userJobList.Find(x => (x.equipFlg & 0x02) != 0);
					if(userJobColosseum == null && UserJobList.userJobList.Count > 0)
					{
						userJobColosseum = UserJobList.userJobList[0];
					}
				}
			}
			// AndroidでUnityDLしたデータを消してしまって、討伐戦RTOPが開けなくなったのでコレを検討したが、
			// コレの呼び出し元の、プレファブ生成関数GetJobDataで、ロード失敗したデータを渡されてしまって解消しない。 
			if (userJobColosseum != null && userJobColosseum.pvpAvatarId == 0)
			{
				// 男女どちらもデフォルトを持っている想定、片方ないと、どっち男女どちらが設定などされていない可能性あり。

				JobAvatarData avatarMan = Instance.GetJobAvatarDefaultData(userJobColosseum.jobId, JobAvatarData.eSex.MAN);
				// Both default avatars are looked up so the branches below can prefer the male
				// default whenever both exist.
				JobAvatarData avatarWoman = Instance.GetJobAvatarDefaultData(userJobColosseum.jobId, JobAvatarData.eSex.WOMAN);
				if (avatarMan != null && avatarWoman != null)
				{
					// まだ1度も使用してないので男性のデフォルトアバター。
					var avatarManId = avatarMan.JobAvatarId;
					// A job that already has a jobAvatarId keeps it as the pvp avatar. Only a
					// jobAvatarId of 0 falls back to the default avatar's id.
					userJobColosseum.pvpAvatarId = userJobColosseum.jobAvatarId == 0 ? avatarManId : userJobColosseum.jobAvatarId;
				}
				else if (avatarMan != null)
				{
					// 男性アバターだけが設定されている場合は、そちらを使用する。
					var avatarManId = avatarMan.JobAvatarId;
					// With only a male default, the same rule applies using the male id.
					userJobColosseum.pvpAvatarId = userJobColosseum.jobAvatarId == 0 ? avatarManId : userJobColosseum.jobAvatarId;

				}
				else if (avatarWoman != null)
				{
					// 女性アバターだけが設定されている場合は、そちらを使用する。
					var avatarWomanId = avatarWoman.JobAvatarId;
					// With only a female default, the same rule applies using the female id.
					userJobColosseum.pvpAvatarId = userJobColosseum.jobAvatarId == 0 ? avatarWomanId : userJobColosseum.jobAvatarId;

				}
			}

			return userJobColosseum;
		}
		set{
			// Only a previous holder with a nonzero pvpAvatarId loses bit 0x02 and has its pvp
			// avatar reset to 0.
			uJobListData oldjob = UserJobList.userJobList.Find(x => (x.equipFlg & 0x02) != 0 && x.pvpAvatarId != 0);
			if(oldjob != null)
			{
				oldjob.equipFlg &= ~0x02;
				oldjob.pvpAvatarId = 0;
			}
			// The new job is matched by jobId, which differs from UserJob, where the match is by
			// jobAvatarId.
			uJobListData data = UserJobList.userJobList.Find(x => x.jobId == value.jobId);
			data.equipFlg |= 0x02;
			userJobColosseum = data;
		}
	}

	public uJobListData GetUserJobData(int jobId)
	{
		// Returns null when the user job list has not been loaded.
		if(UserJobList != null && UserJobList.userJobList != null){
			return UserJobList.userJobList.Find(x => x.jobId == jobId);
		}
		return null;
	}

	/// <summary>
	/// ユーザーのジョブ情報をランクソートする
	/// </summary>
	/// <returns>The user job list rank.</returns>
	/// <param name="rank">Rank.</param>
	public List<uJobListData> GetUserJobListRank(JobData.JOB_RANK rank)
	{
		List<uJobListData> list = null;
		// For ALL this is the live list, not a copy. The Sort below reorders
		// UserJobList.userJobList itself.
		if(rank == JobData.JOB_RANK.ALL)list = UserJobList.userJobList;
		else list = UserJobList.userJobList.FindAll(x => GetJobData(x.jobId).JobRank == rank);
		if(list != null)
		{
			// Sorts ascending by jobId, using subtraction as the comparer.
			list.Sort((a,b)=> a.jobId - b.jobId);
		}
		return list;
	}

	//ユーザーのジョブ演出情報を取得
	public uJobAvatarListData GetUserJobAvatarListData(int jobId)
	{
		// Job id 0 returns null without searching.
		if(jobId == 0)return null;
		return UserJobAvatarList.userJobAvatar.Find(x => x.jobId == jobId);
	}

	//ユーザーが持つジョブ演出マスタ情報を取得
	public JobAvatarData GetUserJobAvatarDataFromMaster(int jobAvatarId)
	{
		//持っているリストに指定したジョブ演出を持っているか探索
		if (UserJobAvatarList != null && UserJobAvatarList.userJobAvatar != null) {
			// An entry matches when its jobAvatarIdList contains the id. Only then is the master
			// avatar row returned.
			if( UserJobAvatarList.userJobAvatar.Find(x => x.jobAvatarIdList.Find(y => y == jobAvatarId) == jobAvatarId) != null ) {
				//上記で見つかった場合、指定されたジョブ演出情報を返す
				return GetJobAvatarData(jobAvatarId);
			}
		}
		return null;
	}

	//ユーザーが持つジョブ演出マスタ情報を取得
	public List<JobAvatarData> GetUserAvatarDataFromJobId(int jobId)
	{
		List<JobAvatarData> retVal = new List<JobAvatarData>();
		uJobAvatarListData list = GetUserJobAvatarListData(jobId);
		if(list != null)
		{
			// Each owned avatar id goes through GetUserJobAvatarDataFromMaster, so ids with no
			// master row are skipped.
			foreach(int id in list.jobAvatarIdList)
			{
				JobAvatarData data = GetUserJobAvatarDataFromMaster(id);
				if(data != null)
				{
					//デフォルトは使わない
					if(!data.InitialFlg)retVal.Add(data);
				}
			}
		}
		return retVal;
	}
	//ユーザーが持つジョブ演出マスタ情報を取得（デフォルトを含む）
	public List<JobAvatarData> GetUserAvatarDataAllFromJobId(int jobId)
	{
		List<JobAvatarData> retVal = new List<JobAvatarData>();
		uJobAvatarListData list = GetUserJobAvatarListData(jobId);
		if(list != null)
		{
			foreach(int id in list.jobAvatarIdList)
			{
				JobAvatarData data = GetUserJobAvatarDataFromMaster(id);
				if(data != null)
				{
					// Same walk as GetUserAvatarDataFromJobId, but no InitialFlg filter.
					retVal.Add(data);
				}
			}
		}
		return retVal;
	}

	//ジョブ演出コンプ報酬のリストをする
	public uJobAvatarCompRewardData GetUserJobAvatarCompReward(int id)
	{
		// Reward id 0 returns null without searching.
		if (id == 0)return null;
		return UserJobAvatarCompReward.completeRewardList.Find(x => x.rewardId == id);
	}

	//指定したステータスに該当したジョブ演出コンプ報酬のリストを取得
	public List<uJobAvatarCompRewardData> GetUserJobAvatarCompRewardStatus(uJobAvatarCompRewardData.eStatus status)
	{
		// Returns all rewards in this status, or an empty list when none match.
		return UserJobAvatarCompReward.completeRewardList.FindAll(x => x.status == status);
	}

	//ユーザー能力リストデータを取得
	public uAbilityListData GetUserAbilityData(AbilityData.eType abilityType)
	{
		// NONE returns null without searching.
		if(abilityType == AbilityData.eType.NONE)return null;
		return UserAbilityList.userAbilityList.Find(x => x.abilityType == abilityType);
	}

	//能力デッキ情報、デッキ番号から取得
	public uAbilityDeckList GetUserAbilityDeckList(int deckNum)
	{
		if(deckNum == 0)return null;
		// Deck number 0 returns null without searching.
		return UserAbilityDeck.userAbilityDeckList.Find(x => x.deckNum == deckNum);
	}

	//能力デッキ情報、デッキ番号、アビリティタイプから取得
	public uAbilityTypeList GetUserAbilityTypeList(int deckNum, AbilityData.eType abilityType)
	{
		if(deckNum == 0 || abilityType == AbilityData.eType.NONE)return null;
		uAbilityDeckList list = UserAbilityDeck.userAbilityDeckList.Find(x => x.deckNum == deckNum);
		if(list == null)return null;
		// Finds the deck first and then the ability type inside it, so an unknown deck and an
		// unknown type both give null.
		return list.abilityTypeList.Find(x => x.abilityType == abilityType);
	}
	//メインのデッキを取得
	public uAbilityTypeList GetUserAbilityDeckMain(AbilityData.eType abilityType)
	{
		// Resolves the selected main deck number for the type, then its type list.
		return GetUserAbilityTypeList(GetUserAbilityDeckIdMain(abilityType), abilityType);
	}
	public int GetUserAbilityDeckIdMain(AbilityData.eType abilityType)
	{
		if(abilityType == AbilityData.eType.Action)return UserAbilityDeck.selectActionDeckNum;
		if(abilityType == AbilityData.eType.Support)return UserAbilityDeck.selectSupportDeckNum;
		// Types other than Action and Support fall back to deck 1.
		return 1;
	}
	//討伐戦用のデッキを取得
	public uAbilityTypeList GetUserAbilityDeckColosseum(AbilityData.eType abilityType)
	{
		// Same as the main deck lookup, but uses the battle-tower deck selections.
		return GetUserAbilityTypeList(GetUserAbilityDeckIdColosseum(abilityType), abilityType);
	}
	public int GetUserAbilityDeckIdColosseum(AbilityData.eType abilityType)
	{
		if(abilityType == AbilityData.eType.Action)return UserAbilityDeck.battleTowerSelectActionDeckNum;
		if(abilityType == AbilityData.eType.Support)return UserAbilityDeck.battleTowerSelectSupportDeckNum;
		// Types other than Action and Support fall back to deck 1 here too.
		return 1;
	}

	//ユーザー編成情報のメンバーをユーザーIDから取得
	public uTeamMemberList GetUserTeamInfo(int userId)
	{
		// User id 0 returns null without searching.
		if(userId == 0)return null;
		if(UserTeamInfo.memberList == null)return null;
		// Returns the first member with this user id, or null.
		return UserTeamInfo.memberList.Find(x => x.userId == userId);
	}
}
