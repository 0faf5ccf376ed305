/*
 * Static helpers for the Avalon War event screens. They read event state from
 * masterDataManager.Instance.AvalonWarTop (world status, world list, next rewards) and from the
 * user's item data, and turn it into numbers, strings, background music and widget updates. Most
 * getters fall back to 0, null, false or an empty value when the response or one of its parts is
 * missing. UpdateCurrentQuest must run after AvalonWarTop is loaded, because it fills the static
 * area and quest fields that CurrentQuest, CurrentArea and the progress and priority getters read.
 * The SetUI methods fill labels and start texture loads, and return the coroutines so callers can
 * wait on them.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class UIAvalonWar
{
    /// <summary>
    /// Outcome read from the saved purification response by ResultChange; FAULT is 0, so it is the
    /// enum's default value.
    /// </summary>
    public enum RESUlT
    {
        FAULT = 0,
        SUCCESS,
        PERFECT,
    }
    //=========================================================
    /// <summary>アバロンウォーショップタイプ</summary>
    public static uShopList ShopData;

    /// <summary>
    /// Both fields stay null until UpdateCurrentQuest has run with a loaded AvalonWarTop, and each
    /// call overwrites them.
    /// </summary>
    private static uAreaListData CurrentAreaData;
    private static uQuestListData CurrentQuestData;

    // アイテムID
    private const int ITEM_ID_HOLY_WATER_FREE = 120;
    /// <summary>
    /// The paid holy-water item backs the paid icon, HolyWaterNum and HolyWaterMax; the free item
    /// is used only for its icon.
    /// </summary>
    private const int ITEM_ID_HOLY_WATER = 121;
    private const int ITEM_ID_GACHA_STONE = 122;
    //=========================================================
    public static void SetUIFooter(UIPanel panelFooter)
    {
        // With no footer panel nothing is created, including the back button.
        if (panelFooter == null)
        {
            return;
        }

        //タップやリボルバーボタン
        UIPartsPocoSystem.Create(panelFooter, true);

        //共通ボタン
        UIPartsCommonBack back = UIPartsCommonBack.Create(panelFooter, false);

        // ログインボーナス開放時専用
        back.ForceSetButton("UIScreenLoginBonus", 1);
    }
   
    /// <summary>
    /// Each widget argument is optional, and a missing widget is skipped through Unity's
    /// object-to-bool check. reward is read only for the texture and the reward label, so it may be
    /// null only when both are absent. The returned list holds at most the one texture-load
    /// coroutine.
    /// </summary>
    public static List<Coroutine> SetUIPointInfo(UILabel labelPoint, int point, UILabel labelRestPoint, int restPoint,
        UITexture texureReward, UILabel labelReward, uRewardListData reward)
    {
        List<Coroutine> coroutineList = new List<Coroutine>();

        // ポイント
        if (labelPoint)
        {
            labelPoint.text = UISupporter.GetGeneralString(point);
        }

        // あと何
        if (labelRestPoint)
        {
            labelRestPoint.text = UISupporter.GetGeneralString(restPoint);
        }

        // 報酬テクスチャ
        if (texureReward)
        {
            // The load is asynchronous, so the coroutine goes into the list for the caller to
            // yield on.
            Coroutine coroutine = AssetSupport.LoadTextureAsync(texureReward,
                reward.AssetCategoryId, reward.AssetValue, reward.AssetNum,
                true, true);
            coroutineList.Add(coroutine);
        }

        // 報酬名
        if (labelReward)
        {
            labelReward.text = AssetSupport.GetAssetNameAndNum(reward.AssetCategoryId, reward.AssetValue, reward.AssetNum);
        }

        return coroutineList;
    }

    /// <summary>
    /// Fills the count label and then starts both icon loads, free first. Only non-null coroutines
    /// are added, so the list holds zero to two entries.
    /// </summary>
    public static List<Coroutine> SetUIHolyWaterInfo(UITexture textureHolyWaterPay, UITexture textureHolyWaterFree,
        UILabel labelHolyWaterNum, int holyWaterNum)
    {
        List<Coroutine> coroutineList = new List<Coroutine>();

        if (labelHolyWaterNum)
        {
            labelHolyWaterNum.text = UISupporter.GetGeneralString(holyWaterNum);
        }

        // 聖水（無料）
        Coroutine coroutineFree = SetUIHolyWaterFree(textureHolyWaterFree);
        if (coroutineFree != null)
        {
            coroutineList.Add(coroutineFree);
        }

        // 聖水（有償）
        Coroutine coroutine = SetUIHolyWaterPay(textureHolyWaterPay);
        if (coroutine != null)
        {
            coroutineList.Add(coroutine);
        }

        return coroutineList;
    }

    /// <summary>
    /// Returns null when no texture is given, which lets SetUIHolyWaterInfo drop it from its list.
    /// </summary>
    public static Coroutine SetUIHolyWaterPay(UITexture textureHolyWaterPay)
    {
        if (textureHolyWaterPay)
        {
            // 聖水（有償）
            return AssetSupport.LoadTextureAsync(textureHolyWaterPay,
                                                 masterDataManager.eAssetCategory.ITEM, 
                                                 ITEM_ID_HOLY_WATER,
                                                 0,
                                                 true, true);
        }

        return null;
    }

    public static Coroutine SetUIHolyWaterFree(UITexture textureHolyWaterFree)
    {
        if (textureHolyWaterFree)
        {
            // 聖水（無料）
            return AssetSupport.LoadTextureAsync(textureHolyWaterFree,
                                                 masterDataManager.eAssetCategory.ITEM,
                                                 ITEM_ID_HOLY_WATER_FREE,
                                                 0,
                                                 true, true);
        }

        return null;
    }

    public static void PlayBgmTop()
    {
        // The music key is chosen by IsExtra and crossfaded over 1.0 seconds.
        string key = "AVALON_WAR_TOP_NORMAL";
        if (IsExtra)
        {
            key = "AVALON_WAR_TOP_EXTRA";
        }

		SoundManager.BgmCrossFadeSimple(key, 1.0f, true );
    }

    /// <summary>聖水交換のダイアログを表示する</summary>
    public static void OnClick_HolyWaterPay()
    {
        RsGUIManager.ReqDialog<UIDialogAvalonWarExchangeTop>("AvalonWar/UIDialogAvalonWarExchangeTop",
                                                             true);
    }
    //=========================================================
    private static APIResponseAvalonWarTop AvalonWarTop
    {
        // The response is read on every access, so all getters reflect the most recently loaded
        // top data.
        get
        {
            return masterDataManager.Instance.AvalonWarTop;
        }
    }

    private static uWorldStatus WorldStatus
    {
        get
        {
            // Returning null here lets IsExtra, ExtraLoopNum and AvalonWarPoint fall back to false
            // or 0.
            if( AvalonWarTop == null )
            {
                return null;
            }
            
            return AvalonWarTop.worldStatus;
        }
    }

	public static int MovieId
	{
		get
		{
			// Returns the next movie id to play, or 0 when none is due. The entry with id 100001
			// wins while it is unwatched. The entry with id 100002 is checked only after that and
			// only in extra mode. For example, with 100001 watched, IsExtra true and 100002
			// unwatched, the result is 100002.
			List<uWorldMovieListData> movieList = masterDataManager.Instance.UserWorldQuestMovieList.movieList;
			// 未視聴の通常版のデータ
			uWorldMovieListData normal = movieList.Find(x => x.worldMovieId == 100001);
			if( !normal.watchedFlg )
			{
				return normal.worldMovieId;
			}
			
			// 通常版視聴済みの場合
			// かつ エクストラMAPのクエストをクリアしている場合
			// かつ まだ未視聴のエクストラ版のデータ
			if( IsExtra ) {
				uWorldMovieListData extra  = movieList.Find(x => x.worldMovieId == 100002);
				if( !extra.watchedFlg )
				{
					return extra.worldMovieId;
				}
			}
			return 0;
		}
	}
    //=========================================================
    /// <summary>現在のクエストデータ</summary>
    public static uQuestListData CurrentQuest
    {
        get
        {
            return CurrentQuestData;
        }
    }

    /// <summary>現在のエリアデータ</summary>
    public static uAreaListData CurrentArea
    {
        get
        {
            return CurrentAreaData;
        }
    }

    /// <summary>現在位置更新</summary>
    public static void UpdateCurrentQuest()
    {
        // Without top data the cached area and quest keep their previous values.
        if (AvalonWarTop == null)
        {
            return;
        }

        // 最後に選ばれたクエスト
        uWorldListData worldListData;
        int nowAreaDisplayPriority;
        int nowQuestDisplayPriority;
        int nowMovieDisplayPriority;
        // The current area is written straight into the static field through the out parameter.
        // The world and the three display priorities are not used.
        uQuestListData quest = APISupport.CurrentQuest(AvalonWarTop.worldList, out worldListData, out CurrentAreaData
        , out nowAreaDisplayPriority, out nowQuestDisplayPriority, out nowMovieDisplayPriority);
        CurrentQuestData = quest;
    }

    /// <summary>エクストラモードか</summary>
    public static bool IsExtra
    {
        get
        {
            if (WorldStatus == null)
            {
                return false;
            }
			
            return WorldStatus.isExtra;
        }
    }

    /// <summary>エクストラループ回数</summary>
    private static int ExtraLoopNum
    {
        get
        {
            if (WorldStatus == null)
            {
                return 0;
            }
            
            return WorldStatus.loopNum;
        }
    }
    public static string ExtraLoopNumString
    {
        get
        {
            // The loop count is formatted by NumberDisp.ConvNum with the arguments 4, false,
            // false.
            return NumberDisp.Instance.ConvNum(ExtraLoopNum, 4, false, false);
        }
    }

    /// <summary>イベントポイント</summary>
    public static int AvalonWarPoint
    {
        get
        {
            if (WorldStatus == null)
            {
                return 0;
            }
            
            return WorldStatus.point;
        }
    }
    public static string AvalonWarPointString
    {
        get
        {
            return UISupporter.GetGeneralString(AvalonWarPoint);
        }
    }

    /// <summary>聖水の数</summary>
    public static int HolyWaterNum
    {
        get
        {
            // GetUserItem returning null means the user holds none, so 0 is reported.
            uUserItemListData userItem = masterDataManager.Instance.GetUserItem(ITEM_ID_HOLY_WATER);
            if (userItem == null)
            {
                return 0;
            }
            
            return userItem.itemLife;
        }
    }
    public static string HolyWaterNumString
    {
        get
        {
            return UISupporter.GetGeneralString(HolyWaterNum);
        }
    }

    public static int HolyWaterMax
    {
        get
        {
            ItemData itemData = masterDataManager.Instance.GetItemData(ITEM_ID_HOLY_WATER);
            if (itemData == null)
            {
                return 0;
            }

            return itemData.ItemLifeMax;
        }
    }

    public static int NeedHolyWaterNumForPurification
    {
        get
        {
            // A fixed cost of one holy water for each purification.
            return 1;
        }
    }

    /// <summary>ガチャの石の数</summary>
    public static int GachaStoneNum
    {
        get
        {
            uUserItemListData userItem = masterDataManager.Instance.GetUserItem(ITEM_ID_GACHA_STONE);
            if (userItem == null)
            {
                return 0;
            }
            
            return userItem.itemLife;
        }
    }
    public static string GachaStoneNumString
    {
        get
        {
            return UISupporter.GetGeneralString(GachaStoneNum);
        }
    }

	// ワールドリスト(アバロン)
	private static uWorldListData WorldList
    {
        get
        {
            // Only the first world in the list is used for the event period.
            if (AvalonWarTop == null || AvalonWarTop.worldList == null || AvalonWarTop.worldList.Count <= 0)
            {
                return null;
            }
            
            return AvalonWarTop.worldList[0];
        }
    }

    /// <summary>イベント開始日時</summary>
    private static System.DateTime StartTime
    {
        get
        {
            // A default DateTime is returned when there is no world, and TryParse also leaves the
            // default when parsing fails.
            System.DateTime result = new System.DateTime();
            if (WorldList == null)
            {
                return result;
            }

            System.DateTime.TryParse(WorldList.execStartTime, out result);
            return result;
        }
    }

    /// <summary>イベント終了日時</summary>
    public static System.DateTime EndTime
    {
        get
        {
            System.DateTime result = new System.DateTime();
            if (WorldList == null)
            {
                return result;
            }

            System.DateTime.TryParse(WorldList.execEndTime, out result);
            return result;
        }
    }

    
    public static System.TimeSpan RestTime
    {
        get
        {
            // With no user time, the span is int.MaxValue ticks, about 214.7 seconds. Otherwise it
            // is EndTime minus the user's time, which is negative once the end has passed.
            System.TimeSpan restTime = new System.TimeSpan(int.MaxValue);
            uTime time = masterDataManager.Instance.UserTime;
            if( time )
            {
                restTime = UIAvalonWar.EndTime - time.DateTime;
            }

            return restTime;
        }
    }

    /// <summary>イベント最終日</summary>
    public static bool IsEventLastDay
    {
        get
        {
            uTime time = masterDataManager.Instance.UserTime;
            if (time == null)
            {
                return false;
            }
            //日付だけ判定
            System.DateTime current = time.DateTime;
            System.DateTime endTime = UIAvalonWar.EndTime;

            // Only the calendar date is compared, so any time of day on the end date counts as the
            // last day.
            if (current.Year == endTime.Year &&
                current.Month == endTime.Month &&
                current.Day == endTime.Day)
            {
                return true;
            }

            return false;
        }
    }
    /// <summary>イベント受付中か</summary>
    public static bool IsEventOpen
    {
        get
        {
            uTime time = masterDataManager.Instance.UserTime;
            if (time == null)
            {
                return false;
            }
            System.DateTime current = time.DateTime;
            var endTime = UIAvalonWar.EndTime;

            // The comparison is strict, so the event counts as closed at exactly EndTime.
            return current < endTime;
        }
    }

    /// <summary>イベント期間</summary>
    public static string StartEndTimeText
    {
        get
        {
            // Both times are formatted by GetDateStringMDH and joined with " 〜 ".
            return UISupporter.GetDateStringMDH(UIAvalonWar.StartTime)
                            + " 〜 " + UISupporter.GetDateStringMDH(UIAvalonWar.EndTime);
        }
    }

    public static int RestPoint
    {
        get
        {
            if (AvalonWarTop == null || AvalonWarTop.nextPointReward == null)
            {
                return 0;
            }
            
            // needPoint of the next point reward is shown as the points still needed.
            return AvalonWarTop.nextPointReward.needPoint;
        }
    }

    /// <summary>次のポイント報酬</summary>
    public static uRewardListData NextPointReward
    {
        get
        {
            if (AvalonWarTop == null || AvalonWarTop.nextPointReward == null || AvalonWarTop.nextPointReward.rewardList == null
                || AvalonWarTop.nextPointReward.rewardList.Count <= 0)
            {
                return null;
            }
            
            // Only the first reward of the next point reward is exposed.
            return AvalonWarTop.nextPointReward.rewardList[0];
        }
    }

    /// <summary>次のクエスト報酬</summary>
    public static uRewardListData NextStageReward
    {
        get
        {
            if (AvalonWarTop == null || AvalonWarTop.nextQuestReward == null)
            {
                return null;
            }
            
            return AvalonWarTop.nextQuestReward.rewardList[0];
        }
    }

	/// <summary>今のQuestの進捗.</summary>
    public static int NowQuestProgress
	{
		get
		{
			if( CurrentQuestData == null )
			{
				return 0;
			}
			return CurrentQuestData.progress;
		}
	}

    /// <summary>今のステージ番号</summary>
    public static int NowStagePriority
    {
        get
        {
            // Extra mode has no stage numbering, so 0 is reported whatever area is cached.
            if (IsExtra)
            {
                return 0;
            }
            
            if (CurrentAreaData == null)
            {
                return 0;
            }
            
            return CurrentAreaData.displayPriority;
        }
    }

    /// <summary>今のクエスト番号</summary>
    public static int NowQuestPriority
    {
        get
        {
            if (IsExtra)
            {
                return 0;
            }
            
            if (CurrentQuestData == null)
            {
                return 0;
            }
            
            return CurrentQuestData.displayPriority;
        }
    }

    /// <summary>今のクエスト名</summary>
    public static string NowQuestName
    {
        get
        {
            if (IsExtra)
            {
                return "";
            }
            
            // For example, area priority 3 and quest priority 2 give "3-2".
            return NowStagePriority + "-" + NowQuestPriority;
        }
    }

    /// <summary>浄化のAPIの結果</summary>
    public static RESUlT ResultChange
    {
        get
        {
            var data = masterDataManager.Instance.AvalonWarSavePurification;
            if (data == null)
            {
                // With no saved purification response, PERFECT is reported.
                return RESUlT.PERFECT;
            }

            return data.Result;
        }
    }

    /// <summary>催しが出現するか</summary>
    public static bool IsAppearIdo(int questId)
    {
        //遭遇性影イベントかどうか
        if (!UISupporter.IsExistBossQuest(questId))
        {
            // True only when the quest has a boss, its quest and area data are found, Avalon data
            // is loaded, and the area is the last one of the first world.
            return false;
        }

        //アバロン以外は召喚しない
        var data = UISupporter.GetQuestData(questId);
        if (data == null)
        {
            return false;
        }

        int areaId = data.worldAreaId;
        var areaData = UISupporter.GetAreaListDataForAreaId(areaId);
        if (areaData == null)
        {
            return false;
        }

        int displayPriority = areaData.displayPriority;

        //アバロンワールドがない場合
        if (AvalonWarTop == null || AvalonWarTop.worldList == null)
        {
            return false;
        }
        //表示順が最後のエリアならbossに遭遇することにする
        int count = AvalonWarTop.worldList[0].areaList.Count;
        // For example, a world with 5 areas matches only the area whose displayPriority is 4.
        return count - 1 == displayPriority;
    }
}
