/*
 * Builds the ranking menu. Init sends one batched request for the rare raid event, the player's
 * simple team info and a set of server constants. It then sets each ranking entry's toggle from
 * those constants and waits until any follow-up team request ends. From the resulting team data it
 * works out the player's guild role, which controls two toggles and is passed on by the guild
 * ranking handlers. OnShown fades the main, footer and scroll canvases in with staggered delays.
 * Click handlers either open the shared ranking dialog with a ranking type, or first fetch rare
 * raid data and then open a dedicated dialog with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogRankingTop : UIDialog
{
	/// <summary>
	/// The player's role in a guild, set at the end of Init; it stays NONE until then.
	/// </summary>
	private enum eMyGuildStatus
	{
		NONE,
		GUILD_MEMBER,
		GUILD_MASTER,
		GUILD_SUBMASTER,
		NO_GUILD
	}

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvasFooter;

	[SerializeField]
	private UICanvasWidgetBase canvasScroll;

	[SerializeField]
	private GameObject Object_PvpRanking;

	[SerializeField]
	private UITable Table_Obj;

	[SerializeField]
	private UICompositeToggle toggleGuild;

	[SerializeField]
	private UICompositeToggle toggleGuildWeekly;

	/// <summary>
	/// One toggle per raid ranking entry; all of them are set together from the rare raid event
	/// response.
	/// </summary>
	[SerializeField]
	private List<UICompositeToggle> toggleRaidList;

	[SerializeField]
	private UICompositeToggle togglePvp;

	[SerializeField]
	private UICompositeToggle toggleMetalPt;

	[SerializeField]
	private UICompositeToggle toggleMetalDamage;

	[SerializeField]
	private UICompositeToggle toggleNoGuildPvp;

	[SerializeField]
	private UICompositeToggle toggleRookiePower;

	[SerializeField]
	private UICompositeToggle toggleGvgGrandPrix;

	[SerializeField]
	private UICompositeToggle toggleGvgGrandPrixLobi;

	/// <summary>
	/// True only when the guildInfoSearchMemberOpenMember constant parses to 1. When it is false,
	/// plain members and guildless players get the no-guild PvP and rookie power toggles switched
	/// on.
	/// </summary>
	private bool m_isOpenMember;

	private eMyGuildStatus myGuildStatus;

	protected override IEnumerator Init()
	{
		// The metal point entry is activated here; its toggle is set later from the
		// rankingOpenMedal constant once the response arrives.
		toggleMetalPt.gameObject.SetActive(true);
		cbSuccessForRetire();
		canvas.CanvasIn();
		canvasFooter.CanvasIn();
		canvasScroll.CanvasIn();
		// Init's wait loop polls this flag. Every completion path of the batched request sets it,
		// including both callbacks of the follow-up team request, so the coroutine resumes only
		// after the team data is settled.
		bool isConnectFin = false;
		List<APIRequestBase> list = new List<APIRequestBase>();
		list.Add(new APIRequestRaidbossRareEventCurrent());
		APIRequestTeamInfoSimple item = new APIRequestTeamInfoSimple
		{
			targetId = masterDataManager.Instance.UserStatus.playerInfo.userId
		};
		list.Add(item);
		// Server constants fetched in the same batch; the success callback and the code after the
		// wait read them back under matching names on
		// masterDataManager.Instance.DataBaseUnityConst.
		APIRequestDatabaseUnityConstList item2 = new APIRequestDatabaseUnityConstList
		{
			unityKeyList = new List<string>
			{
				"rankingOpenGuild",
				"rankingOpenPvp",
				"guildInfoSearchMemberOpenMember",
				"rankingOpenMedal",
				"rankingOpenMedalDamage",
				"rankingOpenGuildWeekly",
				"rankingChangeUIGuild",
				"rankingHideDefferenceGuild",
				"rankingGuildWeeklyTerm",
				"rankingOpenGvgGrandPrix",
				"rankingOpenGvgGrandPrixLobi",
				"rankingHideDefferenceGvgGrandPrix"
			}
		};
		list.Add(item2);
		// The typed response is the raid event one. A null response or an eventId of 0 means no
		// event is running, and then every raid toggle is set true; otherwise every raid toggle is
		// set false.
		APIAgent.Instance.Access<APIResponseRaidbossRareEventCurrent>(list, delegate(APIResponseRaidbossRareEventCurrent res)
		{
			if (res == null || res.eventId == 0)
			{
				foreach (UICompositeToggle toggleRaid in toggleRaidList)
				{
					toggleRaid.booleanValue = true;
				}
			}
			else
			{
				foreach (UICompositeToggle toggleRaid2 in toggleRaidList)
				{
					toggleRaid2.booleanValue = false;
				}
			}
			// Full team info is fetched only when the simple info has team data. Otherwise both
			// cached team objects are cleared, so the guild checks after the wait treat the player
			// as guildless.
			if (masterDataManager.Instance.UserTeamInfoSimple != null && masterDataManager.Instance.UserTeamInfoSimple.teamData != null)
			{
				APIRequestTeamInfo aPIRequestTeamInfo = new APIRequestTeamInfo();
				APIAgent.Instance.AccessHidden<uTeamInfo>(aPIRequestTeamInfo, delegate
				{
					isConnectFin = true;
				}, delegate
				{
					isConnectFin = true;
				});
			}
			else
			{
				masterDataManager.Instance.UserTeamInfo = null;
				masterDataManager.Instance.UserTeamInfoSimple = null;
				isConnectFin = true;
			}
			// Each open flag below follows one rule: a constant that parses to 0 sets its toggle
			// true. A missing or non-numeric value, or any other number, leaves it false. Example:
			// unityValue "0" gives true, while "1" or "abc" gives false.
			bool toggled = false;
			uDataBaseUnityConstData uDataBaseUnityConstData4 = masterDataManager.Instance.DataBaseUnityConst.rankingOpenGuild;
			if (uDataBaseUnityConstData4 != null)
			{
				int result4 = 0;
				if (int.TryParse(uDataBaseUnityConstData4.unityValue, out result4))
				{
					toggled = result4 == 0;
				}
			}
			if (toggleGuild != null)
			{
				toggleGuild.booleanValue = toggled;
			}
			bool toggled2 = false;
			uDataBaseUnityConstData uDataBaseUnityConstData2 = masterDataManager.Instance.DataBaseUnityConst.rankingOpenGuildWeekly;
			if (uDataBaseUnityConstData2 != null)
			{
				int result2 = 0;
				if (int.TryParse(uDataBaseUnityConstData2.unityValue, out result2))
				{
					toggled2 = result2 == 0;
				}
			}
			if (toggleGuildWeekly != null)
			{
				toggleGuildWeekly.booleanValue = toggled2;
			}
			bool toggled3 = false;
			uDataBaseUnityConstData uDataBaseUnityConstData3 = masterDataManager.Instance.DataBaseUnityConst.rankingOpenPvp;
			if (uDataBaseUnityConstData3 != null)
			{
				int result3 = 0;
				if (int.TryParse(uDataBaseUnityConstData3.unityValue, out result3))
				{
					toggled3 = result3 == 0;
				}
			}
			togglePvp.booleanValue = toggled3;
			bool toggled4 = false;
			uDataBaseUnityConstData uDataBaseUnityConstData = masterDataManager.Instance.DataBaseUnityConst.rankingOpenMedal;
			if (uDataBaseUnityConstData != null)
			{
				int result = 0;
				if (int.TryParse(uDataBaseUnityConstData.unityValue, out result))
				{
					toggled4 = result == 0;
				}
			}
			toggleMetalPt.booleanValue = toggled4;
			bool toggled5 = false;
			uDataBaseUnityConstData uDataBaseUnityConstData5 = masterDataManager.Instance.DataBaseUnityConst.rankingOpenMedalDamage;
			if (uDataBaseUnityConstData5 != null)
			{
				int result5 = 0;
				if (int.TryParse(uDataBaseUnityConstData5.unityValue, out result5))
				{
					toggled5 = result5 == 0;
				}
			}
			toggleMetalDamage.booleanValue = toggled5;
			// GvG grand prix flags use -1 as a sentinel. A missing or unparseable value, or a
			// literal -1, hides the entry entirely. A value of 0 shows it with the toggle true,
			// and any other number shows it with the toggle false.
			int toggleFlag = -1;
			uDataBaseUnityConstData uDataBaseUnityConstData6 = masterDataManager.Instance.DataBaseUnityConst.rankingOpenGvgGrandPrix;
			if (uDataBaseUnityConstData6 != null)
			{
				int result6 = 0;
				if (int.TryParse(uDataBaseUnityConstData6.unityValue, out result6))
				{
					toggleFlag = result6;
				}
			}
			if (toggleGvgGrandPrix != null)
			{
				if (-1 == toggleFlag)
				{
					toggleGvgGrandPrix.gameObject.SetActive(false);
				}
				else
				{
					toggleGvgGrandPrix.booleanValue = 0 == toggleFlag;
				}
			}
			// The same three-way rule applies to the Lobi grand prix entry.
			int toggleFlag2 = -1;
			uDataBaseUnityConstData uDataBaseUnityConstData7 = masterDataManager.Instance.DataBaseUnityConst.rankingOpenGvgGrandPrixLobi;
			if (uDataBaseUnityConstData7 != null)
			{
				int result7 = 0;
				if (int.TryParse(uDataBaseUnityConstData7.unityValue, out result7))
				{
					toggleFlag2 = result7;
				}
			}
			if (toggleGvgGrandPrixLobi != null)
			{
				if (-1 == toggleFlag2)
				{
					toggleGvgGrandPrixLobi.gameObject.SetActive(false);
				}
				else
				{
					toggleGvgGrandPrixLobi.booleanValue = 0 == toggleFlag2;
				}
			}
		}, delegate
		{
			isConnectFin = true;
		});
		// Reset before waiting, so both read false unless the guild checks below turn them on.
		toggleNoGuildPvp.booleanValue = false;
		toggleRookiePower.booleanValue = false;
		while (!isConnectFin)
		{
			yield return null;
		}
		m_isOpenMember = false;
		// Unlike the open flags above, this constant is compared against 1.
		uDataBaseUnityConstData response = masterDataManager.Instance.DataBaseUnityConst.guildInfoSearchMemberOpenMember;
		if (response != null)
		{
			int result8 = 0;
			if (int.TryParse(response.unityValue, out result8))
			{
				m_isOpenMember = result8 == 1;
			}
		}
		// Players without full team info are treated as guildless. Masters and sub-masters keep
		// the two toggles false whatever m_isOpenMember says. Members and guildless players get
		// both toggles set true when m_isOpenMember is false.
		if (masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null)
		{
		    myGuildStatus = eMyGuildStatus.NO_GUILD;
		    if (!m_isOpenMember)
		    {
		        toggleNoGuildPvp.booleanValue = true;
		        toggleRookiePower.booleanValue = true;
		    }
		}
		else
		{
			int userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
			uTeamInfo userTeamInfo = masterDataManager.Instance.UserTeamInfo;
		    // Master is checked before sub-master, so a user who matches both is treated as
		    // master.
		    if (userTeamInfo.IsUserGuildMaster(userId))
		    {
		        myGuildStatus = eMyGuildStatus.GUILD_MASTER;
		    }
		    else if (userTeamInfo.IsUserSubGuildMaster(userId))
		    {
		        myGuildStatus = eMyGuildStatus.GUILD_SUBMASTER;
		    }
		    else
		    {
		        myGuildStatus = eMyGuildStatus.GUILD_MEMBER;
		        if (!m_isOpenMember)
		        {
		            toggleNoGuildPvp.booleanValue = true;
		            toggleRookiePower.booleanValue = true;
		        }
		    }
		}
		// Runs after every toggle and hidden entry is settled, so the table lays out its children
		// in their final state.
		Table_Obj.Reposition();
		yield break;
	}

	private IEnumerator CanvasInit()
	{
		// Fades are staggered 0.3 seconds apart, counted from OnShown: the main canvas starts at
		// once, the footer after 0.3 s and the scroll area after 0.6 s.
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		yield return new WaitForSeconds(0.3f);
		RsUtil.StartCoroutineSafe(this, canvasFooter.FadeIn(false));
		yield return new WaitForSeconds(0.3f);
		RsUtil.StartCoroutineSafe(this, canvasScroll.FadeIn());
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, CanvasInit());
	}

	private void OnClick_RankingGvgGuildTotal()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
		// A GuildRankingChangeUI of 1 selects the 1000-entry total variant; any other value
		// selects the plain total ranking.
		if (1 == masterDataManager.Instance.GuildRankingChangeUI)
		{
			uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.GvgGuildTotal1000;
		}
		else
		{
			uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.GvgGuildTotal;
		}
	}

	private void OnClick_RankingGvgGuildWeekly()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.GvgGuildWeekly;
	}

	private void OnClick_RankingRaidGuidDamage()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.RaidGuildDamage;
	}

	private void OnClick_RankingRaidPersonalDamage()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.RaidPersonalDamage;
	}

	private void OnClick_RankingRaidPersonalPt()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.RaidPersonalPt;
	}

	private void OnClick_RankingPvpPersonalPt()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.PvpPersonalPt;
	}

	private void OnClick_RankingMetalRushPt()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.MetalRushPt;
	}

	private void OnClick_RankingMetalRushDamage()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.MetalRushDamage;
	}

	private void OnClick_RankingGvgGrandPrixTotal()
	{
		// Both grand prix handlers use the same ranking type and differ only in passing the normal
		// or the special base info.
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.GvgGrandPrixTotal;
		uIDialogCommonRanking.GrandPrixBaseInfo = masterDataManager.Instance.UserGrandPrixBaseInfo.normal;
	}

	private void OnClick_RankingGvgGrandPrixTotalLobi()
	{
		UIDialogCommonRanking uIDialogCommonRanking = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
		uIDialogCommonRanking.RankingType = UIDialogCommonRanking.eRankingType.GvgGrandPrixTotal;
		uIDialogCommonRanking.GrandPrixBaseInfo = masterDataManager.Instance.UserGrandPrixBaseInfo.special;
	}

	private void OnClick_PowerRanking()
	{
		UIDialogGuildInfoRanking uIDialogGuildInfoRanking = RsGUIManager.ReqDialog<UIDialogGuildInfoRanking>("Guild/UIDialogGuildInfoRanking");
		uIDialogGuildInfoRanking.GuildInfoRankingType = UIDialogGuildInfoRanking.eGuildInfoRankingType.POWER;
		// Guildless players and plain members open the guild ranking with IsMember set. Masters
		// and sub-masters leave it at whatever value the dialog already holds.
		if (myGuildStatus == eMyGuildStatus.NO_GUILD || myGuildStatus == eMyGuildStatus.GUILD_MEMBER)
		{
			uIDialogGuildInfoRanking.IsMember = true;
		}
	}

	private void OnClick_BattlePtRanking()
	{
		UIDialogGuildInfoRanking uIDialogGuildInfoRanking = RsGUIManager.ReqDialog<UIDialogGuildInfoRanking>("Guild/UIDialogGuildInfoRanking");
		uIDialogGuildInfoRanking.GuildInfoRankingType = UIDialogGuildInfoRanking.eGuildInfoRankingType.POINT;
		if (myGuildStatus == eMyGuildStatus.NO_GUILD || myGuildStatus == eMyGuildStatus.GUILD_MEMBER)
		{
			uIDialogGuildInfoRanking.IsMember = true;
		}
	}

	private void cbSuccessForRetire()
	{
	}

	private void cbErrorForRetire()
	{
		InitFailed();
	}

	private bool BetaDialog()
	{
		return false;
	}

	private void GuildBattle()
	{
		// BetaDialog returns false, so this always goes on to request the team history list.
		if (BetaDialog())
		{
			return;
		}
		RsGUIManager.ReqDialog("Guild/UIDialogGVGTeamHistoryList", true);
	}

	private void OnClick_DimetionMonsterDamage()
	{
		// Each rare raid ranking handler requests its data first and opens the dialog only in the
		// success callback, reading the ranking from masterDataManager. The failure callback is
		// empty, so no dialog opens on error.
		APIRequestRaidbossRareFirstDamageRanking aPIRequestRaidbossRareFirstDamageRanking = new APIRequestRaidbossRareFirstDamageRanking();
		APIAgent.Instance.Access<uRareRaidFirstDamageRanking>(aPIRequestRaidbossRareFirstDamageRanking, delegate
		{
			UIDialogRareRaidFirstDamageRanking uIDialogRareRaidFirstDamageRanking = RsGUIManager.ReqDialog<UIDialogRareRaidFirstDamageRanking>("QuestUI/UIDialogRareRaidFirstDamageRanking");
			uIDialogRareRaidFirstDamageRanking.SetData(masterDataManager.Instance.RareRaidFirstDamageRanking, UIDialogRareRaidFirstDamageRanking.eRankingType.DAMAGE);
		}, delegate
		{
		});
	}

	private void OnClick_DamagePoint()
	{
		APIRequestRaidbossRarePointRanking aPIRequestRaidbossRarePointRanking = new APIRequestRaidbossRarePointRanking();
		APIAgent.Instance.Access<uRareRaidFirstDamageRanking>(aPIRequestRaidbossRarePointRanking, delegate
		{
			UIDialogRareRaidFirstDamageRanking uIDialogRareRaidFirstDamageRanking = RsGUIManager.ReqDialog<UIDialogRareRaidFirstDamageRanking>("QuestUI/UIDialogRareRaidFirstDamageRanking");
			uIDialogRareRaidFirstDamageRanking.SetData(masterDataManager.Instance.RareRaidPointRanking, UIDialogRareRaidFirstDamageRanking.eRankingType.PT);
		}, delegate
		{
		});
	}

	private void OnClick_GUildDamagePoint()
	{
		APIRequestRaidbossRareGuildRanking aPIRequestRaidbossRareGuildRanking = new APIRequestRaidbossRareGuildRanking();
		APIAgent.Instance.Access<uRareRaidFirstDamageRanking>(aPIRequestRaidbossRareGuildRanking, delegate
		{
			UIDialogRareRaidFirstDamageRanking uIDialogRareRaidFirstDamageRanking = RsGUIManager.ReqDialog<UIDialogRareRaidFirstDamageRanking>("QuestUI/UIDialogRareRaidFirstDamageRanking");
			uIDialogRareRaidFirstDamageRanking.SetData(masterDataManager.Instance.RareRaidGuildDamageRanking, UIDialogRareRaidFirstDamageRanking.eRankingType.GUILD_DAMAGE);
		}, delegate
		{
		});
	}

	private void DimetionMonsterDamage()
	{
		// These three web view helpers show the same information page path, each with a different
		// title and the pager-style frame.
		UIDialogWebView.ShowDialog("次元獣ダメージランキング", "information/InformationEventView", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSEPAGER);
	}

	private void DamagePoint()
	{
		UIDialogWebView.ShowDialog("ダメージポイントランキング", "information/InformationEventView", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSEPAGER);
	}

	private void GUildDamagePoint()
	{
		UIDialogWebView.ShowDialog("ギルドダメージランキング", "information/InformationEventView", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSEPAGER);
	}
}
