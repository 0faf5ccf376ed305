using System;
using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// チーム情報取得
/// </summary>
public class uTeamInfo : APIResponseBase
{
	/// <summary>
	/// League ids below this hide the server ranking; GvgRankingRank and GuildBattleRankingRank
	/// both return 0 under it.
	/// </summary>
	public const int DISP_RANK_LOWER_LEAGUE = 5;

	/// <summary> チームデータ </summary>
	public uTeamData teamData;
	/// <summary> チームメンバーリスト </summary>
	public List<uTeamMemberList> memberList = null;
	/// <summary> 開催予約リスト </summary>
	public List<uTeamBattleHopeEntryList> battleHopeEntryList = null;
	/// <summary> 取得済みの商品 </summary>
	public List<uTrophyEventType> trophyEventType = null;
	/// <summary> チームで獲得したトロフィー数 </summary>
	public int teamTrophyCount;
	/// <summary> チームで獲得したトロフィー一覧 </summary>
	public List<uTrophyList> teamTrophyList = null;
	/// <summary> lease情報 </summary>
	public uUserLeagueData leagueData;
	/// <summary> guildbattleのumstも返す </summary>
	public uGuildbattleData guildbattleData;
	/// <summary>
	/// Count of new action history entries, filled from the server.
	/// </summary>
	public int teamActionHistoryNewCnt = 0;
	/// <summary> ギルバトID </summary>
	public int GuildBattleId;

	/// <summary>
	/// Copied from teamData in PostProc for the OTHER attribute, so it matches the viewed team.
	/// </summary>
	public int autoAcceptFlg;

	/// <summary> false:ギルド離脱中, true:ギルメン64 </summary>
	public bool result = false;

	/// <summary> 入会申請数 </summary>
	public int joinRequestCnt;

	/// <summary> 勧誘中のプレイヤー数 </summary>
	public int solicitationCnt;

	/// <summary>
	/// Updated together with solicitationCnt by the solicitation count response.
	/// </summary>
	public int solicitationCntMax;

	public bool isNewMemo;

	public int isBookmarkGuild;

	//-----------------
	/// <summary> チーム当選ランキング </summary>
	public int GvgRankingRank {
		// Returns 0 when league data or team data is missing, or when the league is below the
		// display threshold; otherwise the server rank, which can be negative.
		get {
			if (leagueData == null) {
				return 0;
			}
			if (leagueData.guildbattleLeagueId < DISP_RANK_LOWER_LEAGUE) {
				return 0;
			}
			if (teamData == null) {
				return 0;
			}
			return teamData.guildbattleRankingRank;
		}
	}

	/// <summary>
	/// ///  dataの紐付け
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Dispatches on which request produced this response; each branch updates a different
		// cache.
		if (activityId == APIRequestTeamInfo.ActivityId) {
			switch (request.RequestAttribute) {
			case APIRequestBase.Attribute.USER:
				// Own team: the player's teamId is synced from teamData, and becomes 0 when the
				// player has no team.
				masterDataManager.Instance.UserTeamInfo = this;
				if (masterDataManager.Instance.UserTeamInfo.teamData == null) {
					// nullの時はチームからremove
					masterDataManager.Instance.UserStatus.playerInfo.teamId = 0;
				} else {
					masterDataManager.Instance.UserStatus.playerInfo.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
				}
				break;
			case APIRequestBase.Attribute.ENEMY:
				// An enemy team is cached apart so it never overwrites the player's own team info.
				masterDataManager.Instance.EnemyTeamInfo = this;
				break;
			case APIRequestBase.Attribute.OTHER:
				// 他のチーム
				masterDataManager.guildWork.TeamInfo = this;
					
				// 自動承認設定をここでハック.
				// masterDataManager.Instance.UserTeamInfo にある情報をいれないとおかしくなる.
				if (teamData != null) {
					// The other-team cache would otherwise keep a stale autoAcceptFlg; this copies
					// the value from teamData.
					masterDataManager.guildWork.TeamInfo.autoAcceptFlg = teamData.autoAcceptFlg;
				}
				break;
			}
		} else if (activityId == APIRequestTeamEdit.ActivityId) {
			// ギルド情報更新
			masterDataManager.Instance.UserTeamInfo.teamData = teamData;
		} else if (activityId == APIRequestTeamDestroy.ActivityId) {
			// ギルド情報の初期化
			masterDataManager.Instance.UserTeamInfo = APIResponseBase.CreateInstanceMethod<uTeamInfo>(null);
			masterDataManager.Instance.UserStatus.playerInfo.teamId = 0;
		} else if (activityId == APIRequestTeamJoinRequestCount.ActivityId) {
			// These count responses write only into guildWork.TeamInfo, which must already exist.
			masterDataManager.guildWork.TeamInfo.joinRequestCnt = joinRequestCnt;
		} else if (activityId == APIRequestTeamSolicitationCount.ActivityId) {
			masterDataManager.guildWork.TeamInfo.solicitationCnt = solicitationCnt;
			masterDataManager.guildWork.TeamInfo.solicitationCntMax = solicitationCntMax;
		}
	}

	/// <summary>
	/// Valid only with team data and at least one member; an empty member list counts as invalid.
	/// </summary>
	public bool IsValid {
		get {
			if (teamData == null) {
				return false;
			}

			if (memberList == null) {
				return false;
			}

			if (memberList.Count < 1) {
				return false;
			}

			return true;
		}
	}

	/// <summary>
	/// Returns false when teamData is null instead of throwing.
	/// </summary>
	public bool IsUserGuildMaster(int _userId) {
		if (teamData != null && teamData.teamAdminId == _userId) {
			return true;
		}

		return false;
	}

	public bool IsUserGuildMasterOrSubGuildMaster(int userId) {
		return IsUserGuildMaster (userId)
			|| IsUserSubGuildMaster (userId);
	}

	/// <summary>
	/// Throws if memberList or teamData is null; returns null when the admin is not in the list.
	/// </summary>
	public uTeamMemberList GetUserGuildMaster() {
		uTeamMemberList data = memberList.Find(x => x.userId == teamData.teamAdminId);

		return data;
	}

	public bool IsUserSubGuildMaster(int _userId) {
		// A null or empty member list means the user is not treated as a sub master.
		if (memberList != null && memberList.Count > 0) {
			uTeamMemberList findData = memberList.Find (x => x.userId == _userId);
			if (findData == null) {
				return false;
			}
			int roleId = findData.teamRoleId;
			// Either sub master slot (role 2 or 3) counts.
			if (roleId == (int)uTeamRoleInfo.e_TeamRole.SUB_MASTER || roleId == (int)uTeamRoleInfo.e_TeamRole.SUB_MASTER2) {
				return true;
			}
		}

		return false;
	}

	/// <summary> ログインユーザーは管理者か (覇権API) </summary>
	public bool IsGuildMaster {
		get {
			return IsUserGuildMaster (masterDataManager.Instance.UserStatus.playerInfo.userId);
		}
	}
	
	/// <summary> ログインユーザー自身 </summary>
	public uTeamMemberList MyStatus {
		get {
			// Null when the logged-in user is not in memberList; throws if memberList is null.
			return memberList.Find(x => x.userId == masterDataManager.Instance.UserStatus.playerInfo.userId);
		}
	}

	/// <summary> ギルドアイコンが設定されていない場合代表を返す </summary>
	public int TeamMasterAvatar {
		get {
			// A nonzero teamAvatar wins; 0 falls back to the avatar of the member with role 1.
			if(teamData.teamAvatar != 0 ) {
				return teamData.teamAvatar;
			}
			// Throws if no member has role 1 or that member has no user or job data.
			uTeamMemberList masterData = memberList.Find(x => x.teamRoleId == 1);
			return masterData.userData.jobData.jobAvatarId;
		}
	}
		
	public override void DumpLog()
	{
		base.DumpLog();
	}
}

/// <summary>
/// チーム基本情報
/// </summary>
public class uTeamData : APIResponseBase
{
	/// <summary> tutorial_class="td5" </summary>
	public static readonly int TUTORIAL_MYTEAM_ID = 1;
	/// <summary>
	/// Fixed team ids used by the tutorial, one for the player's team and one for the opponent.
	/// </summary>
	public static readonly int TUTORIAL_VSTEAM_ID = 2;
	/// <summary>
	/// Base capacity before purchased slots; for example, additionalMember 3 gives 11.
	/// </summary>
	public static readonly int baseMaxMemberNum = 8;
	/// <summary> チームID </summary>
	public int teamId = 0;
	/// <summary>  チーム管理者id </summary>
	public int teamAdminId = 0;
	/// <summary> チーム名 </summary>
	public string teamName = "";
	/// <summary> チーム説明 </summary>
	public string teamComment = "";
	/// <summary> チーム説明 (new) </summary>
	public string teamMemo = "";
	/// <summary> チーム説明 update日時 (new) </summary>
	public string teamMemoUpdateTime = "";
	/// <summary> チームレベル </summary>
	public int teamLevel = 0;
	/// <summary> チーム経験値（ギルドレベルが上がった残りの経験値 </summary>
	public int teamExp = 0;
	/// <summary> チーム累積経験値 </summary>
	public int teamPoint = 0;
	/// <summary> チームランク </summary>
	public int teamRank = 0;
	/// <summary>  勝利数 </summary>
	public int winCount = 0;
	/// <summary> 敗北数 </summary>
	public int loseCount = 0;
	/// <summary> 引き分け数 </summary>
	public int drawCount = 0;
	/// <summary> 連勝数 </summary>
	public int continuousWin = 0;
	/// <summary> 連勝数(連勝報酬取得チェック用) </summary>
	public int continuousWin2 = 0;
	/// <summary> ランキングポイント </summary>
	public int rankingPoint = 0;
	/// <summary> ランキング指定のランク　時(0以上)ランキングフラグ無し時0 </summary>
	public int rankingRank = 0;
	/// <summary> ギルドバトルポイント（貢献度) 100P/1人 を含んでいる </summary>
	public int guildbattlePoint = 0;
	/// <summary> バトル回数 </summary>
	public int battleCount = 0;
	/// <summary>  アイコンのjobのid </summary>
	public int teamAvatar = 0;
	/// <summary> チーム休眠フラグ true/false </summary>
	public bool teamSleepFlg = false;
	/// <summary> 親睦会　チーム勧誘フラグ </summary>
	public bool teamRecruitmentFlg = false;
	/// <summary> ルーキー許可フラグ 0:未設定 1:許可 2:不許可 </summary>
	public int teamAcceptRookieFlg = 0;
	/// <summary> 自動承認設定 1:自動承認不許可, 2:自動承認許可</summary>
	public int autoAcceptFlg = 0;
	/// <summary> おすすめのギルド許可 true/false </summary>
	public bool teamAcceptRecommendFlg = false;
	/// <summary> 自動ダンエビ退会 true/false </summary>
	public bool teamAutoKickFlg = false;
	/// <summary> 勧誘情報の投稿id </summary>
	public int teamRecruitId = 0;
	/// <summary> コンテンション勝敗の基準点 </summary>
	public int contentionActiveMemberAverage = 0;
	/// <summary> 攻撃平均 </summary>
	public int totalAttack = 0;
	/// <summary> チーム所持資金 </summary>
	public int teamMoney = 0;
	/// <summary> 累計寄付資金　guild money 　ランキングに使える(ポイントなのでリセットされない) </summary>
	public int totalTeamMoney = 0;
	/// <summary> ギルド人数追加分 </summary>
	public int additionalMember = 0;
	/// <summary> チームメンバー数 </summary>
	public int memberCount = 0;
	/// <summary>  Guild.self.IsGuildMasteredだめ　Guild.self.teamAdminIDがdb上のギルマスの番号 </summary>
	public int adminContinuousLoginCount = 0;
	/// <summary>  ギルド管理者最終アクセス日時 </summary>
	public int adminAccessTime = 0;
	/// <summary> 解散フラグ 0/1 (多分使わない) </summary>
	public int breakFlg = 0;
	/// <summary> guild court etc </summary>
	public int guildTypeBit = 0;
	/// <summary> 開催時間 1 (enum GuildConst.eBattleStartTimeをSharedDataTable_GuildConst_BattleStartTimeとかで検索しないとだめ) </summary>
	public int battleStartTime1 = 0;
	/// <summary> 開催時間 2 </summary>
	public int battleStartTime2 = 0;
	/// <summary> 募集状態 </summary>
	public int openFlg = 0;
//	公開中はopen
//	解放イベントの期間はeventが同時に返ってくる
//	解放イベント終了後は close
	/// <summary> ギルド勧誘テキスト </summary>
	public string recruitComment = "";
	/// <summary> 掲示板時間のタイムスタンプ </summary>
	public string bookmarkTime = "";
	/// <summary> ギルバト上位アパ </summary>
	public int guildbattleLeagueId = 0;
	/// <summary> ギルド階級 </summary>
	public int teamGrade = 0;
	/// <summary> ギルバト鯖ランキング </summary>
	public int guildbattleRankingRank = 0;	// マイナスの可能性もある
	/// <summary> 一日のギルド回復量 </summary>
	public int guildbattleRecovery = 0;
	/// <summary> 一日のギルド回復量 </summary>
	public int guildbattleRecoveryPlus = 0;

	public int statusAvg = 0;
	public int rankAvg = 0;


    //ギルド登録日時
	public string createTime = null;
	
	//ギルド検索用　テスター等で使ってる
	public int searchField1 = 0;
	public int searchField2 = 0;
	public int searchField3 = 0;
	public int searchField4 = 0;
	public int searchField5 = 0;

	/// <summary>
	/// Capped at 12: base 8 plus 6 additional gives 12, not 14.
	/// </summary>
	public int limitMaxMemberNum{
		get {
			// 今の運用。ほんとはDS.
			if(baseMaxMemberNum + additionalMember > 12) {
				return 12;
			}
			return baseMaxMemberNum + additionalMember;
		}
	}

	/// <summary> 現在の最大所属人数 </summary>
	public int maxMemberNum{
		// Uncapped, unlike limitMaxMemberNum, so it can exceed 12.
		get {
			return baseMaxMemberNum + additionalMember;
		}
	}

	/// <summary> 次の連勝報酬までの数を取る </summary>
	public int ContinuousWinToReward {
		get {
			// Only win-streak rewards with a threshold above the current streak count.
			List<GuildbattleRewardData> finds = masterDataManager.Instance.MasterGuildbattleRewardList.FindAll(x => x.rewardType == GuildbattleRewardData.eRewardType.WinsCounts && x.rewardValue > continuousWin2);
			// Returns 0 when no higher streak reward is left.
			if(finds == null || finds.Count == 0) {
				return 0;
			}
			
			// Ascending by threshold, so the first entry is the next reward. Subtraction is used
			// as the comparer, which is only correct for small values.
			finds.Sort(
				delegate(GuildbattleRewardData x, GuildbattleRewardData y)
				{
					return x.rewardValue - y.rewardValue;
				}
				);
			
			GuildbattleRewardData data = finds[0];
			// For example, thresholds 5 and 10 with a streak of 3 give 5 - 3 = 2.
			return data.rewardValue - continuousWin2;
		}
	}

	/// <summary> ギルド・ギルド戦の略 ギルバト鯖ランキング ギルバト階級 5以上なら鯖ランキング 5以下なら0 </summary>
	public int GuildBattleRankingRank {
		get {
			// Checks the league id against the league threshold, like uTeamInfo.GvgRankingRank.
			if(guildbattleLeagueId >= uTeamInfo.DISP_RANK_LOWER_LEAGUE) {
				return guildbattleRankingRank;
			} else {
				return 0;
			}
		}
	}

	//ギルド検索とアプローチに使われる

	/// <summary> アットホームなギルド, true/false </summary>
	public int welcomeRookie {	get { return searchField4; }}

	/// <summary> 戦力指定(こだわったギルドかどうか), 0:未設定, 1:自由, 2:こだわる </summary>
	public int strength 	{ get { return searchField5; }}
	/// <summary> ギルド（ギルド戦のペース）の指定 GuildConst.eGvgPace </summary>
	public int gvgPace 		{ get { return searchField3; }}
	/// <summary> イベントペース指定, 未設定, ゆるく, 普通, 周回する </summary>
	public int eventPace 	{ get { return searchField1; }}
	/// <summary> チャットの頻度指定, 普通, 自由, 報連相基本, ほどほど, 活発(フレンド向け), 活発(上級者向け) </summary>
	public int chatPace 	{ get { return searchField2; }}

	/// <summary>  GuildConst.eStrength.ToStringと同じ</summary>
	public string strengthStr{ get { return GuildConst.GetConstValue(typeof(GuildConst.eStrength),strength); } }
	/// <summary>  GuildConst.eGvgPace.ToStringと同じ </summary>
	public string gvgPaceStr{ get { return GuildConst.GetConstValue(typeof(GuildConst.eGvgPace),gvgPace); } }
	/// <summary> GuildConst.eEventPace.ToStringと同じ</summary>
	public string eventPaceStr{ get { return GuildConst.GetConstValue(typeof(GuildConst.eEventPace),eventPace); } }
	/// <summary> GuildConst.eChatPace.ToStringと同じ</summary>
	public string chatPaceStr{ get { return GuildConst.GetConstValue(typeof(GuildConst.eChatPace),chatPace); } }
	
	public override void DumpLog()
	{
		base.DumpLog();
	}
}

/// <summary> member特化(user_idが同じならマスターと同じデータが入っている(IsContainsAnyUserDataの結果同じ)</summary>
public class uTeamMemberList : APIResponseBase
{
	/// <summary> チーム内別id </summary>
	public int teamUserId = 0;
	/// <summary> チームID </summary>
	public int teamId = 0;
	/// <summary>  1(リーダー) 2(サブリーダー1) 3(サブリーダー2) 4（メンバー） 団長とマスと一般</summary>
	public int teamRoleId = 0;
	/// <summary> ユーザーのid </summary>
	public int userId = 0;
	/// <summary> 累積集金額　外部結合でjoin </summary>
	public int teamPoint = 0;
	/// <summary> teamMoneyに影響を与えない参加呼びかけ寄付集金高 </summary>
	public int investmentMoney = 0;
	/// <summary> 団員番号、ただし、リーダー1、サブリーダー定員分は番号固定。1が団長、2-3が副団長。 </summary>
	public bool executiveNumber = false;
	/// <summary> 最終チームTOPアクセス </summary>
	public string lastTeamTopAccessDatetime = "";
	/// <summary> 未読掲示板数 </summary>
	public int bbsNewCount = 0;
	/// <summary> ギルバトポ（貢献度：他メンバーと共有しているのでデフォルトで100Pが入っている） </summary>
	public int guildbattlePoint = 0;
	/// <summary> バトルポジション(guildBattlePosition) </summary>
	public int battlePosition = 0;
	/// <summary> teamUserIdのデータ </summary>
	public uUserStatusData userData;
	/// <summary> teamUserIdのjob情報 </summary>
	public uJobListData userEquipJob;
	/// <summary> teamUserIdのjob情報 </summary>
	public int totalAttack = 0;
	/// <summary>
	/// Totals computed on the server, read for display.
	/// </summary>
	public int totalDefense = 0;
	public int totalStatus = 0;
	/// <summary> ギルドに入った日時 </summary>
	public string createTime = "";
	/// <summary> UserBattleTowerStatus </summary>
	public uBattleTowerUserStatusData battleTowerStatus = null;
	/// <summary> 主人公に装備されているカードの職種 </summary>
	public int leaderAttackCardId = 0;
	/// <summary> 主人公に装備されているカードの職種 </summary>
	public int leaderDefenseCardId = 0;
	

	public override void DumpLog()
	{
		base.DumpLog();
	}
}

/// <summary> futureで使うバトル予約 </summary>
public class uTeamBattleHopeEntryList : APIResponseBase
{
	/// <summary>
	/// One reserved battle start slot.
	/// </summary>
	public int guildbattleHopeEntryId = 0; // "開催ID"
	public int teamId = 0; // "チーム内別id
	public int hopeStartTime = 0; // 開催時間

	public override void DumpLog()
	{
		base.DumpLog();
	}
}

/// <summary> futureで使うトロフィー </summary>
public class uTrophyList : APIResponseBase
{
	/// <summary> trophy id </summary>
	public int teamTrophyId = 0;
	/// <summary> チーム内別id </summary>
	public int teamId = 0;
	/// <summary> トロフィーID </summary>
	public int trophyId = 0;
	/// <summary> ギルドバトルトロフィー表示フラグ(1以上で表示) </summary>
	public bool displayFlg = false;
	/// <summary> 獲得日時ギルメン見れたり </summary>
	public string createDate = "";
	/// <summary> ランキングカテゴリ </summary>
	public int rankCategory = 0;
	/// <summary> 表示させて良いトロフィーか（イベント対象者表示かつメンテナンスに巻き込まれた人のみ） </summary>
	public int eventType = 0;

	public override void DumpLog()
	{
		base.DumpLog();
	}
}

/// <summary> futureで使うトロフィー </summary>
public class uTrophyEventType : APIResponseBase
{
	/// <summary> トロフィーイベント対象者か0:対象者ではない、1以上:対象者(値はIDではない(ギルトロに直接与る)) </summary>
	public int eventType = 0;
	/// <summary> trophy category id </summary>
	public string eventName = "";
	
	public override void DumpLog()
	{
		base.DumpLog();
	}
}

/// <summary> chat pageのギルドバトルによる自分のstateratを表示するのに使う</summary>
public class uUserLeagueData : APIResponseBase
{
	/// <summary>
	/// League standing for the team; rank and preRank let a screen show the change in rank.
	/// </summary>
	public int guildbattleTeamLeagueId = 0;
	public int guildbattleScheduleId = 0;
	public int guildbattleLeagueId = 0;
	public int rank = 0;
	public int preRank = 0;
	public int teamId = 0;
	public int guildbattlePoint = 0;
}
