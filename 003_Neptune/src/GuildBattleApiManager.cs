/*
 * Coroutine that refreshes the data the guild battle screen needs and reports success through a
 * callback. It sends one batch of entry, campaign, grand prix and preference requests, can reload
 * the player's team info, and fetches the enemy team only when the cached one is missing or
 * belongs to a different battle. Every exit path calls the callback exactly once, with false on
 * the first failure.
 */
using System.Collections;
using System.Collections.Generic;

using Network;

using Neptune.OAuth;

public class GuildBattleApiManager
{

	public static IEnumerator GvgApiCall(System.Action<bool> callback, bool reload=false)
	{
		var entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
		// An existing entry without battle data ends the call as a failure before any request is
		// sent; a null entry is allowed through.
		if (entry != null && entry.guildbattleData == null) 
		{
			callback(false);
			yield break;
		} 
		
		{
			bool connectResult = false;
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			
			{
				var request = new APIRequestGuildBattleEntryInfo();
				requestList.Add(request);
			}
			{
				var request = new APIRequestGuildBattleUserEntryCnt();
				requestList.Add(request);
			}
			{
				var request = new APIRequestGuildBattleTwitterCheck();
				requestList.Add(request);
			}
			{
				var request = new APIRequestCampaignJExp();
				requestList.Add(request);
			}
			{
				var request = new APIRequestGrandPrixBaseInfo();
				requestList.Add(request);
			}
			{
				var request = new APIRequestGrandPrixInfo();
				request.teamId = 0;
				requestList.Add(request);
			}
			{
				var request = new APIRequestPrefsList();
				request.keyList.Add("GVG_GPX_OPENING");
				request.keyList.Add("GVG_GPX_HELP");
				requestList.Add(request);
			}

			// The seven requests are sent together in one Access call; the success and error
			// handlers only set connectResult, which is checked once the call has finished.
			yield return APIAgent.Instance.Access<uGuildbattleEntryInfo>(
				requestList,
				(uGuildbattleEntryInfo res)=>{
					connectResult = true;
				},
				(APIError e)=>{
					connectResult = false;
				}
				);
			if (connectResult == false) {
				callback(false);
				yield break;
			}
		}
		
		// The entry is read again so the check below sees the value as it is after the batch.
		entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
		if (entry != null && entry.guildbattleData == null)
		{
			callback(false);
			yield break;
		}

		var enemyTeam = masterDataManager.Instance.EnemyTeamInfo;

		if (reload)
		{
			bool connectResult = false;
			var request = new APIRequestTeamInfo();
			request.userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
			yield return APIAgent.Instance.Access<uTeamInfo>(
				request,
				(uTeamInfo res)=>{
					connectResult = true;
				},
				(APIError e)=>{
					connectResult = false;
				}
				);
			if (connectResult == false)
			{
				callback(false);
				yield break;
			}
			// Because of the check above, a non-null entry here always has guildbattleData, so the
			// id read cannot hit a null.
			if (entry != null && masterDataManager.Instance.UserTeamInfo != null)
			{
				masterDataManager.Instance.UserTeamInfo.GuildBattleId = entry.guildbattleData.guildbattleId;
			}
		}
		
		if (entry != null && masterDataManager.Instance.UserTeamInfo != null)
		{
			masterDataManager.Instance.UserTeamInfo.GuildBattleId = entry.guildbattleData.guildbattleId;
		}
		
		if (entry != null)
		{
			// The enemy team is fetched again only when no cached team exists or the cached team
			// is tagged with a different battle id.
			if (
				enemyTeam == null 
				|| enemyTeam.GuildBattleId != entry.guildbattleData.guildbattleId
				)
			{
				bool connectResult = false;
				var request = new APIRequestTeamInfoEnemy();
				request.teamId = entry.guildbattleData.targetTeamId;
				yield return APIAgent.Instance.Access<uTeamInfo>(
					request,
					(uTeamInfo res)=>{
						connectResult = true;
					},
					(APIError e)=>{
						connectResult = false;
					}
					);
				if (connectResult == false)
				{
					callback(false);
					yield break;
				}
				// The fetched enemy team is tagged with the current battle id, so later calls in
				// the same battle skip the request.
				if (masterDataManager.Instance.EnemyTeamInfo != null && entry != null)
				{
					masterDataManager.Instance.EnemyTeamInfo.GuildBattleId = entry.guildbattleData.guildbattleId;
				}
			}
		}
		// Also reached when the entry is null; in that case no team ids are stamped and no enemy
		// team is fetched.
		callback(true);	
		yield break;
	}


}
