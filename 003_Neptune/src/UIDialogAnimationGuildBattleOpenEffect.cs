/*
 * Shows the opening effect of a guild battle. Init takes the start time, the ranks, the names and
 * the avatar ids either from the values stored by Boot or from the user's guild battle and team
 * data. In the second case it also waits on a request for the enemy team. It then loads the effect
 * prefab asynchronously, attaches an instance under this dialog, and boots
 * UIAnimationGuildBattleOpenEffect with those values and OnClick. For the stored values to be
 * used, Boot has to be called before Init.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UIDialogAnimationGuildBattleOpenEffect : UIDialog {
	/// <summary>
	/// Set only by Boot; when true, Init reads no team data and sends no enemy request.
	/// </summary>
	bool isOverwrite = false;
	DateTime overwriteStartTime;
	int overwriteOwnRank;
	string overwriteOwnName;
	int overwriteEnemyRank;
	string overwriteEnemyName;
	int overwriteOwnAvatarId;
	int overwriteEnemyAvatarId = 0;

    protected override IEnumerator Init()
    {
        uGuildbattleData guildBattleData = masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData;
        uTeamInfo ownTeamInfo = masterDataManager.Instance.UserTeamInfo;
		uTeamData enemyTeamData = null;
		bool isGpx = false;
		DateTime startTime;
		int ownRank;
		string ownName;
		int enemyRank;
		string enemyName;
		int ownAvatarId;
		int enemyAvatarId = 0;
		// On this path isGpx stays false and enemyTeamData stays null, and both are passed to the
		// effect as they are.
		if (isOverwrite) {
			startTime = overwriteStartTime;
			ownRank = overwriteOwnRank;
			ownName = overwriteOwnName;
			enemyRank = overwriteEnemyRank;
			enemyName = overwriteEnemyName;
			ownAvatarId = overwriteOwnAvatarId;
			enemyAvatarId = overwriteEnemyAvatarId;
		} else {
			startTime = guildBattleData.BattleStartTime;
			ownRank = ownTeamInfo.GvgRankingRank;
			ownName = ownTeamInfo.teamData.teamName;
			enemyRank=0;
			enemyName = null;
			ownAvatarId = 0;
			uTeamMemberList ownMasterData = ownTeamInfo.GetUserGuildMaster();
			if (ownMasterData != null)
			{
				ownAvatarId = ownMasterData.userEquipJob.jobAvatarId;
			}
			enemyAvatarId = 0;

			// isGpx is true only when the entry status is GRANDPRIX.
			if (masterDataManager.Instance.UserGuildbattleEntryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX) {
				isGpx = true;
			}
			APIRequestTeamInfoEnemy req = new APIRequestTeamInfoEnemy ();
			req.teamId = guildBattleData.targetTeamId;
			// Init waits for this request. The error handler does nothing, so after a failure the
			// enemy rank and avatar id stay 0, the name and the team data stay null, and the
			// effect is still booted with them.
			yield return APIAgent.Instance.Access<uTeamInfo> (
				req,
				(uTeamInfo res) => {
					enemyRank = res.GvgRankingRank;
					enemyName = res.teamData.teamName;
					uTeamMemberList enemyMasterData = res.GetUserGuildMaster();
					if ( enemyMasterData != null ){
						enemyAvatarId = enemyMasterData.userEquipJob.jobAvatarId; 
					}

					enemyTeamData = res.teamData;
				},
				(APIError e) => {
				}
			);
		}
		// Init does not wait for this load. If the prefab or the effect component is missing,
		// nothing is booted.
		RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/UI/UIAnimationGuildBattleOpenEffect01", (GameObject prefab) =>{
			if (prefab != null){
				GameObject obj = GameObject.Instantiate(prefab) as GameObject;
				RsUtil.Attach(obj,this.gameObject);
				var effect = obj.GetComponent<UIAnimationGuildBattleOpenEffect>();
				if ( effect != null ){
					effect.Boot(
						this.OnClick, 
						startTime,
						ownRank,
						ownName,
						enemyRank,
						enemyName,
						ownAvatarId,
						enemyAvatarId,
						ownTeamInfo.teamData,
						enemyTeamData,
						isGpx
					);
				}
			}
		});
    }
	public void Boot(
		DateTime startTime,
		int ownRank,
		string ownName,
		int enemyRank,
		string enemyName,
		int ownAvatarId,
		int enemyAvatarId
	){
		isOverwrite = true;
		overwriteStartTime = startTime;
		overwriteOwnRank = ownRank;
		overwriteOwnName = ownName;
		overwriteEnemyRank = enemyRank;
		overwriteEnemyName = enemyName;
		overwriteOwnAvatarId = ownAvatarId;
		overwriteEnemyAvatarId = enemyAvatarId;
	}

	/// <summary>
	/// The flag comes from the effect: false closes this dialog, while true requests the guild
	/// battle screen without closing the dialog here.
	/// </summary>
	private void OnClick(bool isGuild){
		if ( !isGuild ){
			base.OnClick_BackButton();
		}
		else{
			UIScreenGuildBattle.ReqScreenThis();
		}
	}
}
