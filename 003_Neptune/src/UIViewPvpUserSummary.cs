/*
 * Fills a PvP user summary panel with avatar, name, level, league rank, win/loss records, deck
 * costs, battle power and leader cards, taken from one of two server data shapes. Every widget is
 * optional and null-checked, so one component can drive prefabs that hold only some of these
 * widgets. Textures and the Spine avatar load asynchronously through RsAssetManager, and each
 * callback assigns its result to the widget captured when the call was made. League name and icon
 * come from master data looked up by the user's rank number. The two ApplyParam overloads keep no
 * state of their own and can be called again to refresh the same view.
 */
using UnityEngine;


public class UIViewPvpUserSummary : MonoBehaviour
{
	/// <summary>
	/// Avatar widgets: icon, tall icon, full image and a Spine skeleton, all fed the same avatar id
	/// in the first overload.
	/// </summary>
	[SerializeField]
	UITexture texture_avatarIcon;
	[SerializeField]
	UITexture texture_avatarTallIcon;
	[SerializeField]
	UITexture texture_avatarImage;
	[SerializeField]
	public NGUIForSpine Spine_SkeletonAvatar;

	[SerializeField]
	UILabel		Label_JobName;
	[SerializeField]
	UILabel		label_userName;
	[SerializeField]
	UILabel		label_rank;
	[SerializeField]
	UILabel		Label_LeagueName;
	[SerializeField]
	UITexture	Texture_LeagueIcon;
	[SerializeField]
	UILabel		Label_LeagueWinLose;
	[SerializeField]
	UILabel		Label_LeagueAttackWinLose;
	[SerializeField]
	UILabel		Label_LeagueDefenseWinLose;
	[SerializeField]
	UILabel		Label_LeagueWin;
	[SerializeField]
	UILabel		Label_LeagueLose;
	[SerializeField]
	UILabel		Label_LeagueAttackWin;
	[SerializeField]
	UILabel		Label_LeagueAttackLose;
	[SerializeField]
	UILabel		Label_LeagueDefenseWin;
	[SerializeField]
	UILabel		Label_LeagueDefenseLose;
	[SerializeField]
	UILabel		Label_TotalWinLose;
	[SerializeField]
	UILabel		Label_TotalAttackWinLose;
	[SerializeField]
	UILabel		Label_TotalDefenseWinLose;
	[SerializeField]
	UILabel		Label_TotalWin;
	[SerializeField]
	UILabel		Label_TotalLose;
	[SerializeField]
	UILabel		Label_TotalAttackWin;
	[SerializeField]
	UILabel		Label_TotalAttackLose;
	[SerializeField]
	UILabel		Label_TotalDefenseWin;
	[SerializeField]
	UILabel		Label_TotalDefenseLose;
	[SerializeField]
	UILabel Label_AttackDeckMaxCost;
	[SerializeField]
	UILabel Label_DefenseDeckMaxCost;
	[SerializeField]
	UILabel Label_AttackDeckMaxCostWithTitle;
	[SerializeField]
	UILabel Label_DefenseDeckMaxCostWithTitle;
	[SerializeField]
	UILabel		label_battlePower;
	[SerializeField]
	UITexture Texture_LeaderAttackCard;
	[SerializeField]
	UITexture Texture_LeaderDefenseCard;
	[SerializeField]
	UITexture Texture_LeaderAttackCardOrg;
	[SerializeField]
	UITexture Texture_LeaderDefenseCardOrg;
	[SerializeField]
	UICompositeToggle Toggle_AttackType;

	/// <summary>
	/// Takes two arguments, wins then losses, each shown with thousands grouping: 1234 and 5 give
	/// "1,234" and "5" in their slots. Being serialized, the value set in the inspector replaces
	/// this default.
	/// </summary>
	[SerializeField]
	string		WinLoseFormat = "{0:#,0}勝 {1:#,0}敗";

	/// <summary>
	/// _pvpUser must not be null, because it is dereferenced without a check. A null _rankStatus
	/// makes every season label show "--". A null _userJob falls back to the job held in userData.
	/// </summary>
	public void ApplyParam( uBattleTowerUserStatusData _pvpUser, uBattleTowerUserRankStatusData _rankStatus = null, uJobListData _userJob = null )
	{
		// プレイヤーデータ.
		if( _userJob == null && _pvpUser.userData != null )
		{
			// 時間の関係で空で送られてくるので
			_userJob = _pvpUser.userData.jobData;
		}
		if( _userJob != null ) 
		{
			// A pvpAvatarId of 0 is treated as unset, so the job's own avatar is used. For
			// example, pvpAvatarId 0 and jobAvatarId 12 give id 12, while pvpAvatarId 7 gives 7.
			int id = _userJob.pvpAvatarId;
			if( id == 0 )
			{
				id = _userJob.jobAvatarId;
			}

			if( texture_avatarIcon != null ) {
				// The load returns at once, and the texture appears only when the callback fires.
				RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync( id, (Texture2D x) => {
					texture_avatarIcon.mainTexture = x;
				} );
			}
			if( texture_avatarTallIcon != null ) {
				RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync( id, (Texture2D x) => {
					texture_avatarTallIcon.mainTexture = x;
				}, true );
			}
			if( texture_avatarImage != null ) {
				RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync( id, (Texture2D x) => {
					texture_avatarImage.mainTexture = x;
				} );
			}
			// The idle motion is started in the callback so that it is applied only after the
			// avatar id has been set on the skeleton.
			if(Spine_SkeletonAvatar != null) {
				Spine_SkeletonAvatar.SetAvatarId(id, () => {
					Spine_SkeletonAvatar.SetMotion("idle_battle_lp", true);
				});
			}

			if( Label_JobName != null )
			{
				// The display name comes from master data looked up by jobId, not from the user
				// record.
				JobData jobData = masterDataManager.Instance.GetJobData( _userJob.jobId );
				Label_JobName.text = jobData.JobName;
			}
		}
		else
		{
			// Only the avatar and job widgets are skipped here; name, rank and record labels are
			// still filled below.
			LogHelper.LogWarning( "====== _userJob == null" );
		}

		// ユーザー名.
		if( label_userName != null && _pvpUser.userData != null )
		{
			label_userName.text = _pvpUser.userData.nickname;
		}

		// 通常ランク.
		if( label_rank != null && _pvpUser.userData != null )
		{
			label_rank.text = _pvpUser.userData.level.ToString();
		}

		// ランク名.
		if( Label_LeagueName != null )
		{
			// If the rank has no master entry, the label is blanked so a reused view does not keep
			// an earlier league name.
			BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData( _pvpUser.rank );
			if( rankData != null )
			{
				Label_LeagueName.text = rankData.RankName;
			}
			else
			{
				Label_LeagueName.text = string.Empty;
			}
		}

		// ランクアイコン.
		if( Texture_LeagueIcon != null )
		{
			// Unlike the name label, the icon is left as it was when the rank has no master entry.
			BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData( _pvpUser.rank );
			if( rankData != null )
			{
				RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync( rankData.Rank, (Texture2D x) => {
					Texture_LeagueIcon.mainTexture = x;
				} );
			}
		}

		// 勝率.
		if( Label_TotalWinLose != null )
		{
			// Overall record: win/lose for all battles, challengingWin/Lose for the attack labels
			// and challengedWin/Lose for the defense labels.
			Label_TotalWinLose.text = string.Format( WinLoseFormat, _pvpUser.win, _pvpUser.lose );
		}
		if( Label_TotalAttackWinLose != null )
		{
			Label_TotalAttackWinLose.text = string.Format( WinLoseFormat, _pvpUser.challengingWin, _pvpUser.challengingLose );
		}
		if( Label_TotalDefenseWinLose != null )
		{
			Label_TotalDefenseWinLose.text = string.Format( WinLoseFormat, _pvpUser.challengedWin, _pvpUser.challengedLose );
		}

		// 勝ち負け.
		if( Label_TotalWin != null )
		{
			// "#,0" adds group separators and always prints at least one digit: 12345 becomes
			// "12,345" and 0 becomes "0".
			Label_TotalWin.text = _pvpUser.win.ToString( "#,0" );
		}
		if( Label_TotalLose != null )
		{
			Label_TotalLose.text = _pvpUser.lose.ToString( "#,0" );
		}

		// 攻撃勝ち負け.
		if( Label_TotalAttackWin != null )
		{
			Label_TotalAttackWin.text = _pvpUser.challengingWin.ToString( "#,0" );
		}
		if( Label_TotalAttackLose != null )
		{
			Label_TotalAttackLose.text = _pvpUser.challengingLose.ToString( "#,0" );
		}

		// 防御勝ち負け.
		if( Label_TotalDefenseWin != null )
		{
			Label_TotalDefenseWin.text = _pvpUser.challengedWin.ToString( "#,0" );
		}
		if( Label_TotalDefenseLose != null )
		{
			Label_TotalDefenseLose.text = _pvpUser.challengedLose.ToString( "#,0" );
		}

		// 今期の戦績.
		if( _rankStatus == null )
		{
			// 情報なし.
			if( Label_LeagueWinLose != null )
			{
				// Strings ignore the numeric format specifiers in WinLoseFormat, so "--" appears
				// as it is in both slots.
				Label_LeagueWinLose.text = string.Format( WinLoseFormat, "--", "--" );
			}

			if( Label_LeagueAttackWinLose != null )
			{
				Label_LeagueAttackWinLose.text = string.Format( WinLoseFormat, "--", "--" );
			}

			if( Label_LeagueDefenseWinLose != null )
			{
				Label_LeagueDefenseWinLose.text = string.Format( WinLoseFormat, "--", "--" );
			}

			if( Label_LeagueWin != null )
			{
				Label_LeagueWin.text = "--";
			}
			if( Label_LeagueLose != null )
			{
				Label_LeagueLose.text = "--";
			}

			if( Label_LeagueWin != null )
			{
				Label_LeagueWin.text = "--";
			}
			if( Label_LeagueLose != null )
			{
				Label_LeagueLose.text = "--";
			}

			if( Label_LeagueAttackWin != null )
			{
				Label_LeagueAttackWin.text = "--";
			}
			if( Label_LeagueAttackLose != null )
			{
				Label_LeagueAttackLose.text = "--";
			}

			if( Label_LeagueDefenseWin != null )
			{
				Label_LeagueDefenseWin.text = "--";
			}
			if( Label_LeagueDefenseLose != null )
			{
				Label_LeagueDefenseLose.text = "--";
			}
		}
		else
		{
			// 勝率.
			if( Label_LeagueWinLose != null )
			{
				// Season figures come from _rankStatus and use the same attack and defense mapping
				// as the overall labels.
				Label_LeagueWinLose.text = string.Format( WinLoseFormat, _rankStatus.win, _rankStatus.lose );
			}
			if( Label_LeagueAttackWinLose != null )
			{
				Label_LeagueAttackWinLose.text = string.Format( WinLoseFormat, _rankStatus.challengingWin, _rankStatus.challengingLose );
			}
			if( Label_LeagueDefenseWinLose != null )
			{
				Label_LeagueDefenseWinLose.text = string.Format( WinLoseFormat, _rankStatus.challengedWin, _rankStatus.challengedLose );
			}

			// 勝ち負け.
			if( Label_LeagueWin != null )
			{
				Label_LeagueWin.text = _rankStatus.win.ToString( "#,0" );
			}
			if( Label_LeagueLose != null )
			{
				Label_LeagueLose.text = _rankStatus.lose.ToString( "#,0" );
			}
			// 攻撃勝ち負け.
			if( Label_LeagueAttackWin != null )
			{
				Label_LeagueAttackWin.text = _rankStatus.challengingWin.ToString( "#,0" );
			}
			if( Label_LeagueAttackLose != null )
			{
				Label_LeagueAttackLose.text = _rankStatus.challengingLose.ToString( "#,0" );
			}
			// 防御勝ち負け.
			if( Label_LeagueDefenseWin != null )
			{
				Label_LeagueDefenseWin.text = _rankStatus.challengedWin.ToString( "#,0" );
			}
			if( Label_LeagueDefenseLose != null )
			{
				Label_LeagueDefenseLose.text = _rankStatus.challengedLose.ToString( "#,0" );
			}
		}

		// 攻撃コスト最大.
		if( Label_AttackDeckMaxCost != null )
		{
			// userData is read here without a null check, so it must be set whenever these cost
			// labels exist on the prefab.
			Label_AttackDeckMaxCost.text = _pvpUser.userData.attackDeckMaxCost.ToString();
		}
		if( Label_DefenseDeckMaxCost != null )
		{
			Label_DefenseDeckMaxCost.text = _pvpUser.userData.defenseDeckMaxCost.ToString();
		}
		
		// 攻撃コスト最大ウィズタイトル.
		if( Label_AttackDeckMaxCostWithTitle != null )
		{
			// The titled variants put a fixed prefix in front of the same cost value.
			Label_AttackDeckMaxCostWithTitle.text = string.Format(  "攻撃コスト{0}", _pvpUser.userData.attackDeckMaxCost.ToString() );
		}
		if( Label_DefenseDeckMaxCostWithTitle != null )
		{
			Label_DefenseDeckMaxCostWithTitle.text = string.Format(  "防御コスト{0}", _pvpUser.userData.defenseDeckMaxCost.ToString() );
		}

		// Both leader card loads need leaderEquipment; without it the card textures are left
		// untouched.
		if( Texture_LeaderAttackCard != null && _pvpUser.leaderEquipment != null )
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync( _pvpUser.leaderEquipment.leaderAttackCardId, Texture_LeaderAttackCard, (Texture2D x) => {
				Texture_LeaderAttackCard.mainTexture = x;
			}, true );
		}
		if( Texture_LeaderDefenseCard != null && _pvpUser.leaderEquipment != null )
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync( _pvpUser.leaderEquipment.leaderDefenseCardId, Texture_LeaderDefenseCard, (Texture2D x) => {
				Texture_LeaderDefenseCard.mainTexture = x;
			}, true );
		}
		if( Toggle_AttackType != null )
		{
			// In this overload the attack-type toggle is always hidden when it exists.
			Toggle_AttackType.gameObject.SetActive( false );
		}

		// 戦闘力.
		if( label_battlePower != null )
		{
			// Battle power is the summed totalStatus with grouping, or "--" when there is no card
			// status.
			if( _pvpUser.userData.userCardStatus != null )
			{
				label_battlePower.text = _pvpUser.userData.userCardStatus.totalStatus.ToString( "#,0" );
			}
			else
			{
				label_battlePower.text = "--";
			}
		}
	}

	/// <summary>
	/// List-entry variant: the avatar uses jobAvatarId directly, with no pvpAvatarId override, and
	/// needs both userData and jobData. It sets no job name or full avatar image, and no season
	/// source is passed in.
	/// </summary>
	public void ApplyParam( uBattleTowerUserListData _pvpUser )
	{
		// プレイヤーデータ.
		if( texture_avatarIcon != null && _pvpUser.userData != null && _pvpUser.userData.jobData != null  ) {
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync( _pvpUser.userData.jobData.jobAvatarId, (Texture2D x) => {
				texture_avatarIcon.mainTexture = x;
			} );
		}
		if( texture_avatarTallIcon != null && _pvpUser.userData != null && _pvpUser.userData.jobData != null ) {
			RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync( _pvpUser.userData.jobData.jobAvatarId, (Texture2D x) => {
				texture_avatarTallIcon.mainTexture = x;
			}, true );
		}
		if(Spine_SkeletonAvatar != null && _pvpUser.userData != null && _pvpUser.userData.jobData != null) {
			Spine_SkeletonAvatar.SetAvatarId(_pvpUser.userData.jobData.jobAvatarId, () => {
				Spine_SkeletonAvatar.SetMotion("idle_battle_lp", true);
			});
		}


		// ユーザー名.
		if( label_userName != null && _pvpUser.userData != null )
		{
			label_userName.text = _pvpUser.userData.nickname;
		}

		// ランク.
		if( label_rank != null && _pvpUser.userData != null )
		{
			label_rank.text = _pvpUser.userData.level.ToString();
		}

		// ランク名.
		if( Label_LeagueName != null )
		{
			BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData( _pvpUser.rank );
			if( rankData != null )
			{
				Label_LeagueName.text = rankData.RankName;
			}
			else
			{
				Label_LeagueName.text = string.Empty;
			}
		}

		// ランクアイコン.
		if( Texture_LeagueIcon != null )
		{
			BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData( _pvpUser.rank );
			if( rankData != null )
			{
				RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync( rankData.Rank, (Texture2D x) => {
					Texture_LeagueIcon.mainTexture = x;
				} );
			}
		}

		// 勝率.
		if( Label_TotalWinLose != null )
		{
			// Overall record labels are filled the same way as in the first overload.
			Label_TotalWinLose.text = string.Format( WinLoseFormat, _pvpUser.win, _pvpUser.lose );
		}
		if( Label_TotalAttackWinLose != null )
		{
			Label_TotalAttackWinLose.text = string.Format( WinLoseFormat, _pvpUser.challengingWin, _pvpUser.challengingLose );
		}
		if( Label_TotalDefenseWinLose != null )
		{
			Label_TotalDefenseWinLose.text = string.Format( WinLoseFormat, _pvpUser.challengedWin, _pvpUser.challengedLose );
		}

		// 今期の戦績.
		// Used as fallback.
		if( Label_LeagueWinLose != null )
		{
			Label_LeagueWinLose.text = string.Format( WinLoseFormat, _pvpUser.win, _pvpUser.lose );
		}

		// 今期の勝ち負け.
		// Used as fallback
		if( Label_LeagueWin != null )
		{
			Label_LeagueWin.text = _pvpUser.win.ToString( "#,0" );
		}
		if( Label_LeagueLose != null )
		{
			Label_LeagueLose.text = _pvpUser.lose.ToString( "#,0" );
		}

		// 防御勝ち負け.
		if( Label_TotalDefenseWin != null )
		{
			Label_TotalDefenseWin.text = _pvpUser.challengedWin.ToString( "#,0" );
		}
		if( Label_TotalDefenseLose != null )
		{
			Label_TotalDefenseLose.text = _pvpUser.challengedLose.ToString( "#,0" );
		}

		// 攻撃コスト最大.
		if( Label_AttackDeckMaxCost != null )
		{
			// As in the first overload, userData must be non-null when these labels exist.
			Label_AttackDeckMaxCost.text = _pvpUser.userData.attackDeckMaxCost.ToString();
		}
		if( Label_DefenseDeckMaxCost != null )
		{
			Label_DefenseDeckMaxCost.text = _pvpUser.userData.defenseDeckMaxCost.ToString();
		}
		// 攻撃コスト最大ウィズタイトル.
		if( Label_AttackDeckMaxCostWithTitle != null )
		{
			// Passing the int straight to string.Format gives the same digits as ToString().
			Label_AttackDeckMaxCostWithTitle.text = string.Format(  "攻撃コスト {0}", _pvpUser.userData.attackDeckMaxCost );
		}
		if( Label_DefenseDeckMaxCostWithTitle != null )
		{
			Label_DefenseDeckMaxCostWithTitle.text = string.Format(  "防御コスト {0}", _pvpUser.userData.defenseDeckMaxCost );
		}

		// 戦闘力.
		if( label_battlePower != null && _pvpUser.userData.userCardStatus != null )
		{
			label_battlePower.text = _pvpUser.userData.userCardStatus.totalStatus.ToString( "#,0" );
		}
		if( Texture_LeaderAttackCard != null && _pvpUser.leaderEquipment != null )
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync( _pvpUser.leaderEquipment.leaderAttackCardId, Texture_LeaderAttackCard, (Texture2D x) => {
				Texture_LeaderAttackCard.mainTexture = x;
			}, true );
		}
		if( Texture_LeaderDefenseCard != null && _pvpUser.leaderEquipment != null )
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync( _pvpUser.leaderEquipment.leaderDefenseCardId, Texture_LeaderDefenseCard, (Texture2D x) => {
				Texture_LeaderDefenseCard.mainTexture = x;
			}, true );
		}
		if( Texture_LeaderAttackCardOrg != null && _pvpUser.leaderEquipment != null )
		{
			// Clearing the material first means the earlier card art is not shown while the new
			// image loads; the callback assigns the new material.
			Texture_LeaderAttackCardOrg.material = null;
			RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync( _pvpUser.leaderEquipment.leaderAttackCardId, Texture_LeaderAttackCardOrg, (Material x) => {
				Texture_LeaderAttackCardOrg.material = x;
			}, true );
		}
		if( Texture_LeaderDefenseCardOrg != null && _pvpUser.leaderEquipment != null )
		{
			Texture_LeaderDefenseCardOrg.material = null;
			RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync( _pvpUser.leaderEquipment.leaderDefenseCardId, Texture_LeaderDefenseCardOrg, (Material x) => {
				Texture_LeaderDefenseCardOrg.material = x;
			}, true );
		}
		// The toggle is hidden only when jobData is present.
		if( Toggle_AttackType != null && _pvpUser.userData.jobData != null )
		{
			Toggle_AttackType.gameObject.SetActive( false );
		}
	}
}
