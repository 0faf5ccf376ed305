/*
 * Requests banners for the places set in displayPlaceBit and hands the reply to shared state.
 * eBannerIndex numbers the places from 0 and eBannerType turns each index into a one-bit flag; the
 * place list in the request notes follows the same order, so its n-th bit is index n - 1. Each row
 * class adds read-only helpers that derive flags from its generic display fields.
 */
using System;
using System.Collections.Generic;

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestSystemBannerList : APIRequestBase
{
	public override string  activityId { get { return "000600"; } }
	public override Type    responseType { get { return typeof( APIResponseSystemBannerList ); } }

	// 配信する表示場所のビットで検索します。www1.systemBannerList.displayPlaceBitの各ビットと論理積をとり、
	//一致するデータを返却します。
	//1ビット目　HOMEバナーフラグ
	//2ビット目　EVENTページ
	//3ビット目　フレンド専門ページ
	//4ビット目　滅龍クエスト
	//5ビット目　半期クエスト
	//6ビット目　ギルド専門ページ
	//7ビット目　月の覇者トップバナー
	//8ビット目　魔鉱戦トップバナー
	//9ビット目　剣闘祭開催中トップバナー
	//10ビット目　サル探しトップバナー
	//11ビット目　おつかいトップバナー
	//12ビット目　メタルラッシュトップバナー
	//13ビット目　捕獲ページバナー
	//14ビット目　AP回復バナー
	public int displayPlaceBit;
}

/***********************************************
/* レスポンス
/**********************************************/
public class APIResponseSystemBannerList : APIResponseBase
{
    /// <summary>
    /// Zero-based place positions; inserting or reordering an entry shifts every later flag in
    /// eBannerType, since each flag is 1 shifted by its index.
    /// </summary>
    public enum eBannerIndex
    {
        HOME = 0,          // ホームバナー
        EVENT_LIST,        // イベントページ
        SOCIAL,            // フレンドページ
        QUEST_MODE,        // 滅龍クエスト
        QUEST_HARF,        // 半期クエスト
        GUILD,             // ギルドページ
        FULLMOON_TOP,      // トップ「月の覇者」バナー
        MINE_TOP,          // トップ「魔鉱戦」バナー
        JOKER_TOP,         // トップ「剣闘祭」バナー
        MONKEY_TOP,        // トップ「サル探し」バナー
        ERRAND_TOP,        // トップ「おつかい」バナー
        METALRUSH_TOP,     // トップ「メタルラッシュ」バナー
        CAPTURE_LIST,      // 捕獲リストバナー
        AP_RECOVERY,       // AP回復バナー
    };

    /// <summary>
    /// Marked [Flags], so values combine with | and print as comma-separated names: HOME | GUILD is
    /// 1 + 32 = 33.
    /// </summary>
    [Flags]
    public enum eBannerType
    {
        /// <summary>
        /// Index 0 gives 1; the last entry, AP_RECOVERY at index 13, gives 1 &lt;&lt; 13 = 8192.
        /// </summary>
        HOME                    = 1 << (int)eBannerIndex.HOME,
        EVENT_LIST              = 1 << (int)eBannerIndex.EVENT_LIST,
        SOCIAL                  = 1 << (int)eBannerIndex.SOCIAL,
        QUEST_MODE              = 1 << (int)eBannerIndex.QUEST_MODE,
        QUEST_HARF              = 1 << (int)eBannerIndex.QUEST_HARF,
        GUILD                   = 1 << (int)eBannerIndex.GUILD,
        FULLMOON_TOP            = 1 << (int)eBannerIndex.FULLMOON_TOP,
        MINE_TOP                = 1 << (int)eBannerIndex.MINE_TOP,
        JOKER_TOP               = 1 << (int)eBannerIndex.JOKER_TOP,
        MONKEY_TOP              = 1 << (int)eBannerIndex.MONKEY_TOP,
        ERRAND_TOP              = 1 << (int)eBannerIndex.ERRAND_TOP,
        METALRUSH_TOP           = 1 << (int)eBannerIndex.METALRUSH_TOP,
        CAPTURE_LIST            = 1 << (int)eBannerIndex.CAPTURE_LIST,
        AP_RECOVERY             = 1 << (int)eBannerIndex.AP_RECOVERY,
    }

    public List<APIResponseSystemBannerListData>   bannerList;
    public int              loginNum;

    /// <summary>
    /// Assigns this whole reply to the shared SystemBannerList, so that value becomes whatever the
    /// latest banner request returned, whichever places it asked for.
    /// </summary>
    public override void PostProc( string activityId )
    {
		// バナー情報を更新
		masterDataManager.Instance.SystemBannerList = this;
    }
}

public class APIResponseSystemBannerListData : APIResponseBase
{
    /// <summary>
    /// static readonly rather than const, so other code reads these ids at run time instead of
    /// compiling them in.
    /// </summary>
    public static readonly int BANNER_ID_FRIEND_CRYSTAL = 11;
    public static readonly int BANNER_ID_FRIEND_MISSION = 12;

    /// <summary>
    /// 新人フレンド募集キャンペーンかどうかを取得する
    /// </summary>
    public bool IsRookieFriendCampaign
    {
        get {
            // Compares eventId with the literal 72; every other id, including 0 when unset, gives
            // false.
            return eventId == 72;
        }
    }

    /// <summary>
    /// イベントバナーになっているかどうかを取得する
    /// </summary>
    public bool IsEventBanner
    {
        get
        {
            // Any positive displayData3 marks an event banner; 0, the default, and negative values
            // do not.
            return displayData3 > 0;
        }
    }

    /// <summary>
    /// 回数を表示させるかどうか
    /// </summary>
    public bool IsShowCount
    {
        get
        {
            // Tests bit 0 of displayData5: 5 (binary 101) has it and shows the count, 4 (binary
            // 100) does not.
            return (displayData5 & (int)BANNER_ATTR.COUNT) > 0;
        }
    }

    /// <summary>
    /// No.7 displayData5で利用するバナー属性
    /// </summary>
    private enum BANNER_ATTR
    {
        /// <summary>
        /// Only bit 0 is defined, so other bits of displayData5 play no part in IsShowCount.
        /// </summary>
        COUNT = 1 << 0,   // 回数
    }


	public int bannerId;					
	public string listBody;			
	public int eventId;					
	public int loginBonusId;				
	public int loginBonusGroupId;
	public string webViewPath;
	public int gachaThemeId;
	public int categoryType;
	public int displayPlaceBit;
	public int undisplayType;
	public int displayPriority;
	public int version;
	public string createTime;
	public int createUserId;
	public string updateTime;
	public int updateUserId;
	public int deleteFlg;
	public int extendStartEndTimeId;
	public string tableName;
	public string primaryKey;
	public int primaryId;
	public string displayStartTime;
	public string displayEndTime;
	public string execStartTime;
	public string execEndTime;
	public int forceNotDisplayFlg;								//!< 強制非表示フラグ	0:強制非表示ではない、1:強制非表示とする
	public int forceNotExecFlg;									//!< 強制受付不可フラグ	0:強制受付不可ではない、1:強制受付不可とする
	public int redirectId;										//!< リダイレクトID
	public int displayData1;									//!< 表示データ１
	public int displayData2;									//!< 表示データ２
	public int displayData3;									//!< 表示データ３
	public int displayData4;									//!< 表示データ４
	public int displayData5;									//!< 表示データ５
	public string externalBrowserUrl;
	public string description;
	public int bannerType;					//!< バナー種別 (3:ストーリー、7:ガチャ)
	public string bannerUrl;
	public int bannerPlacement;
	/// <summary>
	/// Declared long, wider than the int gachaThemeId field, so it can hold values beyond int
	/// range.
	/// </summary>
	public long val1;						//!< ガチャバナーではガチャテーマID
	public int val2;						//!< ガチャバナーのバージョン
	public int adjustType;					//!< 1:boostEndDateTime で表示を終える
	/// <summary>
	/// Unlike the string time fields, this is a DateTime and stays DateTime.MinValue until
	/// something sets it.
	/// </summary>
	public DateTime boostEndDateTime;
}
