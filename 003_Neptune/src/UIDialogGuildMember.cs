/*
 * Shows one guild's member list, with a status panel for the selected member, for either the
 * player's own guild (guildWork.ListTeamId is 0) or another guild whose id is in ListTeamId. Init
 * fetches the team data, sorts the members by battle power and fills the header and the status
 * panel for m_memberIndex. OnShown then fades the canvas in and builds the rows in
 * ViewGuildMember. m_memberList, m_memberPartsList and m_memberIndex share one index: a row's
 * ListIndex is its position in both lists. Re-sorting, row clicks and the reload after the push
 * dialog all rebuild or refresh from these fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Chopin;

// ギルドメンバー　ダイアログ.
public class UIDialogGuildMember : UIDialog
{
	/// <summary>
	/// The numeric values double as the indexValue of both sort toggles, so their order must match
	/// the toggle states; LOGIN_TIMING is reached from the sort button only for the own guild.
	/// </summary>
	public enum eSortType {
		TOTAL_POWER = 0,
		JOIN_DATE = 1,
		LOGIN_TIMING = 2,
	}

#region SERIALIZE
	
	[SerializeField] UITable tableApply; // ギルド申請中.
	[SerializeField] UIViewGuildCommonSummary guildCommonSummary; // ギルド共通ステータス
	[SerializeField] UIScrollView scroll;
	[SerializeField] UILabel labelAlertApply; // 申請中

	[Header("ヘッダー")]
	[SerializeField] UILabel Label_GuildName;				// ギルド名
	/// <summary>
	/// Set true when the league id is above 5; Texture_GRankIcon1 and Texture_GRankIcon2 below
	/// always receive the same loaded texture.
	/// </summary>
	[SerializeField] UICompositeToggle Toggle_GRank;		// ギルドランクトグル
	[SerializeField] UITexture Texture_GRankIcon1;			// ギルドランクアイコン
	[SerializeField] UITexture Texture_GRankIcon2;			// ギルドランクアイコン
	[SerializeField] UILabel Label_GRankRanking;			// ギルドランキング

	[Header("フッター")]
	[SerializeField] UICompositeToggle Toggle_Footer;       // フッタートグル
	/// <summary>
	/// Both sort toggles are always given the same index from m_setSortType.
	/// </summary>
	[SerializeField] UICompositeToggle Toggle_SortBtn;         // ソートボタントグル
	[SerializeField] UICompositeToggle Toggle_SortBtn_Other;         // ソートボタントグル
	/// <summary>
	/// Shown only for the own guild and only when it has more than one member.
	/// </summary>
	[SerializeField] GameObject pushSendBtn;               // プッシュ通知

	[Header("ユーザーステータス")]
	[SerializeField] UIViewGuildMemberCommonSummary guildMamberSummary;	// ギルドメンバー共通ステータス
	[SerializeField] GameObject SkelCharacter; // キャラクター
	/// <summary>
	/// indexValue 2 means a battle view is present, 1 means own guild without one, and 3 means
	/// another guild, as set in SetMemberStatus.
	/// </summary>
	[SerializeField] UICompositeToggle toggleOnBattle1; // 参戦中
	[SerializeField] UICompositeToggle toggleOnJoin1;      // ギルド参加中
	[SerializeField] UICompositeToggle toggleOnBattleJoin1;       // ギルド戦参加
	/// <summary>
	/// indexValue 0 is the own guild and 1 is another guild.
	/// </summary>
	[SerializeField] UICompositeToggle toggleOwnGuild; // 自分所属or他ギルド所属
	[SerializeField] UICompositeToggle toggleOnJoin2;      // ギルド参加中
	[SerializeField] UICompositeToggle toggleOnBattleJoin2;       // ギルド戦参加
	[SerializeField] UICompositeToggle toggleFrontBack1; // 前衛後衛
	[SerializeField] UICompositeToggle toggleOnBattle3; // 参戦中
	[SerializeField] UICompositeToggle toggleFrontBack2; // 前衛後衛
	[SerializeField] GameObject slideUserStatus;
	[SerializeField] GameObject slideUserProfile;
	[SerializeField] GameObject slideUserParameter;

	[Header("リスト")]
	[SerializeField] UITable Table_MemberList;			// メンバーリスト

	[Header("キャンバスアニメーション")]
	[SerializeField] UICanvasWidgetBase canvas; // キャンバスアニメーション
	[SerializeField] UICanvasWidgetBase canvas2; // キャンバスアニメーション
	[SerializeField] UICanvasWidgetBase canvas3; // キャンバスアニメーション
	[SerializeField] UICanvasWidgetBase canvasSt1; // キャンバスアニメーション
	[SerializeField] UICanvasWidgetBase canvasSt2; // キャンバスアニメーション

	[SerializeField] UICustomPopupList customSort;
	[SerializeField] UICanvasWidgetBase CanvasChange;
	[SerializeField] UICanvasWidgetBase CanvasOther;
#endregion // SERIALIZE

#region MEMBER
	
	/// <summary>
	/// Starts at TOTAL_POWER as the enum default and is not reset by Init or a reload.
	/// </summary>
	eSortType m_setSortType;    // ソートタイプ
	uTeamInfo m_teamInfo;                                   // チーム情報
	/// <summary>
	/// A sorted copy of m_teamInfo.memberList; each sort replaces it with a new list.
	/// </summary>
	List<uTeamMemberList> m_memberList; // チームメンバーリスト
	/// <summary>
	/// Rows in creation order, so index i here is the row whose ListIndex is i.
	/// </summary>
	List<UIPartsGuildMemberList> m_memberPartsList = new List<UIPartsGuildMemberList>();
	/// <summary>
	/// Index into m_memberList of the member shown in the status panel.
	/// </summary>
	int m_memberIndex;

	int applyCount;
	List<uTeamMemberList> memberList = null;

	/// <summary>
	/// Filled only from the own-guild user status request; looked up by userId for joinFlg.
	/// </summary>
	List<uGuildbattleUserStatusData> m_userStatusList;
	/// <summary>
	/// Keyed by userId; wherever it is non-null the rows and toggles are treated as being in a
	/// guild battle, and IsFront marks the front line.
	/// </summary>
	public Dictionary<int, GVGStatus.User> GvgMemberData;
	string teamName = string.Empty;
#endregion // MEMBER

#region METHOD
	
	// override
	protected override IEnumerator Init()
	{
		// Selects the first member, which after the battle power sort is the strongest.
		m_memberIndex = 0;

		m_userStatusList = null;

		if (masterDataManager.guildWork.ListTeamId == 0) {

			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestGuildBattleUserStatusList request = new APIRequestGuildBattleUserStatusList();
			requestList.Add(request);

			APIRequestTeamInfo request2 = new APIRequestTeamInfo();
			requestList.Add(request2);

			APIRequestSystemGetTime request3 = new APIRequestSystemGetTime ();
			requestList.Add(request3);

			// The three requests go out together; only userList is read from the response, and the
			// empty error callback leaves m_userStatusList null on failure.
			yield return APIAgent.Instance.Access<uGuildbattleUserStatusList>(requestList,
				(res) => {
					if(res.userList != null) {
						m_userStatusList = res.userList;
					}
				},
				(APIError e) => {

				});

			yield return null;

			// The own-guild team data is read from masterDataManager, not from this response.
			m_teamInfo = masterDataManager.Instance.UserTeamInfo;
            
            // Missing team data ends Init after an OK dialog that sends the player to the home
            // screen; canvas is then never brought in.
            if( m_teamInfo == null || m_teamInfo.teamData == null || m_teamInfo.memberList == null ) {
                string _dialogMsg = "メンバー情報が取得できません\nホーム画面へ戻ります";
                System.Action<int> _callback = ( x ) => {
                    UISupporter.ReqScreenMyPage(null);
                };
                UIDialogMsg.ShowDialog(string.Empty, _dialogMsg, CommandType.OK, _callback, false, UIScreen.Tag.Impotant);
                yield break;
            }
			if (pushSendBtn != null) {
				// A member count of 1 means the guild has no one else to notify.
				if(m_teamInfo.teamData.memberCount == 1) {
					pushSendBtn.SetActive(false);
				} else {
					pushSendBtn.SetActive(true);
				}
			}

			if(Toggle_Footer != null) {
				// The footer toggle is true for the own guild and false for another guild.
				Toggle_Footer.booleanValue = true;
			}
		} else {

			if (pushSendBtn != null)
				pushSendBtn.SetActive (false);

			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestTeamInfoOther request = new APIRequestTeamInfoOther();
			request.teamId = masterDataManager.guildWork.ListTeamId;
			requestList.Add(request);

			APIRequestSystemGetTime request2 = new APIRequestSystemGetTime ();
			requestList.Add(request2);

			// On error nothing is assigned, so m_teamInfo keeps its earlier value and the check
			// below decides.
			yield return APIAgent.Instance.Access<uTeamInfo>(requestList,
				(res) => {
					m_teamInfo = res;
				},
				(APIError e) => {

				});

			if( m_teamInfo == null || m_teamInfo.teamData == null || m_teamInfo.memberList == null ) {
				string _dialogMsg = "メンバー情報が取得できません\nホーム画面へ戻ります";
				System.Action<int> _callback = ( x ) => {
					UISupporter.ReqScreenMyPage(null);
				};
				UIDialogMsg.ShowDialog(string.Empty, _dialogMsg, CommandType.OK, _callback, false, UIScreen.Tag.Impotant);
				yield break;
			}

			if(Toggle_Footer != null) {
				Toggle_Footer.booleanValue = false;
			}
		}

		if (Label_GuildName != null) {
			Label_GuildName.text = m_teamInfo.teamData.teamName;
		}

		yield return null;

		// GetSortedTeamMemberList reads this field, so it must be assigned first.
		m_memberList = m_teamInfo.memberList;

		if ( m_memberList != null ) {
			m_memberList = GetSortedTeamMemberList(MemberSortType.TypeBattlePower);
		}

		// GC 軽減処理
		yield return null;

		if(Toggle_GRank != null) {
			Toggle_GRank.booleanValue = (m_teamInfo.teamData.guildbattleLeagueId > 5);
		}
		if(Texture_GRankIcon1 != null && Texture_GRankIcon2 != null) {
			// teamRank is the lookup key; when no league data matches, league 1 is used so the
			// icon still loads.
			GuildbattleLeagueData userLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData(m_teamInfo.teamData.teamRank);
			if(userLeagueData == null) {
				userLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData(1);
			}
			RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(userLeagueData.GuildbattleLeagueId, (Texture2D _t) => { Texture_GRankIcon1.mainTexture = _t; Texture_GRankIcon2.mainTexture = _t; } );
		}
		if(Label_GRankRanking != null) {
			// Positive ranks get group separators, so 1234 becomes "1,234位"; zero uses the third
			// section, so 0 becomes "--位".
			Label_GRankRanking.text = String.Format("{0:#,0;#;--}", m_teamInfo.GvgRankingRank) + "位";
		}
		if (Toggle_SortBtn != null) {
			Toggle_SortBtn.indexValue = (int)m_setSortType;
		}
		if (Toggle_SortBtn_Other != null) {
			Toggle_SortBtn_Other.indexValue = (int)m_setSortType;
		}

		// 中身の描画
		yield return RsUtil.StartCoroutineSafe(this, SetMemberStatus());

		// Drops the profile view history so later profile screens start from an empty history.
		if (masterDataManager.profileWork.viewHistory != null) {
			masterDataManager.profileWork.viewHistory.Clear();
			masterDataManager.profileWork.viewHistory = null;
		}

		// Brought in only after all data is set, so a failed fetch leaves the canvas hidden.
		canvas.CanvasIn();
	}
	
	// Use this for initialization
	protected override void OnShown()
	{
		base.OnShown();
		// Runs after Init: fades in first, then builds the member rows.
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		yield return RsUtil.StartCoroutineSafe(this, ViewGuildMember());
	}

	private void ReloadGuildInfo()
	{
		RsUtil.StartCoroutineSafe(this, co_ReloadGuildInfo());
	}

	private IEnumerator co_ReloadGuildInfo()
	{
		// The row canvas fades out at the same time as canvas3, but only canvas3's fade is
		// awaited.
		RsUtil.StartCoroutineSafe(this, canvas2.FadeOut());
		yield return RsUtil.StartCoroutineSafe(this, canvas3.FadeOut());

		// Fetches the user status list and team info again before the fields are rebuilt.
		yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());

		m_memberIndex = 0;
		
		m_userStatusList = null;
		
		// Only the own guild re-reads m_teamInfo; for another guild the earlier team data is kept.
		if (masterDataManager.guildWork.ListTeamId == 0) {

			m_teamInfo = masterDataManager.Instance.UserTeamInfo;
			
			if (pushSendBtn != null) {
				if(m_teamInfo.teamData.memberCount == 1) {
					pushSendBtn.SetActive(false);
				} else {
					pushSendBtn.SetActive(true);
				}
			}
			
			if(Toggle_Footer != null) {
				Toggle_Footer.booleanValue = true;
			}
		}
		
		// GC 軽減処理
		yield return null;
		
		if (Label_GuildName != null) {
			Label_GuildName.text = m_teamInfo.teamData.teamName;
		}
		
		m_memberList = m_teamInfo.memberList;
		
		if ( m_memberList != null ) {
			// A reload always goes back to battle power order.
			m_memberList = GetSortedTeamMemberList(MemberSortType.TypeBattlePower);
		}
		
		// GC 軽減処理
		yield return null;
		
		if(Toggle_GRank != null) {
			Toggle_GRank.booleanValue = (m_teamInfo.teamData.guildbattleLeagueId > 5);
		}
		if(Texture_GRankIcon1 != null && Texture_GRankIcon2 != null) {
			GuildbattleLeagueData userLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData(m_teamInfo.teamData.teamRank);
			if(userLeagueData == null) {
				userLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData(1);
			}
			RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(userLeagueData.GuildbattleLeagueId, (Texture2D _t) => { Texture_GRankIcon1.mainTexture = _t; Texture_GRankIcon2.mainTexture = _t; } );
		}
		if(Label_GRankRanking != null) {
			Label_GRankRanking.text = String.Format("{0:#,0;#;--}", m_teamInfo.GvgRankingRank) + "位";
		}
		if(Toggle_SortBtn != null) {
			Toggle_SortBtn.indexValue = (int)m_setSortType;
		}
		if (Toggle_SortBtn_Other != null) {
			Toggle_SortBtn_Other.indexValue = (int)m_setSortType;
		}
		
		// 中身の描画
		yield return RsUtil.StartCoroutineSafe(this, SetMemberStatus());
		// Rows are rebuilt after the panel so ViewGuildMember can select the row of the member
		// shown there.
		yield return RsUtil.StartCoroutineSafe(this, ViewGuildMember());

		// canvas3 is brought in, given a frame, then faded in.
		canvas3.CanvasIn();

		yield return null;

		RsUtil.StartCoroutineSafe(this, canvas3.FadeIn());
	}

	IEnumerator SetMemberStatus()
	{
		// An index past the end, including an empty list, leaves the panel as it was.
		if (m_memberIndex >= m_memberList.Count)
			yield break;

		if (guildMamberSummary != null) {
            guildMamberSummary.GuildMemberData = m_memberList[m_memberIndex];
        }

		if (SkelCharacter != null) {
            // The avatar coroutine runs on the AnimatorManager singleton rather than on this
            // dialog.
            SetAvatar(SkelCharacter, m_memberList[m_memberIndex].userData.jobData.jobAvatarId);
		}

		yield return null;
		
		// A member counts as online if the last login plus 5 minutes is later than the local time:
		// a login at 12:00 checked at 12:04 gives 12:05, so online. An empty time means offline.
		bool _isOnline = false;
		if(m_memberList[m_memberIndex].userData.lastLoginTime != string.Empty) {
			DateTime loginDateAdd5Min = DateTime.Parse(m_memberList[m_memberIndex].userData.lastLoginTime).AddMinutes(5);
			if(loginDateAdd5Min > DateTime.Now) {
				_isOnline = true;
			}
		}
		// The player viewing the list always shows as online.
		if(m_memberList[m_memberIndex].userData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId) {
			_isOnline = true;
		}

		LogHelper.Log("dev_log @@@@@ SetMemberStatus - m_memberIndex : " + m_memberIndex);
		yield return null;

		if(masterDataManager.Instance.UserGuildbattleEntryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS) { // ギルド戦中

			if (toggleOnBattle1 != null) { // 参戦
				// 2 when battle data is present, otherwise 1 for the own guild and 3 for another
				// guild.
				if(GvgMemberData != null) { // 参戦中
					toggleOnBattle1.indexValue = 2;
				} else if(masterDataManager.guildWork.ListTeamId == 0) { // 参戦未完
					toggleOnBattle1.indexValue = 1;
				} else { // 死亡
					toggleOnBattle1.indexValue = 3;
				}
			}

			yield return null;

            yield return null;

			if(masterDataManager.guildWork.ListTeamId == 0) { // 自ギルド
				if(toggleOwnGuild != null) {
					toggleOwnGuild.indexValue = 0; //　自ギルド
				}

				yield return null;

				LogHelper.Log("dev_log @@@@@ SetMemberStatus - 自ギルド");
				if(toggleOnJoin1 != null) {
					toggleOnJoin1.booleanValue = _isOnline; // ギルド在勤
				}
				if(toggleOnJoin2 != null) {
					toggleOnJoin2.booleanValue = _isOnline; // ギルド在勤
				}

				// Without a status list nobody is marked as joined; with one, only a match with
				// joinFlg 1 counts.
				if (m_userStatusList != null && m_userStatusList.Count > 0) {

					uGuildbattleUserStatusData user = m_userStatusList.Find(x => x.userId == m_memberList[m_memberIndex].userData.userId);
					LogHelper.Log("dev_log @@@@@ SetMemberStatus - user : " + (user != null));

					bool _isBattle = false;
					if (user != null) {
						_isBattle = (user.joinFlg == 1);
					}
					LogHelper.Log("dev_log @@@@@ SetMemberStatus - _isBattle : " + _isBattle);

					if(toggleOnBattleJoin1 != null) {
						toggleOnBattleJoin1.booleanValue = _isBattle; // ギルド戦参加中
					}
					if(toggleOnBattleJoin2 != null) {
						toggleOnBattleJoin2.booleanValue = _isBattle; // ギルド戦参加中
					}
				} else {
					LogHelper.Log("dev_log @@@@@ SetMemberStatus - 参戦中ユーザーいない");
					if(toggleOnBattleJoin1 != null) {
						toggleOnBattleJoin1.booleanValue = false; // ギルド戦参加中
					}
					if(toggleOnBattleJoin2 != null) {
						toggleOnBattleJoin2.booleanValue = false; // ギルド戦参加中
					}
				}

				if(toggleFrontBack1 != null) {
					// Front line needs battle data, an entry for this member's userId and IsFront
					// on it; any missing piece gives false.
					toggleFrontBack1.booleanValue = (GvgMemberData != null) && GvgMemberData.ContainsKey(m_memberList[m_memberIndex].userId) && (GvgMemberData[m_memberList[m_memberIndex].userId].IsFront); // 前衛
				}
			} else { // 他ギルド

				if(toggleOwnGuild != null) {
					toggleOwnGuild.indexValue = 1; //　他ギルド
				}

				yield return null;

				// Other guilds hide this toggle outside the own-guild view.
				if(toggleOnBattle3 != null) {
					toggleOnBattle3.gameObject.SetActive(false);
				}

				if(toggleFrontBack2 != null) {
					toggleFrontBack2.booleanValue = (GvgMemberData != null) && GvgMemberData.ContainsKey(m_memberList[m_memberIndex].userId) && (GvgMemberData[m_memberList[m_memberIndex].userId].IsFront); // 前衛
				}
			}
		}
		else { // ギルド戦中以外
			// Outside a battle the same own or other split picks 1 or 3.
			if (toggleOnBattle1 != null) {
				if(masterDataManager.guildWork.ListTeamId == 0) {
					toggleOnBattle1.indexValue = 1; //　参戦 否
				} else {
					toggleOnBattle1.indexValue = 3; // 死亡
				}
			}

			yield return null;

			if(toggleOnJoin1 != null) {
				toggleOnJoin1.booleanValue =  _isOnline; // ギルド参加中
			}
			yield return null;

			// Re-enabled on every call, since it may have been hidden before.
			if (toggleOnJoin1 != null) {
				toggleOnJoin1.gameObject.SetActive (true);
			}
			if(toggleOnBattleJoin1 != null) {
				toggleOnBattleJoin1.booleanValue = false; // ギルド戦参加中
			}
		}

		yield break;
	}

	List<UIWidget> widgetList = new List<UIWidget>();

	IEnumerator ViewGuildMember ()
	{
		// A fresh widget list and cleared canvas2 targets keep destroyed rows out of the fade.
		widgetList = new List<UIWidget> ();
		canvas2.ClearTargetList (0);

		yield return null;

		// With no members the old rows stay and nothing is rebuilt.
		if (m_memberList != null && m_memberList.Count > 0) {
			// 描画テーブル処理

			// 以前のテーブルの子項目＝メンバー情報を削除する
			foreach (Transform n in Table_MemberList.GetChildList ()) {
				// Destroy takes effect at the end of the frame, and the yield below lets the old
				// rows go before new ones are created.
				Destroy (n.gameObject);
			}
            
            // パーツ削除
            m_memberPartsList.Clear();

			yield return null;

            // メンバー情報の数がドキュメント上の上限を超えてしまっていたら修正する
            int _memberMaxCount = m_teamInfo.teamData.maxMemberNum > m_teamInfo.teamData.limitMaxMemberNum ? m_teamInfo.teamData.limitMaxMemberNum : m_teamInfo.teamData.maxMemberNum;
            // テーブルに生成
			for(int i = 0; i < _memberMaxCount; ++i)
			{
				UIPartsGuildMemberList prefab = RsGUIManager.CreateUI<UIPartsGuildMemberList>(
					"UIPartsGuildMemberList", Table_MemberList.gameObject);

				prefab.IsSelected = false;
				prefab.IsOwnTeam = (masterDataManager.guildWork.ListTeamId == 0) ? true : false; // 自ギルド
				prefab.IsBattleNow = (GvgMemberData != null);
				if(i < m_memberList.Count) {
					prefab.TeamMemberData = m_memberList[i];
					prefab.IsFront = (GvgMemberData != null) && GvgMemberData.ContainsKey(m_memberList[i].userId) && (GvgMemberData[m_memberList[i].userId].IsFront);
				}
				prefab.ListIndex = i;
				prefab.SortType = (int)m_setSortType;

				// The handler captures this row, so a click passes its own ListIndex.
				EventDelegate.Add(prefab.buttonProf.CallbackOnClick, () => OnClick_DetailProf(prefab));

				m_memberPartsList.Add(prefab);
				
				prefab.SetView();
				widgetList.Add(prefab.GetComponent<UIWidget> ());
			}

			// 初期サーバントの選定表示
			if(guildMamberSummary != null)
			{
				// Selects the row of the member shown in the panel, so the selection follows that
				// member into the new order. A member at index 0 by power who is at 3 by join date
				// sets m_memberIndex to 3.
				UIPartsGuildMemberList first = m_memberPartsList.Find(x =>
					x.TeamMemberData.userId == this.guildMamberSummary.GuildMemberData.userId);
					
				if (first != null) {
					first.IsSelected = true;
					m_memberIndex = first.ListIndex;
				}
			}

			Table_MemberList.Reposition();

			// Rows are added to canvas2 after Reposition so the fade uses their final positions.
			canvas2.AddTargetList (0, widgetList);
			canvas2.CanvasIn ();

			RsUtil.StartCoroutineSafe(this, canvas2.FadeIn ());
		}
	}

	public IEnumerator ReloadTeamInfo()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase> ();

		requestList.Add (new APIRequestGuildBattleUserStatusList ());

		requestList.Add (new APIRequestTeamInfo ());
		
		requestList.Add (new APIRequestUserStatus ());
		
		
		// Only userList is taken from the response; on failure m_userStatusList keeps its previous
		// value.
		yield return APIAgent.Instance.Access<uGuildbattleUserStatusList>(requestList,
		                                                                 (res) => {
			if(res.userList != null) {
				m_userStatusList = res.userList;
			}
		},
		(APIError e) => {
			
		});

		yield return null;
	}

	// ソート描画
	void OnClick_SortBtn()
	{
		// 描画テーブル処理
		if (m_setSortType == eSortType.TOTAL_POWER) {
			// The button cycles TOTAL_POWER, JOIN_DATE, LOGIN_TIMING for the own guild; another
			// guild goes from JOIN_DATE back to TOTAL_POWER.
			m_setSortType = eSortType.JOIN_DATE;
		} else if(m_setSortType == eSortType.JOIN_DATE) {
			if (masterDataManager.guildWork.ListTeamId == 0) {
				m_setSortType = eSortType.LOGIN_TIMING;
			} else {
				m_setSortType = eSortType.TOTAL_POWER;
			}
		} else {
			m_setSortType = eSortType.TOTAL_POWER;
		}

		if (m_setSortType == eSortType.TOTAL_POWER) {
			m_memberList = GetSortedTeamMemberList(MemberSortType.TypeBattlePower);
		} else if (m_setSortType == eSortType.JOIN_DATE) {
			m_memberList = GetSortedTeamMemberList(MemberSortType.TypeJoinTime);
		} else {
			m_memberList = GetSortedTeamMemberList(MemberSortType.TypeLoginTime);
		}
		if(Toggle_SortBtn != null) {
			Toggle_SortBtn.indexValue = (int)m_setSortType;
		}
		if (Toggle_SortBtn_Other != null) {
			Toggle_SortBtn_Other.indexValue = (int)m_setSortType;
		}

		// Only the rows are rebuilt; the panel keeps its member, and ViewGuildMember finds that
		// member's new index.
		RsUtil.StartCoroutineSafe(this, ViewGuildMember());
	}

	// 詳細プロフ画面
	void OnClick_DetailProf(UIPartsGuildMemberList _v)
	{
		// Empty slots have a ListIndex past the member count and are ignored.
		if (_v.ListIndex >= m_memberList.Count) {
			return;
		}

		// The old row is cleared before m_memberIndex moves, since both lists share the index.
		m_memberPartsList[m_memberIndex].IsSelected = false;
		m_memberIndex = _v.ListIndex;
		m_memberPartsList[m_memberIndex].IsSelected = true;

		// The battle flags are refreshed on the newly selected row only.
		m_memberPartsList[m_memberIndex].IsBattleNow = (GvgMemberData != null);
		m_memberPartsList[m_memberIndex].IsFront = (GvgMemberData != null) && GvgMemberData.ContainsKey(m_memberList[m_memberIndex].userId) && (GvgMemberData[m_memberList[m_memberIndex].userId].IsFront);

		RsUtil.StartCoroutineSafe(this, co_ChangeMember());
	}

	IEnumerator co_ChangeMember()
	{
		yield return RsUtil.StartCoroutineSafe(this, SetMemberStatus());
	}

	// プロフィール画面へ
	void OnClick_Profile()
	{
		// プロフィールIDをセットしてダイアログを表示
		masterDataManager.profileWork.TargetUserId = guildMamberSummary.GuildMemberData.userId;
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true);
	}

	// ヘルプボタン
	void OnClick_HelpButton()
	{

	}

	// プッシュ設定画面へのボタン
	void OnClick_PushSendCommentEdit() {
		RsUtil.StartCoroutineSafe(this, co_PushSet());
	}

	private IEnumerator co_PushSet()
	{
		yield return RsUtil.StartCoroutineSafe(this, co_CheckTeamData());
		// API叩けなかったら戻す
		if(m_dialogMsg != string.Empty) {
			// On failure, the OK button runs m_callback and then reloads the guild view.
			UIDialogMsg.ShowDialog(string.Empty, m_dialogMsg, CommandType.OK, (x) => { if(m_callback != null) m_callback(x); ReloadGuildInfo(); }, false, UIScreen.Tag.Impotant);
		} else {
			// Otherwise the push dialog gets the current team data and reloads this view when it
			// calls back.
			UIDialogGuildPushSend _dialog = RsGUIManager.ReqDialog<UIDialogGuildPushSend>("Guild/UIDialogGuildPushSend", true);
			_dialog.TeamInfo = this.m_teamInfo;
			_dialog.Callback = ReloadGuildInfo;
		}
	}

	/// <summary>
	/// An empty m_dialogMsg after co_CheckTeamData means the team checks passed.
	/// </summary>
	string m_dialogMsg = string.Empty;
	System.Action<int> m_callback = null;
	private IEnumerator co_CheckTeamData()
	{
		// StartAutoPlay and FinishAutoPlay bracket the reload and the checks.
		UISupporter.Instance.StartAutoPlay();

		yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());

		// Both are reset after the reload so earlier results do not carry over.
		m_dialogMsg = string.Empty;
		m_callback = null;

		int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		int _teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;

		UISupporter.cb_OkAct = () => {
			masterDataManager.guildWork.IsBackMypage = true;
			UISupporter.ReqScreenMyPage(null);
		};

		// The first failing check sets the message; the second is skipped once one is set, and
		// both checks use the same message.
		if(m_dialogMsg == string.Empty && _teamId == 0) {
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
			m_callback = (x) => { masterDataManager.guildWork.IsBackMypage = true; UISupporter.ReqScreenMyPage(null); };
		}
		if(m_dialogMsg == string.Empty && masterDataManager.Instance.UserTeamInfo == null) {
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
			m_callback = (x) => { masterDataManager.guildWork.IsBackMypage = true; UISupporter.ReqScreenMyPage(null); };
		}

		UISupporter.Instance.FinishAutoPlay();
		yield break;
	}

	Coroutine SetAvatar(GameObject go, int avatarId)
	{
		// Returns null without starting anything when there is no target object.
		if (go == null)
			return null;

		return RsUtil.StartCoroutineSafe(RsSingleton<AnimatorManager>.Instance, co_SetAvatar(go, avatarId));
	}

	IEnumerator co_SetAvatar(GameObject go, int avatarId)
	{
		SkeletonDataAsset sklData = null;
		if (go == null)
			yield break;

		AvatarSkeletonData avatarSkeletonData = masterDataManager.Instance.GetAvatarSkeletonData(avatarId);
		if (avatarSkeletonData == null) {
			LogHelper.LogFormat("SetAvatar / AvatarSkeletonData = null, avatarId = {0}", avatarId);
			yield break;
		}

		// Skeleton data is cached by file name; on a miss it is loaded and cached, and the
		// coroutine waits a frame at a time until the callback sets isLoaded.
		sklData = AnimatorManager.GetCacheObject<SkeletonDataAsset>(avatarSkeletonData.Filename);
		if (sklData == null) {
			bool isLoaded = false;
			RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(avatarId, (SkeletonDataAsset x) => {
				if (go != null) {
					sklData = x;
					AnimatorManager.AddCacheObject(avatarSkeletonData.Filename, sklData);
					isLoaded = true;
				}
			});
			while (!isLoaded) {
				yield return null;
			}
		}

		SkeletonAnimation _sklAnim = go.GetComponent<SkeletonAnimation>();
		if (sklData != null) {
			_sklAnim.skeletonDataAsset = sklData;
			_sklAnim.Reset();
		} else {
			LogHelper.LogErrorFormat("SetAvatar / skeletonDataAsset = null, avatarId = {0}, FileName = {1}", avatarId, avatarSkeletonData.Filename);
		}

		// Stored materials are reset after the skeleton swap so the clip shader and NGUI bridge
		// use the new materials.
		ClipYForShader clipYForShader = go.GetComponent<ClipYForShader> ();
		if(clipYForShader)
		{
			clipYForShader.ResetSroredMaterials ();
		}
		SkelCharacter.GetComponent<NGUIForSpine>().ResetStoredMaterials();
	}

	// ステータス画面切り替え
	void OnClick_UserStatus(int _v)
	{
		// 11 means the profile slide is showing, so it swaps to parameters; 12 swaps back; any
		// other value does nothing.
		if (_v == 11) { // プロフ画面表示中
			RsUtil.StartCoroutineSafe(this, co_ProfOutParamIn());
		} else if (_v == 12) { // ステータス画面表示中
			RsUtil.StartCoroutineSafe(this, co_ParamOutProfIn());
		}
	}

	IEnumerator co_ProfOutParamIn()
	{
		// The visible slide fades out and the other is activated and faded in; the hidden one is
		// then deactivated and its x set to 0.
		yield return RsUtil.StartCoroutineSafe(this, canvasSt1.FadeOut(true, false));

		slideUserParameter.SetActive(true);
		canvasSt2.CanvasIn();
		
		yield return RsUtil.StartCoroutineSafe(this, canvasSt2.FadeIn());
		
		slideUserProfile.SetActive(false);
		RsUtil.SetPosX(slideUserProfile.transform, 0);
	}

	IEnumerator co_ParamOutProfIn()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasSt2.FadeOut(true, false));

		slideUserProfile.SetActive(true);
		canvasSt1.CanvasIn();

		yield return RsUtil.StartCoroutineSafe(this, canvasSt1.FadeIn());

		slideUserParameter.SetActive(false);
		RsUtil.SetPosX(slideUserParameter.transform, 0);	}

	void StartMoveTween(float _from, float _to)
	{
		// The tween starts from _from; a running tween with the same name is stopped so they do
		// not stack, then it moves along local x to _to in 0.3 seconds.
		slideUserStatus.transform.localPosition = new Vector3(_from, 0f, 0f);
		string name = "MoveTo__" + slideUserStatus.name;
		iTween.StopByName(slideUserStatus, name);
		iTween.MoveTo(slideUserStatus, iTween.Hash(
			"name", name,
			"x", _to,
			"islocal", true,
			"time", 0.3f));
	}

	/// <summary>
	/// Reads m_memberList and returns a new list; the default case returns null. OrderBy is stable,
	/// so members that tie keep their current order.
	/// </summary>
	List<uTeamMemberList> GetSortedTeamMemberList(MemberSortType type)
	{
		switch (type) {

		case MemberSortType.TypeBattlePower:
			return m_memberList.Select (x => new cvh<uTeamMemberList> (x))
				.OrderByDescending (x => x.x.totalStatus)
					.Select (x => x.x)
					.ToList ();

		case MemberSortType.TypeJoinTime:
			return m_memberList.Select (x => new cvh<uTeamMemberList> (x))
				.OrderBy (x => x.x.createTime)
					.Select (x => x.x)
					.ToList ();

		case MemberSortType.TypeLoginTime:
			// lastLoginTime is compared as a string here, not parsed as it is in SetMemberStatus.
			return m_memberList.Select (x => new cvh<uTeamMemberList> (x))
				.OrderByDescending (x => x.x.userData.lastLoginTime)
					.Select (x => x.x)
					.ToList ();

		default:
			return null;

		}//switch
	}
#endregion // METHOD
}
