/*
 * Shows a user's play data in a dialog. Init turns on UISupporter auto-play and sends one batched
 * request for the target user's play data and two unity constants. If the request fails, it ends
 * auto-play and closes the dialog. Otherwise it reads the results back from masterDataManager,
 * showing the guild-rank icon only when playDataOpen is 1. The ranking button is gated by
 * rankingOpenGuildWeekly. Auto-play ends after the fade-in started from OnShown, and back taps
 * fade out before closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogProfilePlayData : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	[SerializeField]
	private UICompositeToggle Toggle_GuildBattleData;

	[SerializeField]
	private UIViewPlayData viewPlayData;

	[SerializeField]
	private GameObject Go_Period;

	[SerializeField]
	private UITexture Tex_GRank;

	/// <summary>
	/// True only when rankingOpenGuildWeekly parses to exactly 1; OnClick_Ranking uses it to choose
	/// between the ranking dialog and the closed message.
	/// </summary>
	private bool m_isRankingOpen;

	/// <summary>
	/// Set on a ranking tap and cleared only by the close callback of the dialog that tap opened,
	/// so taps made while that dialog is up do nothing.
	/// </summary>
	private bool m_isClick;

	private uUserProfile profile
	{
		get
		{
			return masterDataManager.Instance.UserProfile;
		}
		set
		{
			masterDataManager.Instance.UserProfile = value;
		}
	}

	protected override IEnumerator Init()
	{
		// Paired with FinishAutoPlay in the failure branch below, or in StartInitAnim after the
		// fade-in.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		// Both callbacks set this; a failed request closes the dialog instead of showing it.
		bool connectFin = false;
		bool connectFailed = false;
		// Both requests go out in a single Access call. The callbacks ignore the response, so the
		// code below reads the results from masterDataManager.Instance instead.
		List<APIRequestBase> _requestList = new List<APIRequestBase>();
		{
			APIRequestUserPlayData _request = new APIRequestUserPlayData();
			_request.targetUserId = masterDataManager.profileWork.TargetUserId;
			_requestList.Add(_request);
		}
		{
			APIRequestDatabaseUnityConstList _request = new APIRequestDatabaseUnityConstList();
			_request.unityKeyList = new List<string>();
			_request.unityKeyList.Add("playDataOpen");
			_request.unityKeyList.Add("rankingOpenGuildWeekly");
			_requestList.Add(_request);
		}
		APIAgent.Instance.Access<uPlayDataList>(_requestList, delegate (uPlayDataList res)
		{
			connectFin = true;
		}, delegate
		{
			connectFailed = true;
			connectFin = true;
		});

		// Polls once per frame until either callback has fired.
		while(!connectFin) { yield return null; }

		if (connectFailed)
		{
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
			// Calls the base close directly, bypassing this class's fade-out override, because the
			// canvas was never brought in.
			base.OnClick_BackButton();
			yield break;
		}

		// Becomes true only if the constant exists, is non-empty, parses and equals 1. For example
		// "1" gives true, while "0", "2" or a non-number give false.
		bool _isOpen = false;
		if (masterDataManager.Instance.DataBaseUnityConst != null)
		{
			if (masterDataManager.Instance.DataBaseUnityConst.playDataOpen != null)
			{
				if (!string.IsNullOrEmpty(masterDataManager.Instance.DataBaseUnityConst.playDataOpen.unityValue))
				{
					int _open = 0;
					if (int.TryParse(masterDataManager.Instance.DataBaseUnityConst.playDataOpen.unityValue, out _open))
					{
						_isOpen = (_open == 1) ? true : false;
					}
				}
			}
		}

		if (Toggle_GuildBattleData != null)
			Toggle_GuildBattleData.booleanValue = _isOpen;

		// Both branches copy the same play data; only the open branch also sets up the rank icon.
		if (_isOpen)
		{
			viewPlayData.DateFrom = masterDataManager.Instance.UserPlayData.dateFrom;
			viewPlayData.DateTo = masterDataManager.Instance.UserPlayData.dateTo;
			viewPlayData.PlayData = masterDataManager.Instance.UserPlayData.playData;
			if(Tex_GRank != null)
			{
				if(masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null)
				{
					LogHelper.Log("drararen_log !!!!! UIDialogProfilePlayData Texture_Icon1 : " + masterDataManager.Instance.UserTeamInfo.teamData.teamRank);
					// If the team's rank has no league entry, the league data for rank 1 is used
					// instead.
					GuildbattleLeagueData userLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData(masterDataManager.Instance.UserTeamInfo.teamData.teamRank);
					if (userLeagueData == null)
			        {
				        userLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData(1);
			        }
					LogHelper.Log("drararen_log !!!!! UIDialogProfilePlayData Texture_Icon2 : " + userLeagueData.GuildbattleLeagueId);
					// The load is asynchronous; the texture is assigned whenever the callback
					// runs, which may be after Init has finished.
					RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(userLeagueData.GuildbattleLeagueId, delegate(Texture2D x)
					{
						Tex_GRank.mainTexture = x;
					});
				}
				else
				{
					// Without team data the icon is hidden and the period object is moved to local
					// x -21.6.
					Tex_GRank.gameObject.SetActive(false);
					if (Go_Period != null)
					{
						RsUtil.SetLocalPosX(Go_Period.transform, -21.6f);
					}
				}
			}
		}
		else
		{
			viewPlayData.DateFrom = masterDataManager.Instance.UserPlayData.dateFrom;
			viewPlayData.DateTo = masterDataManager.Instance.UserPlayData.dateTo;
			viewPlayData.PlayData = masterDataManager.Instance.UserPlayData.playData;
		}

		m_isRankingOpen = false;
		// The ranking stays closed unless this value parses to exactly 1.
		uDataBaseUnityConstData _response = masterDataManager.Instance.DataBaseUnityConst.rankingOpenGuildWeekly;
		if (_response != null)
		{
			string _value = _response.unityValue;
			int _resultValue_int = 0;
			if (int.TryParse(_value, out _resultValue_int))
			{
				m_isRankingOpen = ((_resultValue_int == 1) ? true : false);
			}
		}

		m_isClick = false;

		// The visible fade-in does not start here; OnShown starts it after Init.
		canvasAnim.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		// Waits for the fade to finish before ending the auto-play that Init started.
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void OnClick_BackButton()
	{
		// Back taps always go through FadeOut, so the base close runs only after the canvas has
		// faded out.
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private IEnumerator FadeOut()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeOut(false, false));
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		base.OnClick_BackButton();
	}

	private void OnClick_Ranking()
	{
		if (m_isClick)
			return;
		m_isClick = true;
		if (!m_isRankingOpen)
		{
			SimpleMessageData _clsMessage = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_RANKING_CLOSE");
			UIDialogMsg.ShowDialog(string.Empty, _clsMessage.Message, UIDialog.CommandType.OK, delegate (int x)
			{
				m_isClick = false;
			});
		}
		else
		{
			UIDialogCommonRanking dialog = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking", true, delegate (int x)
			{
				m_isClick = false;
			});
			// RankingType is set on the returned dialog instance right after it is requested.
			dialog.RankingType = UIDialogCommonRanking.eRankingType.GvgPersonalAllPt;
		}
	}
}
