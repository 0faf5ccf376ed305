/*
 * Holds response types for a guild event member summary, shop exchange history, friend action
 * history, friend campaigns, friend info, friend lists and friend search. Each type with a
 * PostProc override stores itself on masterDataManager.Instance, replacing the previous response
 * of that type. uFriendInfo also keeps a second copy when its request named no target user.
 * uFriendList stores itself in extra slots chosen by activity id, and adds a locally held
 * pending-application count to friendApplicationCount.
 */
using UnityEngine;
using System.Collections.Generic;

/*==========================================================================*/
//--- uEventMetalRushGuile（メタルラッシュ・ギルイベント）
public class uEventMetalRushGuileMemberData : APIResponseBase
{
	public int nowQuestID;
	public int ranking;
	public int kingEggCount;
}

/*==========================================================================*/
//--- uExchangeHistory - 交換履歴一覧 --------------------
public class uExchangeHistory : APIResponseBase
{
	//履歴
	public List<uExchangeHistoryData>				exchangeHistory { get; set; }

	//--------------------------------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
		masterDataManager.Instance.ExchangeHistory = this;
	}
}

/*==========================================================================*/
//--- uExchangeHistoryData - 交換履歴個別データ --------------------
public class uExchangeHistoryData : APIResponseBase
{
	//交換ID
	public int												shopExchangeId { get; set; }
	//交換日
	public string											createTime { get; set; }
	
	//支払い一覧
	public List<uExchangeHistoryAssetData>					assetList { get; set; }
}

public class uExchangeHistoryAssetData : APIResponseBase
{
	/// <summary>
	/// These members are auto-properties, like the others in the exchange history types, while the
	/// remaining response types here use public fields.
	/// </summary>
	public int												shopExchangeDetailId { get; set; }
	public int												shopExchangeId { get; set; }
	public int												exchangeAssetType { get; set; }
	public int												assetCategoryId { get; set; }
	public int												assetValue { get; set; }
	public int												assetNum { get; set; }
}


/*==========================================================================*/
//--- uFriendActionHistory - 行動履歴取得 --------------------
public class uFriendActionHistory : APIResponseBase
{
	/// <summary>
	/// There is no PostProc, so this history is not saved to masterDataManager by this class.
	/// </summary>
	public List<uFriendActionHistoryData>	historyList;		// 行動履歴一覧
}

public class uFriendActionHistoryData : APIResponseBase
{
	public int		friendActionHistoryId;					//行動記録ID
	public int		userId;									//user_id
	public string	nickname;								//ニックネーム
	public int		jobAvatarId;							//最終テーブル分け
	public string	message;								//メッセージ
	public int		isGreet;								//挨拶（0なし　ふつう　１）
	public string	createTime;								//生成日時
	public int		newFlg;									//New表示フラグ
}

/*==========================================================================*/
//--- uFriendCampaignApplication - フレンド・キャンペーン・申請 --------------------
public class uFriendCampaignApplication : APIResponseBase
{
	public bool result = false;									// 申請結果

	public List<uRewardListData> rewardList;					// 報酬一覧
	//-------------------------------------------------
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserFriendCampaignApplication = this;
	}
}

//--- uFriendCampaignApplicationLimit - フレンド・キャンペーン・申請数上限値 --------------------
public class uFriendCampaignApplicationLimit : APIResponseBase
{
	public int applicationLimit = 0;							//申請数上限
	//-------------------------------------------------
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserFriendCampaignApplicationLimit = this;
	}
}

//--- uFriendCampaignApplicationCount - フレンド・キャンペーン・申請数取得 --------------------
public class uFriendCampaignApplicationCount : APIResponseBase
{
	public int applicationCnt = 0;								//申請済人数
	//-------------------------------------------------
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserFriendCampaignApplicationCount = this;
	}
}

// フレンドキャンペーン検索用
public class uFriendCampaignSearch : APIResponseBase
{
	//フレンド一覧
	public List<uFriendListData>	friendList;

	//-------------------------------------------------
	public override void PostProc(string activityId)
	{
		// Uses a slot separate from UserFriendSearch, so a campaign search and a normal friend
		// search do not overwrite each other.
		masterDataManager.Instance.UserFriendCampaignSearch = this;
	}
	
}

/*==========================================================================*/
//--- uFriendInfo - フレンド情報取得 --------------------
public class uFriendInfo : APIResponseBase
{
	public uFriendInfoData friendInfo; // フレンド情報

	//-------------------------------------------------
	public override void PostProc(string activityId)
	{
		// Every friend info response lands in UserFriendInfo, which a lookup of another user
		// therefore replaces.
		masterDataManager.Instance.UserFriendInfo = this;

		// オリジナルコードでのほうを保存
		APIRequestFriendInfo request_ = request as APIRequestFriendInfo;
		// A copy is kept in UserFriendInfoOrigin only when the request is an APIRequestFriendInfo
		// with a null targetUserId. Responses for other users leave that copy unchanged.
		if (request_ != null && request_.targetUserId == null)
		{
			masterDataManager.Instance.UserFriendInfoOrigin = this;
		}
	}
}

public class uFriendInfoData : APIResponseBase
{
	public int friendMaxCount; // フレンド上限数
	public int friendCount; // フレンド設定済数
	public int friendApplicationCount; // 申請数
	public int friendApplicationFreeCount; // 申請可能数
	public int friendApplicationMaxCount; // 申請数上限
	public int friendUnapprovedCount; // 承認待ち数
	public int friendFreeCount; // フレンド追加可能数
	public bool isFriendInviteFlg; // フレンド申請受付フラグ
}

/*==========================================================================*/
//--- uFriendList - フレンド一覧取得 --------------------
public class uFriendList : APIResponseBase
{
	public int friendMaxCount; // フレンド上限数
	public int friendCount; // フレンド設定済数
	public int friendApplicationMaxCount; // 申請数上限
	public int friendUnapprovedMaxCount; // 承認待ち上限数

	private int __friendApplicationCount; // 申請数

	// フレンド申請実行後の人数が更新される前にフレンド一覧を表示した場合に
	// APIレスポンスで上書きされてしまう場合がある。
	// フレンド申請で+1したものをここで保持して上書きを制御する
	public int localFriendApplicationCount;

	public int friendApplicationCount // 申請数
	{
		get {
			// Example: a server count of 4 plus one local increment after sending an application
			// reads as 5 until the next assignment.
			return this.__friendApplicationCount + this.localFriendApplicationCount;
		}
		set {
			// Any assignment, including one from a fresh response, clears the local increment. The
			// new server count then replaces the local figure instead of adding to it.
			this.__friendApplicationCount = value;
			this.localFriendApplicationCount = 0;
		}
	}

	public int friendUnapprovedCount; // 承認待ち数
	public int friendFreeCount; // フレンド追加可能数
	public int friendApplicationFreeCount; // 申請可能数
	public int friendUnapprovedFreeCount; // 承認待ち上限数
	public List<uFriendListData> friendList; // フレンド情報

	//-------------------------------------------------
	public override void PostProc(string activityId)
	{
		// フレンド情報をローカルの静的オブジェクトに保存する
		masterDataManager.Instance.UserFriendList = this;

		// UserFriendList is set on every call. Only an exact match of activityId to "030002" or
		// "030003" also stores the same instance as the apply or unapply list.
		if (activityId == "030002")
		{
			masterDataManager.Instance.UserFriendApplyList = this;
		}
		if (activityId == "030003")
		{
			masterDataManager.Instance.UserFriendUnApplyList = this;
		}
	}

	//-------------------------------------------------
	public override void DumpLog()
	{
		// Only forwards to the base DumpLog and logs nothing of its own.
		base.DumpLog();
	}
}

public class uFriendListData : APIResponseBase
{
	public uUserStatusData userData; // ユーザーデータ
	public List<uUserCard> cardData; // カードデータ
	public int isFavorite; // お気に入りフラグ
	public int isNew; // 最新登録フラグ
	public string createTime; // 生成日時
	public int isBookmark; // ブックマーク状態
	public uUserCardStatus userCardStatus; // 代表カード
	public uFriendListBattleTowerStatusData battleTowerStatus; //バトルタワー情報
}

public class uFriendListBattleTowerStatusData : APIResponseBase
{
	public int rank; // 現在最高階位数
}

/*==========================================================================*/
//--- uFriendSearch - フレンド検索 --------------------
public class uFriendSearch : APIResponseBase
{
	//フレンド一覧
	public List<uFriendListData>	friendList;

	//--------------------------------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
		masterDataManager.Instance.UserFriendSearch = this;
	}
	
}
