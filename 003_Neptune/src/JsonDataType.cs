using System;
using System.Collections.Generic;
using UnityEngine;

public class uRaidbossHistoryData : uRaidbossData
{
	/// <summary>
	/// 撃破したユーザー
	/// </summary>
	public uRaidbossUserData defeatUser = null;

	/// <summary>
	/// オーナーユーザー
	/// </summary>
	public uRaidbossUserData ownerUser = null;

	/// <summary>
	/// 討伐勝利回数 （マネー獲得回数）
	/// </summary>
	public int defeatWinCount = 0;

	public int userRaidbossHistoryId = 0;
}

public class uRaidbossHistoryPlatinaData : APIResponseBase
{
	public int platinaRaidbossId = 0;

	public eAttackType attackType = eAttackType.None;

	public int chainNum = 0;

	public string createTime;

	public string createDate;

	public enum eAttackType : int
	{
		None = 0,
		Success = 1,
		GreatSuccess = 2,
	}
}

/// <summary>
/// ユーザレイドボス一覧
/// </summary>
public class uUserRaidbossList : APIResponseBase
{

	/// <summary>
	/// 倒したレイドボスの情報一覧
	/// </summary>
	public uRaidbossProgressData			raidbossProgressData	= null;

	/// <summary>
	/// レアレイドボスイベント情報
	/// </summary>
	public uRaidbossEventData 				rareRaidbossEvent		= null;

	/// <summary>
	/// レアレイドボスの進捗情報
	/// </summary>
	public uRaidbossInfoProgressData 		rareRaidbossProgressData = null;

	/// <summary>
	/// レイドボスのリスト
	/// </summary>
	public uRaidbossListData					raidbossList = null;

	public override void PostProc(string activityId)
	{
		// The last reply received replaces the shared instance; earlier lists are not merged in.
		masterDataManager.Instance.UserRaidbossList = this;
	}
}

/// <summary>
/// レアレイドボスイベント情報
/// </summary>
public class uRaidbossEventData : APIResponseBase
{

	/// <summary>
	/// レアレイドボスイベントID
	/// </summary>
	public int rareRaidbossEventId = 0;
	/// <summary>
	/// レアレイドボスイベント名
	/// </summary>
	public string rareRaidbossEventName;
	/// <summary>
	/// レアレイドボスイベントで使用される挑戦回数を増やすアイテムのアイテムID
	/// </summary>
	public int gachaPointItemId = 0;
	/// <summary>
	/// 出現率　小数点2位まで有効
	/// </summary>
	public int encountLot = 0;
	/// <summary>
	/// オールナイトイベントの場合1　オールナイトイベント以外は0
	/// </summary>
	public bool allKnightFlg = false;
	/// <summary>
	/// 演出時間
	/// </summary>
	public string openTime;
	/// <summary>
	/// クエスト挑戦開始時間
	/// </summary>
	public string startTime;
	/// <summary>
	/// クエスト挑戦終了時間
	/// </summary>
	public string endTime;
	/// <summary>
	/// 締め処理時間
	/// </summary>
	public string closeTime;
	/// <summary>
	/// 0:選択されていない 1:演出中　2:クエスト挑戦中 3:すべてのレアレイドボスを倒した 
	/// </summary>
	public int status = 0;
	/// <summary>
	/// 敵全滅の数
	/// </summary>
	public int allKnightDefeatCount = 0;
}

/// <summary>
/// レイドボスリスト
/// </summary>
public class uRaidbossListData : APIResponseBase
{
	/// <summary>
	/// 特別な楽園
	/// </summary>
	public uUserRaidListCategory areaRaidList = null;

	/// <summary>
	/// レアイベント
	/// </summary>
	public uUserRaidListCategory rareRaidList = null;

	/// <summary>
	/// 満月のミニクエスト
	/// </summary>
	public uUserRaidListCategory fullmoonRaidList = null;

	/// <summary>
	/// 派生クエスト
	/// </summary>
	public uUserRaidListCategory deriveRaidList = null;

	/// <summary>
	/// プラチナレイド
	/// </summary>
	public uUserPlatinaRaidData platinaRaid = null;

}

/// <summary>
/// レイドボスリスト　カテゴリと発生するの判定フラグ
/// </summary>
public class uUserRaidListCategory : APIResponseBase
{
	
	/// <summary>
	/// 自分が討伐者のレイドリスト
	/// </summary>
	public List<uUserRaidListData> 		ownerRaidboss = null;

	/// <summary>
	/// 自分が協力者のレイドボスリスト
	/// </summary>
	public List<uUserRaidListData> 		assistRaidboss = null;

	/// <summary>
	/// CPUのレイドボスリスト
	/// </summary>
	public List<uUserRaidListData> 		cpuRaidboss = null;

	/// <summary>
	/// イベントで発生することがある時の条件
	/// </summary>
	public int							isRaidbossAppear;
}

/// <summary>
/// レイドリストの個別データ
/// </summary>
public class uUserRaidListData : uRaidbossData
{
	/// <summary>
	/// 対象者のユーザー情報
	/// </summary>
	public uRaidbossUserData				userData = null;
}

/// <summary>
/// プラチナレイドリスト
/// </summary>
public class uUserPlatinaRaidData : APIResponseBase
{	
	/// <summary>
	/// プラチナレイドボスのスケジュールID
	/// </summary>
	public int			platinaRaidbossScheduleId;

	/// <summary>
	/// プラチナレイドボスグループID
	/// </summary>
	public int			platinaRaidbossGroupId;

	/// <summary>
	/// プラチナレイドボスID
	/// </summary>
	public int			platinaRaidbossId;

	/// <summary>
	/// クエスト開始時間
	/// </summary>
	public string		startTime;

	/// <summary>
	/// クエスト終了時間
	/// </summary>
	public string		endTime;

	/// <summary>
	/// レイドボス登場の告知時間
	/// </summary>
	public int			reminderTimeStart;

	/// <summary>
	/// レイドボス消滅の告知時間
	/// </summary>
	public int			reminderTimeEnd;

	/// <summary>
	/// すでに挑戦したかどうか
	/// </summary>
	public bool			alreadyAttack;

	/// <summary>
	/// チェイン数
	/// </summary>
	public int			chainNum;
}

/// <summary>
/// ユーザーレイドボス進行状況
/// </summary>
public class uUserRaidbossProgress : APIResponseBase
{
	/// <summary>
	/// 倒したユーザーレイドボスの進捗状況
	/// </summary>
	public List<uRaidbossProgressData>	raidbossProgressData = null;

	/// <summary>
	/// レアレイドボスの進捗状況
	/// </summary>
	public uRareRaidProgressData			rareRaidData = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserRaidbossProgress = this;
	}
}

public class uRaidbossProgressData : APIResponseBase
{
	/// <summary>
	/// ユーザーレイドボスのID
	/// </summary>
	public int raidbossId = 0;
	
	/// <summary>
	/// レイドボス撃破の勝利回数
	/// </summary>
	public int winCount = 0;
	
	/// <summary>
	/// ヘルプの勝利回数
	/// </summary>
	public int helpWinCount = 0;
	
	/// <summary>
	/// 全討伐の回数
	/// </summary>
	public int totalWinCount = 0;
}

public class uRareRaidProgressData : APIResponseBase
{
	/// <summary>
	/// レアレイドボスリーグID
	/// </summary>
	public int rareRaidbossLeagueId = 0;

	/// <summary>
	/// 与えたダメージ量
	/// </summary>
	public int maxFirstDamage = 0;

	/// <summary>
	/// 累計のレイド獲得ポイント
	/// </summary>
	public int raidPointTotal = 0;

	/// <summary>
	/// 全滅の回数
	/// </summary>
	public int allKnightDefeatCount = 0;

}

public class uUserRaidBossOccurrence : APIResponseBase 
{
	
	/// <summary>
	/// 演出通知フラグ
	///   デバイスに表示するか判定するためのフラグ
	///   -1:不明(収穫なし)
	///   0:そのまま再起動検知可能、もしくはパーティ送信でステップ通過
	///   1:パーティ送信加算無しで演出表示
	///   2:パーティ送信加算ありで演出表示
	/// </summary>
	public int isAnyRaidbossAppear;
	
	public int cpuRaidbossBattleFlg;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserRaidbossOccurrence = this;
	}
}
public class uUserSearch : APIResponseBase 
{
	public List<uFriendListData> userList = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserSocialSearch = this;
	}
}

[Serializable]
public class uUserStatus : APIResponseBase 
{
	public uUserStatusData			playerInfo = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserStatus = this;
	}
}

[Serializable]
public class uUserStatusData : APIResponseBase 
{
	/// <summary> ユーザーID </summary>
	public int		userId;
	/// <summary> ユーザーコード </summary>
	public string	userCode;
	/// <summary> レベル </summary>
	public int		level;
	/// <summary> ニックネーム </summary>
	public string	nickname;
	/// <summary> ディスクリプション </summary>
	public string	description;

	/// <summary> 最終ログイン（yyyy-MM-dd hh:mm:ss） </summary>
	public string	lastLoginTime;

	/// <summary>
	/// 最終ログイン時間表示（yyyy年MM月dd日 hh:mm）
	/// </summary>
	public string	loginTime;

	/// <summary>
	/// 最終ログイン時間非表示（yyyyMMddhhmm相当）
	/// </summary>
	public int		loginTimeSort;

	public uJobListData jobData = null;

	public uUserCardStatus userCardStatus = null;

	public ValueMisc	jobMasterBonus=null;
	public ValueMisc	levelUpBonus=null;

	/// <summary>
	/// リマインダーポイント
	/// </summary>
	public int reminderPoint = 0;

	/// <summary>
	/// クリスタル
	/// </summary>
	public int crystal = 0;

	/// <summary>
	/// 無料クリスタル
	/// </summary>
	public int crystalFree = 0;

	/// <summary>
	/// AP
	/// </summary>
	public int stamina = 0;

	/// <summary>
	/// 最大AP
	/// </summary>
	public int staminaMax = 0;

	/// <summary>
	/// BP
	/// </summary>
	public int bp = 0;

	/// <summary>
	/// 最大BP
	/// </summary>
	public int bpMax = 0;

	/// <summary>
	/// ユーザーステータス
	/// </summary>
	/// <value>The Ap.</value>
	public int Ap	{
		get	{
			// Once the stored recovery time has passed, the value is reported as full without
			// reading the server's stamina field.
			if( StaminaRecoveryTime <= System.DateTime.Now ){
				return staminaMax;
			}
			// Remaining seconds until full stamina. One tick is 100 ns, so 10,000,000 ticks is one
			// second; the integer division drops any part-second.
			int sec = System.Convert.ToInt32((StaminaRecoveryTime.Ticks-System.DateTime.Now.Ticks)/10000000);
			// The check above already returns when the time is not in the future, so this clamp
			// only guards the tick arithmetic.
			if( sec<0 ){
				sec = 0;
			}
			// Each missing point takes ApUnitRecoverySeconds, and rounding up counts a
			// part-recovered point as still missing. Example: staminaMax 100, 95 s left, 60 s per
			// point gives ceil(1.58) = 2, so 98.
			int res = staminaMax - (int)Mathf.Ceil((float)sec/(float)masterDataManager.Instance.ApUnitRecoverySeconds);
			// res can exceed staminaMax only if ApUnitRecoverySeconds is negative. A zero value
			// makes the float division infinite before the int cast.
			if( res>staminaMax ){
				res = staminaMax;
			}
			return res;
		}
	}

	/// <summary>
	/// ユーザーステータス
	/// </summary>
	/// <value>The Bp.</value>
	public int Bp	{
		get	{
			// A passed recovery time means full BP, whatever the bp field last held.
			if( BpRecoveryTime <= System.DateTime.Now ){
				return bpMax;
			}
			// Same tick-to-second conversion as Ap: 10,000,000 ticks per second, truncated.
			int sec = System.Convert.ToInt32((BpRecoveryTime.Ticks-System.DateTime.Now.Ticks)/10000000);
			if( sec<0 ){
				sec = 0;
			}
			// BP mirrors AP but uses BpUnitRecoverySeconds. Example: bpMax 5, 300 s left, 120 s
			// per point gives ceil(2.5) = 3, so 2.
			int res = bpMax - (int)Mathf.Ceil((float)sec/(float)masterDataManager.Instance.BpUnitRecoverySeconds);
			if( res>bpMax ){
				res = bpMax;
			}
			return res;
		}
	}

	/// <summary> 次のAP回復まで（秒） </summary>
	public int		recovery;
	/// <summary> 次のBP回復まで（秒） </summary>
	public int		bpRecovery;

	public int		exp;
	public int		gamemoney;
	public int		friendPoint;
	public int		friendLimitMax;
	public int		userCardCount;
	public int		cardMaxCount;
	/// <summary> 攻撃デッキ上限 </summary>
	public int attackDeckMaxCost = 0;

	/// <summary> 守備デッキ上限 </summary>
	public int defenseDeckMaxCost = 0;

	public int		weaponEquipNum;
	public int		armorEquipNum;
	public int		gamePlayTime;
	public int		loginCount;
	public int		teamId;
	public int		requestingTeamId;

	/// <summary> アビリティ装備可能数（アクション用） </summary>
	public int commandAbilityNum;

	/// <summary> アビリティ装備可能数（サポート用） </summary>
	public int supportAbilityNum = 0;

	/// <summary>
	/// ニックネームが無料で変更可能になるまで時間
	/// </summary>
	public int nicknameFreeChangeReminderTime = 0;

	/// <summary>
	/// ニックネームが無料で変更可能かどうか
	/// </summary>
	public int nicknameFreeChangeFlg = 0;

	/// <summary> 初回登録（yyyy-MM-dd hh:mm:ss） </summary>
	public string	createTime;

	/// <summary> Apの回復時間 </summary>
	public System.DateTime StaminaRecoveryTime;

	/// <summary> Bpの回復時間 </summary>
	public System.DateTime BpRecoveryTime;

	/// <summary> 誕生日 </summary>
	public string	birthDay;

	public uUserBatteTowerStatusData battleTowerStatus = null;

	public uUserProfile.eAssistRaidState freeAssistFrequency;

	public uRaidbossProgressData raidbossProgressData = null;

	public uLeaderEquipment	leaderEquipment = null;

	/// <summary>
	/// インスタンス更新
	/// </summary>
	protected override void UpdateInstance()
	{
		// A missing nickname is replaced with a fixed label followed by the user id, so later
		// display code always gets text.
		if(string.IsNullOrEmpty(nickname))
		{
			nickname = "ユーザー" + userId;
		}

		// Apの回復時間
		if(this.stamina == this.staminaMax)
			this.StaminaRecoveryTime = System.DateTime.Now;
		else if( this.recovery > 0 )
			this.StaminaRecoveryTime = System.DateTime.Now.AddSeconds(this.recovery);
		
		// Bpの回復時間
		if(this.bp == this.bpMax)
			this.BpRecoveryTime = System.DateTime.Now;
		else if( this.bpRecovery > 0 )
			this.BpRecoveryTime = System.DateTime.Now.AddSeconds(this.bpRecovery);

	}

	public override void DumpLog()
	{
		base.DumpLog();
	}
}

public class uUserCardStatus : APIResponseBase 
{
	/// <summary>
	/// ユーザー番号
	/// </summary>
	public int userId = 0;

	/// <summary>
	/// 基本攻撃力
	/// </summary>
	public int baseAttack = 0;

	/// <summary>
	/// 基本防御力
	/// </summary>
	public int baseDefense = 0;

	/// <summary>
	/// クラスレベルによる能力補正値
	/// </summary>
	public int jobLevelBonus = 0;

	/// <summary>
	/// トータル攻撃力
	/// </summary>
	public int totalAttack = 0;

	/// <summary>
	/// トータル防御力
	/// </summary>
	public int totalDefense = 0;

	/// <summary>
	/// 現在のステータス
	/// </summary>
	public int totalStatus = 0;

	/// <summary>
	/// 設定可能最大ステータス
	/// </summary>
	public int maxTotalStatus = 0;

	public override void DumpLog()
	{
		base.DumpLog();
	}
}

public class uUserBatteTowerStatusData : APIResponseBase 
{
	public int rank = 0;  // ランク
}

public class uLeaderEquipment : APIResponseBase 
{
	public int				leaderAttackCardId;
	public int				leaderDefenseCardId;
}
public class uUserTimeline : APIResponseBase 
{
	public List<uUserTimelineData> timeLine = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserTimeline = this;
	}
}

public class uUserTimelineList : APIResponseBase 
{
	public List<uUserTimelineData> timeLineList = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserTimelineList = this;
		// The stored instance is logged right after assignment. It is the same object as this.
		masterDataManager.Instance.UserTimelineList.DumpLog();
	}
}

public class uUserTimelineData : APIResponseBase 
{
	/// <summary>
	/// 種別
	/// </summary>
	public int category = 0;

	/// <summary>
	/// 既読フラグ付与IDのID
	/// </summary>
	public int id = 0;

	/// <summary>
	/// メッセージ
	/// </summary>
	public string message;

	/// <summary>
	/// リダイレクトID
	/// </summary>
	public int redirectId = 0;

	/// <summary>
	/// 数
	/// </summary>
	public int count = 0;

	/// <summary>
	/// ソートキー
	/// </summary>
	public string sortKey;

	/// <summary>
	/// 重要度·1~3
	/// </summary>
	public int priority = 0;

	/// <summary>
	/// 作成時間
	/// </summary>
	public string createTime;

	/// <summary>
	/// 未読/既読同じ場合は0、未読だけの場合は1、既読だけの場合は2
	/// </summary>
	public int isNew = 0;

	/// <summary>
	///  yyyy/MM/dd hh:mmの数値表現 ソート順に使用される値
	/// </summary>
	public string createTimeStr;

}

public class uUserTimelineHistory : APIResponseBase
{

	public List<uUserTimelineHistoryData> historyList = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserTimelineHistory = this;
		masterDataManager.Instance.UserTimelineHistory.DumpLog();
	}
}

public class uUserTimelineHistoryData : APIResponseBase 
{
	/// <summary>
	/// ユーザー履歴ID
	/// </summary>
	public int userActionHistoryId = 0;

	/// <summary>
	/// ユーザーID
	/// </summary>
	public int userId = 0;

	/// <summary>
	/// ニックネーム
	/// </summary>
	public string nickname;

	/// <summary>
	/// ジョブアバターID
	/// </summary>
	public int jobAvatarId = 0;

	/// <summary>
	/// イベントタイプ
	/// </summary>
	public int actionType = 0;

	/// <summary>
	/// 拡張オブジェクト	
	/// </summary>
	public List<object> extra = null;

	/// <summary>
	/// 起きた時間
	/// </summary>
	public string createTime;

	/// <summary>
	/// メッセージ
	/// </summary>
	public string message;

}

/// <summary>
/// 取得した警告メッセージ
/// </summary>
public class udialogWarningList : APIResponseBase
{
	/// <summary>
	/// 警告メッセージ
	/// </summary>
	public List<uDialogWarningDetail>		warninglist = null;

	/// <summary>
	/// 追加
	/// </summary>
	/// <param name="_warningData">Warning data.</param>
	public void Add<T>( T _warningData ) where T : uDialogWarningDetail
	{
		// This throws if warninglist was not filled by the reply, since the field starts as null.
		this.warninglist.Add(_warningData);
	}
	/// <summary>
	/// Gets the asset data.
	/// </summary>
	/// <returns>The asset data.</returns>
	/// <param name="_rewardList">Reward list.</param>
	public static uWarningAssetData GetAssetData<T>( List<T> _rewardList ) where T : uDialogWarningDetail
	{
		uWarningAssetData assetData = new uWarningAssetData();
		assetData.Add<T>( _rewardList );

		return assetData;
	}
	/// <summary>
	/// Gets the asset data.
	/// </summary>
	/// <returns>The asset data.</returns>
	public uWarningAssetData GetAssetData()
	{
		// This builds a fresh uWarningAssetData from the current warninglist on every call.
		return GetAssetData( warninglist );
	}

}

/// <summary>
/// 警告メッセージ本体
/// </summary>
public class uDialogWarningDetail : APIResponseBase
{
	/// <summary>
	/// タイプ
	/// </summary>
	public int							type;		
	/// <summary>
	/// エラーメッセージ
	/// </summary>
	public string						message;	
	/// <summary>
	/// 詳細
	/// </summary>
	public uWarningMessageDetail		detail;
}

/// <summary>
/// 警告メッセージ詳細
/// </summary>
public class uWarningMessageDetail : APIResponseBase
{
	/// <summary>
	/// カテゴリID
	/// </summary>
	public masterDataManager.eAssetCategory		assetCategoryId;

	/// <summary>
	/// 対象値
	/// </summary>
	public int									assetValue;
	
	/// <summary>
	/// 対象数(カード、アイテムは個数、お金は金額、ジョブ、装備能力枠増加は増減値、取得カテゴリがジョブの場合は、1で成功して0で失敗する。)
	/// </summary>
	public int									assetNum;

	/// <summary>
	/// 報酬の名前
	/// </summary>
	/// <returns>The reward name.</returns>
	public string GetRewardName()
	{
		// For categories that look up master data, an id that is not found gives an empty string.
		// Fixed categories give a fixed label.
		switch( assetCategoryId )
		{
			case masterDataManager.eAssetCategory.NONE:
			{
				return "なし";
			}
			case masterDataManager.eAssetCategory.CARD:
			{
				CardData card = masterDataManager.Instance.GetCardData(this.assetValue);
				if(card != null)
					return card.Name;

				// 見つからない場合	
				return string.Empty;
			}
			case masterDataManager.eAssetCategory.MONEY:
			{
				return "マナ";
			}
			case masterDataManager.eAssetCategory.ITEM:
			{
				ItemData item = masterDataManager.Instance.GetItemData(this.assetValue);
				if(item != null)
					return item.ItemTitle;

				// 見つからない場合	
				return string.Empty;
			}
			case masterDataManager.eAssetCategory.FRIEND_POINT:
			{
				return "フレンドポイント";
			}	
			case masterDataManager.eAssetCategory.JOB:
			{

				JobData job = masterDataManager.Instance.GetJobData(this.assetValue);
				if(job != null)
					return job.JobName;
				
				// 見つからない場合	
				return string.Empty;
			}
			case masterDataManager.eAssetCategory.TEAM_POINT:
			{
				return "チームマネー";
			}
			case masterDataManager.eAssetCategory.EQUIP_LIMIT:
			{
				return "武具装備可能数";
			}
			case masterDataManager.eAssetCategory.ABILITY_LIMIT:
			{
				// For ABILITY_LIMIT, assetValue picks the slot kind: 1 for action, 2 for support.
				// Any other value gives an empty string.
				if( this.assetValue == 1 ){
					// アビリティ装備可能数（アクション用）
					return "アクションマテリアルスロット数";

				}else if( this.assetValue == 2 ){
					return "サポートマテリアルスロット数";
				}

				return string.Empty;
			}
			case masterDataManager.eAssetCategory.AVATAR:
			{
				JobAvatarData avatar = masterDataManager.Instance.GetJobAvatarData(this.assetValue);
				if(avatar != null)
					return avatar.JobAvatarTitle;
				
				// 見つからない場合	
				return string.Empty;
			}
			case masterDataManager.eAssetCategory.EXP:
			{
				return "経験値";
			}
			case masterDataManager.eAssetCategory.STAR_PIECE:
			{
				return "クリスタル";
			}
			case masterDataManager.eAssetCategory.CARD_LIMIT:
			{
				return "カード所持上限";
			}
			case masterDataManager.eAssetCategory.ABILITY:
			{
				AbilityData ability = masterDataManager.Instance.GetAbilityData(this.assetValue);
				if(ability != null)
					return ability.AbilityTitle;

				// 見つからない場合	
				return string.Empty;
			}
			// Categories not listed fall back to the same label as NONE.
			default:
				return "なし";
		}
	}
}

/// <summary>
/// ウォーニング用リワードデータ
/// </summary>
public class uWarningAssetData
{

	/// <summary>
	/// カードリスト
	/// </summary>
	public List<uWarningAssetCardData> cardList = new List<uWarningAssetCardData>();

	/// <summary>
	/// アイテムリスト
	/// </summary>
	public List<uWarningAssetItemData> itemList = new List<uWarningAssetItemData>();	
	
	/// <summary>
	/// マネー
	/// </summary>
	public int money;

	/// <summary>
	/// フレンドポイント
	/// </summary>
	public int friendPoint;	

	/// <summary>
	/// 追加
	/// </summary>
	/// <param name="_list">List.</param>
	public void Add<T>( List<T> _list )  where T : uDialogWarningDetail
	{
		// Each detail goes through the single-item Add, so money and friend points add up across
		// the list.
		_list.ForEach(Add);
	}

	/// <summary>
	/// 追加
	/// </summary>
	/// <param name="_data">Data.</param>
	public void Add<T>( T _data ) where T : uDialogWarningDetail
	{
		// Only CARD, MONEY, ITEM and FRIEND_POINT are collected; other categories are ignored. A
		// null detail throws.
		switch(_data.detail.assetCategoryId)
		{
			case masterDataManager.eAssetCategory.CARD:
				// Each card detail becomes its own entry. Duplicate card ids are not merged; they
				// are listed separately.
				uWarningAssetCardData cardData = new uWarningAssetCardData();
				cardData.data = masterDataManager.Instance.GetCardData(_data.detail.assetValue);
				cardData.num = _data.detail.assetNum;
				this.cardList.Add(cardData);
				break;
			case masterDataManager.eAssetCategory.MONEY:
				// Money from several details is summed. Example: two MONEY details of 100 and 250
				// give money = 350.
				this.money += _data.detail.assetNum;
				break;
			case masterDataManager.eAssetCategory.ITEM:
				uWarningAssetItemData itemData = new uWarningAssetItemData();
				itemData.data = masterDataManager.Instance.GetItemData(_data.detail.assetValue);
				itemData.num = _data.detail.assetNum;
				this.itemList.Add(itemData);
				break;
			case masterDataManager.eAssetCategory.FRIEND_POINT:		
				this.friendPoint += _data.detail.assetNum;
				break;
		}
	}

}

/// <summary>
/// BATTLE結果のカード報酬詳細用
/// </summary>
public class uWarningAssetCardData
{
	/// <summary>
	/// カード所有数
	/// </summary>
	public int num;
	
	/// <summary>
	/// マスター情報
	/// </summary>
	public CardData data = response_BASE.CreateInstanceMethod<CardData>(null);		
}


/// <summary>
/// BATTLE結果のアイテム報酬詳細用
/// </summary>
public class uWarningAssetItemData
{
	/// <summary>
	/// アイテム所有数
	/// </summary>
	public int num;
	
	/// <summary>
	/// マスター情報
	/// </summary>
	public ItemData data = response_BASE.CreateInstanceMethod<ItemData>(null);		
}

public class uWorldQuestList : APIResponseBase
{
	public List<uWorldListData>		worldList = null;
	public List<uWorldMovieListData>		movieList = null;
	public uWorldStatus				worldStatus = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserWorldQuestList = this;
		masterDataManager.Instance.UserWorldQuestList.DumpLog();
	}
}

public class uWorldQuestMovieList : APIResponseBase
{
	public List<uWorldMovieListData>		movieList = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserWorldQuestMovieList = this;
	}
}

public class uWorldListData : APIResponseBase
{
	public enum eWorldType
	{
		NONE = -1
		, TUTORIAL
		, WORLD
		, ALIENWORLD
	}

	public int		worldId;
	public int		needWorldId;
	public string	name;
	public string	description;
	public string	worldCategory;
	public eWorldType displayData1;
	public string	displayData2;
	public string	displayData3;
	public int		displayData4;
	public int		displayData5;
	public int		displayPriority;
	public int		extendStartEndTimeId;
	public string	displayStartTime;
	public string	displayEndTime;
	public string	execStartTime;
	public string	execEndTime;

	public int		forceNotDisplayFlg;		//	0などの場合は、表示

	public int		forceNotExecFlg;		//	0などの場合は、実施条件をクリアしているかに依存する
	public bool		achievementFlg;			//	true:クリア済み
	public bool		lockingFlg;				//	true:ロック中

	public int		version;				//	バージョン

	public string	createTime;				//	登録日時
	public int		createUserId;			//	登録ユーザーID
	public string	updateTime;				//	更新日時
	public int		updateUserId;			//	更新ユーザーID
	public int		deleteFlg;				//	削除フラグ

	public List<uAreaListData>	areaList = null;

	/// <summary>
	/// WorldType is an alias that reads the server's displayData1 field.
	/// </summary>
	public eWorldType WorldType {
		get	{
			return displayData1;
		}
	}
	/// <summary>
	/// The area count is carried in displayData4.
	/// </summary>
	public int AreaNum {
		get	{
			return displayData4;
		}
	}

}

public class uAreaListData : APIResponseBase {
	public int		worldAreaId;	//	エリアID
	public int		worldId;
	public int		needAreaId; 	//	前提エリアID
	public string	name;
	public string	description;
	public uWorldListData.eWorldType displayData1;
	public int		displayData2;
	public int		displayData3;
	public string	displayData4;
	public string	displayData5;
	public int		displayPriority;			//	優先度
	public bool		achievementFlg;				//	true:クリア済み
	public bool		lockingFlg;					//	true:ロック中
	public int		version;						//	バージョン
	public string	createTime;					//	登録日時
	public int		createUserId;				//	登録ユーザーID
	public string	updateTime;					//	更新日時
	public int		updateUserId;				//	更新ユーザーID
	public int		deleteFlg;					//	削除フラグ

	public List<uQuestListData>		questList = null;	

	/// <summary>
	/// For an area, displayData2 carries the raid boss id and displayData3 the stage number.
	/// </summary>
	public int RaidbossId {
		get	{
			return displayData2;
		}
	}
	public int StageNum {
		get	{
			return displayData3;
		}
	}
}

public class uQuestListData : APIResponseBase {
	public int		worldQuestId;		//	クエストID
	public int		worldAreaId;		//	エリアID
	public int		needAp;				//	必要AP
	public int		needQuestId;		//	前提クエストID
	public int		needStepNum;		//	前提ステップ番号
	public int		expMin;				//	獲得予想経験値: EXP 最小
	public int		expMax;				//	獲得予想経験値: EXP 最大
	public int		moneyMin;			//	獲得予想マネー: マネー 最小
	public int		moneyMax;			//	獲得予想マネー: マネー 最大
	public string	name;				//	クエスト名
	public string	description;		//	クエスト概要
	public uWorldListData.eWorldType displayData1;
	public int		displayData2;
	public int		displayData3;
	public int		displayData4;
	public int		displayData5;
	public int		displayData6;
	public int		displayData7;
	public int		displayData8;
	public int		displayData9;
	public int		displayPriority;		//	優先度
	public bool		achievementFlg;			//	true:クリア済み
	public bool		lockingFlg;				//	true:ロック中
	public int		progress;				//	進捗現在値
	public int		version;				//	バージョン
	public string	createTime;				//	登録日時
	public int		createUserId;			//	登録ユーザーID
	public string	updateTime;				//	更新日時
	public int		updateUserId;			//	更新ユーザーID
	public int		deleteFlg;				//	削除フラグ

	/// <summary>
	/// The stage id is carried in the quest's displayData9.
	/// </summary>
	public int StageId {
		get	{
			return displayData9;
		}
	}
}

public class uWorldMovieListData : APIResponseBase {
	public int		worldMovieId;		//	映像ID
	public int		worldQuestId;		//	クエストID
	public string	name;				//	映像名
	public string	description;		//	映像説明
	public string	displayTiming;		//	表示タイミング
	public int		displayPriority;		//	優先度
	public bool		watchedFlg;				//	true:視聴済み
	public int		displayData1;
	public int		version;				//	バージョン
	public string	createTime;				//	登録日時
	public int		createUserId;			//	登録ユーザーID
	public string	updateTime;				//	更新日時
	public int		updateUserId;			//	更新ユーザーID
	public int		deleteFlg;				//	削除フラグ

	/// <summary>
	/// displayData1 equal to 1 marks the opening movie; any other value does not.
	/// </summary>
	public bool IsWorldOpMovie {
		get	{
			return displayData1 == 1;
		}
	}

}

/// <summary>
/// user_world_status内のカラムstep_jsonを処理するために作成
/// Jsonをパースする際に、ルートオブジェクトにキーがないと処理できないので作成。
/// ルートもList配列化する方法がわからなかったので、stepJsonだけList配列にする
/// </summary>
public class StepJsonList {
	public List<StepJsonData> jsonDataList;
}

/// <summary>
/// Member names use snake_case so they match the keys inside stepJson as the deserializer reads
/// them.
/// </summary>
public class StepJsonData
{
	public int quest_id;
	public int step_num;
	public int is_clear;
}

public class uWorldStatus : APIResponseBase {
	//	ワールドステータスID
	public int worldStatusId;
	//	ユーザーID
	public int userId;
	//	クエストID
	public int worldQuestId;
	//	ステップ番号
	public int stepNum;
	//	ステップ詳細情報Json文字列
	public string stepJson;
	public int loopNum;
	public int openFlg;
	public int point;
	public int pointTmp;
	public bool isExtra;
	//	登録日時
	public string createTime;
	//	登録ユーザーID
	public int createUserId;
	public string createActivityId;
	//	更新日時
	public string updateTime;
	//	更新ユーザーID
	public int updateUserId;
	public string updateActivityId;
	//	削除フラグ
	public int deleteFlg;

	//	ステップ詳細情報Jsonをオブジェクトに変換したプロパティ
	public StepJsonList StepJson {
		get {
			// An empty or null stepJson gives null, so callers must handle a null StepJsonList.
			if (RsUtil.IsNullOrEmpty(stepJson)) return null;

			//jsonDataListのないデータをパースしようとすると、エラーとなる。
			string parseJson = "{\"jsonDataList\":" + stepJson + "}";

			LogHelper.LogWarning(parseJson);

			StepJsonList jsonData = null;
			// A parse failure is logged, and the getter returns null instead of throwing. Every
			// read parses the string again.
			try {
				jsonData = JsonFx.Json.JsonReader.Deserialize<StepJsonList>(parseJson);
			} catch (Exception e) {
				LogHelper.LogWarning(e.ToString());
			}
			return jsonData;
		}
	}

	public uWorldStatus() {}
}

/// <summary>
/// ジョブアバター処理
/// </summary>
public class ujobAvatarExchangeList : APIResponseBase
{
	public List<ujobAvatarExchangeListData>		jobAvatarExchangeList = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserJobAvatarFlgList = this;
	}
}

/// <summary>
/// ジョブアバターID毎のフラグ
/// </summary>
public class ujobAvatarExchangeListData : APIResponseBase
{
	public int							jobAvatarId;		//	ジョブアバターID		
	public int							exchangeFlg;		//	交換フラグ	
}

/// <summary>
/// アセットバンドルのバージョン情報
/// </summary>
public class AssetBundleVersionInfo : LocalBaseData
{
	private string m_oStrFileName;
	private int m_nVersionNo;
	private string m_oStrSaveType;
	private string m_oStrSaveDirectory;
	/// <summary>
	/// Initializes a new instance of the <see cref="AssetBundleVersionInfo"/> class.
	/// </summary>
	public AssetBundleVersionInfo() : base()
	{
		m_oStrFileName = string.Empty;
		m_nVersionNo = 0;
		m_oStrSaveType = string.Empty;
		m_oStrSaveDirectory = string.Empty;

	}

	/// <summary>
	/// Initializes a new instance of the <see cref="AssetBundleVersionInfo"/> class.
	/// </summary>
	/// <param name="strName">String name.</param>
	/// <param name="ver">Ver.</param>
	public AssetBundleVersionInfo(string strName, int ver, string strType, string strDirectory) : base()
	{
		m_oStrFileName = strName;
		m_nVersionNo = ver;
		m_oStrSaveType = strType;
		m_oStrSaveDirectory = strDirectory;
	}
    /// <summary>
    /// Gets or sets the name of the file.
    /// </summary>
    /// <value>The name of the file.</value>
    public string FileName
    {
        get { return m_oStrFileName; }
        set { m_oStrFileName = value; }
    }
    /// <summary>
    /// AssetBundleName is a second name for the same field as FileName. Setting either one changes
    /// both.
    /// </summary>
    public string AssetBundleName {
        get { return m_oStrFileName; }
        set { m_oStrFileName = value; }
    }
    /// <summary>
    /// Gets or sets the no of the version.
    /// </summary>
    /// <value>The no of the version.</value>
    public int VersionNo
    {
        get { return m_nVersionNo; }
        set { m_nVersionNo = value; }
    }
    /// <summary>
    /// Version and VersionNo share one field.
    /// </summary>
    public int Version {
        get { return m_nVersionNo; }
        set { m_nVersionNo = value; }
    }
	/// <summary>
    /// Gets or sets the type of the save.
    /// </summary>
    /// <value>The type of the save.</value>
    public string SaveType
    {
        get { return m_oStrSaveType; }
        set { m_oStrSaveType = value; }
    }
    /// <summary>
    /// AssetBundleGroup and SaveType share one field.
    /// </summary>
    public string AssetBundleGroup {
        get { return m_oStrSaveType; }
        set { m_oStrSaveType = value; }
    }
	/// <summary>
    /// Gets or sets the save directory.
    /// </summary>
    /// <value>The save directory.</value>
    public string SaveDirectory
    {
        get { return m_oStrSaveDirectory; }
        set { m_oStrSaveDirectory = value; }
    }
    /// <summary>
    /// AccessPath and SaveDirectory share one field.
    /// </summary>
    public string AccessPath {
        get { return m_oStrSaveDirectory; }
        set { m_oStrSaveDirectory = value; }
    }
	/// <summary>
	/// バージョンが更新されているかどうか
	/// </summary>
	/// <returns><c>true</c>, if version updated was checked, <c>false</c> otherwise.</returns>
	/// <param name="ver">Ver.</param>
	public bool CheckVersionUpdated(int ver)
	{
		// Any difference counts as an update, including a lower version number, so a rollback also
		// triggers one.
		return m_nVersionNo != ver;
	}
	/// <summary>
	/// Dumps the log.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void DumpLog(int id)
	{

	}
	/// <summary>
	/// Loads the data string.
	/// </summary>
	/// <returns><c>true</c>, if data string was loaded, <c>false</c> otherwise.</returns>
	/// <param name="strData">String data.</param>
	public override bool LoadDataString(string strData)
	{
		this.SetStringData(strData);
		
		// The pop order must match the push order in GetDataString: name, version, type,
		// directory.
		m_oStrFileName = this.PopString();
		m_nVersionNo = this.PopInt();
		m_oStrSaveType = this.PopString();
		m_oStrSaveDirectory = this.PopString();
		// The work buffer is reset after reading so a later GetDataString starts from an empty
		// state.
		this.ResetWork();
		return true;
	}
	/// <summary>
	/// Gets the name of the data string.
	/// </summary>
	/// <returns>The data string.</returns>
	public override string GetDataString()
	{
		// The buffer is cleared before pushing, so repeated calls give the same string and do not
		// append.
		this.ResetWork();
		this.PushData(m_oStrFileName);
		this.PushData(m_nVersionNo);
		this.PushData(m_oStrSaveType);
		this.PushData(m_oStrSaveDirectory);
		return m_oStrData;
	}
}

/// <summary>
/// マスターデータのバージョン情報
/// </summary>
public class MasterDataVersionInfo
{
	private string m_oStrTableName;
	private int m_nVersion;
	private string m_oStrJSON;

	private List<Dictionary<string, object>> m_rows;
	private byte[] m_oMsgpackByte;
	/// <summary>
	/// Initializes a new instance of the <see cref="MasterDataVersionInfo"/> class.
	/// </summary>
	public MasterDataVersionInfo() : base()
	{
		m_oStrTableName = string.Empty;
		m_nVersion = 0;
		m_oStrJSON = string.Empty;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="MasterDataVersionInfo"/> class.
	/// </summary>
	/// <param name="strName">String name.</param>
	/// <param name="ver">Ver.</param>
	public MasterDataVersionInfo(string strName, int ver) : base()
	{
		m_oStrTableName = strName;
		m_nVersion = ver;
		m_oStrJSON = string.Empty;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="MasterDataVersionInfo"/> class.
	/// </summary>
	/// <param name="strName">String name.</param>
	/// <param name="ver">Ver.</param>
	/// <param name="json">Json.</param>
	public MasterDataVersionInfo(string strName, int ver, string json) : base()
	{
		m_oStrTableName = strName;
		m_nVersion = ver;
		m_oStrJSON = json;
	}

	/// <summary>
	/// テーブル名(ファイル名)
	/// </summary>
	/// <value>The name of the table.</value>
	public string		TableName
	{
		get {
			return m_oStrTableName;
		}
		set {
			m_oStrTableName = value;
		}
	}
	/// <summary>
	/// バージョン情報
	/// </summary>
	/// <value>The version.</value>
	public int			Version
	{
		get {
			return m_nVersion;
		}
		set {
			m_nVersion = value;
		}
	}

	/// <summary>
	/// JSON文字列 
	/// </summary>
	/// <value>The string J.</value>
	public string		StrJSON
	{
		get {
			return m_oStrJSON;
		}
		set {
			m_oStrJSON = value;
		}
	}
	/// <summary>
	/// Gets or sets the rows.
	/// </summary>
	/// <value>The rows.</value>
	public List<Dictionary<string, object>>		Rows
	{
		get {
			return m_rows;
		}
		set {
			m_rows = value;
		}
	}
	/// <summary>
	/// Gets or sets the msgpack byte.
	/// </summary>
	/// <value>The msgpack byte.</value>
	public byte[]		MsgpackByte
	{
		get {
			return m_oMsgpackByte;
		}
		set {
			m_oMsgpackByte = value;
		}
	}
	/// <summary>
	/// リビジョンが更新されているかどうか
	/// </summary>
	/// <returns><c>true</c>, if version updated was checked, <c>false</c> otherwise.</returns>
	/// <param name="ver">Ver.</param>
	public bool CheckVersionUpdated(int ver)
	{
		// Same rule as the asset bundle check: any change in the number, up or down, counts as
		// updated.
		return m_nVersion != ver;
	}
	/// <summary>
	/// Dumps the log.
	/// </summary>
	public void DumpLog()
	{

	}
}


/// <summary>
/// マスター データ管理
/// </summary>
public class VersionDataMgr {
	/// <summary>アセットバンドルアップデートフラグ</summary>
	public static bool IsFirstLoad = true;
	
	/// <summary>
	/// アセットバンドルのバージョン
	/// </summary>
	/// <value>The get version.</value>
	public static string AssetBundleVersion
	{
		get {
			return RsAssetBundleController.CacheAssetBundleManifestName;
		}
		set {
			RsAssetBundleController.CacheAssetBundleManifestName = value;
		}
	}
	/// <summary>
	/// Updates the asset bundle manifest version.
	/// </summary>
	/// <returns><c>true</c>, if asset bundle manifest version was updated, <c>false</c> otherwise.</returns>
	/// <param name="manifestName">Manifest name.</param>
	public static bool UpdateAssetBundleManifestVersion(string manifestName, System.Action<bool> callback)	
	{
		// This is the first load when no manifest name has been cached yet. The flag is set before
		// setup starts, so it reflects the state from before this call.
		IsFirstLoad = AssetBundleVersion == string.Empty;
		RsSingleton<RsAssetManager>.Instance.SetupAssetBundleManifest(manifestName, (x)=>
		{
			// The cached version is replaced only on success. After a failed setup the previous
			// manifest name stays, and the next call retries against it.
			if( x ){
				AssetBundleVersion = manifestName;
			}
			if( callback!=null ){
				callback(x);
			}
		});
		// This always returns true, even before setup finishes. The real outcome arrives only
		// through the callback.
		return true;
	}
}


/// <summary>
/// 認証ユーザー情報
/// </summary>
public class APIAccessId
{
}

/// <summary>
/// イベント情報一覧取得リクエスト
/// </summary>
public class APIRequestInfoEventList : APIRequestBase
{
	public override string activityId
	{
		// This activity id selects the server endpoint and must match the server's code for the
		// event list.
		get { return "IN0002"; }
	}
	public override System.Type responseType
	{
		get { return typeof(uInfoEventList); }
	}
}
/// <summary>
/// イベントムービー一覧取得リクエスト
/// </summary>
public class APIRequestInfoEventMovieList : APIRequestBase
{
	public override string activityId
	{
		get { return "IN0003"; }
	}
	public override System.Type responseType
	{
		get { return typeof(uInfoEventMovieList); }
	}
}
/// <summary>
/// イベントムービー保存リクエスト
/// </summary>
public class APIRequestInfoEventMovieSave : APIRequestBase
{
	public int eventMovieId;
	public override string activityId
	{
		get { return "IN0004"; }
	}
	public override System.Type responseType
	{
		// A null response type marks this request as one with no response data class.
		get { return null;}
	}
}
/// <summary>
/// お知らせ一覧取得リクエスト
/// </summary>
public class APIRequestInfoList : APIRequestBase
{
	public int displayPlaceBit;
	public int isImportant;
	public int offset;
	public int limit;

	public override string activityId
	{
		get { return "IN0001"; }
	}
	public override System.Type responseType
	{
		get { return typeof(uInfoList); }
	}
}
