/*
 * Holds what a PvP battle-tower animation shows: league and player names, job and avatar IDs,
 * attack types, both round outcomes, and the player's attack deck against the enemy's defense
 * deck. SetData fills all of it from one uBattleTowerBattle result, looking up rank and job
 * records through masterDataManager. Until SetData runs, fields keep their defaults.
 * OpeningBgAssetBundlePath depends on IsRookieLeague, so it picks the rookie background only after
 * SetData has run.
 */
using System.Collections.Generic;

public class AnimationPVPBattle {
	/// <summary>
	/// リーグ名
	/// </summary>
	public string LeagueName = "最強リーグ";

	public string PlayerName = string.Empty;
	public string EnemyName = string.Empty;
	/// <summary>
	/// Set to the enemy's job name, or empty when the result carries no enemy job data.
	/// </summary>
	public string EnemyJobRankName;
	/// <summary>
	/// The next rank's name while the player is in a promotion term and a next rank exists;
	/// otherwise the same as LeagueName.
	/// </summary>
	public string EnemyLeagueName;

	public int MyJobId = 1;
	public int MyAvatarId = 1;

	public int EnemyJobId = 1;
	public int EnemyAvatarId = 1;

	/// <summary>
	/// True when the player's job is a magic attack type, taken from the job master data in
	/// SetData.
	/// </summary>
	public bool PlayerAttackType = true;
	public bool EnemyAttackType = false;

	public uRaidbossAttackResultValues attackValues;
	public uRaidbossAttackResultValues enemyDefenseValues;

	public List<uBattleDeckData> attackDeck;
	public List<uBattleDeckData> enemyDefenseDeck;

	public int MyWeaponSkillCount;
	public int EnemyGuardSkillCount;

	/// <summary>
	/// SetData never writes trampNo or diceNo, so they stay 0 unless set elsewhere.
	/// </summary>
	public int trampNo = 0;
	public int diceNo = 0;

	public bool IsRookieLeague;

	public bool Is2ndRound;

	public bool Is1stWinnerMe;

	/// <summary>
	/// True for an overwhelming result in either direction, win or loss, in the first round.
	/// </summary>
	public bool Is1stOverwhelmMe;

	public bool Is2ndWinnerMe;

	public bool Is2ndOverwhelmMe;

	/// <summary>
	/// Win and Lose map directly from the total result; any other value becomes Draw.
	/// </summary>
	public Result IsFinaResultMe;

	//! 開幕の背景 (the rookie league has its own)
	public string OpeningBgAssetBundlePath { get { return IsRookieLeague ? "Texture/Battle/PvpOpeningBg_Rookie" : "Texture/Battle/PvpOpeningBg"; } }

	//! 開幕の赤青帯
	public string RedBlueAssetBundlePath { get { return "Texture/Battle/PvpOpeningRedBlue"; } }

	public enum Result {
		Win,
		Lose,
		Draw
	}

	public void SetData(uBattleTowerBattle _result) {
		uBattleTowerBattleUserDeck attackDeck = _result.userDeck;
		uBattleTowerBattleUserDeck enemyDeck = _result.vsUserDeck;

		BattleTowerRankData towerRankData = masterDataManager.Instance.GetBattleTowerRankData(_result.beforeRank);
		JobData towerJobData = _result.vsUserStatus.userData != null && _result.vsUserStatus.userData.jobData != null ? masterDataManager.Instance.GetJobData(_result.vsUserStatus.userData.jobData.jobId) : null;


		LeagueName = towerRankData == null ? string.Empty : towerRankData.RankName;

		uBattleTowerUserStatusData statusData = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		BattleTowerRankData nextRankData = towerRankData == null ? null : masterDataManager.Instance.GetBattleTowerRankData(towerRankData.NextRank);
		// Example: rank A with NextRank B during a promotion term gives B's name; outside the
		// term, or with no rank data, it falls back to LeagueName.
		EnemyLeagueName = statusData.isPromotionTerm && nextRankData != null ? nextRankData.RankName : LeagueName;
		

		PlayerName = _result.userStatus.userData.nickname;
		EnemyName = _result.vsUserStatus.userData != null ? _result.vsUserStatus.userData.nickname : string.Empty;

		EnemyJobRankName = towerJobData != null ? towerJobData.JobName : string.Empty;

		if (_result.userStatus.userData != null && _result.userStatus.userData.jobData != null) {
			LogHelper.Log("@@@ set myAvatar");
			MyJobId = _result.userStatus.userData.jobData.jobId;
			// A pvpAvatarId of 0 means no PvP avatar is chosen, so the job avatar is used.
			// Example: pvp 0 and job avatar 12 give 12.
			MyAvatarId = _result.userStatus.userData.jobData.pvpAvatarId == 0 ? _result.userStatus.userData.jobData.jobAvatarId : _result.userStatus.userData.jobData.pvpAvatarId;
		} else {
			LogHelper.Log("@@@ set myAvatar error");
			// Without job data in the result, the player's colosseum job and PvP avatar from
			// master data are used.
			MyJobId = masterDataManager.Instance.UserJobColosseum.jobId;
			MyAvatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
		}

		if (_result.vsUserStatus.userData != null && _result.vsUserStatus.userData.jobData != null) {
			LogHelper.Log("@@@ set enemyAvatar");
			EnemyJobId = _result.vsUserStatus.userData.jobData.jobId;
			EnemyAvatarId = _result.vsUserStatus.userData.jobData.jobAvatarId;
		} else {
			// The enemy IDs keep their previous values, which are 1 on a fresh instance.
			LogHelper.Log("@@@ set enemyAvatar error");
		}

		JobData myJobData = masterDataManager.Instance.GetJobData(MyJobId);
		PlayerAttackType = myJobData.IsMagicAttackType;

		JobData enemyJobData = masterDataManager.Instance.GetJobData(EnemyJobId);
		EnemyAttackType = enemyJobData.IsMagicAttackType;

		IsRookieLeague = towerRankData != null && towerRankData.IsBeginnerLeague;

		if (_result.result.total == uBattleTowerBattleResult.eResult.Win) {
			IsFinaResultMe = Result.Win;
		}
		else if (_result.result.total == uBattleTowerBattleResult.eResult.Lose) {
			IsFinaResultMe = Result.Lose;
		}
		else {
			IsFinaResultMe = Result.Draw;
		}

		Is1stWinnerMe = _result.result.attack == uBattleTowerBattleResult.eResult.Win;
		Is2ndWinnerMe = _result.result.defense == uBattleTowerBattleResult.eResult.Win;

		// A second round exists only when the defense result is anything other than None.
		Is2ndRound = _result.result.defense != uBattleTowerBattleResult.eResult.None;

		Is1stOverwhelmMe = _result.result.attackEffectId == uBattleTowerBattleResult.eResultEffect.OverwhelmLose ||
		                   _result.result.attackEffectId == uBattleTowerBattleResult.eResultEffect.OverwhelmWin;

		Is2ndOverwhelmMe = _result.result.defenseEffectId == uBattleTowerBattleResult.eResultEffect.OverwhelmLose ||
		                   _result.result.defenseEffectId == uBattleTowerBattleResult.eResultEffect.OverwhelmWin;

		// 自分の攻撃側の編成
		attackValues = attackDeck.attackValues;
		// The 'this.' qualifier is needed because the local attackDeck shadows the field.
		this.attackDeck = attackDeck.attackDeck;
		// Counts the cards whose skill fired. Example: 5 cards with 2 flagged gives 2.
		MyWeaponSkillCount = attackDeck.attackDeck.FindAll(x => x.skillActivateFlg).Count;

		// 敵の守備側の編成
		enemyDefenseValues = enemyDeck.defenseValues;
		enemyDefenseDeck = enemyDeck.defenseDeck;
		EnemyGuardSkillCount = enemyDeck.defenseDeck.FindAll(x => x.skillActivateFlg).Count;
	}
}
