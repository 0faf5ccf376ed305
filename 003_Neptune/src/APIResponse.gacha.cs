/*
 * Holds the response types for gacha features: avatar collection, the discharge catalog, free
 * plays, draw history, draw results with bonus and auto-divide data, raid, step-up and avalon
 * status. Each type with PostProc stores itself on masterDataManager.Instance and replaces the
 * last response of that type. uGachaAvatarStatus works out a per-theme owned count and a
 * completion flag from master mapping data. uGachaPlay, uGachaCard and uGachaBonus add read-only
 * properties that scan their reward lists by asset category.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class uGachaAvatar : APIResponseBase
{
	public List<uGachaAvatarStatus>
		avatarList;	// アバター収集状況のカテゴリリスト
	
	//--------------------------------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
        masterDataManager.Instance.GachaAvatar = this;
	}
}


public class uGachaAvatarStatus : APIResponseBase
{
	public int										gachaThemeId;		// アバターガチャのテーマID
    public int										displayAvatarNum;	// このカテゴリのアバター最大画像数
	public int										hasNum;				// すでに入手した画像数（重複除く）

	public List<uGachaAvatarDetail>
		detail;			// 部門毎情報
	//--- ここから端末側で計算したデータを格納
	public int                                      hasNumOnlyThisGacha;    // 画像数（重複除く）
	public bool										Completed;			// このガチャは武具眷録をコンプリート済みか

	//==========================================================================
	// MasterDataを使ってデータ高速化
	protected override void UpdateInstance()
	{
		// コンプリート済みフラグ
		AvatarGachaJobMappingData jobMapping = masterDataManager.Instance.GetAvatarGachaJobMappingData(this.gachaThemeId);
		// When the theme has no mapping data, hasNumOnlyThisGacha and Completed keep their
		// defaults of 0 and false, even if the server's hasNum is higher.
		if (jobMapping != null)
		{
			// データ取得
			List<int> AvatarIdList1 = jobMapping.AvatarIdList1;
			List<int> AvatarIdList2 = jobMapping.AvatarIdList2;
			List<int> AvatarIdList3 = jobMapping.AvatarIdList3;

			int hasNum = 0;
			// detail is iterated without a null check, so it must be present whenever mapping data
			// exists for the theme.
			foreach (uGachaAvatarDetail detailData in this.detail)
			{
				foreach (int avatarId in detailData.avatarList)
				{
					// An id counts if it appears in any of the three mapping lists. The same id
					// listed under two jobs counts twice. Example: job lists {5, 9} and {9}, with
					// 5 and 9 both mapped, give 3.
					if (AvatarIdList1.Contains(avatarId) || AvatarIdList2.Contains(avatarId) || AvatarIdList3.Contains(avatarId))
					{
						hasNum++;
					}
				}
			}
			this.hasNumOnlyThisGacha = hasNum;
			// Example: displayAvatarNum 12 with 12 matching ids gives true. A displayAvatarNum of
			// 0 marks the theme complete with nothing owned.
			this.Completed = (this.hasNumOnlyThisGacha >= this.displayAvatarNum);
		}
	}
}

public class uGachaAvatarDetail : APIResponseBase
{
	public int								jobId;			//職業ID
	public List<int>						avatarList;		//取得済みのアバターID配列
	public int								jobBonusRank;	//職業ボーナス到達ランク
}

//排出先カタログ
public class uGachaDischargeCatalog : APIResponseBase
{
	public List<int>						extendRewardIds;				//報酬ID配列
	
	//--------------------------------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
        masterDataManager.Instance.GachaDischargeCatalog = this;
	}
}

// フリーガチャ定義 - イベント・ウルトラフェスの次で使用された
public class uGachaFreePlay : APIResponseBase
{
	public List<uGachaFreePlayData>
		freeExecThemeList;		//天井キャンペーンが適用されるガチャテーマ情報

	//--------------------------------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
        masterDataManager.Instance.GachaFreePlay = this;
	}
}

public class uGachaFreePlayData : APIResponseBase
{
	public int								gachaThemeId;		//ガチャ独自のテーマID
	public int								allowFreeExecCount;	//今日行われるフリーガチャの残り回数
}
//履歴取得アバター
public class uGachaHistoryAvatar : APIResponseBase
{
    /// <summary>
    /// history is created as an empty list rather than null when the object is constructed.
    /// </summary>
    public List<uGachaHistoryAvatarData>
        history = new List<uGachaHistoryAvatarData>(); //排出結果の配

    //--------------------------------------------------------------------------
    public override void PostProc(string activityId)
    {
        //静的オブジェクトに保存する
        masterDataManager.Instance.GachaHistoryAvatar = this;
    }
}

public class uGachaHistoryAvatarData : APIResponseBase
{
    public int gachaThemeId;
    public int extendRewardId;
    public String createTime;
}

//履歴取得カード
public class uGachaHistoryCard : APIResponseBase
{
    public List<uGachaHistoryCardData> 
        history = new List<uGachaHistoryCardData>(); //排出結果の配

    //--------------------------------------------------------------------------
    public override void PostProc(string activityId)
    {
        //静的オブジェクトに保存する
        masterDataManager.Instance.GachaHistoryCard = this;
    }
}

public class uGachaHistoryCardData : APIResponseBase
{
    public int gachaThemeId;
    public int extendRewardId;
    public int assetCategoryId;
    public int assetValue;
    public int extendRewardIdAvatar;
    public int avatarId;
    public String createTime;
}

//ガチャプレイ
public class uGachaPlay : APIResponseBase
{
	/// <summary>
	/// The result lists start as empty lists and the flag as false, unlike
	/// uGachaAvatarStatus.detail, which has no initialiser.
	/// </summary>
	public bool flgLimitOver = false;   //確定天井に達した場合のフラグ
	public List<uGachaCard>
		hitCard =new List<uGachaCard>();  //カード排出結果の配列

	public List<uGachaAsset> hitItem = new List<uGachaAsset>(); //カード排出アイテムの配列
	public List<uGachaBonus>
		hitBonus =new List<uGachaBonus>();  //ボーナス排出結果の配列
	
	//--------------------------------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
        masterDataManager.Instance.GachaPlay = this;
	}

	/// <summary>
	/// このガチャで手に入れたガチャ専用神器転生ポイント計
	/// </summary>
	public int AutoDecompoManaTotal
	{
		get {
			int manaTotal = 0;
			// Summing stops at the first card with no autoDivide, so later cards add nothing.
			// Example: cards with 10 mana, no divide data, then 5 mana give 10.
			foreach (uGachaCard gCard in this.hitCard) {
				// 自動分解情報がなかったら一旦ストップ
				if (gCard.autoDivide == null) {
					return manaTotal;
				}
				foreach (uGachaAsset divAsset in gCard.autoDivide.divideReward) {
					// Only divided assets in the CARD_GACHA_MANA category add to the total. Every
					// other category is skipped.
					if (divAsset.assetCategoryId == (int) masterDataManager.eAssetCategory.CARD_GACHA_MANA) {
						manaTotal += divAsset.assetNum;
					}
				}
			}
			return manaTotal;
		}
	}

	// ガチャ種類ID
	public enum GACHA_TYPE
	{
		/** 選択なし.0 */
		NONE			= 0,
		/** 通常ガチャ.1 */
		NORMAL			= 1,
		/** レアレシピガチャ.2 */
		RECIPE_R		= 2,
		/** 激レアレシピガチャ.3 */
		RECIPE_RR		= 3,
		/** 超激レアレシピガチャ.4 */
		RECIPE_SR		= 4,
		/** 伝説レシピガチャ.5 */
		RECIPE_SSR		= 5,
		/** 榮銀レイドガチャ.6 */
		RAID_SILVER		= 6,
		/** 黄金レイドガチャ.7 */
		RAID_GOLD		= 7,
	}
}

//カード排出結果
public class uGachaCard : APIResponseBase
{
	
	public int extendRewardId;								//報酬ID
	public List<uGachaAsset>
		rewardList =new List<uGachaAsset>();   //報酬アイテムの配列
	
	public int newGetFlg;									//初取得か, 0：初取得ではない、1：初取得
	/// <summary>
	/// null means this card carries no auto-divide data. AutoDecompoManaTotal checks for exactly
	/// that.
	/// </summary>
	public uGachaAutoDivide autoDivide = null;				//自動分解情報
	public int prizeFlg;									//高額当選フラグ
	public bool charaAvatarFlg = false;						//キャラアバター拡張対象か否か
	public int charaAvatarAnimId = 0;						//排出結果のキャラアバター演出ID
	public int isTypeShot;                                  //スペシャル演出対象アイテムか 0:No, 1:Yes
	public int newExchangeFlg;								//新規交換成果か、0：不可能、1：可能
	public uGachaAutoEvolution autoEvolution = null;		//自動交換情報

    public int BonusAvatarId
    {
        get
        {
            if ( this.rewardList == null )
            {
                return 0;
            }
            // Returns the assetValue of the first MISAKI_BONUS entry. It returns 0 when the list
            // is null or has no such entry. uGachaBonus.BonusAvatarId scans in the same way.
            foreach ( uGachaAsset gAsset in this.rewardList )
            {
                if ( gAsset.assetCategoryId == (int)masterDataManager.eAssetCategory.MISAKI_BONUS )
                {
                    return gAsset.assetValue;
                }
            }
            return 0;
        }
    }
}

//自動分解情報 - 報酬アイテム獲得を分解情報として受け取る。
public class uGachaAutoDivide : APIResponseBase
{
	public List<uGachaAsset>
		divideReward;	// 分解アイテムの配列
}

//自動交換情報 - 報酬アイテム獲得を分解情報として受け取る。
public class uGachaAutoEvolution : APIResponseBase
{
	public List<uGachaAsset>
		needAsset;	// 交換に必要なアイテムの配列
}

//報酬アイテム獲得情報
public class uGachaAsset : APIResponseBase
{
	public int     extendRewardId;				//商品名表示用
	public int     primaryKey;					//api側レスポンスには無し（クライアント側で付与）
	public int     primaryId;					//api側レスポンスには無し（クライアント側で付与）

	public int     prizeMessage;                //ガチャ高額当選報酬か？(1or0)
	public int     assetCategoryId;             //アセットカテゴリID
	public int     assetValue;					//ガチャ専用神器転生ポイント時（基本１固定、ロイヤルのみ2００）
	public int     assetNum;					//数量
}

// ボーナス排出結果
public class uGachaBonus : APIResponseBase
{
	public int     extendRewardId;				//商品名表示用
	public int     bonusLevel;					//ボーナスレベル（初期値：0、ボーナス抽選で99以上ならボーナスゲーム突入の権利）
	public int     decideFlg;					//ボーナス結果フラグ（0：これから、1：確定）
	public int     bonusFlg;					//ボーナス結果（0：排出なし、1：排出あり）

	public List<uGachaAsset> rewardList=new List<uGachaAsset>(); 	//報酬アイテムの配列

    /// <summary>
    /// ボーナス報酬のアバターIDを返す　無い場合は0
    /// </summary>
    public int BonusAvatarId
    {
        get
        {
            if ( this.rewardList == null )
            {
                return 0;
            }
            foreach ( uGachaAsset gAsset in this.rewardList )
            {
                if ( gAsset.assetCategoryId == (int)masterDataManager.eAssetCategory.MISAKI_BONUS )
                {
                    return gAsset.assetValue;
                }
            }
            return 0;
        }
    }

	/// <summary>
	/// ボーナスが確定したか
	/// </summary>
	public bool IsDecide
	{
		get {
			// Any nonzero decideFlg counts as decided, not only 1.
			return (this.decideFlg != 0)? true : false;
		}
	}

	/// <summary>
	/// ボーナスが当たったか
	/// </summary>
	public bool IsBonus
	{
		get {
			// Any nonzero bonusFlg counts as a hit, in the same way as IsDecide.
			return (this.bonusFlg != 0)? true : false;
		}
	}
}

public class uGachaRaid : APIResponseBase {
	public bool playedTodayFlg;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.GachaRaid = this;
	}
}

//--- uGachaStepUp - ガチャステップアップ情報取得 --------------------
public class uGachaStepUp : APIResponseBase
{
	public uGachaStatus status;

	public uGachaNextPlay nextPlay;

	//--------------------------------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
        masterDataManager.Instance.GachaStepUp = this;
	}
}

//--- uGachaAvalon - アヴァロンガチャ用のステータスを追加 --------------------
public class uGachaAvalon : APIResponseBase 
{
	public uGachaStatus status;
	public List<uGachaStatus> gachaThemeList;

	//--------------------------------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
        masterDataManager.Instance.GachaAvalon = this;
	}

	//--------------------------------------------------------------------------
	// ステップアップガチャテーマ用のステータス取得
	public uGachaStatus GetGachaStatus(int themeId) {
		// A null or empty list returns null, the same result Find gives when no theme matches, so
		// callers handle a single "not found" case.
		if (gachaThemeList == null || gachaThemeList.Count == 0) {
			return null;
		} else {
			return gachaThemeList.Find(x => x.gachaThemeId == themeId);
		}
	}

}

// 特定テーマのアヴァロンガチャ用の結果返却のみ
public class uGachaAvalonStatus : APIResponseBase 
{
	/// <summary>
	/// Carries one theme's status without gachaThemeList and has no PostProc, so it is not stored
	/// on masterDataManager.
	/// </summary>
	public uGachaStatus status;
}


public class uGachaStatus : APIResponseBase
{
	public int gachaThemeId;
	public int loopNum;
	public int stepNum;
}

public class uGachaNextPlay : APIResponseBase
{
	public int playCount;
}
