using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the guild battle top take's state: both teams' members by slot, the names shown at the
/// opening, and the event to play next. Slots follow the order of the members in the battle
/// status. Each Start and End method sets the event's slots and process type and plays the event
/// on the take when it is on stage.
/// </summary>
public class AnimationGVGTop {
	public enum OverDriveType {
		None,
		Ally,
		Enemy,
	}

	public enum StatusError {
		None,
		Darkness,
		Touwaku,
		Trance,
		Zombie,
	}

	public enum GVG_BATTLE_MODE {
		REGULAR,
	}

	/// <summary>
	/// 一チームの最大人数
	/// </summary>
	public const int MAX_MEMBER = 15;

	public GVG_BATTLE_MODE Mode = GVG_BATTLE_MODE.REGULAR;

	public bool IsGrandPrix;

	// 味方
	public int MyCount;
	public int[] MyJobId = new int[MAX_MEMBER];
	public int[] MyAvatarId = new int[MAX_MEMBER];
	public bool[] MyParticipation = new bool[MAX_MEMBER];

	// 敵
	public int EnemyCount;
	public int[] EnemyJobId = new int[MAX_MEMBER];
	public int[] EnemyAvatarId = new int[MAX_MEMBER];
	public bool[] EnemyParticipation = new bool[MAX_MEMBER];

	// 開幕の表示
	public string PlayerGuildName = string.Empty;
	public string PlayerMasterName = string.Empty;
	public string PlayerLeagueName = string.Empty;
	public string PlayerLeagueRankNum = string.Empty;
	public Texture PlayerImageLeague;
	public string EnemyGuildName = string.Empty;
	public string EnemyMasterName = string.Empty;
	public string EnemyLeagueName = string.Empty;
	public string EnemyLeagueRankNum = string.Empty;
	public Texture EnemyImageLeague;

	/// <summary>
	/// 攻撃の激しさ 0(低い) ～ 1(高い); a DebugAttackIntensity of 0 or more overrides both.
	/// </summary>
	public float PLayerAttackIntensity;
	public float EnemyAttackIntensity;
	public float DebugAttackIntensity = -1f;

	// 再生するイベント
	public int AttackNo;
	public int OpponentNo;
	public bool IsRevenge;
	public int CheerTargetNo;
	public OverDriveType TrapTriggered;
	public int TrapTriggeredNo;
	public OverDriveType OverDrive;
	public int OverDrivePercent;

	private List<int> myUserIds = new List<int>();
	private List<int> enemyUserIds = new List<int>();

	/// <summary>
	/// Takes both teams' members from the battle status, each side in the status's order.
	/// </summary>
	public void SetData(GVGStatus _status)
	{
		IsGrandPrix = _status.IsGrandPrix;
		MyCount = SetMembers(_status.MyMembers, myUserIds, MyJobId, MyAvatarId, MyParticipation);
		EnemyCount = SetMembers(_status.VsMembers, enemyUserIds, EnemyJobId, EnemyAvatarId, EnemyParticipation);
	}

	/// <summary>
	/// 開幕の表示: the leaders' names, the leagues and their ranks and icons.
	/// </summary>
	public IEnumerator SetOpeningData(GVGStatus _status)
	{
		uTeamInfo myInfo = masterDataManager.Instance.UserTeamInfo;
		uTeamInfo vsInfo = masterDataManager.Instance.EnemyTeamInfo;
		PlayerMasterName = (_status.MyTeam != null) ? _status.MyTeam.leaderNickame : string.Empty;
		EnemyMasterName = (_status.VsTeam != null) ? _status.VsTeam.leaderNickame : string.Empty;
		PlayerLeagueRankNum = (_status.MyTeam != null) ? _status.MyTeam.teamRankOrder.ToString() : string.Empty;
		EnemyLeagueRankNum = (_status.VsTeam != null) ? _status.VsTeam.teamRankOrder.ToString() : string.Empty;
		PlayerLeagueName = _status.GvgLeagueName;
		EnemyLeagueName = _status.GvgLeagueName;
		int myLeagueId = (myInfo != null && myInfo.leagueData != null) ? myInfo.leagueData.guildbattleLeagueId : _status.GvgLeagueId;
		int vsLeagueId = (vsInfo != null && vsInfo.leagueData != null) ? vsInfo.leagueData.guildbattleLeagueId : _status.GvgLeagueId;
		bool isMyLoaded = false;
		bool isVsLoaded = false;
		RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(myLeagueId, (Texture2D x) => { PlayerImageLeague = x; isMyLoaded = true; });
		RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(vsLeagueId, (Texture2D x) => { EnemyImageLeague = x; isVsLoaded = true; });
		while (!isMyLoaded || !isVsLoaded)
		{
			yield return null;
		}
	}

	/// <summary>
	/// A member who joins during the battle takes the next free slot of its side, or, already
	/// placed, starts taking part.
	/// </summary>
	public void AddJoinMember(int _userId, bool _isMy)
	{
		List<int> userIds = _isMy ? myUserIds : enemyUserIds;
		int no = userIds.IndexOf(_userId);
		if (no < 0)
		{
			GVGStatus.User user = FindUser(_userId, _isMy);
			if (user == null || MAX_MEMBER <= userIds.Count)
			{
				return;
			}
			no = userIds.Count;
			userIds.Add(_userId);
			(_isMy ? MyJobId : EnemyJobId)[no] = user.jobId;
			(_isMy ? MyAvatarId : EnemyAvatarId)[no] = user.jobAvatarId;
			if (_isMy) MyCount = userIds.Count; else EnemyCount = userIds.Count;
		}
		(_isMy ? MyParticipation : EnemyParticipation)[no] = true;
		Play(masterDataManager.ProcessType.GvGAddPLayer);
	}

	public void StartAllyAttack(int _userId, int _vsUserId, bool _isRevenge)
	{
		AttackNo = myUserIds.IndexOf(_userId);
		OpponentNo = enemyUserIds.IndexOf(_vsUserId);
		IsRevenge = _isRevenge;
		Play(masterDataManager.ProcessType.GvGAttackPLayer);
	}

	public void StartEnemyAttack(int _userId, int _vsUserId, bool _isRevenge)
	{
		AttackNo = enemyUserIds.IndexOf(_userId);
		OpponentNo = myUserIds.IndexOf(_vsUserId);
		IsRevenge = _isRevenge;
		Play(masterDataManager.ProcessType.GvGAttackEnemy);
	}

	/// <summary>
	/// An ally's attack that _vsUserId countered.
	/// </summary>
	public void StartAllyCounter(int _userId, int _vsUserId)
	{
		AttackNo = myUserIds.IndexOf(_userId);
		OpponentNo = enemyUserIds.IndexOf(_vsUserId);
		Play(masterDataManager.ProcessType.GvGCounterAttackPlayer);
	}

	public void StartEnemyCounter(int _userId, int _vsUserId)
	{
		AttackNo = enemyUserIds.IndexOf(_userId);
		OpponentNo = myUserIds.IndexOf(_vsUserId);
		Play(masterDataManager.ProcessType.GvGCounterAttackEnemy);
	}

	public void StartAllyTrap(int _userId)
	{
		TrapTriggered = OverDriveType.Ally;
		TrapTriggeredNo = myUserIds.IndexOf(_userId);
		Play(masterDataManager.ProcessType.GvGTrapTriggered);
	}

	public void StartEnemyTrap(int _userId)
	{
		TrapTriggered = OverDriveType.Enemy;
		TrapTriggeredNo = enemyUserIds.IndexOf(_userId);
		Play(masterDataManager.ProcessType.GvGTrapTriggered);
	}

	/// <summary>
	/// 後方応援 of the ally _userId.
	/// </summary>
	public void StartCheer(int _userId)
	{
		CheerTargetNo = myUserIds.IndexOf(_userId);
		Play(masterDataManager.ProcessType.GvGBackwardCheer);
	}

	public void StartCheerAll()
	{
		Play(masterDataManager.ProcessType.GvGBackwardCheerAll);
	}

	public void StartOverDriveEffect(bool isMy, int _percent)
	{
		OverDrive = isMy ? OverDriveType.Ally : OverDriveType.Enemy;
		OverDrivePercent = _percent;
		Play(masterDataManager.ProcessType.GvGOverDriveStart);
	}

	public void EndOverDriveEffect(bool isMy)
	{
		OverDrive = isMy ? OverDriveType.Ally : OverDriveType.Enemy;
		Play(masterDataManager.ProcessType.GvGOverDriveEnd);
	}

	private static int SetMembers(Dictionary<int, GVGStatus.User> _members, List<int> _userIds, int[] _jobIds, int[] _avatarIds, bool[] _participations)
	{
		_userIds.Clear();
		if (_members != null)
		{
			foreach (GVGStatus.User user in _members.Values)
			{
				if (MAX_MEMBER <= _userIds.Count)
				{
					break;
				}
				int no = _userIds.Count;
				_userIds.Add(user.userId);
				_jobIds[no] = user.jobId;
				_avatarIds[no] = user.jobAvatarId;
				_participations[no] = (user.joinFlg != 0);
			}
		}
		return _userIds.Count;
	}

	private static GVGStatus.User FindUser(int _userId, bool _isMy)
	{
		GVGStatus status = UIScreenGuildBattle.GvgStatus;
		Dictionary<int, GVGStatus.User> members = (status == null) ? null : (_isMy ? status.MyMembers : status.VsMembers);
		GVGStatus.User user;
		return (members != null && members.TryGetValue(_userId, out user)) ? user : null;
	}

	/// <summary>
	/// Plays the event on the top take when the take is on stage.
	/// </summary>
	private static void Play(masterDataManager.ProcessType _type)
	{
		masterDataManager.Instance.CurrentGVGProcessType = _type;
		if (AnimatorManager.CheckStage(AnimatorManager.TAKE_NAME.GVGTOP))
		{
			AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.GVGTOP);
		}
	}
}
