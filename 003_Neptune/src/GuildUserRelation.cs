/*
 * Works out how the current player relates to a guild and returns the result as a bit set of
 * eApplyStatusFlgs. Relation first records the player's own state: master or submaster in the
 * given team info, no guild, any pending application, and an application to the requested teamId.
 * If the player has a guild and the request concerns it, it adds SELF_GUILD and the
 * battle-sequence flag. Otherwise it reads the guild held in masterDataManager.guildWork and adds
 * full, bookmark and battle-timing flags. The result is also kept in applyStatus until the next
 * call.
 */
using System;
using enums;

public class GuildUserRelation
{
	/// <summary>
	/// Each member is a separate bit so several can be ORed together; for example SELF_GUILD |
	/// SELF_MASTER gives 8 | 1 = 9.
	/// </summary>
	public enum eApplyStatusFlgs
	{
		NONE							= 0,
		SELF_MASTER						= 1 << 0,
		SELF_SUBMASTER					= 1 << 1,
		SELF_NOGUILD					= 1 << 2,
		SELF_GUILD						= 1 << 3,
		SELF_APPLYING					= 1 << 4,
		SELF_APPLYING_GUILD				= 1 << 5,
		OTHER_GUILD_FULLMEMBER			= 1 << 6,
		OTHER_GUILD_GUILDBATTLEMATCH	= 1 << 7,
		OTHER_GUILD_GUILDBATTLETIME		= 1 << 8,
		SELF_GUILD_GUILDBATTLETIME		= 1 << 9,
		BOOKMARK_GUILD					= 1 << 10
		
	}
	/// <summary>
	/// Reset to NONE at the start of every Relation call, so it only reflects the most recent call.
	/// </summary>
	public eApplyStatusFlgs applyStatus;
	

	///<summary>関係情報を取得するメソッドです</summary>
	public int Relation(int teamId = 0 ,uTeamInfo _teamInfo = null)
	{
		LogHelper.Log("debug_log >>>>> teamId : " + teamId);
		//初期化
		applyStatus = eApplyStatusFlgs.NONE;

		int userId = masterDataManager.Instance.UserStatus.playerInfo.userId;	//自分のユーザー情報
		int myTeamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		// With no team info passed in, the player's own team info is used, so the master and
		// submaster checks then concern the player's own guild.
		if(_teamInfo == null)
		{
			_teamInfo = masterDataManager.Instance.UserTeamInfo;
		}
		//チームマスターかどうか
		applyStatus |= _teamInfo.IsUserGuildMaster(userId) ? eApplyStatusFlgs.SELF_MASTER : eApplyStatusFlgs.NONE;
		//チームサブマスターかどうか
		applyStatus |= _teamInfo.IsUserSubGuildMaster(userId) ? eApplyStatusFlgs.SELF_SUBMASTER : eApplyStatusFlgs.NONE;
		//自分がギルドに所属していないか
		applyStatus |= (myTeamId < 1) ? eApplyStatusFlgs.SELF_NOGUILD : eApplyStatusFlgs.NONE;
		//自分が申請中かどうか
		applyStatus |= (masterDataManager.Instance.UserStatus.playerInfo.requestingTeamId > 0) ? eApplyStatusFlgs.SELF_APPLYING : eApplyStatusFlgs.NONE;
		//自分が申請中かどうか ギルドID見て処理.
		applyStatus |= (masterDataManager.Instance.UserStatus.playerInfo.requestingTeamId == teamId) ? eApplyStatusFlgs.SELF_APPLYING_GUILD : eApplyStatusFlgs.NONE;
		
		if((applyStatus & eApplyStatusFlgs.SELF_NOGUILD) != 0)
		{
			LogHelper.Log("debug_log >>>>> Relation - 未所属");
		}
		else
		{
			LogHelper.Log("debug_log >>>>> Relation - teamId : " + teamId);
			// A teamId of 0 stands for "no target guild" and counts as the player's own guild;
			// otherwise SELF_GUILD needs the player's team id to equal the team info's id (e.g.
			// myTeamId 12 and teamData.teamId 12).
			if(teamId == 0 || myTeamId == _teamInfo.teamData.teamId)
			{
				//ギルドあり
				LogHelper.Log("debug_log >>>>> Relation - ギルド持ってる");
				applyStatus |= eApplyStatusFlgs.SELF_GUILD;
				uGuildbattleEntryInfo entryInfo = masterDataManager.Instance.UserGuildbattleEntryInfo;
				// The own-guild battle flag is set only while the entry sequence is AFTER_MATHING.
				applyStatus |= (entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING ? eApplyStatusFlgs.SELF_GUILD_GUILDBATTLETIME : eApplyStatusFlgs.NONE);
			}
		}
		
		//他所属以外判定
		if(!RsUtil.HasFlag(applyStatus, eApplyStatusFlgs.SELF_GUILD) && masterDataManager.guildWork.TeamInfo.teamData != null)
		{
			//満員か
			applyStatus |= (masterDataManager.guildWork.TeamInfo.teamData.memberCount == masterDataManager.guildWork.TeamInfo.teamData.maxMemberNum) ? eApplyStatusFlgs.OTHER_GUILD_FULLMEMBER : eApplyStatusFlgs.NONE;
			// Only the value 1 marks the guild as bookmarked.
			applyStatus |= (masterDataManager.guildWork.TeamInfo.isBookmarkGuild == 1) ? eApplyStatusFlgs.BOOKMARK_GUILD : eApplyStatusFlgs.NONE;
			//ギルドバトル対戦中か
			if (masterDataManager.guildWork.TeamInfo.guildbattleData != null && !string.IsNullOrEmpty(masterDataManager.guildWork.TeamInfo.guildbattleData.guildbattleStart))
			{
				LogHelper.Log("debug_log @@@@@ guildbattleStart : " + masterDataManager.guildWork.TeamInfo.guildbattleData.guildbattleStart);
				// The window opens 60 minutes before guildbattleStart and closes at
				// guildbattleEnd; with start 20:00 and end 21:00 the flag is set between 19:00 and
				// 21:00, both ends excluded.
				DateTime dtBefore = System.DateTime.Parse(masterDataManager.guildWork.TeamInfo.guildbattleData.guildbattleStart).AddMinutes(-60);	//60分前
				DateTime dtAfter = System.DateTime.Parse(masterDataManager.guildWork.TeamInfo.guildbattleData.guildbattleEnd);
				if (dtBefore < System.DateTime.Now && dtAfter > System.DateTime.Now)
				{
					applyStatus |= eApplyStatusFlgs.OTHER_GUILD_GUILDBATTLETIME;
				}
			}

			//指定された時間帯にバトルがあるか
			if (masterDataManager.guildWork.TeamInfo.battleHopeEntryList != null && masterDataManager.guildWork.TeamInfo.battleHopeEntryList.Count > 0)
			{
				// Each slot whose hopeStartTime is positive and maps to time data is checked; if
				// any slot starts within the next 60 minutes (start 20:00 gives 19:00 to 20:00),
				// the match flag is set.
				foreach (uTeamBattleHopeEntryList data in masterDataManager.guildWork.TeamInfo.battleHopeEntryList)
				{
					if (data != null)
					{
						int hopeStartTime = data.hopeStartTime;
						if (hopeStartTime > 0)
						{
							GuildbattleTimeData timeData = masterDataManager.Instance.GetGuildbattleTimeData(hopeStartTime);
							if (timeData != null)
							{
								DateTime dtBefore = System.DateTime.Parse(timeData.StartTime).AddMinutes(-60);	//60分前
								DateTime dtAfter = System.DateTime.Parse(timeData.StartTime);
								if (dtBefore < System.DateTime.Now && dtAfter > System.DateTime.Now)
								{
									applyStatus |= eApplyStatusFlgs.OTHER_GUILD_GUILDBATTLEMATCH;
								}
							}
						}
					}
				}
			}
		}

		// Returned as an int so callers can test the bits without the enum.
		return (int)applyStatus;
	}
}
