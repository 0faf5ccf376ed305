/*
 * Draws one of two guild battle slots, chosen by EntryNum, with the opponent guild, a battle time,
 * a matching notice or a result. TeamData, GuildBattleData and the guild data changed event all
 * mark the view as changed. CoApplyParam does nothing until GuildBattleData has been assigned. It
 * then reads the user's reserved start times and the shared entry info and works out how far away
 * the slot start and end are. From these it sets the toggle indices and calls SetGuildData
 * whenever an opponent is known for the slot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIViewGuildMatchingSummary : UIView
{
	#region Inspecter
	[Header("左か右か(1:左, 2:右)")]
	[SerializeField] private int EntryNum;

	[Header("ギルドの状態によって変わる項目")]
	[SerializeField] private UICompositeToggle Toggle_BasePanel;				//ベースのパネル(表示や色など)
	[SerializeField] private UICompositeToggle Toggle_Avatar;					//使用しているアバター
	[SerializeField] private UICompositeToggle Toggle_EntryTime;				//時間の表示(予約への誘導含む)
	[SerializeField] private UILabel Label_EntryTime;							//時間表示のラベル

	[SerializeField] private GameObject Go_Matching;							//マッチング中の表示

	//ギルドの情報
	[Header("マッチングしたギルドの情報")]
	[SerializeField] private UILabel Label_GuildName;							//ギルド名のラベル
	[SerializeField] private UITexture Texture_GuildMasterIcon;					//ギルドマスターのアバターアイコン
	[SerializeField] private UILabel Label_GuildPoint;							//ギルド対戦ポイントのラベル
	[SerializeField] private UICompositeToggle Toggle_Ranking;					//ランキング外と内の表示の切り替え
	[SerializeField] private UITexture Texture_GRankIcon;						//ギルドランクアイコン
	[SerializeField] private UITexture Texture_GRankIcon_NoRanking;				//ギルドランクアイコン(左下)
	[SerializeField] private UILabel Lablel_RankingNum;							//ギルドの順位ラベル

	[SerializeField] private UICompositeToggle Toggle_BattleResult;
	#endregion


	#region Variable
	private uTeamData teamData;

	/// <summary>
	/// Set only by the GuildBattleData setter and never cleared, so once data has arrived every
	/// later refresh runs in full.
	/// </summary>
	private bool m_isGuildBattleInfo;
	private uGuildbattleData guildBattleData;

	private string GuildName = string.Empty;							//対戦ギルド名
	private int GuildMasterAvatarId;									//対戦ギルドマスターアバターID
	private int GvgPoint;												//ギルド対戦ポイント
	private int GuildRank;												//ギルドランク
	private int GvgRankingRank;											//ギルド対戦ランキング順位
	/// <summary>
	/// Used directly as the index of Toggle_BattleResult, and a value of 1 also turns the master
	/// icon gray.
	/// </summary>
	private int BattleResult;											//戦闘結果(0 : 引き分け, 1 : 敗北, 2 : 勝利)
	#endregion

	#region Unity lifecycle
	void OnEnable() {
		// Subscribing here and unsubscribing in OnDisable means the static event only flags views
		// that are currently enabled.
		GuildEventManager.OnGuildDataChanged += viewUpdate;
	}
	void OnDisable() {
		GuildEventManager.OnGuildDataChanged -= viewUpdate;
	}
	void viewUpdate() {
		isChanged = true;
	}
	#endregion


	#region Propety
	public uTeamData TeamData {
		set {
			teamData = value;
			isChanged = true;
		}
		get {
			return teamData;
		}
	}

	public uGuildbattleData GuildBattleData {
		set {
			guildBattleData = value;
			isChanged = true;
			m_isGuildBattleInfo = true;
		}
		get {
			return guildBattleData;
		}
	}
	#endregion


	#region Public Method
	protected override IEnumerator CoApplyParam ()
	{
		if( m_isGuildBattleInfo == false)
		{
			yield break;
		}

		uTeamInfo userTeamInfo = null;
		string FirstBattleTimeStr = string.Empty;
		string SecondBattleTimeStr = string.Empty;
		// These fields are reset on each run so that values from a previous opponent do not carry
		// into SetGuildData.
		GuildName = string.Empty;
		GuildMasterAvatarId = 0;
		GvgPoint = 0;
		GuildRank = 0;
		GvgRankingRank = 0;
		BattleResult = 0;

		int HopeStartTime1 = 0;
		int HopeStartTime2 = 0;

		bool IsTodayEnd = false;

		if (TeamData != null && masterDataManager.Instance.UserTeamInfo != null)
		{
			// The reserved times are read only when TeamData is the same reference as the user's
			// own team data; for any other team both times stay 0.
			if(TeamData == masterDataManager.Instance.UserTeamInfo.teamData)
			{
				userTeamInfo = masterDataManager.Instance.UserTeamInfo;
			}
		}

		if(userTeamInfo != null)
		{
			if(userTeamInfo.battleHopeEntryList != null)
			{
				if(userTeamInfo.battleHopeEntryList.Count > 0)
				{
					HopeStartTime1 = userTeamInfo.battleHopeEntryList[0].hopeStartTime;
				}

				if(userTeamInfo.battleHopeEntryList.Count > 1)
				{
					HopeStartTime2 = userTeamInfo.battleHopeEntryList[1].hopeStartTime;
				}
				// Both strings are always built, and 0 is passed for a missing second or first
				// reservation.
				FirstBattleTimeStr = masterDataManager.GetBattleStartTimeIntervalString(HopeStartTime1);
				SecondBattleTimeStr = masterDataManager.GetBattleStartTimeIntervalString(HopeStartTime2);
			}
		}


		DateTime _nowTime = DateTime.Now;

		GuildbattleTimeData _1st = masterDataManager.Instance.GetGuildbattleTimeData(HopeStartTime1);
		DateTime _1stTime = _nowTime;
		DateTime _1stEndTime = _nowTime;
		// If no time data is found, start and end both equal now, so both spans are zero. A zero
		// end span still passes the ">= 0" checks and counts as not yet ended.
		if (_1st != null) {
			_1stTime = DateTime.Parse (_1st.StartTime);
			_1stEndTime = DateTime.Parse (_1st.EndTime);
		}
		// A positive span means the slot has not started yet, for example a start at 21:00 seen at
		// 20:30 gives +30 minutes.
		TimeSpan _time1 = _1stTime - _nowTime;
		TimeSpan _timeEnd1 = _1stEndTime - _nowTime;

		GuildbattleTimeData _2nd = masterDataManager.Instance.GetGuildbattleTimeData(HopeStartTime2);
		DateTime _2ndTime = _nowTime;
		DateTime _2ndEndTime = _nowTime;
		if (_2nd != null) {
			_2ndTime = DateTime.Parse (_2nd.StartTime);
			_2ndEndTime = DateTime.Parse (_2nd.EndTime);
		}
		TimeSpan _time2 = _2ndTime - _nowTime;
		TimeSpan _timeEnd2 = _2ndEndTime - _nowTime;

		LogHelper.Log ("devA_log @@@@@ BEF : " + HopeStartTime1 + " - B : " + HopeStartTime2);

		//ギルド情報を取得
		if (GuildBattleData != null)
		{
			GvgPoint = GuildBattleData.rankingPoint;
			// A team rank of 0 is treated as 1. Ranks below 6 zero out the ranking position, so
			// teamRank 3 gives GvgRankingRank 0 and SetGuildData hides the ranking.
			GuildRank = GuildBattleData.teamRank == 0 ? 1 : GuildBattleData.teamRank;
			if(GuildRank < 6)
			{
				GvgRankingRank = 0;
			}
			else
			{
				GvgRankingRank = GuildBattleData.rankingRank;
			}

			//ギルド名とギルドマスターの情報を取得
			if (GuildBattleData.teamStatus != null){
				GuildName = GuildBattleData.teamStatus.teamName;
			}
			// When teamData is present it replaces the name and also overwrites rank, point and
			// ranking position. This skips the 0-to-1 rank mapping and the below-6 rule applied
			// above.
			if (guildBattleData.teamData != null) {
				GuildName = GuildBattleData.teamData.teamName;
				GuildRank = GuildBattleData.teamData.teamRank;
				GvgPoint = GuildBattleData.teamData.guildbattlePoint;
				GvgRankingRank = GuildBattleData.teamData.rankingRank;
			}
			LogHelper.Log("devA_log @@@@@  GuildName : " + GuildName);

			// The avatar id stays 0 unless both userData and its jobData exist.
			if (GuildBattleData.userData != null && GuildBattleData.userData.jobData != null) {
				GuildMasterAvatarId = GuildBattleData.userData.jobData.jobAvatarId;
				LogHelper.Log("devA_log @@@@@ GuildMasterAvatarId : " + GuildMasterAvatarId);
			}
		}

		uGuildbattleEntryInfo entry = masterDataManager.Instance.UserGuildbattleEntryInfo;

		TimeSpan _span = DateTime.Now - entry.LastMatchingTime;
		LogHelper.Log ("devA_log !!!!! View timeSpan : " + _span);

		// The day counts as over once now is after LastMatchingTime, or when the hour is below 5.
		// For example, last matching at 20:00 seen at 21:00 gives +60 minutes and sets IsTodayEnd.
		if(_span.TotalMinutes > 0d || DateTime.Now.Hour < 5)
		{
			IsTodayEnd = true;
		}


		LogHelper.Log ("devB_log !!!!! _entry.GbSequence : " + entry.GbSequence);
		LogHelper.Log ("devB_log !!!!! IsTodayEnd : " + IsTodayEnd);

		if(EntryNum == 1)
		{
            // The cases for slot 1 are: an opponent is known (base panel 0), no reservation (panel
            // 1, or 2 after the day ends), reserved after the day ends (panel 2), or reserved and
            // still waiting (panel 3).
            if (entry.FirstBattleGuildData != null)
			{
				uGuildbattleData _1stData = entry.FirstBattleGuildData;

				Toggle_BasePanel.indexValue = 0;

				//戦闘結果が分かっていないなら
				if(_1stData.guildbattleResult == 0)
				{

					// While the slot end is not past, the in-process sequence or status 2 show
					// entry index 3, and status 1 or 3 show the time. Any other status leaves the
					// entry toggle as it was.
					if(_timeEnd1.TotalMinutes >= 0)
					{
						//戦闘中なら
						if(entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
						{
							Toggle_EntryTime.indexValue = 3;
						}
						else if(_1stData.status == 1)
						{
							Toggle_EntryTime.indexValue = 1;
							Label_EntryTime.text = FirstBattleTimeStr;
						}
						else if(_1stData.status == 2)
						{
							Toggle_EntryTime.indexValue = 3;
						}
						else if(_1stData.status == 3)
						{
							Toggle_EntryTime.indexValue = 1;
							Label_EntryTime.text = FirstBattleTimeStr;
						}
					}
					else
					{
						Toggle_EntryTime.indexValue = 1;
						Label_EntryTime.text = FirstBattleTimeStr;
					}
				}
				else
				{
					Toggle_EntryTime.indexValue = 1;
					Label_EntryTime.text = FirstBattleTimeStr;

					// The result is stored before SetGuildData, which uses it for the result
					// toggle and the gray icon.
					BattleResult = _1stData.guildbattleResult;
				}

				SetGuildData();
			}
			// まだ予約していない
			else if(HopeStartTime1 == 0)
			{
				//1日の対戦が終わった後なら
				if(IsTodayEnd)
				{
					Toggle_BasePanel.indexValue = 2;
					Toggle_EntryTime.indexValue = 2;
				}
				else
				{
					Toggle_BasePanel.indexValue = 1;
					Toggle_EntryTime.indexValue = 0;
				}
				
			}
			//予約したんだが、うまくマッチングししてなかった時の表示

			//時間が１日の終わりの時
			else if(IsTodayEnd)
			{
				Toggle_BasePanel.indexValue = 2;
				Toggle_EntryTime.indexValue = 2;
			}
			else
			{
				//対戦相手決定までの時間なら
				if(entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.DURING_MATCHING &&
					_time1.TotalMinutes > masterDataManager.Instance.GuildbattleMatchingLimit.matchingEnd)

				{
					Toggle_BasePanel.indexValue = 3;
					Go_Matching.SetActive(true);
					Label_GuildName.text = "対戦ギルド未決定";
				}
				else
				{
					Toggle_BasePanel.indexValue = 3;
					Go_Matching.SetActive(false);
				}
				Toggle_EntryTime.indexValue = 1;

				Label_EntryTime.text = FirstBattleTimeStr;
			}

			// Returning here keeps the slot 2 block from also running.
			yield break;
		}


		if(EntryNum == 2)
		{
			// Slot 2 follows the same rules as slot 1, but uses the second opponent, the second
			// end span and the second time string.
			if (entry.SecondBattleGuildData != null)
			{
				uGuildbattleData _2ndData = entry.SecondBattleGuildData;
				
				Toggle_BasePanel.indexValue = 0;

				//戦闘結果が分かっていないなら
				if(_2ndData.guildbattleResult == 0)
				{
					
					if(_timeEnd2.TotalMinutes >= 0)
					{
						//戦闘中なら
						if(entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
						{
							Toggle_EntryTime.indexValue = 3;
						}
						else
						{
							if(_2ndData.status == 1)
							{
								Toggle_EntryTime.indexValue = 1;
								Label_EntryTime.text = SecondBattleTimeStr;
								
							}
							else if(_2ndData.status == 2)
							{
								Toggle_EntryTime.indexValue = 3;
							}
							else if(_2ndData.status == 3)
							{
								Toggle_EntryTime.indexValue = 1;
								Label_EntryTime.text = SecondBattleTimeStr;
							}
						}
						
					}
					else
					{
						Toggle_EntryTime.indexValue = 1;
						Label_EntryTime.text = SecondBattleTimeStr;
					}
				}
				else
				{
					Toggle_EntryTime.indexValue = 1;
					Label_EntryTime.text = SecondBattleTimeStr;
					
					BattleResult = _2ndData.guildbattleResult;
				}
					

				SetGuildData();
			}
			else if(HopeStartTime2 == 0)
			{
				//1日の対戦が終わった後なら
				if(IsTodayEnd)
				{
					Toggle_BasePanel.indexValue = 2;
					Toggle_EntryTime.indexValue = 2;
				}
				else
				{
					Toggle_BasePanel.indexValue = 1;
					Toggle_EntryTime.indexValue = 0;
				}
			}
			//予約したんだが、うまくマッチングししてなかった時の表示
			//時間が１日の終わりの時
			else
			{
				LogHelper.Log ("devA_log !!!!! AAA");
				//先の対戦予約をしている
				if(entry.FirstBattleGuildData != null)
				{
					if(IsTodayEnd)
					{
						LogHelper.Log ("devA_log !!!!! BBB");
						Toggle_BasePanel.indexValue = 2;
						Toggle_EntryTime.indexValue = 2;
					}
					else
					{
						LogHelper.Log ("devA_log !!!!! CCC1 _time1.TotalMinutes : " + _time1.TotalMinutes);
						LogHelper.Log ("devA_log !!!!! CCC2 _time2.TotalMinutes : " + _time2.TotalMinutes);

						//対戦相手決定までの時間なら
						if(entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.DURING_MATCHING)
						{
							LogHelper.Log ("devA_log !!!!! DDD");
							Toggle_BasePanel.indexValue = 3;
							Go_Matching.SetActive(true);
							Label_GuildName.text = "対戦ギルド未決定";
						}
						else
						{
							LogHelper.Log ("devA_log !!!!! EEE");
							Toggle_BasePanel.indexValue = 3;
							Go_Matching.SetActive(false);
						}
						Toggle_EntryTime.indexValue = 1;

						Label_EntryTime.text = SecondBattleTimeStr;

					}
				}
				else
				{
					LogHelper.Log ("devA_log !!!!! FFF");
					//1日の対戦が終わった後なら
					if(IsTodayEnd)
					{
						Toggle_BasePanel.indexValue = 2;
						Toggle_EntryTime.indexValue = 2;
					}
					else
					{
						LogHelper.Log ("devA_log !!!!! FFF1 _time1.TotalMinutes : " + _time1.TotalMinutes);
						LogHelper.Log ("devA_log !!!!! FFF2 _time2.TotalMinutes : " + _time2.TotalMinutes);

						//対戦相手決定までの時間なら
						if(entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.DURING_MATCHING && _time2.TotalMinutes > masterDataManager.Instance.GuildbattleMatchingLimit.matchingEnd && _time1.TotalMinutes <= 0)
						{
							LogHelper.Log ("devA_log !!!!! DDD");
							Toggle_BasePanel.indexValue = 3;
							Go_Matching.SetActive(true);
							Label_GuildName.text = "対戦ギルド未決定";
						}
						else
						{
							LogHelper.Log ("devA_log !!!!! EEE");
							Toggle_BasePanel.indexValue = 3;
							Go_Matching.SetActive(false);
						}
						Toggle_EntryTime.indexValue = 1;

						Label_EntryTime.text = SecondBattleTimeStr;
					}
				}
			}
		}
	}
	#endregion

	#region private

	//ギルドの情報をUIにセット
	private void SetGuildData()
	{
		//ギルド名
		if(Label_GuildName != null)
		{
			Label_GuildName.text = GuildName;
		}

		//ギルドマスターのアバターアイコン
		if(Texture_GuildMasterIcon != null)
		{
			// The icon loads asynchronously, and the callback reads BattleResult at the moment the
			// load finishes, not when the load was requested.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(GuildMasterAvatarId, delegate(Texture2D obj) {
				Texture_GuildMasterIcon.mainTexture = obj;

				//戦闘で負けているならグレーで表示
				if(BattleResult == 1)
				{
					Texture_GuildMasterIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);

				}

			});
		}

		if(Label_GuildPoint != null)
		{
			Label_GuildPoint.text = string.Format("{0:#,0}", GvgPoint);
		}
		if(Toggle_Ranking != null)
		{
			bool _rankIn = false;
			// The ranking position is shown only for rank 6 or above with a positive position. For
			// example, rank 7 at position 12 is ranked in, while rank 5 is not.
			if(GvgRankingRank > 0 &&
				GuildRank >= 6)
			{
				_rankIn = true;
			}
			Toggle_Ranking.booleanValue = _rankIn;

			if(Lablel_RankingNum != null)
			{
				// The number is written whichever toggle state was chosen above.
				Lablel_RankingNum.text = string.Format("{0:#,0}", GvgRankingRank);
			}
		}


		if(Texture_GRankIcon != null)
		{
			// The same rank icon is requested separately for each of the two textures that display
			// it.
			RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(GuildRank, delegate(Texture2D obj) {
				Texture_GRankIcon.mainTexture = obj;
			});
		}
		if(Texture_GRankIcon_NoRanking != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(GuildRank, delegate(Texture2D obj) {
				Texture_GRankIcon_NoRanking.mainTexture = obj;
			});
		}

		//戦闘の結果
		if (Toggle_BattleResult != null) {
			// Per the field's comment, 0 is a draw, 1 a loss and 2 a win.
			Toggle_BattleResult.indexValue = BattleResult;
		}
	}
	#endregion
}
