/*
 * Fills one summary row for a player, used by guild member lists, scout and recruitment lists,
 * join-request lists and two rankings. A caller assigns one of six data-source properties, and
 * each setter stores the object and calls ApplyParam. ApplyParam takes the first non-null source
 * in a fixed order, copies its values into the public User* and related fields, then writes those
 * fields to whichever serialized widgets are wired in the prefab. Assigning one source never
 * clears another, so a source earlier in that order keeps winning until it is set to null. Fields
 * the chosen branch does not touch keep their values from the previous call.
 */
using System.Collections.Generic;
using UnityEngine;

// ギルド：メンバ一覧、メンバ申請：中古、引き抜き：リスト
public class UIViewGuildMemberCommonSummary : MonoBehaviour
{
	[SerializeField]
	protected UITexture			textureUserIcon;		// アバター画像
	[SerializeField]
	protected UITexture			textureUserIconTall;	// アバター画像（縦長）
	[SerializeField]
	protected UILabel			labelUserRank;			// 個別ランク表示用ラベル
	[SerializeField]
	protected UILabel			labelUserName;			// ユーザー名ラベル

	[SerializeField]
	protected UILabel			labelGuildName;			// ギルド名表示
	[SerializeField]
	protected UILabel			labelComment;			// コメント表示
	[SerializeField]
	protected UILabel			labelRecruitComment;	// 募集コメント表示

	[SerializeField]
	protected UILabel			TmBattlePower;			// バトルポイント用ラベル
	[SerializeField]
	protected UILabel			labelBattlePower;		// バトルポイント数表示
	[SerializeField]
	protected UILabel			labelUserLevel;			// レベル

	[SerializeField]
	protected UILabel			labelPosition;			// 役職
	[SerializeField]
	protected UILabel			labelUserLeagueName;	// バトルタワー称号
	[SerializeField]
	protected UITexture			texturePvpRankIcon;		// バトルタワーの称号
	[SerializeField]
	protected UILabel			labelBattlePosition;	// 配置先
	[SerializeField]
	protected UITexture			textureGuildTitleIcon;	// アイコン
	[SerializeField]
	protected UILabel			labelRibon;				// ギルドポイント・引き抜きポイント改善・中古
	[SerializeField]
	protected UILabel			labelBattlepowerRank;	// バトルランキング順位
	[SerializeField]
	protected TMPro.TextMeshPro	tmBattlepowerRank;		// バトルランキング順位

	[SerializeField]
	protected UIToggleGroup		toggleRoleIcon;			// 役職
	[SerializeField]
	protected UILabel			labelRoleName;			// 役職名
	[SerializeField]
	protected TMPro.TextMeshPro	tmRoleName;				// 役職名
	[SerializeField]
	protected UILabel			labelLastLoginDate;		// 最終ログイン
	[SerializeField]
	protected UIToggleGroup		toggleRoleTitleBg;		// 役職背景
	[SerializeField]
	protected UILabel			labelTeamName;			// チーム名
	[SerializeField]
	public NGUIForSpine			spineSkeletonAvatar;   // スパインでのアバター表示用
	[SerializeField]
	protected UILabel			labelHasGuildCoin;		// ギルド所持メダル数
	[SerializeField]
	protected UICompositeToggle	toggleReqFrontBack;     // 配置先
	/// <summary>
	/// These pace and play-time toggles take their index or on/off state from GvgPace, EventPace
	/// and PlayTime, which only the scout and recruitment sources set.
	/// </summary>
	[SerializeField]
	UICompositeToggle Toggle_GvgPace;
	[SerializeField]
	UICompositeToggle Toggle_EventPace;
	[SerializeField]
	UICompositeToggle Toggle_PlayTime;
	[SerializeField]
	UICompositeToggle Toggle_PlayTimeLabel;

	[SerializeField]
	protected UILabel	labelGvgPace;
	[SerializeField]
	protected UILabel	labelEventPace;
	[SerializeField]
	protected UILabel	labelPlayTime;
	[SerializeField]
	protected UILabel	labelApplyCreateTime;				// 参加申請日（ギルド参加申請画面で表示）
	[SerializeField]
	protected UICompositeToggle cToggleOnlineLabel;			// オンラインマーク
	[SerializeField]
	protected UILabel	labelJoinTime;						// ユーザー参加日
	[SerializeField]
	protected UILabel	Label_JoinTimeMemberList;				// ユーザー参加日（メンバー一覧用）
	[SerializeField]
	protected UICompositeToggle cToggleMasterTitle;			// ギルドマスターアイコン、ギルドサブマスターアイコン、その他役職アイコン
	[SerializeField]
	protected UILabel	labelScoutCreateTime;				// スカウト日
	[SerializeField]
	protected UICompositeToggle cTogglePlayDataJoin;		// 参加はギルドごとで違うので分離
	[SerializeField]
	protected UICompositeToggle cTogglePlayDataAtk;			// 戦闘データマスター
	[SerializeField]
	protected UICompositeToggle cTogglePlayDataDef;			// 戦闘データマスター
	[SerializeField]
	protected UICompositeToggle cTogglePlayDataSpt;			// 戦闘データマスター
	[SerializeField]
	protected UILabel			labelBattleTowerPt;			// PVPポイント
	[SerializeField]
	protected UILabel			labelCreateDay;				// アカウント作成からの日数
	[SerializeField]
	protected UILabel			labelBattlePowerRankNum;	// 順位
	[SerializeField]
	private UITexture	textureWepon;							// 武具アイコン
	[SerializeField]
	private UITexture	textureArmor;							// 防具アイコン
	[SerializeField]
	private UICompositeToggle Toggle_GuildAffiliation;			// 所属ギルド存在切り替え

	/// <summary>
	/// Written only through the MemberId property; nothing in this class reads it, and changing it
	/// does not call ApplyParam.
	/// </summary>
	private int memberId = 0;
	/// <summary>
	/// ApplyParam checks these six sources in this declaration order and uses the first non-null
	/// one.
	/// </summary>
	private uTeamMemberList				guildMemberData = null;			// 現在のギルドメンバー一覧
	private uTeamSolicitationMemberData	_solicitationMemberData = null;	// スカウト／入団者一覧
	private uTeamUserRecruitListData 	_teamUserRecruitListData = null;	// 現在ギルド募集一覧
	private uJoinRequestMember			_joinRequestMember = null;		// ギルド参加申請者一覧
	private uRankingRookieTotalPowerData _rookieTotalPowerData = null;	// ランキング（超就職、養成所ローカルのチームパワー）
	private uRankingBattleTowerPointNoGuildData _pvpPointNoGuildData = null;	// ランキング（PVPポイント）

	/// <summary>
	/// Public values filled by ApplyParam and then pushed to the widgets, so other code can read
	/// them once a source has been assigned.
	/// </summary>
	[System.NonSerialized]
	public string UserName = string.Empty;
	[System.NonSerialized]
	public int	UserBattlePower = 0;				// パワー
	[System.NonSerialized]
	public string UserRank = string.Empty;
	[System.NonSerialized]
	public int	UserRoleId = 0;						// 役職
	[System.NonSerialized]
	public int	UserBattlepowerRankIndex = 0;		// 自分の順位
	[System.NonSerialized]
	public BattleTowerRankData	UserBattleTowerRankData = null;
	[System.NonSerialized]
	public TeamRoleData	UserRoleData = null;
	[System.NonSerialized]
	public uTeamData		UserTeamData = null;
	[System.NonSerialized]
	public int		UserAvatarId = 0;				// アバター画像
	[System.NonSerialized]
	public string	UserLoginDate = string.Empty;	// 最終ログイン
	[System.NonSerialized]
	public string	UserCreateDate = string.Empty;	// アカウント作成
	[System.NonSerialized]
	public string	UserComment = string.Empty;	//	コメント
	[System.NonSerialized]
	public int ownedCoinNum = 0;					// ギルド所持メダル数
	[System.NonSerialized]
	public int reqBattlePosition = 1;
	[System.NonSerialized]
	public int GvgPace = 0;
	[System.NonSerialized]
	public int EventPace = 0;
	[System.NonSerialized]
	public int PlayTime = 0;
	[System.NonSerialized]
	public string gvgPaceStr = string.Empty;
	[System.NonSerialized]
	public string eventPaceStr = string.Empty;
	[System.NonSerialized]
	public string playTimeStr = string.Empty;
	[System.NonSerialized]
	public string recruitComment = string.Empty;
	[System.NonSerialized]
	public string		applyCreateTime = string.Empty;	// 参加申請日	
	[System.NonSerialized]
	public string		memberJoinTime = string.Empty;	// メンバー参加日
	[System.NonSerialized]
	public string		memberJoinTimeMemberList = string.Empty;	// メンバー参加日（メンバー一覧）
	[System.NonSerialized]
	public bool isOnline = false;						// オンラインでギルドにいるかどうかのフラグ
	[System.NonSerialized]
	public bool isMaster = false;						// マスター判定
	[System.NonSerialized]
	public bool isSubMaster = false;					// サブマスター判定
	[System.NonSerialized]
	public string		lastLoginString = string.Empty;	// 最終ログイン用文字列保管
	[System.NonSerialized]
	public string		scoutApplyString = string.Empty;	// スカウト申請日用文字列保管
	[System.NonSerialized]
	public int			BattleTowerPoint = 0;				// PVPポイント
	[System.NonSerialized]
	public uLeaderEquipment LeaderEquip = null;				// 武具防具

	/// <summary>
	/// The setter writes only when the value differs, and unlike the data-source setters it never
	/// refreshes the display.
	/// </summary>
	public int MemberId
	{
		get { return memberId; }
		set
		{
			if ( memberId != value )
			{
				memberId = value;
			}
		}
	}

	/// <summary>
	/// Assigning any source, including null, re-runs ApplyParam at once; assigning null lets the
	/// next non-null source in order take over.
	/// </summary>
	public uTeamMemberList GuildMemberData
	{
		get	{ return guildMemberData; }
		set
		{
			this.guildMemberData = value;
			this.ApplyParam();
		}
	}

	public uTeamSolicitationMemberData SolicitationMemberData
	{
		get	{ return _solicitationMemberData; }
		set
		{
			this._solicitationMemberData = value;
			this.ApplyParam();
		}
	}

	public uTeamUserRecruitListData TeamUserRecruitListDat
	{
		get	{ return _teamUserRecruitListData; }
		set
		{
			this._teamUserRecruitListData = value;
			this.ApplyParam();
		}
	}

	public uJoinRequestMember JoinRequestMember
	{
		get	{ return _joinRequestMember; }
		set
		{
			this._joinRequestMember = value;
			this.ApplyParam();
		}
	}

	public uRankingRookieTotalPowerData RookieTotalPowerData
	{
		get { return _rookieTotalPowerData; }
		set
		{
			this._rookieTotalPowerData = value;
			this.ApplyParam();
		}
	}

	public uRankingBattleTowerPointNoGuildData PvpPointNoGuildData
	{
		get { return _pvpPointNoGuildData; }
		set
		{
			this._pvpPointNoGuildData = value;
			this.ApplyParam();
		}
	}

	/// <summary>
	/// パラメーターへの適応
	/// </summary>
	protected virtual void ApplyParam()
	{
		// Only these three values are reset on each call. The guild name is set only by the
		// recruitment and rookie-ranking branches, and lastLoginString only by the member and
		// join-request branches, so other sources show no guild and count as offline.
		string _guildName = string.Empty;
		isOnline = false;
		lastLoginString = string.Empty;
		// ギルド画面：メンバー一覧用
		if( GuildMemberData != null )
		{
			UserName = guildMemberData.userData.nickname;
			UserRank = string.Format( "{0}", guildMemberData.userData.level );
			UserLoginDate = guildMemberData.userData.loginTime;
			UserBattlePower = guildMemberData.totalStatus;
			UserComment = guildMemberData.userData.description;
			UserRoleId = guildMemberData.teamRoleId;
			
			int battleTowerRank	= guildMemberData.battleTowerStatus.rank;

			// When the row is the logged-in user and the sub-tutorial check returns true, the rank
			// lookup below uses 0 instead of the server rank.
			if (guildMemberData.userId == Neptune.OAuth.NpOAuth.Instance.UserId
				&& RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT) == true)
			{
				battleTowerRank = 0;	// チュートリアル中は自分のランクを0として扱う
			}
			
			// These are master-data lookups; an as cast yields null if the returned object is not
			// of the expected type, and the rank and role widgets further down check for that
			// null.
			UserBattleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData( battleTowerRank ) as BattleTowerRankData;
			UserRoleData = masterDataManager.Instance.GetTeamRoleData( UserRoleId ) as TeamRoleData;
			UserAvatarId = guildMemberData.userEquipJob.jobAvatarId;
			reqBattlePosition = guildMemberData.battlePosition;

			// 同ギルドなら、戦闘力で順位を求める
			List<uTeamMemberList> sortedList = null;
			// The rank list is a copy of the logged-in user's guild roster when the member belongs
			// to that guild, otherwise of the guild being browsed in guildWork. Copying keeps the
			// sort below from reordering the shared roster lists. If neither team exists,
			// UserBattlepowerRankIndex keeps its previous value.
			if( masterDataManager.Instance.UserTeamInfo.teamData != null
			 && masterDataManager.Instance.UserTeamInfo.teamData.teamId == GuildMemberData.teamId ){
				sortedList = new List<uTeamMemberList>( masterDataManager.Instance.UserTeamInfo.memberList );
			}
			// 他ギルドなら、閲覧中ギルドのメンバーから、戦闘力で順位を求める
			else if( masterDataManager.guildWork.TeamInfo.teamData != null ){
				sortedList = new List<uTeamMemberList>( masterDataManager.guildWork.TeamInfo.memberList );
			}

			if( sortedList != null ){
				// Sorting ascending by totalStatus and then reversing gives descending power. For
				// totals 500, 900 and 700 the order becomes 900, 700, 500, so the member with 700
				// gets index 1 and rank 2 after the +1 below. Equal totals can land in either
				// order because List.Sort is not stable.
				sortedList.Sort( (uTeamMemberList a, uTeamMemberList b) => { return a.totalStatus - b.totalStatus; } );
				sortedList.Reverse();
				
				UserBattlepowerRankIndex = sortedList.FindIndex( (uTeamMemberList x)=>{ return x.userId == GuildMemberData.userId; } );
				
				// FindIndex returns -1 when the member is not in the list, which becomes rank 0.
				UserBattlepowerRankIndex += 1;
			}

			// 現在の所持数
			ownedCoinNum = 0;
			// Only the logged-in user's own row shows a medal count, read as itemLife of item id
			// 69. Other members and a missing item show 0.
			if ( GuildMemberData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId ){
				uUserItemListData getItemData = null;
				getItemData = masterDataManager.Instance.GetUserItem( 69 );	// ギルドメダルは 69
				if( getItemData != null ){
					ownedCoinNum = getItemData.itemLife;
				}
			}

			// オンラインかどうか
			if ( GuildMemberData.userData != null && ( ! string.IsNullOrEmpty( GuildMemberData.userData.lastLoginTime ) ) ){
				lastLoginString = GuildMemberData.userData.lastLoginTime;
			}

			isMaster = false;
			isSubMaster = false;
			// Role 1 counts as master and roles 2 and 3 as sub master; any other id sets neither
			// flag and falls to the other-role or no-role icon further down.
			if( UserRoleId > 0 ){
				if( UserRoleId == 1 ){
					isMaster = true;
				}
				else if( UserRoleId == 2 || UserRoleId == 3 ){
					isSubMaster = true;
				}
			}

			// 入団参加日
			if( !string.IsNullOrEmpty( GuildMemberData.createTime ) ){
				// The short form is month/day hour:minute, with only the minute zero-padded. The
				// member-list text uses TryParse on the same string and stays empty if that fails.
				System.DateTime applyTime = System.DateTime.Parse( GuildMemberData.createTime );
				memberJoinTime = string.Format( "{0}/{1} {2}:{3:D2}", applyTime.Month, applyTime.Day, applyTime.Hour, applyTime.Minute );
				// メンバー一覧のはギルドマスター向け
				memberJoinTimeMemberList = string.Empty;
				System.DateTime timeStamp;
				if( System.DateTime.TryParse( GuildMemberData.createTime, out timeStamp ) ){
					memberJoinTimeMemberList = UISupporter.GetDateStringFull( timeStamp );
				}
			}
		}
		// ギルド、スカウト画面：中古所属メンバー一覧用
		else if( SolicitationMemberData != null )
		{
			// This is the only branch that sets LeaderEquip and scoutApplyString, so real weapon
			// and armor icons and a scout date appear only for this source.
			UserAvatarId = SolicitationMemberData.userEquipJob.jobAvatarId;
			UserName = SolicitationMemberData.userData.nickname;
			UserRank = string.Format( "{0}", SolicitationMemberData.userData.level );
			UserLoginDate = SolicitationMemberData.userData.loginTime;
			UserBattlePower = SolicitationMemberData.totalStatus;
			UserComment = SolicitationMemberData.userData.description;
			UserBattleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData( SolicitationMemberData.battleTowerStatus.rank ) as BattleTowerRankData;

			// If createTime is empty, scoutApplyString is not cleared and the previous text stays.
			if  ( ! string.IsNullOrEmpty( SolicitationMemberData.createTime ) ){
				System.DateTime applyTime = System.DateTime.Parse( SolicitationMemberData.createTime );
				scoutApplyString = string.Format( "{0}/{1} {2}:{3:D2}", applyTime.Month, applyTime.Day, applyTime.Hour, applyTime.Minute );
			}
			GvgPace = SolicitationMemberData.gvgPace;
			EventPace = SolicitationMemberData.eventPace;
			PlayTime = SolicitationMemberData.playTime;
			gvgPaceStr = SolicitationMemberData.gvgPaceStr;
			eventPaceStr = SolicitationMemberData.eventPaceStr;
			playTimeStr = SolicitationMemberData.playTimeStr;
			LeaderEquip = SolicitationMemberData.leaderEquipment;

            // 申請日
            if (!string.IsNullOrEmpty(SolicitationMemberData.createTime))
            {
                System.DateTime applyTime = System.DateTime.Parse(SolicitationMemberData.createTime);
                scoutApplyString = string.Format("{0}/{1} {2}:{3:D2}", applyTime.Month, applyTime.Day, applyTime.Hour, applyTime.Minute);
            }
        }
		// ギルド：募集中ギルド選択肢一覧用
		else if( TeamUserRecruitListDat != null )
		{
			// 募集ギルド用
			UserTeamData = TeamUserRecruitListDat.teamData;
			// The recruiting guild's name drives the guild-name label and turns the affiliation
			// toggle on below.
			_guildName = TeamUserRecruitListDat.teamData.teamName;

			UserName = TeamUserRecruitListDat.userData.nickname;
			UserRank = string.Format( "{0}", TeamUserRecruitListDat.userData.level );
			UserLoginDate = TeamUserRecruitListDat.userData.loginTime;
			UserBattlePower = TeamUserRecruitListDat.totalStatus;
			UserComment = TeamUserRecruitListDat.userData.description;
			UserAvatarId = TeamUserRecruitListDat.userEquipJob.jobAvatarId;
			recruitComment = TeamUserRecruitListDat.recruitComment;
			GvgPace = TeamUserRecruitListDat.gvgPace;
			EventPace = TeamUserRecruitListDat.eventPace;
			PlayTime = TeamUserRecruitListDat.playTime;
			gvgPaceStr = TeamUserRecruitListDat.gvgPaceStr;
			eventPaceStr = TeamUserRecruitListDat.eventPaceStr;
			playTimeStr = TeamUserRecruitListDat.playTimeStr;
			UserBattleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData( TeamUserRecruitListDat.rank ) as BattleTowerRankData;
		}
		// ギルド：参加申請者一覧用
		else if( JoinRequestMember != null )
		{
			// Join requests carry the avatar in jobData rather than userEquipJob, and only this
			// branch sets applyCreateTime.
			UserAvatarId = JoinRequestMember.jobData.jobAvatarId;
			UserName = JoinRequestMember.userData.nickname;
			UserRank = string.Format( "{0}", JoinRequestMember.userData.level );
			UserLoginDate = JoinRequestMember.userData.loginTime;
			UserBattlePower = JoinRequestMember.totalStatus;
			UserComment = JoinRequestMember.userData.description;
			UserBattleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData( JoinRequestMember.battleTowerStatus.rank ) as BattleTowerRankData;

			// 申請日
			if( !string.IsNullOrEmpty( JoinRequestMember.createTime ) ){
				System.DateTime applyTime = System.DateTime.Parse( JoinRequestMember.createTime );
				applyCreateTime = string.Format( "{0}/{1} {2}:{3:D2}", applyTime.Month, applyTime.Day, applyTime.Hour, applyTime.Minute );
			}
			// オンラインかどうか
			if ( JoinRequestMember.userData != null && ( ! string.IsNullOrEmpty( JoinRequestMember.userData.lastLoginTime ) ) ){
				lastLoginString = JoinRequestMember.userData.lastLoginTime;
			}
		}
		// ランキング：養成所ローカルランキング
		else if( RookieTotalPowerData != null )
		{
			// Ranking entries nest jobData inside userData; UserRank and the role fields are not
			// set by this branch.
			UserAvatarId = this.RookieTotalPowerData.userData.jobData.jobAvatarId;
			UserName = this.RookieTotalPowerData.userData.nickname;
			UserBattlePower = this.RookieTotalPowerData.totalStatus;
			UserComment = this.RookieTotalPowerData.userData.description;
			UserCreateDate = this.RookieTotalPowerData.userData.createTime;
			UserTeamData = this.RookieTotalPowerData.teamData;
			// The rank shown comes straight from the entry's ranking value rather than from the
			// local sort used for guild members.
			_guildName = UserTeamData.teamName;
			// 順位入れを利用しますね
			UserBattlepowerRankIndex = RookieTotalPowerData.ranking;
		}
		// ランキング：pvpポイント
		else if( PvpPointNoGuildData != null )
		{
			// 今回は必須パラメータ
			UserAvatarId = PvpPointNoGuildData.userData.jobData.jobAvatarId;
			// The PvP ranking has no team data, so _guildName stays empty: the guild label reads
			// unaffiliated and the affiliation toggle turns off.
			UserName = PvpPointNoGuildData.userData.nickname;
			UserBattlePower = PvpPointNoGuildData.totalStatus;
			UserComment = PvpPointNoGuildData.userData.description;
			UserCreateDate = PvpPointNoGuildData.userData.createTime;

			// 条件つき
			BattleTowerPoint = PvpPointNoGuildData.point;
			UserRank = string.Format( "{0}", PvpPointNoGuildData.userData.level );
			UserBattleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData( PvpPointNoGuildData.rank ) as BattleTowerRankData;
		}
		
		// オンラインかどうか
		if ( lastLoginString != string.Empty ){
			// A player counts as online while the last login plus five minutes is still later than
			// the local clock. A login three minutes ago lands two minutes in the future and
			// counts as online; one six minutes ago does not.
			System.DateTime lastLoginTime = System.DateTime.Parse( lastLoginString ).AddMinutes( 5 ); // 予測値を求めて、少し時間がずれていても許容
			if ( lastLoginTime > System.DateTime.Now ){
				isOnline = true;
			}
		}
		
		// ギルド名
		if ( this.labelGuildName ){
			if( string.IsNullOrEmpty( _guildName ) ){
				this.labelGuildName.text = "無所属";
			}
			else {
				this.labelGuildName.text = _guildName;
			}
		}

		if ( this.labelUserName ){
			this.labelUserName.text = UserName;
		}

		if ( this.labelUserRank ){
			this.labelUserRank.text = UserRank;
		}

		if ( this.TmBattlePower ){
			// N0 adds group separators for the current culture, so 1234567 shows as 1,234,567
			// under a comma-grouping culture.
			this.TmBattlePower.text = string.Format( "{0:N0}", UserBattlePower );
		}

		if ( this.labelBattlePower ){
			this.labelBattlePower.text = string.Format( "{0:N0}", UserBattlePower );
		}

		// 改行空白文字除去の済処理後に入れる
		if ( this.labelComment ){
			// The comment is passed through InputMessageController.CorrectStringForDisplay before
			// display; the recruitment comment below uses the same call.
			this.labelComment.text = string.Format( "{0}", InputMessageController.CorrectStringForDisplay( UserComment ) );
		}
		
		if ( this.toggleRoleIcon ){
			// The role icon index is the raw role id.
			this.toggleRoleIcon.indexValue = this.UserRoleId;
		}

		if ( this.textureUserIcon ){
			// Icon loads are asynchronous, and the texture is set in the callback when the icon
			// arrives, not during this call.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync( UserAvatarId, ( Texture2D icon ) => {
				textureUserIcon.mainTexture = icon;
			} );
		}

		if ( this.textureUserIconTall ){
			RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync( UserAvatarId, ( _tex )=>{ this.textureUserIconTall.mainTexture = _tex; }, true );
		}

		if ( this.labelBattlepowerRank ){
			// The "#,0" format groups digits and shows 0 when the member was not found in the
			// sorted list.
			this.labelBattlepowerRank.text = string.Format( "{0}", this.UserBattlepowerRankIndex.ToString( "#,0" ) );
		}

		if ( this.tmBattlepowerRank ){
			this.tmBattlepowerRank.text = string.Format( "{0}位", this.UserBattlepowerRankIndex );
		}

		// Without rank data both league widgets keep whatever they showed before.
		if ( UserBattleTowerRankData != null && this.labelUserLeagueName ){
			this.labelUserLeagueName.text = UserBattleTowerRankData.RankName;
		}
		if ( UserBattleTowerRankData != null && this.texturePvpRankIcon ){
			RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync( UserBattleTowerRankData.Rank, ( _tex )=>{ this.texturePvpRankIcon.mainTexture = _tex; } );
		}

		if ( this.labelRoleName ){
			// This label needs both role data and a nonzero role id, while the TextMeshPro variant
			// below checks only the role data.
			if( ( UserRoleData != null && UserRoleId != 0 ) ){
				this.labelRoleName.text = UserRoleData.Name;
			}
			else {
				this.labelRoleName.text = "なし";
			}
		}
		if ( this.tmRoleName ){
			if( UserRoleData ){
				this.tmRoleName.text = UserRoleData.Name;
			}
			else {
				this.tmRoleName.text = "なし";
			}
		}

		if ( this.labelLastLoginDate ){
			this.labelLastLoginDate.text = UserLoginDate;
		}

		if ( this.toggleRoleTitleBg ){
			// Ids 0 to 2 pick the background directly and every higher id shares index 3, so role
			// 5 uses background 3.
			if( UserRoleId > 2 ){
				this.toggleRoleTitleBg.indexValue = 3;
			}
			else {
				this.toggleRoleTitleBg.indexValue = this.UserRoleId;
			}
		}

		if ( this.labelTeamName ){
			// A team name that is the literal string "False" is treated the same as no team.
			if( ( UserTeamData != null && UserTeamData.teamName != null ) && UserTeamData.teamName != "False" ){
				this.labelTeamName.text = UserTeamData.teamName;
			}
			else {
				this.labelTeamName.text = "未所属";
			}
		}

		if ( this.spineSkeletonAvatar ){
			this.spineSkeletonAvatar.AvatarId = this.UserAvatarId;
		}

		if ( this.labelHasGuildCoin ){
			this.labelHasGuildCoin.text = this.ownedCoinNum.ToString( "#,0" );
		}

		if ( this.toggleReqFrontBack ){
			// The default of 1 and any smaller value turn the toggle on; 2 or more turn it off.
			if( this.reqBattlePosition < 2 ){
				this.toggleReqFrontBack.booleanValue = true;
			}
			else {
				this.toggleReqFrontBack.booleanValue = false;
			}
		}
		if ( this.labelRecruitComment ){
			this.labelRecruitComment.text = InputMessageController.CorrectStringForDisplay( this.recruitComment );
		}

		if( this.Toggle_GvgPace )
		{
			Toggle_GvgPace.indexValue = GvgPace;
		}

		if( this.Toggle_EventPace )
		{
			Toggle_EventPace.indexValue = EventPace;
		}

		if( this.Toggle_PlayTime )
		{
			// Any positive PlayTime turns this toggle on, while the label toggle below uses
			// PlayTime as its index.
			Toggle_PlayTime.booleanValue = ( 0 < PlayTime );
		}

		if ( this.Toggle_PlayTimeLabel )
		{
			Toggle_PlayTimeLabel.indexValue = PlayTime;
		}

		if ( this.labelGvgPace )
		{
			this.labelGvgPace.text = this.gvgPaceStr;
		}
		if ( this.labelEventPace )
		{
			this.labelEventPace.text = this.eventPaceStr;
		}
		if ( this.labelPlayTime )
		{
			this.labelPlayTime.text = this.playTimeStr;
		}
		if ( this.labelApplyCreateTime ){
			this.labelApplyCreateTime.text = applyCreateTime;
		}
		
		if ( this.cToggleOnlineLabel ){
			this.cToggleOnlineLabel.booleanValue = this.isOnline;			// オンラインかどうか
		}

		if ( cToggleMasterTitle ){
			// The checks run in priority order: master, then sub master, then any other role with
			// data, then none, giving indexes 0 to 3.
			if( this.isMaster ){
				this.cToggleMasterTitle.indexValue = 0;				// マスター
			}
			else if( this.isSubMaster ){
				this.cToggleMasterTitle.indexValue = 1;				// サブマスター
			}
			else if( UserRoleData != null && UserRoleId != 0 ){
				this.cToggleMasterTitle.indexValue = 2;				// その他役職
			}
			else {
				this.cToggleMasterTitle.indexValue = 3;				// 何もなし
			}
		}
		if ( this.labelJoinTime ){
			this.labelJoinTime.text = memberJoinTime;				// ギルド参加日時
		}
		if( this.Label_JoinTimeMemberList != null ){
			this.Label_JoinTimeMemberList.text = memberJoinTimeMemberList;				// ギルド参加日時
		}
		if ( this.labelScoutCreateTime )
		{
			this.labelScoutCreateTime.text = scoutApplyString;
		}
		if( this.labelBattleTowerPt != null )
		{
			this.labelBattleTowerPt.text = BattleTowerPoint.ToString( "#,0" );
		}
        //アカウント作成日から何日目か
        if ( this.labelCreateDay)
        {
            System.DateTime createAccountTime;
            // TimeSpan.Days truncates, so an account created 36 hours ago shows day 1. An empty or
            // unparsable UserCreateDate logs a warning and shows day 0; it stays empty until a
            // ranking source has set it.
            if (System.DateTime.TryParse(UserCreateDate, out createAccountTime))
            {
                System.DateTime now = System.DateTime.Now;
                System.TimeSpan timeSpan = now - createAccountTime;
                int passedDate = timeSpan.Days;
                this.labelCreateDay.text = "入会" + passedDate + "日目";
            }
            else{
				Debug.LogWarning("@@@@@ illigal UserCreateDate = " + UserCreateDate);
				this.labelCreateDay.text = "入会0日目";
			}
        }
        if (labelBattlePowerRankNum != null)
        {
            // This shows the same rank index as above with grouping and the 位 suffix, so 1234
            // becomes "1,234位".
            labelBattlePowerRankNum.text = string.Format("{0:#,0}位", UserBattlepowerRankIndex);
        }

		// Only the scout source sets LeaderEquip; without it both slots load card id 0. The
		// callbacks recheck the texture because the widget may be destroyed before the
		// asynchronous load finishes.
		if( LeaderEquip != null ){
			// 武具
			if(textureWepon != null){
				RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(
					LeaderEquip.leaderAttackCardId,
					textureWepon,
					( _tex )=>{
						if( _tex != null && textureWepon != null ){
							textureWepon.mainTexture = _tex;
						}
					},
					true
				);
			}
			if(textureArmor != null){
				RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(
					LeaderEquip.leaderDefenseCardId,
					textureArmor,
					( _tex )=>{
						if( _tex != null && textureArmor != null ){
							textureArmor.mainTexture = _tex;
						}
					},
					true
				);
			}
		}
		else{
			if(textureWepon != null){
				RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(
					0,
					textureWepon,
					( _tex )=>{
						if( _tex != null && textureWepon != null ){
							textureWepon.mainTexture = _tex;
						}
					},
					true
				);
			}
			if(textureArmor != null){
				RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(
					0,
					textureArmor,
					( _tex )=>{
						if( _tex != null && textureArmor != null ){
							textureArmor.mainTexture = _tex;
						}
					},
					true
				);
			}
		}

		if( Toggle_GuildAffiliation != null ){
			// The affiliation toggle is on exactly when this call found a non-empty guild name.
			Toggle_GuildAffiliation.booleanValue = !(string.IsNullOrEmpty( _guildName ));
		}
	}
}
