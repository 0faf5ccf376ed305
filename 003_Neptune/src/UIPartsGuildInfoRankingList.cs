/*
 * One row of a guild info ranking list, which can scout the listed user. BootPower, BootPoint and
 * BootNew fill the row from one of three record types and set m_partsType to 0, 1 or 2. That value
 * selects the Toggle_Main page and the Sprite_NoGuild entry to animate. Each Boot method also sets
 * the scout button: index 0 means already scouted, 1 or 2 mean not scouted, and 2 is also used
 * when the user is already in the player's guild. A click first sends a check-only API request,
 * and only if that passes asks for confirmation and sends the real register or cancel request.
 * NoGuildIcon runs a looping alpha fade.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using enums;
using System;

public class UIPartsGuildInfoRankingList : MonoBehaviour
{
	[SerializeField]
	UICompositeToggle Toggle_Main;
	[SerializeField]
	UIViewGuildMemberCommonSummary View_GuildMember_Power;
	[SerializeField]
	UIViewGuildMemberCommonSummary View_GuildMember_Point;
	[SerializeField]
	UIViewGuildMemberCommonSummary View_GuildMember_New;
	[SerializeField]
	UICompositeToggle Toggle_AvatarFrame;
	[SerializeField]
	UICompositeToggle Toggle_Ranking;
	[SerializeField]
	UICompositeToggle Toggle_RankingRank;
	[SerializeField]
	UICompositeToggle Toggle_ScoutBtn;

	[SerializeField]
	public UIButtonTween Button_Avatar;

	[SerializeField]
	List<UISprite> Sprite_NoGuild;

	[System.NonSerialized]
	public UIDialogGuildInfoRanking ParentDialog;

	[System.NonSerialized]
	public bool IsMember = false;

	/// <summary>
	/// Set to true before each check call and cleared by the check callback when no error key comes
	/// back; false therefore means the check passed and the confirmation dialog is shown.
	/// </summary>
	bool m_isNoError = false;

	string m_targetUserName = string.Empty;
	int m_targetUserId = 0;

	/// <summary>
	/// -1 until a Boot method runs; afterwards it indexes Sprite_NoGuild, and NoGuildIcon does
	/// nothing while it is -1.
	/// </summary>
	int m_partsType = -1;

	/// <summary>
	/// Kept so that a successful scout or cancel can update the record's solicitationFlg; BootNew
	/// sets neither field.
	/// </summary>
	private uRankingRookieTotalPowerData data_totalPower = null;
	private uRankingBattleTowerPointNoGuildData data_towerNoGuild = null;

	/// <summary>
	/// 新人総合戦力ランキングのデータで表示する
	/// </summary>
	/// <param name="_data"></param>
	public void BootPower(uRankingRookieTotalPowerData _data)
	{
		data_totalPower = _data;

		if (Toggle_Main != null)
		{
			Toggle_Main.indexValue = 0;
		}

		m_partsType = 0;
		if (View_GuildMember_Power != null)
		{
			View_GuildMember_Power.RookieTotalPowerData = _data;
		}

		if (Toggle_AvatarFrame != null)
		{
			// Ranking is 1-based: ranks 1–3 give frame indices 0–2, and every later rank gives 3
			// (rank 7 → 6 → 3).
			int ranking = _data.ranking - 1;
			if (ranking > 2)
			{
				ranking = 3;
			}
			Toggle_AvatarFrame.indexValue = ranking;
		}

		if (Toggle_Ranking != null)
		{
			// Ranks from 4th down show the plain ranking display; the rank toggle below is set
			// only for the top three.
			int ranking = _data.ranking - 1;
			if (ranking > 2)
			{
				Toggle_Ranking.booleanValue = true;
			}
			else
			{
				Toggle_Ranking.booleanValue = false;
			}
		}

		if (Toggle_RankingRank != null)
		{
			int ranking = _data.ranking - 1;
			if (ranking < 3)
			{
				Toggle_RankingRank.indexValue = ranking;
			}
		}

		// A user already in the player's guild gets index 2. Otherwise a nonzero solicitationFlg
		// gives 0 (scouted), and a flag of 0 gives 2 for a member or 1 for a non-member; e.g.
		// IsMember false and flag 0 give 1.
		if (IsGuildMember(_data.userId))
		{
			if (Toggle_ScoutBtn != null)
			{
				Toggle_ScoutBtn.indexValue = 2;
			}
		}
		else
		{
			if (Toggle_ScoutBtn != null)
			{
				if (IsMember)
				{
					Toggle_ScoutBtn.indexValue = (_data.solicitationFlg == 0 ? 2 : 0);
				}
				else
				{
					Toggle_ScoutBtn.indexValue = (_data.solicitationFlg == 0 ? 1 : 0);
				}
			}
		}

		m_targetUserId = _data.userId;
		m_targetUserName = _data.userData.nickname;
	}

	/// <summary>
	/// バトルタワーポイントランキング(ギルド未所属)のデータで表示する
	/// </summary>
	/// <param name="_data"></param>
	public void BootPoint(uRankingBattleTowerPointNoGuildData _data)
	{
		data_towerNoGuild = _data;

		if (Toggle_Main != null)
		{
			Toggle_Main.indexValue = 1;
		}

		m_partsType = 1;
		if (View_GuildMember_Point != null)
		{
			View_GuildMember_Point.PvpPointNoGuildData = _data;
		}

		if (Toggle_AvatarFrame != null)
		{
			// Point rows always use the plain avatar frame, whatever their rank.
			Toggle_AvatarFrame.indexValue = 3;
		}

		if (IsGuildMember(_data.userId))
		{
			if (Toggle_ScoutBtn != null)
			{
				Toggle_ScoutBtn.indexValue = 2;
			}
		}
		else
		{
			if (Toggle_ScoutBtn != null)
			{
				if (IsMember)
				{
					Toggle_ScoutBtn.indexValue = (_data.solicitationFlg == 0 ? 2 : 0);
				}
				else
				{
					Toggle_ScoutBtn.indexValue = (_data.solicitationFlg == 0 ? 1 : 0);
				}
			}
		}

		m_targetUserId = _data.userId;
		m_targetUserName = _data.userData.nickname;
	}

	/// <summary>
	/// ギルド勧誘リストのデータで表示する
	/// </summary>
	/// <param name="_data"></param>
	public void BootNew(uTeamUserRecruitListData _data)
	{
		if (Toggle_Main != null)
		{
			Toggle_Main.indexValue = 2;
		}

		m_partsType = 2;
		if (View_GuildMember_New != null)
		{
			View_GuildMember_New.TeamUserRecruitListDat = _data;
		}

		if (Toggle_AvatarFrame != null)
		{
			Toggle_AvatarFrame.indexValue = 3;
		}

		if (IsGuildMember(_data.userId))
		{
			if (Toggle_ScoutBtn != null)
			{
				Toggle_ScoutBtn.indexValue = 2;
			}
		}
		else
		{
			if (Toggle_ScoutBtn != null)
			{
				// Recruit data carries no solicitation flag, so the player's solicitation member
				// list is searched for the target user instead.
				bool isSol = false;
				if (masterDataManager.Instance.UserTeamSolicitationMember != null)
				{
					isSol = (masterDataManager.Instance.GetUserTeamSolicitationMember(_data.userId) != null);
				}

				if (IsMember)
				{
					Toggle_ScoutBtn.indexValue = (!isSol ? 2 : 0);
				}
				else
				{
					Toggle_ScoutBtn.indexValue = (!isSol ? 1 : 0);
				}
			}
		}

		m_targetUserId = _data.userId;
		m_targetUserName = _data.userData.nickname;
	}

	private bool IsGuildMember(int _userId)
	{
		// Both the simple and the full team info must hold a nonzero team id before memberList is
		// searched; otherwise the target never counts as a member.
		if (masterDataManager.Instance.UserTeamInfoSimple == null)
		{
			return false;
		}
		if (masterDataManager.Instance.UserTeamInfoSimple.teamData == null
			|| masterDataManager.Instance.UserTeamInfoSimple.teamData.teamId == 0)
		{
			return false;
		}


		if (masterDataManager.Instance.UserTeamInfo == null)
		{
			return false;
		}
		if (masterDataManager.Instance.UserTeamInfo.teamData == null
			|| masterDataManager.Instance.UserTeamInfo.teamData.teamId == 0)
		{
			return false;
		}

		uTeamMemberList member = masterDataManager.Instance.UserTeamInfo.memberList.Find(x => x.userId == _userId);
		if (member != null)
		{
			return true;
		}
		return false;
	}

	void OnClick_ScoutButton()
	{
		// Index 0 leads to the cancel flow; indices 1 and 2 both lead to the invite flow.
		if (Toggle_ScoutBtn.indexValue != 0) // スカウト
		{
			RsUtil.StartCoroutineSafe(this, co_GuildInviteSet());
		}
		else // スカウト中
		{
			RsUtil.StartCoroutineSafe(this, co_ScoutCancelSet());
		}
	}

	IEnumerator co_GuildInviteSet()
	{
		// Auto-play covers only the check call; the confirmation dialog and its API calls finish
		// after FinishAutoPlay has run.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		// Starting at true means an error key or a failed check leaves the dialog unshown.
		m_isNoError = true;

		yield return RsUtil.StartCoroutineSafe(this, CheckTeamSolicitationRegisterAPI());

		if (!m_isNoError)
		{
			UIDialogMsg _dialog = UIDialogMsg.ShowDialog(
				string.Empty,
				m_targetUserName + "さんを\nスカウトしてよろしいですか？",
				UIDialog.CommandType.YesNo,
				new Action<int>((x) =>
				{
					// On confirmation the same register request is sent without the check field.
					// On success the solicitation member list is fetched, the button goes to 0,
					// and the cached record's flag becomes 1.
					if (x == RsCommandValue.OK)
					{
						// スカウト登録API
						APIRequestTeamSolicitationRegister _api = new APIRequestTeamSolicitationRegister();
						_api.teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
						_api.targetUserId = m_targetUserId;
						APIAgent.Instance.Access<APIResponseTeamSolicitationRegister>
						(
							_api,
							(res) =>
							{
								if (res.errorListKey == null)
								{
									APIAgent.Instance.AccessHidden<uTeamSolicitationMember>
									(
										new APIRequestTeamSolicitationMember(),
										(res2) =>
										{
											Toggle_ScoutBtn.indexValue = 0;


											// Only one cached record is updated; recruit rows have
											// neither and rely on the refreshed solicitation list.
											if (data_totalPower != null)
											{
												data_totalPower.solicitationFlg = 1;
											}
											else if (data_towerNoGuild != null)
											{
												data_towerNoGuild.solicitationFlg = 1;
											}

											UIDialogMsg.ShowDialog(
												string.Empty,
												"スカウトしました",
												UIDialog.CommandType.OK,
												new Action<int>((y) =>
												{
												})
											);
											masterDataManager.profileWork.isChangeStatus = true;
										}, (e2) =>
										{
										}
									);
								}
								else
								{
									LogHelper.Log("debug_log @@@@@ errorListKey : " + res.errorListKey);
								}
							},
							(e) =>
							{
							}
						);
					}
				})
				);
			// Relabels the Yes and No buttons of the confirmation dialog.
			_dialog.SetButtons("スカウト\nする", "キャンセル");
		}

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		yield break;
	}

	IEnumerator CheckTeamSolicitationRegisterAPI()
	{
		// Sets the target name and an empty OK callback on UISupporter before the check call.
		UISupporter.ErrorUserName = m_targetUserName;
		UISupporter.cb_OkAct = () =>
		{
		};

		// スカウト登録API(チェックのみ)
		APIRequestTeamSolicitationRegister _api = new APIRequestTeamSolicitationRegister();
		_api.teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		_api.targetUserId = m_targetUserId;
		// Same request as the confirmed register call but with check = 1; a response without an
		// error key clears m_isNoError.
		_api.check = 1;
		yield return APIAgent.Instance.AccessHidden<APIResponseTeamSolicitationRegister>
		(
			_api,
			(res) =>
			{
				if (res.errorListKey == null)
				{
					m_isNoError = false;
				}
				else
				{
					LogHelper.Log("debug_log @@@@@ errorListKey : " + res.errorListKey);
				}
			},
			(e) =>
			{
			}
		);
	}

	IEnumerator co_ScoutCancelSet()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		m_isNoError = true;

		yield return RsUtil.StartCoroutineSafe(this, CheckTeamSolicitationCancelAPI());

		if (!m_isNoError)
		{
			// The name is copied into a local for the dialog text.
			string targetUserName = m_targetUserName;

			UIDialogMsg _dialog = UIDialogMsg.ShowDialog(
				string.Empty,
				targetUserName + "さんの\nスカウトを取下げてもよろしいですか？",
				UIDialog.CommandType.YesNo,
				new Action<int>((x) =>
				{
					if (x == RsCommandValue.OK)
					{
						// スカウト取下げAPI
						APIRequestTeamSolicitationCancel _api = new APIRequestTeamSolicitationCancel();
						// The cancel request takes a list of target ids; here it holds just this
						// row's user.
						_api.targetUserId = new List<int>();
						_api.targetUserId.Add(m_targetUserId);
						APIAgent.Instance.Access<APIResponseBase>
						(
							_api,
							(res) =>
							{
								if (res.errorListKey == null)
								{
									// After a cancel the button always goes to 1, even for a guild
									// member who was shown 2 by Boot.
									Toggle_ScoutBtn.indexValue = 1;


									if (data_totalPower != null)
									{
										data_totalPower.solicitationFlg = 0;
									}
									else if (data_towerNoGuild != null)
									{
										data_towerNoGuild.solicitationFlg = 0;
									}

									UIDialogMsg.ShowDialog(
										string.Empty,
										"スカウトを取下げました",
										UIDialog.CommandType.OK,
										new Action<int>((y) =>
										{
										})
									);
								}
								else
								{
									LogHelper.Log("debug_log @@@@@ errorListKey : " + res.errorListKey);
								}
							},
							(e) =>
							{
							}
						);
					}
				})
				);
			_dialog.SetButtons("取下げる", "キャンセル");
		}

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		yield break;
	}

	IEnumerator CheckTeamSolicitationCancelAPI()
	{
		// スカウト取下げAPI(チェックのみ)
		APIRequestTeamSolicitationCancel _api = new APIRequestTeamSolicitationCancel();
		_api.targetUserId = new List<int>();
		_api.targetUserId.Add(m_targetUserId);
		// Check-only cancel request; a response without an error key clears m_isNoError, which
		// lets the confirmation appear.
		_api.check = 1;
		yield return APIAgent.Instance.AccessHidden<APIResponseBase>
		(
			_api,
			(res) =>
			{
				if (res.errorListKey == null)
				{
					m_isNoError = false;
				}
				else
				{
					LogHelper.Log("debug_log @@@@@ errorListKey : " + res.errorListKey);
				}
			},
			(e) =>
			{
			}
		);
	}

	void OnClick_Avatar()
	{
		if (ParentDialog != null)
		{
			ParentDialog.OnClick_Avatar(m_targetUserId);
		}
	}

	/// <summary>
	/// Stops any tween with the same name, sets the sprite to _from, then tweens alpha to _val over
	/// _time after _delay, calling OnUpdateNoGuildIcon each step.
	/// </summary>
	public void NoGuildIcon(float _val, float _from = 0f, float _time = 0.75f, float _delay = 0f)
	{
		if (m_partsType == -1)
		{
			return;
		}

		iTween.StopByName(gameObject, "ValueTo_NoGuildIcon");
		Sprite_NoGuild[m_partsType].alpha = _from;
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"name", "ValueTo_NoGuildIcon",
				"from", Sprite_NoGuild[m_partsType].alpha,
				"to", _val, //0 ~ 1
				"time", _time,
				"delay", _delay,
				"onupdate", "OnUpdateNoGuildIcon",
				"oncomplete", "OnCompleteNoGuildIcon"
			)
		);
	}

	void OnUpdateNoGuildIcon(float _a)
	{
		Sprite_NoGuild[m_partsType].alpha = _a;
	}

	void OnCompleteNoGuildIcon()
	{
		// Ping-pong loop: on reaching 1 it fades to 0 over 0.7 s after 0.5 s, and on reaching 0 it
		// fades back to 1 over 0.5 s after 0.2 s. Any other end value stops the loop.
		if (Sprite_NoGuild[m_partsType].alpha == 1f)
		{
			NoGuildIcon(0, 1f, 0.7f, 0.5f);
		}
		else if (Sprite_NoGuild[m_partsType].alpha == 0f)
		{
			NoGuildIcon(1f, 0f, 0.5f, 0.2f);
		}
	}
}
