/*
 * Describes the raid boss battle result payload and its nested parts: boss state, damage split
 * into attack and defense sides with per-card deck entries, rewards, CPU assistance and event
 * ranking data. uRaidbossAttack.PostProc fills the before and after job exp and level fields and
 * sets weakFlg and raidKillerFlg on the deck entries. The damage data helpers merge both sides or
 * count flagged cards. The lot properties return the stored raw value divided by 10000.
 */
using System.Collections.Generic;
using UnityEngine;

public class uRaidbossAttackResult : APIResponseBase
{
	public enum eHistoryType
	{
		None = 0,
		Attack = 1,
		Support = 2,
	}

	public uRaidbossData userRaidbossData;		//! ユーザーレイドボスデータ
	public bool isOwner;		//! 討伐者フラグ
	public uJobListData userJobData;		//! 職業情報

	// 戦闘アノテーション
	public bool ownerFirstAttackFlg;	//! 初回攻撃者フラグ
	public int skillId;	//! レイドボススキルID
	public int chainCount;	//! 連鎖討伐数
	public bool chainFlg;	//! 連鎖討伐フラグ
	public List<uRaidbossUserData> chainUserList;	//! 連鎖討伐ユーザーリスト
	public bool isFriendApplication;	//! フレンド申請状態フラグ
	public int useBpCost;		//! 使用BPコスト

	public int damage; //　!ダメージ
	public int bossBeforeHp; //	!ボス攻撃前HP
	public int bossAfterHp; //	ボス攻撃後HP
	public bool winFlg; //		勝利フラグ

	public int addJobExp; //		経験値
	public bool cpuBattleFirstAttackFlg; //	CPU初戦イベント

	public uRaidbossAttackReward reward;	//! レアレイドボスの成果リスト

	public uRaidbossAttackResultDamageData userDeck;
	/// <summary>
	/// These four are filled by uRaidbossAttack.PostProc from userJobData and addJobExp, with exp
	/// capped at the max-level row and level capped at MaxLevel.
	/// </summary>
	public int beforeJExp;
	public int afterJExp;
	public int beforeJLv;
	public int afterJLv;
}

/// <summary>
/// Damage breakdown and card list, kept apart for the attack and defense decks; the properties
/// below combine them.
/// </summary>
public class uRaidbossAttackResultDamageData : APIResponseBase
{
	public uRaidbossAttackResultValues attackValues;
	public List<uBattleDeckData> attackDeck;
	public uRaidbossAttackResultValues defenseValues;
	public List<uBattleDeckData> defenseDeck;
	/// <summary>
	/// Creates a new object on every read; throws if either side is null.
	/// </summary>
	public uRaidbossAttackResultValues mergeValues {
		get {
			uRaidbossAttackResultValues values = APIResponseBase.CreateInstance<uRaidbossAttackResultValues>(null);
			values.Base = attackValues.Base + defenseValues.Base;
			values.jobLevelBonus = attackValues.jobLevelBonus + defenseValues.jobLevelBonus;
			values.weakBonus = attackValues.weakBonus + defenseValues.weakBonus;
			values.abilityBonus = attackValues.abilityBonus + defenseValues.abilityBonus;
			values.passiveBonus = attackValues.passiveBonus + defenseValues.passiveBonus;
			values.skillBonus = attackValues.skillBonus + defenseValues.skillBonus;
			values.chainBonus = attackValues.chainBonus + defenseValues.chainBonus;
			values.extraBonus = attackValues.extraBonus + defenseValues.extraBonus;
			values.total = attackValues.total + defenseValues.total;
			return values;
		}
	}
	/// <summary>
	/// Builds a new list on every read, attack entries first and then defense; both decks must be
	/// non-null, because List.AddRange throws on null.
	/// </summary>
	public List<uBattleDeckData> mergeDeck {
		get {
			List<uBattleDeckData> l = new List<uBattleDeckData>();
			l.AddRange(attackDeck);
			l.AddRange(defenseDeck);
			return l;
		}
	}
	/// <summary>
	/// Counts entries with skillActivateFlg in both decks; a null deck adds zero.
	/// </summary>
	public int SkillExecCount {
		get {
			int count = 0;
			if (attackDeck != null) {
				count += attackDeck.FindAll (x => x.skillActivateFlg).Count;
			}
			if (defenseDeck != null) {
				count += defenseDeck.FindAll (x => x.skillActivateFlg).Count;
			}
			return count;
		}
	}
	/// <summary>
	/// Counts weakFlg entries set by uRaidbossAttack.PostProc; a null deck adds zero.
	/// </summary>
	public int WeakExecCount {
		get {
			int count = 0;
			if (attackDeck != null) {
				count += attackDeck.FindAll (x => x.weakFlg).Count;
			}
			if (defenseDeck != null) {
				count += defenseDeck.FindAll (x => x.weakFlg).Count;
			}
			return count;
		}
	}

	/// <summary>
	/// Empty override that does not call base.UpdateInstance.
	/// </summary>
	protected override void UpdateInstance()
	{
	}
}
public class uRaidbossAttackResultValues : APIResponseBase
{
	public int Base;
	public int jobLevelBonus;
	public int weakBonus;
	public int abilityBonus;
	public int passiveBonus;
	public int skillBonus;
	public int chainBonus;
	public int extraBonus;
	public int total;
	/// <summary>
	/// Total minus every listed bonus except extraBonus, so extraBonus stays in the result.
	/// Example: total 1000, Base 600, jobLevel 50, weak 100, ability 0, skill 150, chain 20 and
	/// passive 30 give 50.
	/// </summary>
	public int otherBonus {
		get {
			return total
				- Base
				- jobLevelBonus
				- weakBonus
				- abilityBonus
				- skillBonus
				- chainBonus
				- passiveBonus;
		}
	}
	/// <summary>
	/// Total with only the skill and weak bonuses removed; with the numbers above, 1000 - 150 - 100
	/// = 750.
	/// </summary>
	public int animBase {
		get {
			return total
				- skillBonus
				- weakBonus;
		}
	}
}

/// <summary>
/// Per-card deck entry; weakFlg and raidKillerFlg are set by uRaidbossAttack.PostProc from card and
/// boss data.
/// </summary>
public class uBattleDeckData : APIResponseBase {
	public int cardId;
	public int cardSkillId;
	public int cardSkillLevel;
	public int userCardId;
	public int plusDamage;
	public bool skillActivateFlg;
	public bool weakFlg;
	public bool raidKillerFlg;
}

/// <summary>
/// Rewards for one attack: a single chain bonus, a list of defeat bonuses and a first-damage bonus.
/// </summary>
public class uRaidbossAttackReward : APIResponseBase
{
	public uRaidbossAttackRewardData chainBonus;
	public List<uRaidbossAttackRewardData> defeatBonus;
	public uRaidbossAttackRewardFirstData firstBonus;
}

public class uRaidbossAttackRewardData : uRewardListData
{
	public RaidbossRewardData.eHitType       hitType;        //! ヒットカウントタイプ
    public RaidbossRewardData.eCountTarget   countTarget;    //! カウント対象
    public RaidbossRewardData.eCountType     countType;      //! カウント回数条件
    public int                               count;          //! 対象回数
    public bool                              prizeReceiveFlg;//! 報酬獲得済みフラグ
    public RaidbossRewardData.REWARD_TYPE    raidbossRewardTypeId;

	public int                               isSpark;//キラカード獲得フラグ
	int                                      _lot;
	/// <summary>
	/// Divisor used by the lot getter.
	/// </summary>
	static int perMillion = 10000;
	/// <summary>
	/// The setter stores the raw value; the getter uses integer division, so setting 255000 reads
	/// back 25 and any value below 10000 reads 0.
	/// </summary>
	public int lot { 
		get {
			// QL-489 対象確率はネットワーク伝文では100万倍で来るので元に戻す
			return _lot / perMillion;
		} 
		set {
			_lot = value;
		}
	}
}

public class uRaidbossAttackRewardFirstData : uRewardListData
{
	public int rareRaidbossFirstDamageReewardId;   //! レアレイボス初撃報酬ID
    public int rareRaidbossFirstDamageId;          //! レアレイボス２ダメ設定ID  
    public int lowerDamage;                        //! ダメージ数下限
    public int upperDamage;                        //! ダメージ数上限
    public bool limitCountOverFlg;                 //! 上限数オーバーフラグ
	int                                      _lot;
	static int perMillion = 10000;
	/// <summary>
	/// Same scaling as uRaidbossAttackRewardData.lot, using this class's own static divisor.
	/// </summary>
	public int lot { 
		get {
			// QL-489 対象確率はネットワーク伝文では100万倍で来るので元に戻す
			return _lot / perMillion;
		} 
		set {
			_lot = value;
		}
	}
}

/// <summary>
/// Damage and chain count dealt by a CPU helper, with that helper's user data.
/// </summary>
public class uRaidbossAttackResultCpuAssistData : APIResponseBase {
	public int damage;
	public int chainCount;
	public uRaidbossAttackResultCpuUserData cpuUser;
}

/// <summary>
/// ネットワーク：戦闘実行
/// </summary>
public class uRaidbossAttackResultRareRaidData : APIResponseBase
{
	public int rareRaidbossLeagueId;
	public int raidPointAttack;
	public int raidPointDefeat;
	public int gachaPointOwner;
	public int gachaPointAssist;
	public int raidPointTotal;
	public int raidPointRanking;
	public bool pointRankRenew;
	public bool firstDamageRenew;
	public int maxFirstDamage;
	public int firstDamageRanking;
	public int teamFirstDamageRanking;
	public int teamMaxFirstDamage;
	public List<uRaidbossAttackResultDamageRankingData> firstDamageRankingList;
}

public class uRaidbossAttackResultEventRaidData : APIResponseBase
{

	
	public int worldId;
	public bool firstDamageRenew;
	public int maxFirstDamage;
	public int firstDamageRanking;
	public List<uRaidbossAttackResultDamageRankingData> firstDamageRankingList;
}

public class uRaidbossAttackResultDamageRankingData : APIResponseBase {
	public int score;
	public uJobListData jobData;
	public int rank;
	public uRaidbossAttackResultDamageRankingUserData userData;
}

public class uRaidbossAttackResultDamageRankingUserData : APIResponseBase
{
	public int userId;
	public string nickname;
}

public class uRaidbossAttackResultCpuUserData : APIResponseBase
{
	public int raidbossCpuAssistUserId;
	public int raidbossCpuAssistId;
	public int damagePercent;
	public string nickname;
	public int skillId;
	public int jobId;
	public int jobAvatarId;
	int                                      _lot;
	public int lot { 
		get {
			// Same division as the reward lot getters, with the divisor written inline.
			return _lot / 10000;
		} 
		set {
			_lot = value;
		}
	}

}

public class uRaidbossAttackResultFullMoonRaidData : APIResponseBase {
	public int fullmoonLeagueId;
	public bool firstDamageRenew;
	public int maxFirstDamage;
	public int firstDamageRanking;
	public int teamTotalFirstDamage;
	public int teamFirstDamageRanking;
	public int teamTotalDefeatCount;
	public int teamDefeatCountRanking;
	public int userDefeatCount;
}
