using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ローカルに保存するデータ（テスト用）
/// </summary>
public class LocalSaveData
{
      public int version;
      /// <summary>
      /// MasterDataCommon.q_user.id参照用の暗号化へ
      /// </summary>
      public string id;
      /// <summary>
      /// チュートリアルの進行度
      /// </summary>
      public int tutorialProgress;
      /// <summary>
      /// チュートリアルの完了
      /// </summary>
      public bool tutorialEnd;
      /// <summary>
      /// チュートリアルの進行度のバックアップ
      /// </summary>
      public int tutorialABProgress;
      /// <summary>
      /// 最後に強化ベースにしたカード
      /// </summary>
      public int lastEnhanceBaseUserCardId;
      /// <summary>
      /// 最後に限界突破ベースにしたカード
      /// </summary>
      public int lastLimitBreakBaseUserCardId;

      /// <summary>
      /// とりあえずサウンドのボリューム設定を保持する
      /// </summary>
      public bool soundconfig_isInit;
      public float soundconfig_seVolume;
      public float soundconfig_bgmVolume;
      public float soundconfig_masterVolume;

      /// <summary>
      /// ルーム募集画面でスキップオプションの状況を保存する
      /// </summary>
      public bool raidFriendApplyConfig_isInit;
      public bool raidFriendApplyConfig_isRaidFriendApply;

      /// <summary>
      /// スキップ設定の選択状態を保存する
      /// </summary>
      public bool skipConfig_isInit;
      public bool skipConfig_isRaid;
      public bool skipConfig_isColosseum;
      public bool skipConfig_isGuild;
      public bool skipConfig_isDecompo;
      public bool skipConfig_isEvolution;
      public bool skipConfig_isLimitBreak;

      /// <summary>
      /// 全体設定スキップ設定の選択状態を保存する
      /// </summary>
      public bool allSettingConfig_isPush;
      public bool allSettingConfig_isAnimationSkip;
      public bool allSettingConfig_isSsrLock;

      /// <summary>
      /// ガチャでGETしたカードのカードID
      /// </summary>
      public int firstTutorialGachaGetCardId;

      /// <summary>
      /// 利用規約に同意したかの保存
      /// </summary>
      public bool agreeTermsOfUse;

      /// <summary>
      /// コイン交換所に初めて行くか
      /// </summary>
      public bool isFirstAccessCoinExchange;

      /// <summary>
      /// tutorialの各状況を表す
      /// </summary>
      public int tutorialStatus;

      /// <summary>
      /// パフォーマンスレベル
      /// </summary>
      public int performanceLevel;

    public bool isLoginOneDay;

    /// <summary>
    /// 直近取得した総合力格納用
    /// (uPlayerTotalPowerを比較したかどうかの判断に使用する)
    /// </summary>
    public int prevPower;		// 前回の総合力
    public int recordPower;		// 直近取得した(とりあえず画面外遷移時にセーブ)総合力

    /// <summary>
    /// クエストのVersion
    /// </summary>
    public int questWorldVersion;
    public int questJobVersion;
    public int questMaterialVersion;
    public int storyVersion;

    public string selectionOpStartTime;  // セレクション券の召喚期間のオープン時刻

    public int subjugationOpEventId;     // 賞金首インゲームにおいてオープン演出を再生したかどうかのフラグ。

    public int subjugationEdEventId;     // 賞金首インゲームにおいてエンディング演出を再生したかどうかのフラグ。

    /// <summary>
    /// エインヘリヤルフィールドイベント（エンド演出用）に保存するデータ
    /// </summary>
    public int GvgInProcessEffectEntryId;           // 勇戦エフェクトのMSTのID（交戦状況）
    public bool isSubdueOtherNotice;

    public int WatchGuildBattleWeekScheduleId; // どのギルドバトルのスケジュールIDを閲覧しているか覚えておくためのもの。

    /// <summary>
    /// 賞金首戦にてポップアップ入手コメントを出したか
    /// </summary>
    public bool isFirstBoss;

    /// <summary>
    /// マイアトムにてポップアップ入手コメントを出したか
    /// </summary>
    public bool isMyAtom;

    /// <summary>
    /// マナ装備にてポップアップ入手コメントを出したか
    /// </summary>
    public bool isFirstManaEquip;

    /// <summary>
    /// エインヘリアルマッチングイベント（おもしろロボクリア進捗用）に保存するデータ
    /// </summary>
    public int GvgMatchingEffectEntryId;              // 勇戦エフェクトのMSTのID（おもしろロボクリア進捗）

    public bool isFirstBlackMarketExchange;
    //---------------------
    // チュートリアルポップ
    public bool isFirstOrbTalk;   // 初めてのランダムトーク
    public bool isFirstHelpOrb;   // ヘルプ画面における妖精
    public bool isFirstKira;
    public bool isFirstSSR;
    public bool isFirstErrandRodori;
    public bool isErrandRodoriEnd;
    public bool isFullMoonEnd;
    public bool isMetalRash;
    public bool isFirstDoorChallenge;
    public bool isGuildMasterGuide;
    public bool isFirstGachaAvalon;
    public bool isFirstGachaLimit;
    public bool isFirstGachaOmega72;
    public bool isFirstGachaMixer;
    public bool isFirstGachaLimit_Dark;

    // カード並び替え設定の保存
    public bool JobSortSetting_IsSave;

    public bool JobSortSetting_IsStarInit;
    public bool JobSortSetting_starNone;
    public bool JobSortSetting_starOne;
    public bool JobSortSetting_starTwo;
    public bool JobSortSetting_starThree;

    public bool JobSortSetting_IsTypeInit;
    public bool JobSortSetting_typeFighter;
    public bool JobSortSetting_typeMachine;
    public bool JobSortSetting_typeSpeed;
    public bool JobSortSetting_typeMagic;

    public bool JobSortSetting_IsSortInit;
    public int JobSortSetting_sortType;

    // イベント進行データ
    public int[] eventMovieReadArray = new int[20];

    // イベント重要情報
    public int[] homeNoticeIdArray = new int[10];

    // 貯蔵の壺
    public int[] mineGetRewardArray = new int[100];

    // アセットロード情報
    public bool[] alreadyAssetLoaded = new bool[50];

    public bool storyAllRead;
    public int latestStoryId;
    public int latestMissionId;

    public bool isShowGuildBattleFirstReward;
    public bool isShowGuildMemberNavi;
    public bool isShowGuildMasterNavi;

    public int countStopWorldNum;

    public bool isNewOpenWorld;

    public int unixTimeDateChange;

    public bool isDateChangeForColosseumDailyReward = false;

    public bool isFirstOpenWeb;

    public int DoorTmpPoint;
    public int DoorQuestID;


    /// <summary>
    /// ギルド報酬の夢のトロフィーがfalseの時に表示させるメタIDを保存用配列
    /// </summary>
    public int[] showGuildTrophyIdArray = new int[100];

    /// <summary>
    /// ガチャ告知バナー表示用
    /// </summary>
    public short[] gachaBannerKey = new short[100];
    public short[] gachaBannerVer = new short[100];
    public bool[] gachaBannerOp = new bool[100];

    /// <summary>
    /// イベント告知バナー用
    /// </summary>
    /// <summary>
    /// New表示するか用
    /// </summary>
    public int[] IsNewEventBannerList = new int[20];
    /// <summary>
    /// 報酬交換済み用
    /// </summary>
    public int[] IsRewardEventBannerList = new int[20];
    /// <summary>
    /// オープニングOP1を再生済か用
    /// </summary>
    public int[] IsNewEventMovieOp1stList = new int[20];
    // <summary>
    /// オープニングOP2を再生済か用
    /// </summary>
    public int[] IsNewEventMovieOp2ndList = new int[20];
    // <summary>
    /// ED演出再生済か判定用
    /// </summary>
    public int[] IsNewEventMovieEdList = new int[20];

    public int[] worldAreaNumArray = new int[50];

    public int[] IsDispEventTopWebViewList = new int[20];
    public int[] IsAlreadyPlayOpeningList = new int[20];

    /// <summary>
    /// キャンペーンWebを表示するか
    /// </summary>
    public bool IsTodayCampiagnWeb;

    public int rookieLastRewardCatrgoryID;
    public int rookieLastRewardCatrgoryAssetValue;
    public int rookieLastRewardCatrgoryAssetNum;

    public int importantInformationId;//最後におさらばしたお知らせ
    public int importantInformationPriority;//最後におさらばしたお知らせ

    public string pushSendCampaignWeekEndTime;

    /// <summary>
    /// 寄せ集めガチャお気に入りのnew
    /// </summary>
    public int versionGachaFooterNew;

    /// <summary>
    /// レイドで一度でもSSRを出したか。
    /// 全フレにSSR革命のポップアップを出したらtrueにする用
    /// </summary>
    public bool isFirstSSRinRaid;
    /// <summary>
    /// 塔ポイント受け取り報酬
    /// </summary>
    public int battleTowerPointReward_Point;//ポイント
    public int battleTowerPointReward_AssetCategoryId;//アイテムカテゴリ
    public int battleTowerPointReward_AssetValue;//アイテムID
    public int battleTowerPointReward_AssetNum;//アイテム数
    public string battleTowerPointReward_DisplayDate;

    public int HomeInfomationLastCount;
    public int HomeMissionClearLastCount;
    public int HomeSocialNewFriendLastCount;
    public int HomeSocialApplicationLastCount;
    public int HomeSocialSolicitationLastCount;
}

/// <summary>
/// リモートマスターデータ
/// </summary>
public class APIRequestRemoteMaster_ShopAumarketPurchasePriceM : APIRequestBase
{
    public override string activityId
    {
        get { return "MA0001"; }
    }
    public override System.Type responseType
    {
        get { return typeof(APIResponseRemoteMaster_ShopAumarketPurchasePriceM); }
    }

    public Dictionary<string, object> versionData;

    public APIRequestRemoteMaster_ShopAumarketPurchasePriceM()
    {
        Dictionary<string, object> work = new Dictionary<string, object>();
        work.Add("shop_aumarket_purchase_price_m", 0);
        versionData = work;
    }
}
/// <summary>
/// リモートマスターデータ
/// </summary>
public class APIResponseRemoteMaster_ShopAumarketPurchasePriceM : APIResponseBase
{
    public ShopAumarketPurchasePriceM masterData;
    public override void PostProc(string activityId)
    {

    }
}
public class ShopAumarketPurchasePriceM : APIResponseBase
{
    public List<ShopAumarketPurchasePriceData> shopAumarketPurchasePriceM;
    public ShopAumarketPurchasePriceM()
    {

    }
}
public class ShopAumarketPurchasePriceData : APIResponseBase
{
    public string productId;
    public int displayPrice;
    public ShopAumarketPurchasePriceData()
    {

    }
}
/// <summary>
/// アクティベーション処理がおわるまえに表示するだけ表示するの処理
/// </summary>
internal class APIRemoteMaster_StartEndTime : APIRequestBase
{
    public override string activityId
    {
        get { return "MA0003"; }
    }
    public override System.Type responseType
    {
        get { return typeof(APIResponseRemoteMaster_StartEndTime); }
    }
    public string tableName;
    public string primaryKey;
    public string primaryId;

    public void AddPrimaryId(int pid)
    {
        if (string.IsNullOrEmpty(primaryId))
        {
            primaryId = pid.ToString();
        }
        else
        {
            primaryId = primaryId + "," + pid.ToString();
        }
    }
}

public class APIResponseRemoteMaster_StartEndTime : APIResponseBase
{
    public List<StartEndTimeM> masterData;

    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.StartEndTimeM = this;
    }
}
public class StartEndTimeM : APIResponseBase
{
    public int primaryId;
    public string displayStartTime;
    public string displayEndTime;
    public string execStartTime;
    public string execEndTime;
    public int forceNotDisplayFlg;
    public int forceNotExecFlg;
    public int displayPriority;
}
/// <summary>
/// リモートマスターデータ
/// </summary>
public class APIRequestRemoteMaster_StepupGachaM : APIRequestBase
{
    public override string activityId
    {
        get { return "MA0001"; }
    }
    public override System.Type responseType
    {
        get { return typeof(APIResponseRemoteMaster_StepupGachaM); }
    }

    public Dictionary<string, object> versionData;

    /// <summary>
    /// ミッションガチャ関係情報
    /// </summary>
    public APIRequestRemoteMaster_StepupGachaM()
    {
        Dictionary<string, object> work = new Dictionary<string, object>();
        work.Add("stepup_gacha_m", 0);
        versionData = work;
    }
}
/// <summary>
/// リモートマスターデータ
/// </summary>
public class APIResponseRemoteMaster_StepupGachaM : APIResponseBase
{
    public StepupGachaM masterData;
    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.StepupGachaM = this;
    }
}
public class StepupGachaM : APIResponseBase
{
    public List<StepupGachaData> stepupGachaM;
}
public class StepupGachaData : APIResponseBase
{
    public int stepupGachaId;
    public int gachaThemeId;
    public int stepNum;
}
public class APIRemoteMaster_WorldEgg : APIRequestBase
{
    public override string activityId
    {
        get { return "MA0001"; }
    }
    public override System.Type responseType
    {
        get { return typeof(APIResponseRemoteMaster_WorldEggM); }
    }

    public Dictionary<string, object> versionData;

    public APIRemoteMaster_WorldEgg()
    {
        Dictionary<string, object> work = new Dictionary<string, object>();
        work.Add("world_egg_m", 0);
        versionData = work;
    }
}
public class APIResponseRemoteMaster_WorldEggM : APIResponseBase
{
    public WorldEggM masterData;
    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.WorldEggM = this;
    }
}
public class WorldEggM : APIResponseBase
{
    public List<uWorldEggListData> worldEggM;
}
public class uWorldEggListData : APIResponseBase
{
    public int worldEggId;
    public int worldQuestId;
    public int eggId;
    public int lot;
}
public class APIRequestRemoteMaster_WorldM : APIRequestBase
{
    public override string activityId
    {
        get { return "MA0001"; }
    }
    public override System.Type responseType
    {
        get { return typeof(APIResponseRemoteMaster_WorldM); }
    }

    public Dictionary<string, object> versionData;

	/// <summary>
	/// ワールド情報
	/// </summary>
    public APIRequestRemoteMaster_WorldM()
    {
        Dictionary<string, object> work = new Dictionary<string,object>();
        work.Add("world_m", 0);
        versionData = work;
    }
}
public class APIResponseRemoteMaster_WorldM : APIResponseBase
{
    public WorldM masterData;
    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.WorldM = this;
    }
}
public class WorldM : APIResponseBase
{
    public List<uWorldListData> worldM;
}
public class APIRequestMetalRushQuestExecute : APIRequestBase
{
    public override string activityId
    {
        get { return "IQ0011"; }
    }

    public override System.Type responseType
    {
        get { return typeof(uMetalRushExecutionData); }
    }

    public int questId;
}
internal class APIRequestMetalRushList : APIRequestBase
{
    public override string activityId
    {
        get { return "IQ0001"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMetalRushQuestList); }
    }
}
public class APIRequestMetalRushMovie : APIRequestBase
{
    public override string activityId
    {
        get { return "IQ0002"; }
    }
    public override System.Type responseType
    {
        get { return null; }
    }

    public int worldMovieId;
}
/// <summary>
/// WorldQuestMovieのリスト
/// </summary>
public class APIRequestMetalRushMovieList : APIRequestBase
{
    public override string activityId
    {
        get { return "IQ0005"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uWorldQuestMovieList); }
    }

    public int worldMovieId;
}
public class APIRequestMetalRushRankingList : APIRequestBase
{
    public override string activityId
    {
        get { return "IQ0201"; }
    }
    public override System.Type responseType
    {
        get { return typeof(APIResponseCommonRankingGuild); }
    }

    public int worldId;
    public int offset;
    public int limit;
}
public class APIRequestMetalRushRankingData : APIRequestBase
{
    public override string activityId
    {
        get { return "IQ0202"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMetalRushRankingDataList); }
    }

    public int worldId;
}
public class APIRequestMetalRushSave : APIRequestBase
{
    public override string activityId
    {
        get
        {
            string result = "IQ0021";
            switch (masterDataManager.questWork.QuestActionType)
            {
                case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
                case uQuestExecutionDataBase.eQuestActionType.EXIT:
                    result = "IQ0021";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:
                    result = "IQ0022";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE:
                    result = "IQ0023";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR:
                    result = "IQ0024";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE_WIN:
                    result = "IQ0031";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE_LOSE:
                    result = "IQ0032";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR:
                    result = "IQ0041";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.QUEST_HILO:
                    result = "IQ0043";
                    break;
            }
            return result;
        }
    }

    public override System.Type responseType
    {
        get { return null; }
    }

    public List<uQuestActionStepListData> stepList;
    public List<uQuestRewardListData> rewardList;
    public int questId;
    public int actionType;
    public int stepCount;
    public int actionData1;
    public int actionData2;
    public int actionData3;
    public string hash;
}
public class APIRequestMetalRushQuestSaveBreak : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "IQ0021"; }
    }
}
public class APIRequestMetalRushQuestSaveLevelUp : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "IQ0022"; }
    }
}
public class APIRequestMetalRushQuestSaveCardChoice : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "IQ0023"; }
    }

    public int actionData1;
}
public class APIRequestMetalRushQuestSaveClear : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "IQ0024"; }
    }

    public List<uQuestRewardListData> rewardList;
}
public class APIRequestMetalRushQuestSaveBossWin : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "IQ0031"; }
    }
    public int actionData1;
    public int actionData2;
    public List<uQuestRewardListData> rewardList;
}
public class APIRequestMetalRushQuestSaveKingEggAppear : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "IQ0041"; }
    }
    public int actionData1;
    public int actionData2;
    public void SetRaidId(int raidId)
    {
        actionData1 = raidId;
    }
    public void SetRaidLevel(int raidLevel)
    {
        actionData2 = raidLevel;
    }
}
/// <summary>
/// HI&LOミニゲームパネルステップ保存処理
/// </summary>
public class APIRequestMetalRushQuestSaveHiAndLo : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "IQ0043"; }
    }

    public int actionData1; //エッグID
    public int actionData2; //Win/Lose
    public string actionData3; //報酬ID

    /** エッグIDセット */
    public void SetEggId(int eggId) { actionData1 = eggId; }
    /** Win/Loseステータスセット */
    public void SetWin(int win) { actionData2 = win; }
    /** 報酬IDセット */
    public void SetrewardId(string reward_id)
    {
        actionData3 = reward_id;
    }
}
/// <summary>
/// 賞金首戦争報酬取得.
/// </summary>
public class APIRequestMetalRushSubjugationReward : APIRequestBase
{
    public override string activityId
    {
        get { return "IQ0103"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMetalRushSubjugationReward); }
    }
}
public class APIRequestMineQuestExecute : APIRequestBase
{
    public override string activityId
    {
        get { return "MQ0011"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMineQuestExecutionData); }
    }
    public int questId;
}
public class APIRequestMineQuestList : APIRequestBase
{
    public override string activityId
    {
        get { return "MQ0001"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMineQuestList); }
    }
}
public class APIRequestMineQuestRewardStatus : APIRequestBase
{
    public override string activityId
    {
        get { return "MQ0003"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMineRewardStatus); }
    }
}
public class APIRequestMineQuestSave : APIRequestBase
{
    public override string activityId
    {
        get
        {
            string result = "MQ0021";
            switch (masterDataManager.questWork.QuestActionType)
            {
                case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
                    result = "MQ0021";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:
                    result = "MQ0022";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE:
                    result = "MQ0023";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.EXIT:
                case uQuestExecutionDataBase.eQuestActionType.TIME_OVER:
                    result = "MQ0072";
                    break;
            }
            return result;
        }
    }
    public override System.Type responseType
    {
        get { return null; }
    }

    public List<uQuestActionStepListData> stepList;
    public int questId;
    public int actionType;
    public int stepCount;
    public string actionData1;
    public int actionData2;
    public int actionData3;
    public string hash;
    public void SetRewardList(List<int> rewardIds)
    {
        if (!RsUtil.IsNullOrEmpty(rewardIds))
        {
            StringBuilder rewardLog = new StringBuilder();
            for (int i = 0; i < rewardIds.Count; ++i)
            {
                rewardLog.Append(rewardIds[i].ToString());
                if (i != rewardIds.Count - 1)
                {
                    rewardLog.Append(",");
                }
            }
            actionData1 = rewardLog.ToString();
        }
    }
}
/// <summary>
/// 壷の中で全滅した場合使用
/// </summary>
public class APIRequestMineQuestSaveBreak : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "MQ0021"; }
    }
}
public class APIRequestMineQuestSaveLevelUp : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "MQ0022"; }
    }
    public string actionData1;
    public void SetRewardList(List<int> rewardIds)
    {
        if (!RsUtil.IsNullOrEmpty(rewardIds))
        {
            StringBuilder rewardLog = new StringBuilder();
            for (int i = 0; i < rewardIds.Count; ++i)
            {
                rewardLog.Append(rewardIds[i].ToString());
                if (i != rewardIds.Count - 1)
                {
                    rewardLog.Append(",");
                }
            }
            actionData1 = rewardLog.ToString();
        }
    }
}
/// <summary>
/// 特殊モンスターなどに遭遇した際に使用
/// </summary>
public class APIRequestMineQuestSaveCardChoice : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "MQ0023"; }
    }
    public string actionData1;
    public void SetRewardList(List<int> rewardIds)
    {
        if (!RsUtil.IsNullOrEmpty(rewardIds))
        {
            StringBuilder rewardLog = new StringBuilder();
            for (int i = 0; i < rewardIds.Count; ++i)
            {
                rewardLog.Append(rewardIds[i].ToString());
                if (i != rewardIds.Count - 1)
                {
                    rewardLog.Append(",");
                }
            }
            actionData1 = rewardLog.ToString();
        }
        else
        {
            actionData1 = string.Empty;
        }
    }
}
/// <summary>
/// 壷の中でタイムオーバーとなった際に使用
/// </summary>
public class APIRequestMineQuestSaveTimeOver : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "MQ0072"; }
    }
    public string actionData1;
    public void SetRewardList(List<int> rewardIds)
    {
        if (!RsUtil.IsNullOrEmpty(rewardIds))
        {
            StringBuilder rewardLog = new StringBuilder();
            for (int i = 0; i < rewardIds.Count; ++i)
            {
                rewardLog.Append(rewardIds[i].ToString());
                if (i != rewardIds.Count - 1)
                {
                    rewardLog.Append(",");
                }
            }
            actionData1 = rewardLog.ToString();
        }
        else
        {
            actionData1 = string.Empty;
        }
    }
}
public class APIRequestMineBeforeQuestExecute : APIRequestBase
{
    public override string activityId
    {
        get { return "BQ0011"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMineBeforeQuestExecutionData); }
    }

    public int questId;

}
public class APIRequestMineBeforeQuestList : APIRequestBase
{
    public override string activityId
    {
        get { return "BQ0001"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMineBeforeQuestList); }
    }
}
public class APIRequestMineBeforeQuestMovie : APIRequestBase
{
    public override string activityId
    {
        get { return "BQ0002"; }
    }
    public override System.Type responseType
    {
        get { return null; }
    }
}
public class APIRequestMineBeforeQuestMovieList : APIRequestBase
{
    public override string activityId
    {
        get { return "BQ0005"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uWorldQuestMovieList); }
    }

    public int worldMovieId;
}
public class APIRequestMineBeforeQuestSave : APIRequestWorldQuestSave
{
    public override string activityId
    {
        get
        {
            string result = "BQ0021";
            switch (masterDataManager.questWork.QuestActionType)
            {
                case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
                case uQuestExecutionDataBase.eQuestActionType.EXIT:
                    result = "BQ0021";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:
                    result = "BQ0022";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE:
                    result = "BQ0023";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR:
                    result = "BQ0042";
                    break;
                case uQuestExecutionDataBase.eQuestActionType.MINE_APPEAR:
                    result = "BQ0071";
                    break;
            }
            return result;
        }
    }
}
public class APIRequestMineBeforeQuestSaveBreak : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "BQ0021"; }
    }
}
public class APIRequestMineBeforeQuestSaveLevelUp : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "BQ0022"; }
    }
}
public class APIRequestMineBeforeQuestSaveCardChoice : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "BQ0023"; }
    }

    public int actionData1;
}
public class APIRequestMineBeforeQuestSaveRareRaidAppear : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "BQ0042"; }
    }
    public int actionData1;
    public int actionData2;

    public void SetRaidId(int raidId)
    {
        actionData1 = raidId;
    }
    public void SetRaidLevel(int raidLevel)
    {
        actionData2 = raidLevel;
    }
}
public class APIRequestMineBeforeQuestSaveMineAppear : APIRequestQuestSaveBase
{
    public override string activityId
    {
        get { return "BQ0071"; }
    }
    public int actionData1;
}
/// <summary>
/// ミッション( task_id = 3 )
/// </summary>
public class APIRequestMissionDailyList : APIRequestBase
{
    public override string activityId
    {
        get { return "MI0403"; }
    }
    public override System.Type responseType
    {
        get { return typeof(APIResponseMissionDailyList); }
    }
}
public class APIResponseMissionDailyList : APIResponseBase
{
    public List<uMissionDailyListData> missionList;
    public override void PostProc(string activityId)
    {

    }
}
public class uMissionDailyListData : uMissionListData
{
    public int dailyMissionId;
    public int dailyMissionCategoryId;

    public override int MissionId
    {
        get { return dailyMissionId; }
    }
}
public class APIRequestMissionDailyRewardReceive : APIRequestBase
{
    public override string activityId
    {
        get { return "MI0402"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMissionRewardList); }
    }

    public int dailyMissionId;
}
public class APIRequestMissionGetRankup : APIRequestBase
{
    public override string activityId
    {
        get { return "MI0111"; }
    }
    public override System.Type responseType
    {
        get { return typeof(APIResponseMissionGetRankup); }
    }
}
public class APIResponseMissionGetRankup : APIResponseBase
{
    public List<APIMissionGetRankupReceive> receiveList;
    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.MissionGetRankup = this;
    }
}
public class APIMissionGetRankupReceive : APIResponseBase
{
    public int normalMissionId;
    public List<APIMissionGetRankupReceiveReward> rewardList;
}
public class APIMissionGetRankupReceiveReward : APIResponseBase
{
    public int normalMissionRewardId;
    public int normalMissionId;
    public masterDataManager.eAssetCategory assetCategoryId;
    public int assetValue;
    public int assetNum;
    public bool prizeReceiveFlg;
    public string prizeMsg;
    public void SetDummy()
    {
        normalMissionRewardId = 1;
        normalMissionId = 1;
        assetCategoryId = masterDataManager.eAssetCategory.CARD;
        assetValue = 1;
        assetNum = 1;
        prizeReceiveFlg = false;
        prizeMsg = "hage";
    }
}
/// <summary>
/// ミッション( task_id = 5 )
/// </summary>
public class APIRequestMissionLimitedList : APIRequestBase
{
    public override string activityId
    {
        get { return "MI0503"; }
    }
    public override System.Type responseType
    {
        get { return typeof(APIResponseMissionLimitedList); }
    }
}
public class APIResponseMissionLimitedList : APIResponseBase
{
    public List<uMissionLimitedListData> missionList;
    public override void PostProc(string activityId)
    {

    }
}
public class uMissionLimitedListData : uMissionListData
{
    public int limitedMissionId;
    public int limitedMissionCategoryId;

    public override int MissionId
    {
        get { return limitedMissionId; }
    }
}
public class APIRequestMissionLimitedRewardReceive : APIRequestBase
{
    public override string activityId
    {
        get { return "MI0502"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMissionRewardList); }
    }

    public int limitedMissionId;
}
public class APIRequestMissionNormalClearCount : APIRequestBase
{
    public override string activityId
    {
        get { return "MI0301"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMissionClearCount); }
    }
}
public class APIRequestMissionNormalDetail : APIRequestBase
{
    public override string activityId
    {
        get { return "MI0103"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMissionNormalDetailList); }
    }

    public int categoryId;
}
public class APIRequestMissionNormalDetailList : APIRequestBase
{
    public override string activityId
    {
        get { return "MI0104"; }
    }
    public override System.Type responseType
    {
        get { return typeof(APIResponseMissionNormalDetailList); }
    }
    public List<int> categoryIds;
}
public class APIResponseMissionNormalDetailList : APIResponseBase
{
    public List<uMissionNormalDetailList> categoryList;
    public override void PostProc(string activityId)
    {
        base.PostProc(activityId);
        masterDataManager.Instance.MissionNormalDetailList = this;
    }
}
public class APIRequestMissionNormalList : APIRequestBase
{
    public override string activityId
    {
        get { return "MI0101"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMissionNormalList); }
    }
}
public class APIRequestMissionNormalRewardReceive : APIRequestBase
{
    public override string activityId
    {
        get { return "MI0102"; }
    }
    public override System.Type responseType
    {
        get { return typeof(uMissionRewardList); }
    }

    public int missionId;
}
public class APIRequestMyAtomCollect : APIRequestBase
{
    public override string activityId
    {
        get { return "AT0001"; }
    }
    public override System.Type responseType
    {
        get { return typeof(APIResponseMyAtomCollect); }
    }
}
public class APIResponseMyAtomCollect : APIResponseBase
{
    public int growMoney;
    public int level;
    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.MyAtomCollect = this;
    }
}
