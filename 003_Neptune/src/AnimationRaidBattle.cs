/*
 * Carries what the raid-boss attack animation shows: a party of up to three jobs and avatars, the
 * boss, the ability used, per-slot weakness flags, both decks, their skill counts and the damage
 * dealt. SetData fills it from a uRaidbossAttack result. SetData compares each of the first 15
 * attack-deck and defense-deck cards with the boss's weak type and weak attributes. SetGuyData
 * sets up a fixed single-player demo against a given boss. SetBossAppearBgColor picks the
 * translucent appear color from attribute bits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimationRaidBattle {
	/// <summary>
	/// プレイヤー数
	/// </summary>
	public int PlayerNum = 0;

	/// <summary>
	/// チェイン数
	/// </summary>
	public int ChainNum = 0;

	/// <summary>
	/// 1番目の職業ID
	/// </summary>
	public int JobId1 = 0;

	/// <summary>
	/// 1人目のアバターID
	/// </summary>
	public int AvatarId1 = 0;

	/// <summary>
	/// 2番目の職業ID
	/// </summary>
	public int JobId2 = 0;

	/// <summary>
	/// 2人目のアバターID
	/// </summary>
	public int AvatarId2 = 0;

	/// <summary>
	/// 3番目の職業ID
	/// </summary>
	public int JobId3 = 0;

	/// <summary>
	/// 3人目のアバターID
	/// </summary>
	public int AvatarId3 = 0;

	/// <summary>
	/// RaidBossのID
	/// </summary>
	public int RaidBossId = 0;

	/// <summary>
	/// レアイドかどうか
	/// </summary>
	public bool IsReareido = false;

	/// <summary>
	/// アビリティID
	/// </summary>
	public int AbilityId = 0;

	/// <summary>
	/// 武器に弱点があるかどうか
	/// </summary>
	public bool[] WeaponTypeWeakness = new bool[15];

	public uRaidbossAttackResultValues attackValues;

	public uRaidbossAttackResultValues defenseValues;

	public List<uBattleDeckData> attackDeck;
	public List<uBattleDeckData> defenseDeck;

	/// <summary>
	/// 攻撃側のスキル発動数
	/// </summary>
	public int WeaponSkillCount;

	/// <summary>
	/// 守備側のスキル発動数
	/// </summary>
	public int GuardSkillCount;

	/// <summary>
	/// 守備に弱点があるかどうか
	/// </summary>
	public bool[] GuardTypeWeakness = new bool[15];

	/// <summary>
	/// 出現テキスト
	/// </summary>
	public string BossNameAndLevel = "イフリート Lv100が現れた!";

	/// <summary>
	/// 出現バックグラウンドカラー
	/// </summary>
	public Color BossAppearBgColor = new Color(1f, 1f, 1f, 0.5f);

	/// <summary>
	/// Set from the battle result's damage by SetData.
	/// </summary>
	public int Damage = 0;

	/// <summary>
	/// Nothing in this class sets JEXP beyond the constructor's reset to 0.
	/// </summary>
	public int JEXP = 0;

	public int trampNo = 0;

	public int diceNo = 0;

	public bool IsPatiPatiRaid;

	public bool IsBlowIntimacy;

	/// <summary>
	/// 武器に弱点があるかどうか
	/// </summary>
	/// <value><c>true</c> if exists weapon weakness; otherwise, <c>false</c>.</value>
	public bool ExistsWeaponWeakness {
		// True as soon as any slot is flagged. Example: only slot 3 true returns true.
		get {
			foreach (var x in WeaponTypeWeakness) {
				if (x)
					return true;
			}
			return false;
		}
	}

	/// <summary>
	/// 守備に弱点があるかどうか
	/// </summary>
	/// <value><c>true</c> if exists guard weakness; otherwise, <c>false</c>.</value>
	public bool ExistsGuardWeakness {
		get {
			foreach (var x in GuardTypeWeakness) {
				if (x)
					return true;
			}
			return false;
		}
	}

	/// <summary>
	/// BossNameAndLevel becomes empty here, replacing its sample initializer text. The weakness
	/// arrays and BossAppearBgColor keep their initializer values: all false, and white at half
	/// alpha.
	/// </summary>
	public AnimationRaidBattle() {
		PlayerNum = 0;
		ChainNum = 0;
		JobId1 = 0;
		AvatarId1 = 0;
		JobId2 = 0;
		AvatarId2 = 0;
		JobId3 = 0;
		AvatarId3 = 0;
		RaidBossId = 0;
		IsReareido = false;
		AbilityId = 0;
		Damage = 0;
		JEXP = 0;
		BossNameAndLevel = string.Empty;
		trampNo = 0;
		diceNo = 0;
		IsPatiPatiRaid = false;
		IsBlowIntimacy = false;
	}

	/// <summary>
	/// The lowest set bit among 1, 2, 4, 8 and 16 decides the color. Example: attribute 6 has bits
	/// 2 and 4, so bit 2 is checked first and gives blue. With none of those bits set, the color is
	/// left unchanged.
	/// </summary>
	public void SetBossAppearBgColor(int attribute) {
		if ((1 & attribute) != 0) {
			BossAppearBgColor = new Color(1f, 0f, 0f, 0.5f);
		}
		else if ((2 & attribute) != 0) {
			BossAppearBgColor = new Color(0f, 0f, 1f, 0.5f);
		}
		else if ((4 & attribute) != 0) {
			BossAppearBgColor = new Color(0f, 1f, 0f, 0.5f);
		}
		else if ((8 & attribute) != 0) {
			BossAppearBgColor = new Color(1f, 1f, 1f, 0.5f);
		}
		else if ((16 & attribute) != 0) {
			BossAppearBgColor = new Color(0f, 0f, 0f, 0.5f);
		}
	}

	public void SetData(uRaidbossAttack _attack) {
		RaidbossData raidboss = masterDataManager.Instance.GetRaidbossData(_attack.battleResult.userRaidbossData.raidbossId);
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(_attack.battleResult.userJobData.jobAvatarId);

		//本人のペアからはじく
		if (_attack.battleResult.chainUserList != null &&
		    _attack.battleResult.chainUserList.Count > 1 &&
		    _attack.battleResult.chainUserList[0].userId == _attack.battleResult.chainUserList[1].userId) {
			// When the first two chain entries are the same user, the duplicate is dropped so that
			// user is not shown twice in the party.
			_attack.battleResult.chainUserList.RemoveAt(1);
		}

		// The attacker plus the chain users. Example: two chain users give 3 players.
		PlayerNum = _attack.battleResult.chainUserList.Count + 1;
		ChainNum = _attack.battleResult.chainCount;
		JobId1 = _attack.battleResult.userJobData.jobId;
		AvatarId1 = _attack.battleResult.userJobData.jobAvatarId;
		// The second and third party slots fall back to 0 when the chain list is too short to fill
		// them.
		JobId2 = _attack.battleResult.chainUserList.Count > 0 ? _attack.battleResult.chainUserList[0].jobData.jobId : 0;
		AvatarId2 = _attack.battleResult.chainUserList.Count > 0 ? _attack.battleResult.chainUserList[0].jobData.jobAvatarId : 0;
		JobId3 = _attack.battleResult.chainUserList.Count > 1 ? _attack.battleResult.chainUserList[1].jobData.jobId : 0;
		AvatarId3 = _attack.battleResult.chainUserList.Count > 1 ? _attack.battleResult.chainUserList[1].jobData.jobAvatarId : 0;
		RaidBossId = _attack.battleResult.userRaidbossData.raidbossId;
		IsReareido = raidboss.RaidbossType == RaidbossData.eRaidbossType.Rare ? true : false;
		AbilityId = _attack.battleResult.skillId;

		List<JobAvatarData> datas = masterDataManager.Instance.GetUserAvatarDataFromJobId(_attack.battleResult.userJobData.jobId);
		int varsNum = datas != null ? datas.Count : 0;
		// Matches the 15-slot weakness arrays. The loop also stops early at the end of the deck.
		int weakMax = 15;
		List<uBattleDeckData> decks = _attack.battleResult.userDeck.attackDeck;
		for (int i = 0 ; i < weakMax ; i ++) {
			if (i >= decks.Count) {
				break;
			}
			// An empty slot is skipped, and its weakness flag keeps whatever value it already had.
			if (decks[i].cardId == 0) {
				continue;
			}

			CardData carddata = masterDataManager.Instance.GetCardData(decks[i].cardId);
			if (carddata == null) {
				continue;
			}

			// A card counts as weak when its type id equals the boss's WeakType or its attribute
			// appears in WeakAttributeList. Example: an attribute of 2 with a list of {2, 8} is
			// weak even when the type differs.
			bool weekType = ((int)carddata.CardTypeId == raidboss.WeakType);

			bool weekAttribute = false;
			foreach(int att in raidboss.WeakAttributeList) {
				if((int)carddata.Attribute == att) {
					weekAttribute = true;
				}
			}

			WeaponTypeWeakness[i] = weekType || weekAttribute;
		}

		attackValues = _attack.battleResult.userDeck.attackValues;
		attackDeck = _attack.battleResult.userDeck.attackDeck;
		WeaponSkillCount = _attack.battleResult.userDeck.attackDeck.FindAll(x => x.skillActivateFlg).Count;

		decks = _attack.battleResult.userDeck.defenseDeck;
		// The same weakness check as above, applied to the defense deck and written into
		// GuardTypeWeakness.
		for (int i = 0 ; i < weakMax ; i ++) {
			if (i >= decks.Count) {
				break;
			}
			if (decks[i].cardId == 0) {
				continue;
			}

			CardData carddata = masterDataManager.Instance.GetCardData(decks[i].cardId);
			if (carddata == null) {
				continue;
			}

			bool weekType = ((int)carddata.CardTypeId == raidboss.WeakType);

			bool weekAttribute = false;
			foreach(int att in raidboss.WeakAttributeList) {
				if((int)carddata.Attribute == att) {
					weekAttribute = true;
				}
			}

			GuardTypeWeakness[i] = weekType || weekAttribute;
		}

		defenseValues = _attack.battleResult.userDeck.defenseValues;
		defenseDeck = _attack.battleResult.userDeck.defenseDeck;
		GuardSkillCount = _attack.battleResult.userDeck.defenseDeck.FindAll(x => x.skillActivateFlg).Count;
		Damage = _attack.battleResult.damage;
	}

	/// <summary>
	/// Sets a fixed demo party of one job-23 player with avatar 41 and ability 98 against the given
	/// boss. Party slots 2 and 3, the weakness flags and the decks are left untouched.
	/// </summary>
	public void SetGuyData(int _raidbossId) {
		RaidbossData raidboss = masterDataManager.Instance.GetRaidbossData(_raidbossId);

		int jobid = 23;
		int avatarId = 41;
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(avatarId);
		PlayerNum = 1;
		ChainNum = 0;
		JobId1 = jobid;
		AvatarId1 = avatarId;
		RaidBossId = raidboss.RaidbossId;
		IsReareido = raidboss.RaidbossType == RaidbossData.eRaidbossType.Rare ? true : false;
		AbilityId = 98;

		List<JobAvatarData> datas = masterDataManager.Instance.GetUserAvatarDataFromJobId(jobid);
		int varsNum = datas != null ? datas.Count : 0;
		// Damage is written to the shared masterDataManager.AnimationRaidBattleData, not through
		// this, so it reaches this object only when this is that instance.
		masterDataManager.AnimationRaidBattleData.Damage = 7822673;

	}
}
