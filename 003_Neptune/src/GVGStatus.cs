/*
 * Holds the client-side state of one guild battle: the player's team, the opposing team, each
 * member's status, and a few battle-wide counters. The constructor joins socket status data with
 * team info records, matching by team id and then by user id, and builds Team and User objects
 * into two dictionaries keyed by user id. Later socket events (attack results, joins, BP
 * recoveries) go through the UpdateData methods, which overwrite fields in place and then fire
 * OnChangedCallback. Several of these paths also write the player's BP recovery time, elixir item
 * lives and money into masterDataManager, so this object and that global store are updated
 * together.
 */
using System;
using System.Collections.Generic;

using Neptune;
using Neptune.OAuth;

public class GVGStatus
{
	public int GvgLeagueId;
	public DateTime BattleEndTime;
	public int MyUserId;
	public int MyTeamId;
	public int VsTeamId;
	public Team             MyTeam;
	public Team             VsTeam;
	public Dictionary<int, User> MyMembers;
	public Dictionary<int, User> VsMembers;
	public bool BbsReward;
	/// <summary>
	/// Number of actions taken, taken from the server's user data; BuildMarqueeStr compares it
	/// against the action-count reward thresholds.
	/// </summary>
	public int ActionCount;

	/// <summary>
	/// Called by OnChanged with this instance once an update method has applied all of its data; if
	/// it is null nothing is called.
	/// </summary>
	public Action<GVGStatus> OnChangedCallback;
	
	public class Team
	{
		public int teamId;
		public int teamPoint;
		public int chainNum;
		public int ChainLevel;
		public int ChainBonusWin;
		public int ChainBonusLose;
		public List<APISocketCallbackGvGEffectData> effectList;
		public string teamName;
		public int teamAvatar;
		public int leaderId;
		public string leaderNickame;
		public int teamRankOrder;
		
		public Team() { }
		/// <summary>
		/// Battle values (points, chain data, effects) come from the socket status, while name,
		/// avatar, leader and rank come from the team info record.
		/// </summary>
		internal Team(APISocketCallbackGvGTeamStatus _team, uTeamInfo _teamInfo)
		{
			this.teamId         = _team.teamId;
			this.teamPoint      = _team.teamPoint;
			this.chainNum       = _team.chainNum;
			this.ChainLevel     = _team.ChainLevel;
			this.ChainBonusWin  = _team.ChainBonusWin;
			this.ChainBonusLose = _team.ChainBonusLose;
			this.effectList     = _team.effectList;

			this.teamName = _teamInfo.teamData.teamName;
			this.teamAvatar = _teamInfo.teamData.teamAvatar;
			// The leader is the first member whose teamRoleId is 1; with no such member leaderId
			// is 0 and the nickname is empty.
			var status = _teamInfo.memberList.Find(x => (x.teamRoleId == 1));
			this.leaderId = (status != null) ? status.userId : 0;
			this.leaderNickame = (status != null) ? status.userData.nickname : string.Empty;
			// A team with no league data gets a rank order of -1.
			this.teamRankOrder = (_teamInfo.leagueData != null) ? _teamInfo.leagueData.rank : -1;
		}

		/// <summary>
		/// True only when the effect list holds at least one entry whose IsValidOverDrive is true.
		/// </summary>
		public bool InOverDrive
		{
			get
			{
				if (effectList == null) return(false);
				if (effectList.Find(x => x.IsValidOverDrive) == null) return(false);
				return(true);
			}
		}

		/// <summary>
		/// Returns the end time of the first effect with IsOverDrive set, and DateTime.Now when
		/// there is no list or no such effect.
		/// </summary>
		public DateTime OverDriveLimit
		{
			get
			{
				if (effectList == null) return(DateTime.Now);
				var data = effectList.Find(x => x.IsOverDrive);
				if (data == null) return(DateTime.Now);
				return(data.EffectEndTime);
			}
		}

		/// <summary>
		/// Refreshes only the battle values; teamId, name, avatar, leader and rank keep what the
		/// constructor set. The effect list is replaced by the incoming list, not merged.
		/// </summary>
		public void UpdateData(APISocketCallbackGvGTeamStatus _teamStatus)
		{
			this.teamPoint      = _teamStatus.teamPoint;
			this.chainNum       = _teamStatus.chainNum;
			this.ChainLevel     = _teamStatus.ChainLevel;
			this.ChainBonusWin  = _teamStatus.ChainBonusWin;
			this.ChainBonusLose = _teamStatus.ChainBonusLose;
			this.effectList     = _teamStatus.effectList;
		}
	}
	
	public class User
	{
		public enum Position
		{
			[RsEnumAlias("前列")]
			Front = 1,
			[RsEnumAlias("後列")]
			Back = 2
		}
		
		/// <summary>
		/// Divisor that splits the raw gauge into whole tension steps (Tension) and a remainder
		/// (DisplayGauge). With its value of 1, Tension equals gauge and DisplayGauge is always 0.
		/// </summary>
		public static int TensionUnit = 1;

		public bool IsEnemy;
		public bool IsMe;
		
		public int userId;
		public int roleId;
		public Position position;
		public int point;
		public int maxPoint;
		public int gauge;
		public int maxGauge;
		public int money;
		public int leaderAttackCardId;
		public int leaderDefenseCardId;
		public int joinFlg;
		public int attackCost = 50;
		public int defenseCost = 50;
		public int gbp;
		public List<APISocketCallbackGvGEffectData> effectList;
		public List<APISocketCallbackGvGEffectData> materialEffectList;
		
		// team member info
		public string           nickname;
		public int              level;
		public int              jobId;
		public int              jobAvatarId;
		public int              totalStatus;
		public int              pvpRank;
		public string comment;
		
		
		public User() { }
			
		/// <summary>
		/// Combines live socket values with profile data from the team member record; the deck
		/// costs replace the default of 50 set on the fields.
		/// </summary>
		internal User(APISocketCallbackGvGMemberStatus _member, uTeamMemberList _memberInfo, bool _isEnemy, bool _isMe)
		{
			this.IsEnemy = _isEnemy;
			this.IsMe    = _isMe;

			this.userId        = _member.userId;
			this.position      = (Position)_member.position;
			this.point         = _member.point;
			this.maxPoint      = _member.maxPoint;
			this.gauge         = _member.gauge;
			this.maxGauge      = _member.maxGauge;
			// Enemy members are always treated as joined (1), whatever the server sends.
			this.joinFlg       = (_isEnemy == true) ? 1 : _member.joinFlg;
			this.gbp           = _member.gbp;
			this.effectList    = _member.effectList;
			this.materialEffectList = _member.materialEffectList;

			this.nickname                = _memberInfo.userData.nickname;
			this.level                   = _memberInfo.userData.level;
			this.jobId                   = _memberInfo.userEquipJob.jobId;
			this.jobAvatarId             = _memberInfo.userEquipJob.jobAvatarId;
			this.totalStatus             = _memberInfo.totalStatus;
			this.pvpRank                 = _memberInfo.battleTowerStatus.rank;
			this.attackCost              = _memberInfo.userData.attackDeckMaxCost;
			this.defenseCost             = _memberInfo.userData.defenseDeckMaxCost;
			this.leaderAttackCardId      = _memberInfo.leaderAttackCardId;
			this.leaderDefenseCardId     = _memberInfo.leaderDefenseCardId;
			this.roleId                  = _memberInfo.teamRoleId;
			this.comment                 = _memberInfo.userData.description;
			// A leader card id of 0 is replaced by a random id; UnityEngine.Random.Range with int
			// arguments excludes the upper bound, so the result is 1 to 19.
			if (this.leaderAttackCardId == 0)
			{
				this.leaderAttackCardId = UnityEngine.Random.Range(1, 20);
			}
			if (this.leaderDefenseCardId == 0)
			{
				this.leaderDefenseCardId = UnityEngine.Random.Range(1, 20);
			}
			// For the logged-in user, pvpRank is forced to 0 while the tutorial check passes.
			if (_member.userId == NpOAuth.Instance.UserId && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
			{
				this.pvpRank = 0;
			}
		}

		/// <summary>
		/// The logged-in user's BP is read from the global player info instead of the gbp field;
		/// the comparison uses the GvgStatus held by UIScreenGuildBattle, not this object.
		/// </summary>
		public int BP
		{
			get
			{
				if (this.userId == UIScreenGuildBattle.GvgStatus.MyUserId)
				{
					return(masterDataManager.Instance.UserStatus.playerInfo.Bp);
				}
				return(this.gbp);
			}
		}
		
		public int BpMax
		{
			get
			{
				return(100);
			}
		}

		/// <summary>
		/// Example with TensionUnit 3 and gauge 7: Tension is 2 and DisplayGauge is 1.
		/// </summary>
		public int DisplayGauge
		{
			get
			{
				return(this.gauge % TensionUnit);
			}
		}

		public int Tension
		{
			get
			{
				return(this.gauge / TensionUnit);
			}
		}


		public int TensionMax
		{
			get
			{
				return(this.maxGauge / TensionUnit);
			}
		}
		
		public bool IsTensionMax
		{
			get
			{
				if (this.Tension >= this.TensionMax) return(true);
				return(false);
			}
		}
		
		public bool IsGuildMaster
		{
			get
			{
				return(this.roleId == 1);
			}
		}

		public bool IsSumMaster
		{
			get
			{
				return(this.roleId > 1);
			}
		}

		/// <summary>
		/// Any position other than Back counts as front, including values cast from the server that
		/// match neither enum member.
		/// </summary>
		public bool IsFront
		{
			get
			{
				return(this.position != Position.Back);
			}
		}

		public bool IsBack
		{
			get
			{
				return(this.position == Position.Back);
			}
		}
		
		/// <summary>
		/// Maps roleId to 1 for role 1, 2 for any larger role, and 0 otherwise, including 0 and
		/// negative values.
		/// </summary>
		public int Post
		{
			get
			{
				if (roleId == 1) return(1);
				if (roleId > 1) return(2);
				return(0);
			}
		}

		/// <summary>
		/// False for back-row members and true for everyone else; the guild master check also
		/// returns true.
		/// </summary>
		public bool DoDisplaying
		{
			get
			{
				if (IsBack) return(false);
				if (IsGuildMaster) return(true);
				return(true);
			}
		}


		/// <summary>
		/// True when any material effect has abilityId 175; a null list gives false.
		/// </summary>
		public bool IsKakuremi
		{
			get
			{
				if (materialEffectList == null) return(false);
				return(materialEffectList.Find(x => x.abilityId == 175) != null);
			}
		}
		
		public string PvpRankName
		{
			get
			{
				var rank = masterDataManager.Instance.GetBattleTowerRankData(pvpRank);
				if (rank == null) return(string.Empty);
				return(rank.RankName);
			}
		}

		/// <summary>
		/// Applies the logged-in user's own status and marks the user as joined.
		/// </summary>
		public void UpdateData(APISocketCallbackGvGMyStatus _member)
		{
			this.point    = _member.point;
			this.gauge    = _member.gauge;
			this.gbp      = _member.gbp;
			this.money    = _member.money;
			this.joinFlg  = 1;
		}

		/// <summary>
		/// Applies a diff pushed for any member; enemies stay at joinFlg 1, as in the constructor.
		/// </summary>
		public void UpdateData(APISocketCallbackGvGUserDiffData _member)
		{
			this.point       = _member.point;
			this.gauge       = _member.gauge;
			this.gbp         = _member.gbp;
			this.effectList  = _member.effectList;
			this.joinFlg     = (this.IsEnemy == true) ? 1 : _member.joinFlg;
		}
		
	}
	
	public GVGStatus()
	{
		
	}
	
	/// <summary>
	/// Only entries whose team id equals the team id of one of the two team info records are used;
	/// any other team is ignored, and a side with no match leaves its Team and member dictionary
	/// null.
	/// </summary>
	public GVGStatus(
		uTeamInfo              _myTeamInfo,
		uTeamInfo              _vsTeamInfo,
		APISocketCallbackGvGInfo  _info,
		uGuildbattleData       _gbData)
	{
		if (_myTeamInfo.leagueData != null)
		{
			this.GvgLeagueId = _myTeamInfo.leagueData.guildbattleLeagueId;
		}
		if (_gbData != null)
		{
			this.BattleEndTime = _gbData.BattleEndTime;
		}
		
		this.MyUserId = NpOAuth.Instance.UserId;
		
		// Each member is looked up by user id in the matching team info record; own-team members
		// with no record, or a record without userData, are logged and skipped.
		foreach (var container in _info.guildbattleInfo)
		{
			var teamStatus = container.teamStatus;
			if (teamStatus.teamId == _myTeamInfo.teamData.teamId)
			{
				this.MyTeamId  = teamStatus.teamId;
				this.MyTeam    = new Team(teamStatus, _myTeamInfo);
				
				this.MyMembers = new Dictionary<int, User>();
				foreach (var _member in teamStatus.memberList)
				{
					var _memberInfo = _myTeamInfo.memberList.Find(x=>(x.userId == _member.userId));
					if (_memberInfo == null)
					{
						LogHelper.LogWarning("invalid user data userId=" + _member.userId);
						continue;
					}
					if (_memberInfo.userData == null)
					{
						LogHelper.LogWarning("invalid user data userId=" + _member.userId);
						continue;
					}
					var user = new User(_member, _memberInfo, false, (_member.userId == this.MyUserId));
					// Dictionary.Add throws if the server lists the same userId twice in a team.
					this.MyMembers.Add(user.userId, user);
				}
			}
			else
			if (teamStatus.teamId == _vsTeamInfo.teamData.teamId)
			{
				this.VsTeamId  = teamStatus.teamId;
				this.VsTeam    = new Team(teamStatus, _vsTeamInfo);
				
				this.VsMembers = new Dictionary<int, User>();
				foreach (var _member in teamStatus.memberList)
				{
					var _memberInfo = _vsTeamInfo.memberList.Find(x=>(x.userId == _member.userId));
					// Enemy members with no matching entry or no userData are skipped silently.
					if (_memberInfo == null || _memberInfo.userData == null)
					{
						
						continue;
					}

					var user = new User(_member, _memberInfo, true, false);
					this.VsMembers.Add(user.userId, user);
				}
			}
		}

		// This must come after the loop, because MyStatus reads MyMembers, which the loop builds.
		if (_info.userData != null)
		{
			if (MyStatus != null)
			{
				MyStatus.UpdateData(_info.userData);
			}
			
			this.BbsReward = _info.userData.bbsReward;
			this.ActionCount = _info.userData.actionCount;
			// The server sends recoveryTime in seconds from now, so it is turned into an absolute
			// time here.
			masterDataManager.Instance.UserStatus.playerInfo.BpRecoveryTime = DateTime.Now.AddSeconds(_info.userData.recoveryTime);
			masterDataManager.Instance.SetUserItemLife((int)ItemData.eElixerItemId.G_BATTLE_ELIXER, _info.userData.gItemLife);
			masterDataManager.Instance.SetUserItemLife((int)ItemData.eElixerItemId.BATTLE_ELIXER, _info.userData.itemLife);
			masterDataManager.Instance.UserStatus.playerInfo.gamemoney = _info.userData.money;
		}
	}
	
	/// <summary>
	/// Returns the league name followed by a fixed suffix, or an empty string when GvgLeagueId has
	/// no league data, for example when it was left at 0 because the team had no league.
	/// </summary>
	public string GvgLeagueName
	{
		get
		{
			var leagueInfo = masterDataManager.Instance.GetGuildbattleLeagueData(this.GvgLeagueId);
			if (leagueInfo != null)
			{
				return(leagueInfo.LeagueName + "リーグ");
			}
			return(string.Empty);
		}
	}

	/// <summary>
	/// Falls back to the NORMAL rule's alias whenever the entry info or its battle data is missing.
	/// </summary>
	public string GuildBattleRule
	{
		get
		{
			if (masterDataManager.Instance.UserGuildbattleEntryInfo == null) return(uGuildbattleData.GuildBattleRule.NORMAL.GetAlias());
			if (masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData == null) return(uGuildbattleData.GuildBattleRule.NORMAL.GetAlias());
			return(masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.guildbattleRule.GetAlias());
		}
	}
	
	public bool IsGrandPrix
	{
		get
		{
			if (masterDataManager.Instance.UserGuildbattleEntryInfo == null) return(false);
			return(masterDataManager.Instance.UserGuildbattleEntryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX);
		}
	}
	
	public bool IsJEXPx2
	{
		get
		{
			if (masterDataManager.Instance.UserGuildbattleEntryInfo == null) return(false);
			if (masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData == null) return(false);
			return(masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.guildbattleRule == uGuildbattleData.GuildBattleRule.POINT_x2);
		}
	}
	
	public bool IsOverDriveDay
	{
		get
		{
			if (masterDataManager.Instance.UserGuildbattleEntryInfo == null) return(false);
			if (masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData == null) return(false);
			return(masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.guildbattleRule == uGuildbattleData.GuildBattleRule.OVER_DRIVE_DAY);
		}
	}
	
	/// <summary>
	/// The logged-in user's entry, or null when the member dictionary was never built or the user
	/// was skipped while it was built.
	/// </summary>
	public User MyStatus
	{
		get
		{
			if (this.MyMembers == null) return(null);
			if (this.MyMembers.ContainsKey(this.MyUserId) == false) return(null);
			return(this.MyMembers[this.MyUserId]);
		}
	}
	
	/// <summary>
	/// Own-team members are checked first; a user on neither side yields null from EnemyStatus.
	/// </summary>
	public User GetUserStatus(int userId)
	{
		if (this.IsMyTeamMember(userId))
		{
			return(this.FriendStatus(userId));
		}
		return(this.EnemyStatus(userId));
	}
	
	public User FriendStatus(int userId)
	{
		if (this.MyMembers == null) return(null);
		if (this.MyMembers.ContainsKey(userId) == false) return(null);
		return(this.MyMembers[userId]);
	}

	public User EnemyStatus(int userId)
	{
		if (this.VsMembers == null) return(null);
		if (this.VsMembers.ContainsKey(userId) == false) return(null);
		return(this.VsMembers[userId]);
	}

	public bool IsMyTeamMember(int userId)
	{
		if (this.MyMembers == null) return(false);
		if (this.MyMembers.ContainsKey(userId)) return(true);
		else return(false);
	}
		
	public User MyTeamLeaderStatus
	{
		get
		{
			if (this.MyTeam == null) return(null);
			if (this.MyMembers == null) return(null);
			if (this.MyMembers.ContainsKey(this.MyTeam.leaderId) == false) return(null);
			return(this.MyMembers[this.MyTeam.leaderId]);
		}
	}
	
	public User VsTeamLeaderStatus
	{
		get
		{
			if (this.VsTeam == null) return(null);
			if (this.VsMembers == null) return(null);
			if (this.VsMembers.ContainsKey(this.VsTeam.leaderId) == false) return(null);
			return(this.VsMembers[this.VsTeam.leaderId]);
		}
	}

	/// <summary>
	/// Applies an attack result in three steps: team totals by team id, then every member the
	/// attack affected, then the logged-in user's own data and the global player values; the
	/// callback fires once at the end.
	/// </summary>
	public void UpdateData(APISocketCallbackGvGAttack attackResult)
	{
		if (attackResult.teamList != null)
		{
			foreach (var team in attackResult.teamList)
			{
				if (team.teamId == this.MyTeamId)
				{
					this.MyTeam.UpdateData(team);
				}
				else
				if (team.teamId == this.VsTeamId)
				{
					this.VsTeam.UpdateData(team);
				}
			}
		}
		
		if (attackResult.activateUserList != null)
		{
			foreach (var container in attackResult.activateUserList)
			{
				var user = container.userData;
				// Own team is checked first, so a user id present on both sides would update only
				// the own-team entry.
				if (MyMembers.ContainsKey(user.userId))
				{
					this.MyMembers[user.userId].UpdateData(user);
				}
				else
				if (VsMembers.ContainsKey(user.userId))
				{
					this.VsMembers[user.userId].UpdateData(user);
				}
			}
		}
		
		if (attackResult.userData != null)
		{
			this.MyStatus.UpdateData(attackResult.userData);
			this.ActionCount = attackResult.userData.actionCount;
			masterDataManager.Instance.UserStatus.playerInfo.BpRecoveryTime = DateTime.Now.AddSeconds(attackResult.userData.recoveryTime);
			masterDataManager.Instance.SetUserItemLife((int)ItemData.eElixerItemId.G_BATTLE_ELIXER, attackResult.userData.gItemLife);
			masterDataManager.Instance.SetUserItemLife((int)ItemData.eElixerItemId.BATTLE_ELIXER, attackResult.userData.itemLife);
			masterDataManager.Instance.UserStatus.playerInfo.gamemoney = attackResult.userData.money;
		}

		this.OnChanged();
	}
	
	public void UpdateDataJoin(APISocketCallbackGvGJoin joinData)
	{
		var user = joinData.userData;
		if (MyMembers.ContainsKey(user.userId))
		{
			this.MyMembers[user.userId].UpdateData(user);
		}
		else
		if (VsMembers.ContainsKey(user.userId))
		{
			this.VsMembers[user.userId].UpdateData(user);
		}
		this.OnChanged();
	}
		
	/// <summary>
	/// Resets the BP recovery time to now. The new life value is written to the battle elixir of
	/// the other kind unless the user holds one of that kind with life above 0; for example, with 2
	/// uses left of it, that kind is the one updated.
	/// </summary>
	public void UpdateDataRecovery(APISocketCallbackGvGGBPRecovery recoveryResult)
	{
		masterDataManager.Instance.UserStatus.playerInfo.BpRecoveryTime = DateTime.Now;
		if (recoveryResult != null)
		{
			var item = masterDataManager.Instance.GetUserItem((int)ItemData.eElixerItemId.G_BATTLE_ELIXER);
			ItemData.eElixerItemId useElixerId = ItemData.eElixerItemId.BATTLE_ELIXER;
			if (item != null)
			{
				if (item.itemLife > 0)
				{
					useElixerId = ItemData.eElixerItemId.G_BATTLE_ELIXER;
				}
			}
			
			masterDataManager.Instance.SetUserItemLife((int)useElixerId, recoveryResult.gItemLife);
		}
		this.OnChanged();
	}
	
	void OnChanged()
	{
		if (this.OnChangedCallback != null)
		{
			this.OnChangedCallback.Invoke(this);
		}
	}
	
	/// <summary>
	/// Builds the list of marquee lines in a fixed order: the chat reward prompt, active effects,
	/// the next action-count reward, and the score comparison. Each part is added only when its
	/// data is present.
	/// </summary>
	public List<string> BuildMarqueeStr()
	{
		List<string> ret = new List<string>();
		
		if (this.BbsReward)
		{
			string log = "ギルドチャットを投稿してGバトエリをGETしよう！";
			ret.Add(log);
		}
		
		if (this.MyStatus.effectList != null && this.MyStatus.effectList.Count > 0)
		{
			string strForm = "補助効果{0}発動中";
			string strAffect = string.Empty;
			int count = 0;
			// Effects without effect data, marked not to be shown, or without ability data are
			// skipped.
			foreach (var effect in this.MyStatus.effectList)
			{
				var androidData = masterDataManager.Instance.GetAbilityEffectData(effect.effectType);
				if (androidData == null) continue;
				if (androidData.ShowInMyEffects == false) continue;
				var abirityData = masterDataManager.Instance.GetAbilityData(effect.abilityId);
				if (abirityData == null) continue;
				strAffect += string.Format("｢{0}｣", effect.EffectMessage2);
				// count is raised after the name is appended, so the loop stops after the eleventh
				// name.
				if (++count > 10) break;
			}
			if (strAffect != string.Empty)
			{
				ret.Add(string.Format(strForm, strAffect));
			}
		}
		
		// The reward hint is shown only when TodayGvgCntSelf is 2 or less.
		if (masterDataManager.Instance.TodayGvgCntSelf <= 2)
		{
			string log = "あと[ff0000]{0}[-]回行動で行動回数報酬「[ff0000]{1}[-]」をGET！";
			var actionCountRewards = masterDataManager.Instance.GetGuildbattleRewardList(0, GuildbattleRewardData.eRewardType.ActionCount);
			// Takes the first reward in list order whose threshold is above ActionCount. Example:
			// thresholds 5, 10, 20 and ActionCount 7 pick 10, so the line shows 3 actions left.
			var rewardData = actionCountRewards.Find(x => x.rewardValue > this.ActionCount);
			if (rewardData != null)
			{
				int rewardCnt = (int)(rewardData.rewardValue - this.ActionCount);
				string targetItemName = AssetSupport.GetRewardName(rewardData.assetCategoryId, rewardData.assetValue);
				ret.Add(string.Format(log, rewardCnt, targetItemName));
			}
		}
		
		if (this.MyTeam != null && this.VsTeam != null)
		{
			string log = "[ff0000]{0:#,0}[-]VS[ff0000]{1:#,0}[-]で{2}！";
			string sikakan = null;
			// A lead of more than 100 points either way picks the first or second label; otherwise
			// the third. Example: 1,500 vs 1,350 is a lead of 150, so the first label; 1,400 vs
			// 1,350 gives the third.
			if (this.MyTeam.teamPoint - this.VsTeam.teamPoint > 100)
			{
				sikakan = "優勢";
			}
			else
			if (this.VsTeam.teamPoint - this.MyTeam.teamPoint > 100)
			{
				sikakan = "劣勢";
			}
			else
			{
				sikakan = "接戦";
			}
			ret.Add(string.Format(log, this.MyTeam.teamPoint, this.VsTeam.teamPoint, sikakan));
		}
		
		return(ret);
	}
}
