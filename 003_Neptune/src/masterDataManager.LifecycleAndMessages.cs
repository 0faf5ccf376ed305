/*
 * Holds every master-data table list, the singleton access point and a set of static text helpers
 * for one scene MonoBehaviour. The instance constructor creates an empty list for each table, plus
 * the coroutine list, the load-done dictionary and default user and UI values. The static
 * constructor runs once for the type and sets sort and filter defaults, animation parameter
 * objects and the API parameter object, so these outlive any one instance. Instance finds the
 * scene object lazily, Awake overwrites it with the awakened object and OnDestroy clears it. The
 * static helpers map release numbers to enums and build Japanese UI strings with inline color
 * tags.
 */
using UnityEngine;
using CardCommonData;
using System.Collections.Generic;
using pbGameProtocolMessage;
using pbCommonMessage;
using pbCardWarMessage;
using pbMachineMessage;
using JsonFx.Json;
using System.Diagnostics;

public partial class masterDataManager : MonoBehaviour
{

	//-------------------------------------------------------------------------
	// Template functions

	public masterDataManager() : base()
	{

		// Init value

		MasterCardList							= new List<CardData>();				// カードマスター
		// Each table list is created empty rather than left null, so code that iterates or
		// searches a table before any rows are added finds zero entries instead of hitting a null
		// reference.
		MasterCardSeriesList					= new List<CardSeriesData>();			// カードシリーズマスター
		MasterCardDivideList					= new List<CardDivideData>();			// カード分解マスター
		MasterCardSkillList						= new List<CardSkillData>();			// カードスキルマスター
		MasterCardSkillNeedAssetList			= new List<CardSkillNeedAssetData>();	// カードスキル必要素材
		MasterCardEvolutionList					= new List<CardEvolutionData>();		// カード進化マスター
		MasterCardEvolutionNeedAssetList		= new List<CardEvolutionNeedAssetData>();			// カード進化必要素材
		MasterCardExperienceList				= new List<CardExperienceData>();		// カード経験値マスター
		MasterSkillEffectList					= new List<CardSkillEffectData>();	// カードスキルエフェクトマスター
		MasterJobList							= new List<JobData>();				// ジョブマスター
		MasterAbilityList						= new List<AbilityData>();			// アビリティマスター
		MasterAbilityEffectList					= new List<AbilityEffectData>();	// アビリティエフェクトマスター	
		MasterAbilityEffectTypeList				= new List<AbilityEffectTypeData>();	// アビリティエフェクト区分
		MasterAbilityEffectTypeMessageList		= new List<AbilityEffectTypeMessageData>();	// アビリティエフェクト区分メッセージ
		MasterJobRelationList					= new List<JobRelationData>();		// ジョブ関連マスター
		MasterJobExperienceList					= new List<JobExperienceData>();	// ジョブ経験値マスター
		MasterJobAvatarList						= new List<JobAvatarData>();		// アバターマスター
		MasterJobTypeBonusList					= new List<JobTypeBonusData>();		// ジョブボーナスマスター
		MasterJobTypeBonusRankList				= new List<JobTypeBonusRankData>();		// ジョブボーナス必要ランクマスター
		MasterItemList							= new List<ItemData>();				// アイテムマスター
		MasterBattleRankList					= new List<BattleTowerRankData>();
		MasterTrophyList						= new List<TrophyData>();
		MasterTeamRoleList						= new List<TeamRoleData>();			// チーム役割マスター
		MasterTeamEffectList					= new List<TeamEffectData>();		// チーム組み合わせ効果マスター
		MasterTeamAdditionalMemberList			= new List<TeamAdditionalMemberData>();	// チームに追加する仲間マスター
		MasterGuildbattleTimeList				= new List<GuildbattleTimeData>();	// 殲滅戦スケジュールマスター
		MasterRaidbossList						= new List<RaidbossData>();			// 殲滅戦マスター
		MasterRaidbossRewardList				= new List<RaidbossRewardData>();			// 殲滅戦報酬マスター
		MasterRareRaidbossList					= new List<RareRaidbossData>();			// レアレイドボスマスター
		MasterRaidbossEventList					= new List<RareRaidbossEventData>();			// レアレイドボスイベントマスター
		MasterRaidbossLeagueList				= new List<RareRaidbossLeagueData>();			// レアレイドボスリーグマスター
		MasterRareRaidbossFirstAttackRankRewardList	= new List<RareRaidbossFirstAttackRankRewardData>();	// レアレイドボス初回撃破順位報酬マスター
		MasterRareRaidbossRaidPointRankRewardList	= new List<RareRaidbossRaidPointRankRewardData>();	// レアレイドボスレイド貢献度順位報酬マスター
		MasterPlatinaRaidbossList				= new List<PlatinaRaidbossData>();	// プラチナレイドボスマスター
		MasterPlatinaRaidbossRewardList				= new List<PlatinaRaidbossRewardData>();        // プラチナレイドクリア報酬マスタ
		MasterPlatinaRaidbossScheduleList				= new List<PlatinaRaidbossScheduleData>();	// プラチナレイドボススケジュールマスタ
		MasterQuestRaidBossList					= new List<QuestRaidData>();			// クエストレイドボスマスター
		MasterPvpRewardList						= new List<BattleTowerRankRewardData>();	// PVP報酬マスター
		MasterPvpMonthlyPointMappingList		= new List<PvpMonthlyPointMappingData>();	// PvPランキング月間報酬マスター
		MasterBattleTowerWinCountRewardList		= new List<BattleTowerWinCountRewardData>();	// バトルタワーランク勝利報酬マスター
		MasterBattleSEList						= new List<BattleSEData>();			// 戦闘中Seマスター
		MasterStagingSEList						= new List<StagingSEData>();			// 演出中Seマスター
		MasterAvatarSkeletonList				= new List<AvatarSkeletonData>();		// アバターマスター
		MasterAbilitySceneList					= new List<AbilitySceneData>();		// SPアビリティマスター
		MasterSubjugationRaidbossAbilitySceneList	= new List<SubjugationRaidbossAbilitySceneData>();		// 固有SPアビリティマスター
		MasterEffectList						= new List<EffectData>();		// エフェクトデータマスタ
		MasterStorySceneList					= new List<StorySceneData>();		// ストーリーシーン
		MasterOpeningSceneList					= new List<OpeningSceneData>();		// オープニングシーン
		MasterGachaSceneDataList				= new List<GachaSceneData>();		// ガチャシーン
		MasterGachaLocalBallDataList			= new List<GachaLocalBallData>();		// ガチャ装飾(ガチャをカスタムするのようのデータ。今のところ属性ごとに登録されていて固定）（地道にガチャ追加してほしいな
		MasterGachaLocalDischargeList			= new List<GachaLocalDischargeData>();		// ガチャ付与結果(ガチャをカスタムするのようのデータ。今のところ属性ごとに登録されていて固定）（地道にガチャ追加してほしいな
		MasterGachaLocalOpList					= new List<GachaLocalOpData>();		// ガチャオープニング(ガチャをカスタムするのようのデータ。今のところガチャ追加ごとに特に指定なかったらdefaultを使うようにしている）
		MasterSocialDialogMessageList			= new List<SocialDialogMessageData>();		// ソーシャルダイアログメッセージ(ソーシャルに関してエラー出たよ・成功したよってのが出るんだけどそのメッセージ）
		MasterValidateDialogMessageList			= new List<ValidateDialogMessageData>();		// パラメータ検証エラーダイアログメッセージ(ちゃんとパラメータちゃんと使えてない時にでるダイアログに出すメッセージ）
		MasterErrorDialogMessageList			= new List<ErrorDialogMessageData>();		// エラーダイアログメッセージ(ちゃんとエラーの時に出るダイアログ出るメッセージ）
		MasterEnemyGroupList					= new List<EnemyGroupData>();		// エネミーグループマスター
		MasterMonitorList						= new List<MonitorData>();		// 配信メッセージマスター(配信図書みたいなの）
		MasterQuestLocalEffectList				= new List<QuestLocalEffectData>();		// クエストエフェクトマスター(クエストカスタムデータ。今のところ世界名ごとに登録されていて、stageにそれぞれあったのを持たせている)
		MasterQuestLocalEffectExtendList			= new List<QuestLocalEffectExtendData>();		// クエストエフェクト拡張マスター(クエスト(ワールド)拡張機能影響先の画面(マップまたはバトル画面)を一致させて下さい)
		MasterNgWordList						= new List<NgWordData>();		// NGワードマスター
		MasterUserExperienceList				= new List<UserExperienceData>();		// ユーザー経験値マスター
		MasterGuildbattleLeagueList				= new List<GuildbattleLeagueData>();		// 殲滅戦リーグ
		MasterGuildbattleRewardList				= new List<GuildbattleRewardData>();		// 殲滅戦報酬
		MasterQuestWorldList					= new List<QuestWorldData>();		// クエスト（世界）
		MasterQuestAreaList						= new List<QuestAreaData>();		// クエスト（場所）マスター
		MasterQuestStageList					= new List<QuestStageData>();		// クエスト(ステージ)マスター
		MasterQuestMissionList					= new List<QuestMissionData>();		// クエストミッションマスター
		MasterQuestMissionClearRewardList		= new List<QuestMissionClearRewardData>();		// クエストミッション報酬マスター
		MasterQuestAreaClearRewardList			= new List<QuestAreaClearRewardData>();		// クエストエリア報酬マスター
		MasterQuestAreaClearChoiceRewardList	= new List<QuestAreaClearChoiceRewardData>();		// クエストエリア選択可能報酬マスター
		MasterQuestStageCompleteRewardList		= new List<QuestStageCompleteRewardData>();		// Questクリアステージ毎で表示する
		MasterEnemyList							= new List<EnemyData>();		// エネミーマスター
		MasterMissionResultBannerList			= new List<MissionResultBannerData>();		// Mission-Result画面、バナーのURL
		MasterQuestStageBossList				= new List<QuestStageBossData>();		// クエストのボス（ステージ、遺跡）マスター
		MasterQuestJobAvatarMotionList			= new List<QuestJobAvatarMotionData>();		// クエストジョブアバターモーションマスター
		MasterMissionRookieList					= new List<MissionRookieData>();		// ルーキーミッション
		MasterMissionRookieRewardList			= new List<MissionRookieRewardData>();		// ルーキーミッション報酬
		MasterMissionRewardList					= new List<NormalMissionRewardData>();		// 通常ミッション報酬
		MasterMissionCategoryList				= new List<NormalMissionCategoryData>();		// ミッションカテゴリ
		MasterMissionSpecialRewardList			= new List<SpecialMissionRewardData>();		// 特殊ミッション報酬
		MasterMissionNormalList					= new List<NormalMissionData>();		// 通常ミッション（通常＋季節限定）
		MasterLoginBonusList					= new List<LoginBonusData>();		// ログインボーナス
		MasterLoginBonusRewardList				= new List<LoginBonusRewardData>();		// ログインボーナス報酬
		MasterLoginBonusLocalCampaignList		= new List<LoginBonusLocalCampaignData>();		// ログインボーナスキャンペーン
		MasterMirageAreaList					= new List<MirageAreaData>();		// 蜃気楼：場所マスター
		MasterMirageStageList					= new List<MirageStageData>();		// 蜃気楼：ステージマスター
		MasterMirageMissionList					= new List<MirageMissionData>();		// 蜃気楼：ミッションマスター
		MasterMirageRaidbossList				= new List<MirageRaidbossData>();		// 蜃気楼：レイドボスマスター
		MasterMirageCompItemDropList			= new List<MirageCompItemDropData>();		// 蜃気楼
		MasterFullmoonAreaBossList				= new List<FullmoonAreaBossData>();
		MasterFullmoonRaidbossList				= new List<FullmoonRaidbossData>();
		MasterMetalRushEggDataList				= new List<MetalRushEggData>();
		MasterMetalRushEggPointDataList			= new List<MetalRushEggPointData>();
		MasterHuntList							= new List<HuntData>();
		MasterHuntMissionList					= new List<HuntMissionData>();
		MasterHuntScheduleList					= new List<HuntScheduleData>();
		MasterGachaThemeList					= new List<GachaThemeData>();
		MasterGachaThemePriceTypeList			= new List<GachaThemePriceTypeData>();
		// These lists have no Master prefix but are set up the same way as the others: empty at
		// construction, one list per row type.
		AvatarGachaJobMappingList				= new List<AvatarGachaJobMappingData>();
		AvalonGachaJobMappingList				= new List<AvalonGachaJobMappingData>();
		LocalGachaSR10List						= new List<LocalGachaSR10Data>();
		MasterGachaTopList						= new List<GachaTopData>();
		MasterAvalonGachaList					= new List<AvalonGachaData>();
		MasterGachaLocalAvalonInfoList			= new List<GachaLocalAvalonInfoData>();
		MasterGachaLocalLimitList				= new List<GachaLocalLimitData>();
		MasterOmega72GachaList					= new List<Omega72GachaData>();
		GachaLocalOpMappingList					= new List<GachaLocalOpMappingData>();
		MasterGachaLocalStepList					= new List<GachaLocalStepData>();
		MasterCardSkillShowList					= new List<CardSkillShowData>();
		MasterAbilityTextList					= new List<AbilityTextData>();
		MasterGvgLocalEventResourcesList		= new List<GvgLocalEventResourcesData>();
		MasterSimpleMessageList					= new List<SimpleMessageData>();
		// The AvalonWar message list uses the same SimpleMessageData row type as
		// MasterSimpleMessageList but is a separate list, so rows added to one never appear in the
		// other. The number and JSON lists below follow the same pattern.
		MasterSimpleMessageAvalonWarList		= new List<SimpleMessageData>();
		MasterSimpleNumberList					= new List<SimpleNumberData>();
		MasterSimpleBgmList						= new List<SimpleBgmData>();
		MasterSimpleSeList						= new List<SimpleSeData>();
		MasterSimpleNumberAvalonWarList			= new List<SimpleNumberData>();
		MasterSimpleJsonList					= new List<SimpleJsonData>();
		MasterSimpleJsonResponseList			= new List<SimpleJsonData>();
		MasterWebviewUrlList					= new List<WebviewUrlData>();
		MasterStoryLocalBgmList					= new List<StoryLocalBgmData>();		// ストーリー(エピソード)ローカルBGMマスターデータ
		MasterStoryLocalNpcListList				= new List<StoryLocalNpcListData>();		// ストーリー(キャラ表示)ローカルマスターデータ
		MasterStoryLocalMovieCategoryList		= new List<StoryLocalMovieCategoryData>();		// ストーリー(ムービー：カテゴリ)ローカルマスターデータ
		MasterStoryLocalMovieList				= new List<StoryLocalMovieData>();		// ストーリー(ムービー)ローカルマスターデータ
		MasterStoryQuestStageClearRewardList	= new List<StoryQuestStageClearRewardData>();		//	マスタ.ストーリークエストステージクリア報酬.テーブル作成
		MasterStoryQuestMissionList				= new List<StoryQuestMissionData>();		//	マスタ.ストーリークエストミッション.テーブル作成
		MasterStoryQuestAreaList				= new List<StoryQuestAreaData>();		//	マスタ.ストーリークエスト（場所）.テーブル作成
		MasterStoryQuestAttendCharacterList		= new List<StoryQuestAttendCharacterData>();		//	マスタ.ストーリークエスト登場キャラ.テーブル作成
		MasterStoryQuestMovieList				= new List<StoryQuestMovieData>();		//	マスタ.ストーリークエストムービー.テーブル作成
		MasterStoryQuestNpcList					= new List<StoryQuestNpcData>();		//	マスタ.ストーリークエストNPC.テーブル作成
		MasterStoryQuestStageList				= new List<StoryQuestStageData>();		//	マスタ.ストーリークエストステージ.テーブル作成
		MasterStoryTalkDataList					= new List<StoryTalkData>();		//	マスタ.ストーリー会話データ.テーブル作成
		MasterStoryQuestStageBossList			= new List<StoryQuestStageBossData>();		//	マスタ.ストーリークエストステージ(ボス).テーブル作成
		MasterLoadingImageList					= new List<LoadingImageData>();		// ローディング画像マスター
		MasterChatStampList						= new List<ChatStampData>();		// チャットスタンプマスター
		MasterChatFixedPhraseList				= new List<ChatFixedPhraseData>();		// チャット定型文マスター
		MasterGuiScreenList						= new List<GuiScreenData>();		// GUIスクリーンマスター
		MasterGuiDialogList						= new List<GuiDialogData>();		// GUIダイアログマスター
		MasterRankingRankPointMappingList		= new List<RankingRankPointMappingData>();		// ランキングランクポイントマッピングマスター
		MasterExtendRewardList					= new List<ExtendRewardData>();		// 延長報酬マッピングマスター
		// This list shares ExtendRewardData with MasterExtendRewardList, yet it is a separate,
		// independent list.
		MasterExtendRewardGachaList				= new List<ExtendRewardData>();		// 延長報酬マッピングマスター gacha で移植
		MasterExtendStartEndTimeList			= new List<ExtendStartEndTimeData>();		// 延長報酬開始終了時間マスター
		MasterGeneralAssetBundleList			= new List<GeneralAssetBundleData>();		// 汎用アセットバンドルマスター
		MasterMaintenanceVersionList			= new List<MaintenanceVersionData>();		// 機能別メンテナンスバージョン情報マスターデータ
		MasterHomeLocalTopBgList				= new List<HomeLocalTopBgData>();		// ガチャTOPの背景管理
		MasterGuildBattleLocalSubjugationEventMovieList = new List<GuildBattleLocalSubjugationEventMovieData>();
		MasterEventLocalMovieList				= new List<EventLocalMovieData>();
		MasterHomeLocalNoticeList				= new List<HomeLocalNoticeData>();		// ホーム画面の：通知
		MasterShopPurchaseList					= new List<ShopPurchaseData>();
		MasterAssetDownloadList					= new List<AssetDownloadLocalData>();		//アセットダウンロード

		//-------------------------------------------------------------------------
		//ロード用コルーチンのリスト.

		loadCoroutineList = new List<Coroutine>();	//ロード用コルーチンのリスト.

		//-------------------------------------------------------------------------
		//ロードが終わったのかどうかのbool値 trueならロードが終了している.

		isLoadEndDic = new Dictionary<LoadMasterType, bool>();	//ロードが終わったのかどうかのbool値 trueならロードが終了している.

		// The card inventory view and the limit-break view both start on the ATTACK kind, and the
		// orb rarity selection starts at 1 rather than 0.
		CurrentCardInventoryKind	= CardData.eCardKind.ATTACK;
		CurrentLimitBreakCardKind	= CardData.eCardKind.ATTACK;
		CurrentOrbCardRareKind		= 1;

		// This Stopwatch comes from System.Diagnostics, which is why that namespace is imported. A
		// newly constructed Stopwatch is not running and reads zero until Start is called.
		stopwatch = new Stopwatch();

		//-------------------------------------------------------------------------
		// 所持武具一覧情報
		userTemporary = new UserTemporary();


		// The avatar-type sort value for the job list starts at 15 for every new instance.
		SortJoblistAvatarType	= 15;

		// These fields give the seconds needed to recover one unit. For example, recovering 10 AP
		// at 180 seconds each takes 1800 seconds, or 30 minutes, while 10 BP at 60 seconds each
		// takes 600 seconds.
		ApUnitRecoverySeconds = 180;
		BpUnitRecoverySeconds = 60;

		// Both test raid ids start at -1 rather than 0, so they stay distinct from any id that is
		// zero or above.
		testRaidIdOp = -1;
		testRaidIdEd = -1;
	}

	//-------------------------------------------------------------------------
	static masterDataManager()
	{
		// A static constructor runs once, before the type is first used. These sort and filter
		// settings therefore belong to the type, not to an instance: they survive the manager
		// being destroyed and recreated, and every instance sees the same values.
		attackCardSortEquipFlg		= false;
		// 32767 is 2^15 − 1, so all fifteen low bits of the attack display mask start set. Rarity,
		// attribute, job type and alignment filters start at 0, and sort order starts at true.
		attackCardSortBitDisplay	= 32767;
		attackCardSortTargetSort	= 0;
		attackCardSortOrderBy		= true;
		attackRarity				= 0;
		attackAttribute				= 0;
		attackJobType				= 0;
		attackAlignSeq				= 0;

		// The defense card settings repeat the attack defaults value for value, so both lists open
		// with the same sorting and filtering.
		defenseCardSortEquipFlg		= false;
		defenseCardSortBitDisplay	= 32767;
		defenseCardSortTargetSort	= 0;
		defenseCardSortOrderBy		= true;
		defenseRarity				= 0;
		defenseAttribute			= 0;
		defenseJobType				= 0;
		defenseAlignSeq				= 0;

		// The orb settings have no rarity filter. The display mask is 511 (2^9 − 1), so only nine
		// low bits start set, against fifteen for attack and defense.
		orbCardSortEquipFlg			= false;
		orbCardSortBitDisplay		= 511;
		orbCardSortTargetSort		= 0;
		orbCardSortOrderBy			= true;
		orbAttribute				= 0;
		orbJobType					= 0;
		orbAlignSeq					= 0;

		// The animation parameter objects are static and created once, so every instance shares
		// them and changes made during one scene remain for later ones.
		AnimationRaidBattleData					= new AnimationRaidBattle();
		AnimationGVGBattleData					= new AnimationGVGBattle();
		TopGVGBattleParamData					= new AnimationGVGTop();
		AnimationPVPBattleData					= new AnimationPVPBattle();
		AnimationOpeningData					= new AnimationOpening();
		AnimationStoryData						= new AnimationStory();
		AnimatorBlackMarketRecipeData			= new AnimatorBlackMarketRecipe();
		AnimationMonsterSubjugationGachaData	= new AnimationMonsterSubjugationGacha();
		AnimationExchangeAUBEData				= new AnimationExchangeAUBE();
		AnimationGachaData						= new AnimationGacha();
		AnimationBlacksmithData					= new AnimationBlacksmith();
		AnimationJobChangeData					= new AnimationJobChange();
		AnimationManaFountainData				= new AnimationManaFountain();

		// The direct-delivery note is static text shared by the whole type.
		TEXT_REWARD_DIRECT_GET	= "※直接送られます";

		// The API access parameter object is static, so one parameter set is shared by all
		// instances for the life of the type.
		Parameter = new APIAccessParameter();
	}

	//-------------------------------------------------------------------------
	public static masterDataManager Instance{
		// The scene object is looked up only when nothing is cached. FindObjectOfType scans loaded
		// objects, so caching the result keeps repeated calls to Instance cheap.
		get{
			if(instance == null){
				instance = (masterDataManager)GameObject.FindObjectOfType(typeof(masterDataManager));
				// When no masterDataManager exists in the scene, the getter logs an error and
				// still returns null. Callers must therefore handle a null Instance, and the next
				// access searches the scene again.
				if (instance == null)
				{
					LogHelper.Log("masterDataManager Instance Error");
				}
			}
			return instance;
		}
	}
	//-------------------------------------------------------------------------
	void OnDestroy()
	{
		// Clearing the cache on destroy makes the next Instance access search the scene again
		// instead of returning a destroyed component.
		instance = null;
	}

	//-------------------------------------------------------------------------
	// Use this for initialization
	void Awake () {
		// Awake assigns this object even if another instance was cached, so when two managers
		// exist, the last one awakened becomes the singleton. The CBT and AU flags are reset to
		// false on every Awake.
		instance		= this;
		instance.IS_CBT	= false;
		instance.IS_AU	= false;
	}

	//-------------------------------------------------------------------------
	// Use this for initialization
	void Start () {
		// Start runs after the Awake calls of objects loaded with it. This assignment therefore
		// discards any UserCardList value set before the first frame, and the list stays null
		// until something assigns it again.
		UserCardList			= null;

	}
	
	//-------------------------------------------------------------------------
	// Update is called once per frame
	void Update () {
	
	}
	
	
	//-------------------------------------------------------------------------
	//ShaderTypeから該当したShader情報を呼び出せるようにする.
	public Shader ShaderRef( ShaderType _type ){
		// Only the three listed shader types return a shader, and each comes from its own field.
		// Any other ShaderType returns null, so callers must check the result before using it.
		switch(_type){
		case ShaderType.GrayScale:		return	Shader_GrayScale;
		case ShaderType.TransparentColored:		return	Shader_TransparentColored;
		case ShaderType.SpineEtcAlphaCip:		return Shader_SpineEtcAlphaClip;
		}
			return	null;
		}

	/// <summary>
	/// Only the values 2 to 5 map to their own release level. Every other value, including 0, 1,
	/// negatives and 6 or more, falls to Release1. For example, 7 gives Release1 and 4 gives
	/// Release4.
	/// </summary>
	public static eCommandAbilityRelease GetCommandAbilityRelease( int releaseNum ){
		switch( releaseNum )
		{
			case 2:
				return eCommandAbilityRelease.Release2;
			case 3:
				return eCommandAbilityRelease.Release3;
			case 4:
				return eCommandAbilityRelease.Release4;
			case 5:
				return eCommandAbilityRelease.Release5;
			default:
				return eCommandAbilityRelease.Release1;
		}
	}

	/// <summary>
	/// This uses the same mapping as GetCommandAbilityRelease but returns the support enum: 2 to 5
	/// map directly, and anything else gives Release1.
	/// </summary>
	public static eSupportAbilityRelease GetSupportAbilityRelease( int releaseNum ){
		switch( releaseNum ){
			case 2:
				return eSupportAbilityRelease.Release2;
			case 3:
				return eSupportAbilityRelease.Release3;
			case 4:
				return eSupportAbilityRelease.Release4;
			case 5:
				return eSupportAbilityRelease.Release5;
			default:
				return eSupportAbilityRelease.Release1;
		}
	}

	public static string GetShortageMessage(UIPartsExchangeItem.ExchangeNeedType needType)
	{
		// The plain default text covers every need type not listed below. The three coin types
		// share one medal shortage text, and crystal has its own. The bracketed hex tags color the
		// text, and [-] ends the color.
		string message = "必要素材が足りません";
		switch (needType)
		{
			case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
				message = "[ff005a]必要なメダルが不足しています[-]";
				break;
			case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
				message = "[ff005a]必要なメダルが不足しています[-]";
				break;
			case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
				message = "[ff005a]必要なメダルが不足しています[-]";
				break;
			case UIPartsExchangeItem.ExchangeNeedType.CRYSTAL:
				message = "[ff005a]クリスタルが不足しています[-]";
				break;
		}
		return message;
	}

	public static string GetBuyExchangeConfrimMessage(UIPartsExchangeItem.ExchangeNeedType needType, string assetName)
	{
		// The default wording asks about buying. The three coin types switch to exchange wording,
		// and crystal switches to purchase wording. A null assetName joins as an empty string,
		// because C# string concatenation treats null as empty.
		string message = "この" + assetName + "を買いますか？";
		switch (needType)
		{
			case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
			case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
			case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
				message = "この" + assetName + "と交換しますか？";
				break;
			case UIPartsExchangeItem.ExchangeNeedType.CRYSTAL:
				message = "この" + assetName + "を購入しますか？";
				break;
		}
		return message;
	}

	/// <summary>
	/// The int is cast to eAssetCategory without a range check, so an unlisted value keeps the
	/// default received text. For example, count 3 with CARD gives the text with [ff7800]3回[-], a
	/// line break, then the limited-equipment name in brackets.
	/// </summary>
	public static string GetLoginBonusGroupRewardNoticeMessage(int assetCategory, int count, string assetName)
	{
		string message = "受け取りました";
		switch((eAssetCategory)assetCategory)
		{
			case eAssetCategory.CHAT_STAMP:		message = "あと[ff7800]" + count + "回[-]ログインで\n限定スタンプ「" + assetName + "」GET!";	break;//チャットスタンプ
			case eAssetCategory.ABILITY:		message = "あと[ff7800]" + count + "回[-]ログインで\n限定マテリアル「" + assetName + "」GET!";	break;//アビリティ
			case eAssetCategory.CARD:			message = "あと[ff7800]" + count + "回[-]ログインで\n限定武具「" + assetName + "」GET!";	break;//カード
			// MONEY, STAR_PIECE and the limit or cost categories ignore assetName and print a
			// fixed reward label after the count.
			case eAssetCategory.MONEY:			message = "あと[ff7800]" + count + "回[-]ログインで\nマナGET!";	break;//お金
			case eAssetCategory.ITEM:			message = "あと[ff7800]" + count + "回[-]ログインで\n限定アイテム「" + assetName + "」GET!";	break;//アイテム
			case eAssetCategory.JOB:			message = "あと[ff7800]" + count + "回[-]ログインで\n限定ジョブ「" + assetName + "」GET!";	break;//ジョブ
			case eAssetCategory.EQUIP_LIMIT:	message = "あと[ff7800]" + count + "回[-]ログインで\n武具装備可能数UP!";	break;//装備所持数
			case eAssetCategory.ABILITY_LIMIT:	message = "あと[ff7800]" + count + "回[-]ログインで\nマテリアルスロット数UP!";	break;//アビリティ所持数
			case eAssetCategory.AVATAR:			message = "あと[ff7800]" + count + "回[-]ログインで\n限定アバター「" + assetName + "」GET!";	break;//アバター
			case eAssetCategory.STAR_PIECE:		message = "あと[ff7800]" + count + "回[-]ログインで\nクリスタルGET!";	break;//お金(プリズム)
			case eAssetCategory.CARD_LIMIT:		message = "あと[ff7800]" + count + "回[-]ログインで\n武具所持数UP!";	break;//カード所持数
			case eAssetCategory.DECK_COST:		message = "あと[ff7800]" + count + "回[-]ログインで\nデッキコストUP!";	break;//デッキ配置可能コスト
		}
		return message;
	}

	/// <summary>
	/// The format follows the category. MONEY and STAR_PIECE print assetNum followed by a currency
	/// word. The limit and deck-cost categories print fixed text and ignore both name and number.
	/// The other listed categories wrap assetName in Japanese quotes. Unlisted values keep the
	/// default received text.
	/// </summary>
	public static string GetLoginBonusGroupRewardMessage(int assetCategory, string assetName, int assetNum)
	{
		string message = "受け取りました";
		switch((eAssetCategory)assetCategory)
		{
			case eAssetCategory.CHAT_STAMP:		message = "限定スタンプ「" + assetName + "」";	break;//チャットスタンプ
			case eAssetCategory.ABILITY:		message = "限定マテリアル「" + assetName + "」";	break;//アビリティ
			case eAssetCategory.CARD:			message = "限定武具「" + assetName + "」";	break;//カード
			// assetNum.ToString() uses the current culture's number format, so 1500 becomes "1500
			// マナ" with no digit grouping.
			case eAssetCategory.MONEY:			message = assetNum.ToString() + " マナ";	break;//お金
			case eAssetCategory.ITEM:			message = "限定アイテム「" + assetName + "」";	break;//アイテム
			case eAssetCategory.JOB:			message = "限定ジョブ「" + assetName + "」";	break;//ジョブ
			case eAssetCategory.EQUIP_LIMIT:	message = "武具装備可能数UP!";	break;//装備所持数
			case eAssetCategory.ABILITY_LIMIT:	message = "マテリアルスロット数UP!";	break;//アビリティ所持数
			case eAssetCategory.AVATAR:			message = "限定アバター「" + assetName + "」";	break;//アバター
			case eAssetCategory.STAR_PIECE:		message = assetNum.ToString() + " クリスタル";	break;//お金(プリズム)
			case eAssetCategory.CARD_LIMIT:		message = "武具所持数UP!";	break;//カード所持数
			case eAssetCategory.DECK_COST:		message = "デッキコストUP!";	break;//デッキ配置可能コスト
		}
		return message;
	}

	/// <summary>
	/// Only 1 and 2 select present-box wording, and the two texts differ in a single verb. The
	/// value 0 and any other value keep the direct-grant note.
	/// </summary>
	public static string GetBuyExchangeRecivePlaceMessage(int prizeReceiveSwitch)
	{
		string message = "※直接付与されました";
		switch( prizeReceiveSwitch )
		{
			case 1:				message = "※プレゼントボックスからお受け取りください";	break;//プレゼントボックスから
			case 2:				message = "※プレゼントボックスからお受けください";	break;//プレゼントボックスから
			default:	break;
		}
		return	message;
	}

	/// <summary>
	/// Each listed category builds its own sentence. Names are highlighted in yellow, ffff00, and
	/// then reset to white, ffffff. MONEY and STAR_PIECE use a fixed currency name, and unlisted
	/// categories return the plain received text.
	/// </summary>
	public static string GetRewardMessage(int assetCategory, string assetName)
	{
		string message = "受け取りました";
		switch((eAssetCategory)assetCategory)
		{
			case eAssetCategory.CHAT_STAMP:
				message = "スタンプ [ffff00]" + assetName + "[ffffff]\nが使用できるようになりました";		// スタンプアイテム
				break;
			case eAssetCategory.ABILITY:		
				message = "アビリティ [ffff00]" + assetName + "[ffffff]\nを会得しました";	// アビリティ
				break;
			case eAssetCategory.CARD:			
				message = "[ffff00]" + assetName + "[ffffff]\nを獲得しました";	// カード
				break;	
			case eAssetCategory.MONEY:			
				message = "[ffff00]マナ[ffffff]を獲得しました";																															// お金
				break;
			case eAssetCategory.ITEM:			
				message = "[ffff00]" + assetName + "[ffffff]\nを獲得しました";	// アイテム
				break;
			case eAssetCategory.JOB:			
				// JOB and AVATAR produce the same sentence, saying a job change to the named entry
				// is now possible.
				message = "[ffff00]" + assetName + "[ffffff]に\nジョブチェンジ可能になりました";	// ジョブ
				break;
			case eAssetCategory.EQUIP_LIMIT:	
				message = "武具装備可能数が増えました";
				break;
			case eAssetCategory.ABILITY_LIMIT:	
				// For ABILITY_LIMIT, assetName is placed directly before the slot-count text with
				// no space or color tag. The other limit categories ignore the name.
				message = assetName + "マテリアルスロット数が増えました";
				break;
			case eAssetCategory.AVATAR:			
				message = "[ffff00]" + assetName + "[ffffff]に\nジョブチェンジ可能になりました";	// アバター
				break;
			case eAssetCategory.STAR_PIECE:		
				message = "[ffff00]クリスタル[ffffff]を獲得しました";																															// お金(プリズム)
				break;
			case eAssetCategory.CARD_LIMIT:		
				message = "武具所持数が増えました";
				break;
			case eAssetCategory.DECK_COST:		
				message = "デッキコストが増えました";
				break;
		}
		return message;
	}

	//-------------------------------------------------------------------------
	// Singleton share class
	private static masterDataManager	instance			= null;
}
