/*
 * Shows one user's profile, built from the uUserProfile given through UserProfile, whose setter
 * stores it and redraws at once through ApplyParam. ApplyParam reads that profile together with
 * masterDataManager lookups, fills every assigned widget and starts async loads whose callbacks
 * fill textures later. It also recomputes CanNotState, which other code reads as the invite
 * verdict for the shown user. nextUser and preUser move the stored profile along
 * masterDataManager.profileWork.userIdList but do not redraw, so ApplyParam must follow them.
 * OnUpdateUserComment and OnUpdateUserName write edited text back into the profile.
 */
using System;
using UnityEngine;
using TMPro;

/// <summary>
/// ユーザプロフィールみたいな情報をまとめてくれるクラス.
/// </summary>
public class UIViewUserProfileSummary : MonoBehaviour {


	// ユーザのイメージ
	[SerializeField]
	protected UITexture	textureUserIcon;

	// ユーザのイメージ(立ち絵Ver)
	[SerializeField]
	protected UITexture	textureUserTallIcon;

	// ユーザのアバターのイメージ
	[SerializeField]
	protected UITexture	textureUserAvatar;

	// 各種Label
	// ランク
	[SerializeField]
	protected UILabel	labelRank;

	// ユーザー名
	[SerializeField]
	protected UILabel	labelUserName;

	// ユーザーコード
	[SerializeField]
	protected UILabel	labelUserCode;

	// ギルド名
	[SerializeField]
	protected UILabel	labelGuildName;

	// ギルド名
	[SerializeField]
	protected UILabel	labelGuildNameAddText;

	[SerializeField]
	private UIToggleGroup	toggleGroupGuildDisplay;
	
	// リーグ名
	[SerializeField]
	protected UILabel	labelLeagueName;
	[SerializeField]
	protected TextMeshPro	textMeshLeagueName;
	
	// リーグのアイコン
	[SerializeField]
	protected UITexture	textureLeagueIcon;

	// コメント
	[SerializeField]
	protected UILabel	labelComment;

	/// <summary>
	/// ジョブに割り当てられている名前.
	/// </summary>
	[SerializeField]
	protected UILabel	labelRankName;

	// ジョブ名
	[SerializeField]
	protected TextMeshPro	tmJobName;

	/// <summary>
	/// ジョブランク.
	/// </summary>
	[SerializeField]
	protected UILabel	labelJobRank;
	[SerializeField]
	protected TextMeshPro	textMeshJobRank;

	// ジョブLVの値
	[SerializeField]
	protected UILabel	labelJobLvValue;

	// ログイン時間
	[SerializeField]
	protected UILabel	labelLoginTime;

	// アバター名
	[SerializeField]
	protected UILabel	labelAvatarName;

	// 戦闘力
	[SerializeField]
	protected UILabel	labelBattlePower;
	[SerializeField]
	protected TextMeshPro	textMeshBattlePower;

	// リーグのビュー
	[SerializeField]
	private UIViewColosseumLeagueSummary	viewLeagueSummary;

	// エレア達成数
	[SerializeField]
	protected UILabel	labelEreaWin;

	// レア撃破数
	[SerializeField]
	protected UILabel	labelRareNum;

	// プラチナレイド撃破数
	[SerializeField]
	protected UILabel	labelPlatinumNum;

	// リンゴ等級
	[SerializeField]
	protected UILabel	labelAppleLevel;

	// リン等級
	[SerializeField]
	protected UILabel	labelRineLevel;

	// 前ユーザ
	[SerializeField]
	private UICompactToggle	preUserActived;

	// 次ユーザ
	[SerializeField]
	private UICompactToggle	nextUserActived;

	// メッセージ件数
	[SerializeField]
	private UILabel	labelMessageCount;

	// ギルド件数
	[SerializeField]
	private UILabel	labelGuildCount;

	// 所持素材数
	[SerializeField]
	private UILabel	labelMaterialNum;

	// 公開図鑑n
	[SerializeField]
	private UICompactToggle	togglePublicLibrary;
	
	// レイドアシスト状態
	[SerializeField]
	private UICompositeToggle	cToggleRaidAssistState;

	// 現在戦闘CのF済んリイド
	[SerializeField]
	private TMPro.TextMeshPro	tmCurrentBattleRaid;

	// 現在戦闘CのF済んリイド
	[SerializeField]
	private UITexture	textureCurrentBattleRaid;

	private bool	isInputSubmit = false;

	/// <summary>
	/// This field holds the invite verdict for the shown user. It is rewritten on every ApplyParam,
	/// so it reflects only the latest profile.
	/// </summary>
	[NonSerialized]
	public uUserProfile.eCannotInviteState	CanNotState;

	
	// SkeletonAvatar
	[SerializeField]
	public NGUIForSpine	spineSkeletonAvatar;

	[SerializeField]
	protected UILabel	battletowerLeagueName;

	[SerializeField]
	protected UITexture	battletowerLeagueIcon;

	/// <summary>
	/// 装備している好きな攻撃札.
	/// </summary>
	[SerializeField]
	private UITexture	textureFavoriteAttack;
	
	/// <summary>
	/// 装備している好きな攻撃札（大きいやつ）.
	/// </summary>
	[SerializeField]
	private UITexture	textureFavoriteAttackLarge;
	
	/// <summary>
	/// 装備している好きな防御札.
	/// </summary>
	[SerializeField]
	private UITexture	textureFavoriteDefence;
	
	/// <summary>
	/// 装備している好きな防御札（大きいやつ）.
	/// </summary>
	[SerializeField]
	private UITexture	textureFavoriteDefenceLarge;

	/// <summary>
	/// 装備しているアビリティカードの名前
	/// </summary>
	[SerializeField]
	private UILabel		labelFavoriteAttack;

	/// <summary>
	/// 装備しているアビリティカードの名前
	/// </summary>
	[SerializeField]
	private UILabel		labelFavoriteDefence;

	/// <summary>
	/// ジョブアバター種別.
	/// </summary>
	[SerializeField]
	private UICompositeToggle	cToggleAvatarType;

	/// <summary>
	/// プロフィール情報を格納する.
	/// </summary>
	private uUserProfile	_userProfile;
	
	/// <summary>
	/// ユーザコメント更新用
	/// </summary>
	private string _comment;
	
	/// <summary>
	/// ユーザ情報取得
	/// </summary>
	private string _userName;
	
	/// <summary>
	/// 外部からユーザプロフィール情報を操作するやつ.
	/// </summary>
	public uUserProfile UserProfile{
		// The value must not be null, because ApplyParam reads its userData straight away.
		set{_userProfile = value;ApplyParam();}
		get{return _userProfile;}
	}
	
	public string Comment{
		set{
			// This setter only stores the text and does not touch labelComment. The label is
			// refreshed by OnUpdateUserComment or ApplyParam.
			if(_comment != value)
			{
				_comment = value;
			}
		}
		get{return _comment;}
	}
	
	/// <summary>
	/// ユーザ情報更新用
	/// </summary>
	public string UserName{
		set{
			if(_userName != value)
			{
				_userName = value;
			}
		}
		get{ return _userName;}
	}
	
	/// <summary>
	/// Requires a profile to be set. The corrected comment replaces the profile's description, so
	/// later ApplyParam calls show the edited text.
	/// </summary>
	public void OnUpdateUserComment (string userComment)
	{
		LogHelper.Log("dev_log @@@@@ " + RsUtil.Log() );

		if ( labelComment )
		{
			_userProfile.userData.description = InputMessageController.CorrectStringForDisplay(userComment);
			_comment = _userProfile.userData.description;  
			labelComment.text = _userProfile.userData.description;

			/// 文字数がオーバーしたら...を表示
			string newText = string.Empty;

			// labelCommentのNGUITextを生成する為に追加  
			labelComment.UpdateNGUIText();

			// Widthを取得する為に追加  
			NGUIText.Update();
			
			// newText receives the comment with line breaks inserted where it wraps to the label's
			// width.
			NGUIText.WrapText(labelComment.text, out newText, false);
			
			// This splits the wrapped text on the newline character to count the lines it
			// occupies.
			string[] splits = newText.Split( "\n"[0] );
			Vector2 curTextSize = NGUIText.CalculatePrintedSize(splits[splits.Length-1] );
			
			//０スタートなので-1
			if(splits.Length== labelComment.maxLineCount && ( (newText.Length - labelComment.maxLineCount+1) < labelComment.text.Length))
			{
				newText = newText.Substring(0, newText.Length-3) + "..........";
			}
			
			labelComment.text = newText;
		}
	}
	
	/// <summary>
	/// ユーザ名を更新する
	/// </summary>
	public void OnUpdateUserName(string userName)
	{
		LogHelper.Log("dev_log @@@@@ " + RsUtil.Log() + userName );

		// Without labelUserName nothing is stored, not even in the profile.
		if ( labelUserName )
		{
			_userProfile.userData.nickname = userName;
			_userName = _userProfile.userData.nickname;
			labelUserName.text = _userProfile.userData.nickname;
		}
	}
	
	// 
	public bool	nextUser()
	{
		// Find returns the first node equal to the current profile, and its Next decides whether a
		// move is possible. The profile must already be in the list, because a null node from Find
		// would throw here. The new profile is not drawn until ApplyParam runs.
		if(masterDataManager.profileWork.userIdList.Find(_userProfile).Next != null)
		{
			_userProfile = masterDataManager.profileWork.userIdList.Find(_userProfile).Next.Value;
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// This mirrors nextUser and moves to the previous node, with the same need for the profile to
	/// be in the list and for a later ApplyParam call.
	/// </summary>
	public bool	preUser()
	{
		LogHelper.Log("dev preUser");
		if(masterDataManager.profileWork.userIdList.Find(_userProfile).Previous != null)
		{
			_userProfile = masterDataManager.profileWork.userIdList.Find(_userProfile).Previous.Value;
			return true;
		}
		else
		{
			return false;
		}
	}


	public bool isSelf( ) 
	{
		// The shown user counts as self only when its userId equals the logged-in player's userId
		// in UserStatus.
		if(_userProfile.userData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Requires _userProfile to be set. Widgets that are unassigned, or whose data is missing, keep
	/// their previous contents rather than being cleared.
	/// </summary>
	public void	ApplyParam()
	{
		int teamId = 0;
		int teamTotalStatus = 0;
		JobData jobData = masterDataManager.Instance.GetJobData( _userProfile.userData.jobData.jobId );
		JobAvatarData jobAvatarData = null;
		// A jobAvatarId of 0 or less leaves jobAvatarData null, which later skips the avatar type
		// toggle and the avatar name.
		if(_userProfile.userData.jobData.jobAvatarId > 0)
		{
			jobAvatarData = masterDataManager.Instance.GetJobAvatarData( _userProfile.userData.jobData.jobAvatarId );
		}
		int rank = -1;
		// Rank 0 is used for the logged-in user only when the tutorial check passes. Otherwise the
		// profile's battle tower rank is used, and a value of -1 skips the rank data lookup, so
		// the battle tower league name and icon stay untouched.
		if ( _userProfile.userData.userId == Neptune.OAuth.NpOAuth.Instance.UserId && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT) )
		{
			rank = 0;
		}
		else
		{
			rank = _userProfile.battleTowerUserRank;
		}
		BattleTowerRankData battleTowerRankData = null;
		if(rank != -1)
		{
			battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(rank);
		}


		// CanNotState is reset to NONE here, so a state left from a previous profile does not carry
		// into the next one; the checks run in priority order and each one after the first only
		// applies while the state is still NONE.
		CanNotState = uUserProfile.eCannotInviteState.NONE;
		// Membership of a team comes first and blocks every later NONE-gated check.
		if(UserProfile.teamMember != 0){
			CanNotState = uUserProfile.eCannotInviteState.SELF_TEAM;
		}
		if( CanNotState == uUserProfile.eCannotInviteState.NONE 
		    && masterDataManager.Instance.UserTeamSolicitationMember != null 
		    && masterDataManager.Instance.GetUserTeamSolicitationMember(UserProfile.userData.userId) != null)
		{
			CanNotState = uUserProfile.eCannotInviteState.ISAPPLYING;
		}

		if(CanNotState == uUserProfile.eCannotInviteState.NONE && UserProfile.isMasterOrExecutive)
		{ 
			CanNotState = uUserProfile.eCannotInviteState.TARGET_ADMIN;
		}

		if(CanNotState == uUserProfile.eCannotInviteState.NONE){
		}

		if(CanNotState == uUserProfile.eCannotInviteState.NONE && UserProfile.teamCanInvite != 1 ){
			CanNotState = uUserProfile.eCannotInviteState.TARGETUSER_APPLYING;
		}
		
		
		// This check is reached only when nothing else applies, and it flags that the viewing
		// player has no team (teamId below 1).
		if(CanNotState == uUserProfile.eCannotInviteState.NONE && masterDataManager.Instance.UserStatus.playerInfo.teamId < 1){
			CanNotState = uUserProfile.eCannotInviteState.SELF_NO_TEAM;
		}
		
		// This check is not gated on NONE, so a full own team overrides any earlier verdict. For
		// example, TARGET_ADMIN becomes SELFTEAM_LIMIT when memberCount equals maxMemberNum.
		if(masterDataManager.Instance.UserStatus.playerInfo.teamId > 0 
		   && masterDataManager.Instance.UserTeamInfo != null 
		   && masterDataManager.Instance.UserTeamInfo.teamData != null )
		{
			if(masterDataManager.Instance.UserTeamInfo.teamData.maxMemberNum == masterDataManager.Instance.UserTeamInfo.teamData.memberCount)
			{
				CanNotState = uUserProfile.eCannotInviteState.SELFTEAM_LIMIT;
			}
		}
		
		
		if(labelMaterialNum != null)
		{
			labelMaterialNum.text = UserProfile.userAbilityCount.ToString();
		}
		if( labelGuildCount )
		{
			int cnt = masterDataManager.Instance.Mypage.userNewsCountList.newTeamSolicitationCnt;
			// A count of zero or less hides the label's parent object. This method never sets it
			// active again, so a later positive count updates only the text.
			if(cnt <= 0) {
				labelGuildCount.parent.gameObject.SetActive(false);
			} else {
				labelGuildCount.text = cnt.ToString();
			}
		}

		if( labelMessageCount )
		{
			int cnt = masterDataManager.Instance.Mypage.userNewsCountList.profileComment;
			if(cnt <= 0) {
				labelMessageCount.parent.gameObject.SetActive(false);
			} else {
				labelMessageCount.text = cnt.ToString();
			}
		}

		if( labelRank )
		{
			labelRank.text = _userProfile.userData.level.ToString();
		}

		if( labelUserName )
		{
			_userName = _userProfile.userData.nickname;
			labelUserName.text = _userProfile.userData.nickname;
		}

		if( labelUserCode )
		{
			labelUserCode.text = _userProfile.userData.userCode;
		}
		
		// An empty team name switches the display toggle to index 1 and shows a fixed text wrapped
		// in NGUI colour tags. A non-empty name uses index 0 and shows the team name.
		if( labelGuildName )
		{
			if(string.IsNullOrEmpty(_userProfile.teamData.teamName))
			{
				if(toggleGroupGuildDisplay != null) {
					toggleGroupGuildDisplay.indexValue = 1;
				}
				labelGuildName.text = string.Format("[999999]無所属[-]");
			}
			else
			{
				if(toggleGroupGuildDisplay != null) {
					toggleGroupGuildDisplay.indexValue = 0;
				}
				
				labelGuildName.text = _userProfile.teamData.teamName;

				// League data is looked up only for users with a team. Without one, the league
				// name and icon keep whatever they showed before.
				GuildbattleLeagueData guildbattleLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData( _userProfile.teamData.leagueId );
				if( guildbattleLeagueData != null )
				{
					if( labelLeagueName )
					{
						labelLeagueName.text = guildbattleLeagueData.LeagueName;
					}
					if( textMeshLeagueName )
					{
						textMeshLeagueName.text = guildbattleLeagueData.LeagueName;
					}
					if( textureLeagueIcon )
					{
						// ギルドリーグランクアイコン 
						RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(_userProfile.teamData.leagueId, ( Texture2D x ) => {textureLeagueIcon.mainTexture = x;} );
					}
				}
			}
		}
		
		if ( labelGuildNameAddText )
		{
			// For users without a team, this label keeps its previous text.
			if(string.IsNullOrEmpty(_userProfile.teamData.teamName))
			{
			}
			else
			{
				labelGuildNameAddText.text = string.Format("[ff9900]{0}[-] 所属", _userProfile.teamData.teamName);
			}
		}



		// Unlike OnUpdateUserComment, this path leaves the profile's description unchanged.
		// _comment keeps the raw description, while the label shows the corrected and wrapped
		// version.
		if( labelComment )
		{
			_comment = _userProfile.userData.description;
			labelComment.text = InputMessageController.CorrectStringForDisplay(_userProfile.userData.description);

			/// 文字数がオーバーしたら...を表示
			string newText = string.Empty;


			// labelCommentのNGUITextを生成する為に追加  
			labelComment.UpdateNGUIText();

			// Widthを取得する為に追加  
			NGUIText.Update();
			
			NGUIText.WrapText(labelComment.text, out newText, false);
			
			string[] splits = newText.Split( "\n"[0] );
			Vector2 curTextSize = NGUIText.CalculatePrintedSize(splits[splits.Length-1] );
			
			//０スタートなので-1
			if(splits.Length== labelComment.maxLineCount && ( (newText.Length - labelComment.maxLineCount+1) < labelComment.text.Length))
			{
				newText = newText.Substring(0, newText.Length-3) + "..........";
			}
			
			labelComment.text = newText;
		}

		
		if( labelRankName )
		{
			if(jobData != null)
			{
				labelRankName.text = jobData.JobName;
			}
			// The rank and level labels sit inside the labelRankName check, so they stay blank on
			// a layout without labelRankName even when they are assigned.
			if( labelJobRank && jobData != null )
			{
				// The job name, rank and level lines read jobData only when it exists.
				labelJobRank.text = jobData.JobRank.GetAlias();
			}
			if( textMeshJobRank && jobData != null )
			{
				textMeshJobRank.text = jobData.JobRank.GetAlias();
			}
			if( labelJobLvValue && jobData != null )
			{
				// This shows the current job level over the job's maximum, for example "12/50".
				labelJobLvValue.text = _userProfile.userData.jobData.level +"/"+jobData.MaxLevel;
			}
		}
		if( cToggleAvatarType && jobAvatarData != null )
		{
			// JobAvatarType starts at 1 while toggle indexes start at 0, so type 1 selects index
			// 0.
			cToggleAvatarType.indexValue = jobAvatarData.JobAvatarType - 1;
		}
		if( tmJobName && jobData != null )
		{
			tmJobName.text = jobData.JobName;
		}
		if( labelLoginTime )
		{
			labelLoginTime.text = _userProfile.userData.loginTime;
		}

		if( labelBattlePower )
		{
			// The "#,0" format groups thousands and always prints at least one digit: 1234567
			// becomes "1,234,567" (the separator follows the current culture), and 0 becomes "0".
			labelBattlePower.text = string.Format( "{0:#,0}", _userProfile.userData.totalStatus );
		}

		if( textMeshBattlePower )
		{
			textMeshBattlePower.text = string.Format( "{0:#,0}", _userProfile.userData.totalStatus );
		}

		if( labelAppleLevel )
		{
			labelAppleLevel.text = "23";
		}
		if( labelRineLevel )
		{
			labelRineLevel.text = "32";
		}

		if( viewLeagueSummary )
		{
			// The summary view receives the same rank as above, which is 0 in the tutorial case
			// and may be -1.
			viewLeagueSummary.Rank = rank;
		}

		if( battleTowerRankData != null && battletowerLeagueName )
		{
			battletowerLeagueName.text = battleTowerRankData.RankName;
		}

		if( battleTowerRankData != null && battletowerLeagueIcon )
		{
			// The battle tower icon uses the same loader as the guild league icon, keyed by the
			// rank from the rank data.
			RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(battleTowerRankData.Rank, ( Texture2D x ) => {battletowerLeagueIcon.mainTexture = x;} );
		}


		if( labelEreaWin )
		{
			labelEreaWin.text	= string.Format( "{0:#,0}",		_userProfile.stayStage );
		}

		if( labelRareNum )
		{
			labelRareNum.text	= string.Format( "{0:#,0}",		_userProfile.winRareRaidCount );
		}

		if( labelPlatinumNum )
		{
			labelPlatinumNum.text = string.Format( "{0:#,0}",	_userProfile.winPlatinumRaidCount );
		}

		LogHelper.Log( "user_id=" + _userProfile.userData.userId );
		LogHelper.Log( "userIdList.count=" + masterDataManager.profileWork.userIdList.Count );

		if( preUserActived )
		{
			// Find is checked for null here, so a profile missing from the list disables the
			// button instead of throwing.
			if( masterDataManager.profileWork.userIdList.Find(_userProfile) != null && masterDataManager.profileWork.userIdList.Find(_userProfile).Previous != null )
			{
				LogHelper.Log( "preUserActived.actived = true" );
				preUserActived.Active(true, true);
			}
			else
			{
				LogHelper.Log( "preUserActived.actived = false" );
				preUserActived.Deactive(true, true);
			}
		}

		if( nextUserActived )
		{
			if( masterDataManager.profileWork.userIdList.Find(_userProfile) != null && masterDataManager.profileWork.userIdList.Find(_userProfile).Next != null )
			{
				LogHelper.Log( "nextUserActived.actived = true" );
				nextUserActived.Active(true, true);
			}
			else
			{
				LogHelper.Log( "nextUserActived.actived = false" );
				nextUserActived.Deactive(true, true);
			}
		}

		if( togglePublicLibrary )
		{
			togglePublicLibrary.actived = true;
		}

		if( textureUserIcon )
		{
			// Avatar images are requested by jobAvatarId even when it is 0, unlike the avatar data
			// lookup above.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_userProfile.userData.jobData.jobAvatarId, ( Texture2D x ) => {textureUserIcon.mainTexture = x;} );
		}

		if( textureUserTallIcon )
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(_userProfile.userData.jobData.jobAvatarId, ( Texture2D x ) => {textureUserTallIcon.mainTexture = x;} , true);
		}

		if( textureUserAvatar )
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(_userProfile.userData.jobData.jobAvatarId, ( Texture2D x ) => {textureUserAvatar.mainTexture = x;} );
		}

		// 装備している好きな攻撃札.
		if( textureFavoriteAttack )
		{
			// A card id of 0 or less loads the built-in empty thumbnail from Resources, so a card
			// from a previously shown profile does not linger.
			if(0 < _userProfile.leaderEquipment.leaderAttackCardId)
			{
				RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(_userProfile.leaderEquipment.leaderAttackCardId, textureFavoriteAttack, ( Texture2D x ) => {textureFavoriteAttack.mainTexture = x;}, true);
			}
			else if(textureFavoriteAttack)
			{
				textureFavoriteAttack.mainTexture = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
			}
		}

		// 装備している好きな防御札.
		if( textureFavoriteDefence )
		{
			if(0 < _userProfile.leaderEquipment.leaderDefenseCardId)
			{
				RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(_userProfile.leaderEquipment.leaderDefenseCardId, textureFavoriteDefence, ( Texture2D x ) => {textureFavoriteDefence.mainTexture = x;}, true);
			}
			else if(textureFavoriteDefence)
			{
				textureFavoriteDefence.mainTexture = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
			}
		}


		// 装備している好きな攻撃札.
		if( textureFavoriteAttackLarge )
		{
			if(0 < _userProfile.leaderEquipment.leaderAttackCardId)
			{
				// The large image arrives as a Material assigned to material, while the empty case
				// sets mainTexture instead.
				RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(_userProfile.leaderEquipment.leaderAttackCardId, textureFavoriteAttackLarge, ( Material x ) => {textureFavoriteAttackLarge.material = x;}, true);
			}
			else if(textureFavoriteAttackLarge)
			{
				textureFavoriteAttackLarge.mainTexture = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
			}
		}

		// 装備している好きな防御札.
		if( textureFavoriteDefenceLarge )
		{
			if(0 < _userProfile.leaderEquipment.leaderDefenseCardId)
			{
				RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(_userProfile.leaderEquipment.leaderDefenseCardId, textureFavoriteDefenceLarge, ( Material x ) => {textureFavoriteDefenceLarge.material = x;}, true);
			}
			else if(textureFavoriteDefenceLarge)
			{
				textureFavoriteDefenceLarge.mainTexture = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
			}
		}

		// 装備している好きな攻撃札の名前.
		if( labelFavoriteAttack )
		{
			// The name is set only for a card id above 0. Otherwise the label keeps its previous
			// text, and GetCardData must return data for any id shown.
			if( 0 < _userProfile.leaderEquipment.leaderAttackCardId) {
				CardData cardData = masterDataManager.Instance.GetCardData(_userProfile.leaderEquipment.leaderAttackCardId);
				labelFavoriteAttack.text = cardData.Name;
			}
		}
		
		// 装備している好きな防御札の名前.
		if( labelFavoriteDefence )
		{
			if( 0 < _userProfile.leaderEquipment.leaderDefenseCardId ) {
				CardData cardData = masterDataManager.Instance.GetCardData(_userProfile.leaderEquipment.leaderDefenseCardId);
				labelFavoriteDefence.text = cardData.Name;
			}
		}

		if( spineSkeletonAvatar )
		{
			spineSkeletonAvatar.AvatarId = _userProfile.userData.jobData.jobAvatarId;
		}

		if( labelAvatarName && jobAvatarData != null )
		{
			labelAvatarName.text = jobAvatarData.JobAvatarTitle;
		}

		if( cToggleRaidAssistState )
		{
			// The assist frequency value is used directly as the toggle index.
			cToggleRaidAssistState.indexValue = (int)_userProfile.userData.freeAssistFrequency;
		}

		// Without progress data, the raid name and image keep their previous contents. When
		// progress data exists, GetRaidbossData must find the raid boss, since its name is read
		// unchecked.
		if( _userProfile.userData.raidbossProgressData != null )
		{
			RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData( _userProfile.userData.raidbossProgressData.raidbossId );

			if( tmCurrentBattleRaid )
			{
				tmCurrentBattleRaid.text = raidbossData.RaidbossName;
			}

			if( textureCurrentBattleRaid )
			{
				RsSingleton<RsAssetManager>.Instance.LoadProfileRaidbossImageAsync(_userProfile.userData.raidbossProgressData.raidbossId, ( Texture2D x ) => {textureCurrentBattleRaid.mainTexture = x;}, true);
			}

		}

	}
}
