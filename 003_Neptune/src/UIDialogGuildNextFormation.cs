/*
 * Shows a guild battle formation as a front row and a back row of member slots, built from the
 * sorted team member list and the guild battle status list that Init requests before drawing
 * anything. Init picks one of three layouts: all members in front, a preview split from each
 * member's battlePosition when the status list is empty, or the server's positions when it has
 * entries. In the last layout a guild master or sub guild master can swap one front and one back
 * member, unless the battle is in progress. OnClick_ChangeFormation turns on slot buttons, the two
 * slot handlers each record one pick, and CheckChangeFormation previews the swap.
 * OnClick_ConfirmFormation sends the change and reloads positions, while ResetSelect undoes a
 * preview and clears the shared pick fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIDialogGuildNextFormation : UIDialog
{
	//-------------------------------------------------------
	// inspector site member
	//-------------------------------------------------------

	[SerializeField]
	UICanvasWidgetBase	canvas;
	[SerializeField]
	UICanvasWidgetBase	canvas2;

	[SerializeField]
	UIGrid			gridFrontMember;
	[SerializeField]
	UIGrid			gridBackMember;

	[SerializeField]
	UISprite		spriteOverGuildMember;

	[SerializeField]
	UILabel			labelTitle;

	[SerializeField]
	GameObject		objFrontObi;
	[SerializeField]
	GameObject		objBackObi;
	[SerializeField]
	GameObject		Go_AllFront;	// 全部前衛モード用.

	[SerializeField]
	GameObject		Go_BtnBack;

	[SerializeField]
	GameObject			Go_BtnChange;
	[SerializeField]
	UICompositeToggle	Toggle_BtnOk;
	[SerializeField]
	GameObject			Go_BtnClose;

	[SerializeField]
	GameObject		Go_Footer;

	//-------------------------------------------------------
	// instance members
	//-------------------------------------------------------

	
	private List<uTeamMemberList> memberList		= new List<uTeamMemberList>();
	private List<uTeamMemberList> frontMemberList	= new List<uTeamMemberList>();
	private List<uTeamMemberList> backMemberList	= new List<uTeamMemberList>();

	/// <summary>
	/// Cast to MemberSortType both when fetching the sorted list and in ResetList's switch, so the
	/// two orderings agree.
	/// </summary>
	private int								sortIndex		= 0;

	/// <summary>
	/// Slot click handlers do nothing until Init has built every slot and set this.
	/// </summary>
	private bool							isInitialized	= false;
	
	/// <summary>
	/// Pending swap picks, one per row: null user and index -1 mean no pick; the index is the slot
	/// position within m_frontList or m_backList.
	/// </summary>
	private int								frontToBackUserIdx = -1;
	private int								backToFrontUserIdx = -1;
	private uTeamMemberList					frontToBackUser	= null;
	private uTeamMemberList					backToFrontUser	= null;

	private uGuildbattleEntryInfo			m_entryInfo		= null;
	/// <summary>
	/// True for guild master or sub guild master; the first gate of IsPossibleChange.
	/// </summary>
	private bool							m_isOwner		= false;
	/// <summary>
	/// True when the guild battle status list has any entry, which selects the server-position
	/// layout in Init.
	/// </summary>
	private bool							isMatching		= false;

	/// <summary>
	/// Set when a swap preview exists and cleared by ResetSelect; OnClick_ConfirmFormation refuses
	/// to send unless it is set.
	/// </summary>
	private bool							m_isEdit		= false;

	// 影響を受けるコンポーネント群.
	private List<UIWidget>					m_targetList	= new List<UIWidget>();

	/// <summary>
	/// Filled only in the server-position layout, in slot order, so a slot index from a pick
	/// addresses the same part here.
	/// </summary>
	private List<UIPartsGVGFormationUser>	m_frontList		= new List<UIPartsGVGFormationUser>();
	private List<UIPartsGVGFormationUser>	m_backList		= new List<UIPartsGVGFormationUser>();

	/// <summary>
	/// Public switch that must be set before Init runs, since Init reads it once to choose the
	/// all-front layout.
	/// </summary>
	public bool IsAllFront = false;

	//-------------------------------------------------------
	// 継承メソッド
	//-------------------------------------------------------
	
	// 初期化.
	protected override IEnumerator Init()
	{
		// Paired with FinishAutoPlay at the end of StartInitAnim, after both fades complete.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		m_entryInfo = masterDataManager.Instance.UserGuildbattleEntryInfo;

		// 通信リクエストを作成.
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		// Both callbacks are empty; the code below reads the status list and team info from
		// masterDataManager rather than from the callback argument.
		requestList.Add(new APIRequestGuildBattleUserStatusList());
		requestList.Add(new APIRequestTeamInfo());
		// APIを投げる.

		yield return APIAgent.Instance.Access<uGuildbattleUserStatusList>(
			requestList,
			// success process.
			(uGuildbattleUserStatusList res) => {
			},
						// error process.
			(APIError e) => {
			}
		);
		
		// New lists each time, so a second Init run starts from empty rows instead of appending.
		memberList		= new List<uTeamMemberList>();
		frontMemberList	= new List<uTeamMemberList>();
		backMemberList	= new List<uTeamMemberList>();
		if(masterDataManager.Instance.UserGuildbattleUserStatusList.userList.Count > 0) {
			isMatching = true;
		}
		else {
			isMatching = false;
		}

		// participant check.
		int myUserId	= masterDataManager.Instance.UserStatus.playerInfo.userId;
		uTeamInfo	userTeamInfo = masterDataManager.Instance.UserTeamInfo;

		m_isOwner	= false;
		// オーナー or サブオーナーであるか.
		if(userTeamInfo.IsUserGuildMaster(myUserId) || userTeamInfo.IsUserSubGuildMaster(myUserId)) {
			m_isOwner = true;
		}
		
		// The sorted list is the source for all three layouts and for the member count checked by
		// IsPossibleChange.
		memberList = masterDataManager.Instance.GetSortedTeamMemberList((MemberSortType)sortIndex);

		if(IsAllFront == true) {
			objFrontObi.SetActive(true);
			objBackObi.SetActive(false);
			Go_AllFront.SetActive(true);

			if(Go_BtnChange != null) { Go_BtnChange.SetActive(false); }
			if(Toggle_BtnOk != null) { Toggle_BtnOk.gameObject.SetActive(false); }
			if(Go_BtnClose != null) { Go_BtnClose.SetActive(true); }
			if(Go_BtnBack != null) { Go_BtnBack.SetActive(false); }
			
			// All-front layout: limitMaxMemberNum slots, all in the front grid, filled in sorted
			// order, with surplus slots in default layout and no click handlers.
			for(int i = 0; i < masterDataManager.Instance.UserTeamInfo.teamData.limitMaxMemberNum; i++) {
				UIPartsGVGFormationUser	item;

				item = RsGUIManager.CreateUI<UIPartsGVGFormationUser>("UIPartsGVGFormationUser", gridFrontMember.gameObject);
				item.index = i;
				if(i < memberList.Count) {
					item.GuildMemberData = memberList[i];
				}
				else {
					item.DefaultLayout();
				}
				item.IsBtnActive = false;

				m_targetList.Add(item.GetComponent<UIWidget>());
			}

			gridFrontMember.repositionNow	= true;
			gridBackMember.repositionNow	= true;
		}
		else if(isMatching == false) {
			// Preview layout: each member is placed by their own battlePosition, because the
			// server has no positions yet.
			List<uTeamMemberList> sortFrontList;
			
			sortFrontList = new List<uTeamMemberList>();
			foreach(uTeamMemberList member in memberList) {
				LogHelper.Log("dev_log _____ member.totalStatus : " + member.totalStatus);

				LogHelper.Log("dev_log _____ member.battlePosition : " + member.battlePosition);

				// Position 1 goes front until baseMaxMemberNum is reached, then overflows to back.
				// Others go back until the back cap of limit minus base; after that the earliest
				// back entry moves to front to make room. Example with limit 12, base 8: the fifth
				// back-preferring member pushes backMemberList[0] into the front list.
				if(member.battlePosition == 1) {
					if(sortFrontList.Count < uTeamData.baseMaxMemberNum) {
						sortFrontList.Add(member);
					}
					else {
						backMemberList.Add(member);
					}
				}
				else {
					if(backMemberList.Count < (userTeamInfo.teamData.limitMaxMemberNum - uTeamData.baseMaxMemberNum)) {
						backMemberList.Add(member);
					}
					else {
						sortFrontList.Add(backMemberList[0]);
						backMemberList.RemoveAt(0);

						backMemberList.Add(member);
					}
				}
			}

			// Front row is re-ordered by totalStatus, highest first; the anonymous wrapper does
			// not change the order.
			frontMemberList = sortFrontList.Select(x => new { x }).OrderByDescending(x => x.x.totalStatus).Select(x => x.x).ToList();

			LogHelper.Log("dev_log @@@@@ No Matching");
			LogHelper.Log("dev_log @@@@@ frontmember : " + frontMemberList.Count);
			LogHelper.Log("dev_log @@@@@ backmember : " + backMemberList.Count);

			if(labelTitle != null) {
				labelTitle.text = "次戦の隊列希望";
			}

			// Only baseMaxMemberNum front slots are created, so front members past that count are
			// not drawn.
			for(int i = 0; i < uTeamData.baseMaxMemberNum; i++) {
				UIPartsGVGFormationUser	item;
				
				item = RsGUIManager.CreateUI<UIPartsGVGFormationUser>("UIPartsGVGFormationUser", gridFrontMember.gameObject);
				item.index = i;
				if(i < frontMemberList.Count) {
					item.GuildMemberData = frontMemberList[i];
				}
				else {
					item.DefaultLayout();
				}
				item.IsBtnActive = false;

				m_targetList.Add(item.GetComponent<UIWidget>());
			}
			
			objBackObi.SetActive(true);
			Go_AllFront.SetActive(false);

			if(Go_BtnChange != null) { Go_BtnChange.SetActive(false); }
			if(Toggle_BtnOk != null) { Toggle_BtnOk.gameObject.SetActive(false); }
			if(Go_BtnClose != null) { Go_BtnClose.SetActive(true); }
			if(Go_BtnBack != null) { Go_BtnBack.SetActive(false); }

			// 後列は固定4名.
			for(int i = 0; i < 4; i++) {
				UIPartsGVGFormationUser	item;

				item = RsGUIManager.CreateUI<UIPartsGVGFormationUser>("UIPartsGVGFormationUser", gridBackMember.gameObject);
				if(i < backMemberList.Count) {
					item.GuildMemberData = backMemberList[i];
				}
				else {
					item.DefaultLayout();
				}
				item.IsBtnActive = false;

				m_targetList.Add(item.GetComponent<UIWidget>());
			}

			gridFrontMember.repositionNow	= true;
			gridBackMember.repositionNow	= true;
		}
		else {
			LogHelper.Log("dev_log @@@@@ On Matching");

			string titleStr = "";
			// The title reads current formation while the battle is in progress and next formation
			// otherwise, including when there is no entry info.
			if(m_entryInfo != null && m_entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS) {
				titleStr = "現在の隊列";
			}
			else {
				titleStr = "次戦の隊列";
			}
			if(labelTitle != null) {
				labelTitle.text = titleStr;
			}

			// The sprite is shown when the guild has no more members than the front row holds, the
			// same case in which IsPossibleChange refuses a swap.
			if(memberList.Count > uTeamData.baseMaxMemberNum) {
				spriteOverGuildMember.gameObject.SetActive(false);

			}
			else {
				spriteOverGuildMember.gameObject.SetActive(true);
			}

			foreach(uTeamMemberList member in memberList) {
				LogHelper.Log("dev_log _____ member.totalStatus : " + member.totalStatus);
				LogHelper.Log("dev_log _____ member.battlePosition : " + member.battlePosition);

				// A server position of 1 or 2 decides the row, and any other value leaves the
				// member out. Members without a status entry fill front up to 8, except
				// battlePosition 2 goes back while back has under 4; once front has 8, everyone
				// else goes back.
				uGuildbattleUserStatusData statusData = masterDataManager.Instance.UserGuildbattleUserStatusList.userList.Find(x => x.userId == member.userId);
				if(statusData != null) {
					LogHelper.Log("dev_log !!!!! member - " +  member.userId + " | position - " + statusData.position);
					if(statusData.position == 1) {
						frontMemberList.Add(member);
					}
					else if(statusData.position == 2) {
						backMemberList.Add(member);
					}
				}
				else {
					if(frontMemberList.Count < 8) {
						if(member.battlePosition == 2 && backMemberList.Count < 4) {
							backMemberList.Add(member);
						}
						else {
							frontMemberList.Add(member);
						}
					}
					else {
						backMemberList.Add(member);
					}
				}
			}

			LogHelper.Log("dev_log @@@@@ frontmember : " + frontMemberList.Count);
			LogHelper.Log("dev_log @@@@@ backmember : " + backMemberList.Count);

			for(int i = 0; i < uTeamData.baseMaxMemberNum; i++) {
				UIPartsGVGFormationUser	item;

				item = RsGUIManager.CreateUI<UIPartsGVGFormationUser>("UIPartsGVGFormationUser", gridFrontMember.gameObject);
				item.index = i;
				// Handlers are bound by method name string, so renaming OnClick_FrontMember breaks
				// them silently; buttons start inactive until OnClick_ChangeFormation enables
				// them.
				if(IsPossibleChange() == true) {
					item.IsBtnActive = false;
					EventDelegate.Add(item.buttonObj.CallbackOnClick, new EventDelegate((MonoBehaviour)this, "OnClick_FrontMember", item));
				}

				// Same test as i being below the count; empty slots get the default layout.
				if(frontMemberList.Count >= (i+1)) {
					item.GuildMemberData = frontMemberList[i];
				}
				else {
					item.DefaultLayout();
				}

				m_targetList.Add(item.GetComponent<UIWidget>());
				m_frontList.Add(item);
			}

			if(objBackObi != null) {
				objBackObi.SetActive(true);
			}

			if(Go_AllFront != null) {
				Go_AllFront.SetActive(false);
			}

			// Editable formations show Change and Back; others only Close. The OK toggle stays
			// hidden until change mode starts.
			if(IsPossibleChange() == true) {
				if(Go_BtnChange != null) { Go_BtnChange.SetActive(true); }
				if(Toggle_BtnOk != null) { Toggle_BtnOk.gameObject.SetActive(false); }
				if(Go_BtnClose != null) { Go_BtnClose.SetActive(false); }
				if(Go_BtnBack != null) { Go_BtnBack.SetActive(true); }
			}
			else {
				if(Go_BtnChange != null) { Go_BtnChange.SetActive(false); }
				if(Toggle_BtnOk != null) { Toggle_BtnOk.gameObject.SetActive(false); }
				if(Go_BtnClose != null) { Go_BtnClose.SetActive(true); }
				if(Go_BtnBack != null) { Go_BtnBack.SetActive(false); }
			}

			// Back slots carry an index like the front ones, so a back pick maps to the same
			// position in m_backList.
			for(int i = 0; i < 4; i++) {
				UIPartsGVGFormationUser	item;

				item = RsGUIManager.CreateUI<UIPartsGVGFormationUser>("UIPartsGVGFormationUser", gridBackMember.gameObject);
				item.index = i;
				if(IsPossibleChange() == true) {
					item.IsBtnActive = false;
					EventDelegate.Add(item.buttonObj.CallbackOnClick, new EventDelegate((MonoBehaviour)this, "OnClick_BackMember", item));
				}
				
				if(backMemberList.Count >= (i+1)) {
					item.GuildMemberData = backMemberList[i];
				}
				else {
					item.DefaultLayout();
				}

				m_targetList.Add(item.GetComponent<UIWidget>());
				m_backList.Add(item);
			}

			gridFrontMember.repositionNow	= true;
			gridBackMember.repositionNow	= true;
		}
		
		// 値の初期化等終了後, 初期化済みにする.
		m_isEdit		= false;
		isInitialized	= true;
		
		// canvas2's target list is replaced rather than appended, and it is only brought in when
		// there are widgets to animate.
		canvas.CanvasIn();

		// target一覧を登録.
		canvas2.ClearTargetList(0);
		if(m_targetList != null && m_targetList.Count > 0) {
			canvas2.AddTargetList(0, m_targetList);
			canvas2.CanvasIn();
		}

		yield return null;
	}

	// Dialogを表示完了.
	protected override void OnShown()
	{
		base.OnShown();
		// Started here rather than in Init, so the fades run only once the dialog is fully shown.
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	IEnumerator StartInitAnim()
	{
		// Fades run one after another; canvas2 is skipped when Init created no widgets, matching
		// the CanvasIn check there.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		if(m_targetList != null && m_targetList.Count > 0) {
			yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
		}

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	// 解放.
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	//-------------------------------------------------------
	// instance member methods.
	//-------------------------------------------------------

	private bool IsPossibleChange()
	{
		// オーナーであるか.
		if(m_isOwner == false) {
			return false;
		}

		// 前衛の上限人数より多いか.
		if(uTeamData.baseMaxMemberNum >= memberList.Count) {
			return false;
		}

		// イベント経由じゃない場合, 編集出来ない.
		if(m_entryInfo == null) {
			return false;
		}

		// 進行中は変更できない.
		if(m_entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Re-sorts both rows by sortIndex and rewrites every grid child in transform order; children
	/// past a list's count get the default layout. A sort type outside the three cases keeps the
	/// current order.
	/// </summary>
	private void ResetList()
	{
		switch((MemberSortType)sortIndex) {
		case MemberSortType.TypeBattlePower:
			frontMemberList = frontMemberList.Select(x => new { x }).OrderByDescending(x => x.x.totalStatus).Select(x => x.x).ToList();
			backMemberList  = backMemberList.Select(x => new { x }).OrderByDescending(x => x.x.totalStatus).Select(x => x.x).ToList();
			break;
		case MemberSortType.TypeJoinTime:
			frontMemberList = frontMemberList.Select(x => new { x }).OrderBy(x => x.x.createTime).Select(x => x.x).ToList();
			backMemberList  = backMemberList.Select(x => new { x }).OrderBy(x => x.x.createTime).Select(x => x.x).ToList();
			break;
		case MemberSortType.TypeLoginTime:
			frontMemberList = frontMemberList.Select(x => new { x }).OrderByDescending(x => x.x.userData.lastLoginTime).Select(x => x.x).ToList();
			backMemberList  = backMemberList.Select(x => new { x }).OrderByDescending(x => x.x.userData.lastLoginTime).Select(x => x.x).ToList();
			break;
		}

		// パーティー内の順番.
		int idx = 0;
		foreach(Transform t in gridFrontMember.transform) {
			if(frontMemberList.Count >= idx+1) {
				t.GetComponent<UIPartsGVGFormationUser>().GuildMemberData = frontMemberList[idx];
			}
			else {
				t.GetComponent<UIPartsGVGFormationUser>().DefaultLayout();
			}
			idx++;
		}

		idx = 0;
		foreach(Transform t in gridBackMember.transform) {
			if(backMemberList.Count >= idx+1) {
				t.GetComponent<UIPartsGVGFormationUser>().GuildMemberData = backMemberList[idx];
			}
			else {
				t.GetComponent<UIPartsGVGFormationUser>().DefaultLayout();
			}
			idx++;
		}


		gridFrontMember.repositionNow	= true;
		gridBackMember.repositionNow	= true;
	}

	//-------------------------------------------------------
	// button events.
	//-------------------------------------------------------

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	/// <summary>
	/// The base back handling runs only after the canvas has faded out; auto play brackets the
	/// fade.
	/// </summary>
	private IEnumerator FadeOut()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		base.OnClick_BackButton();
	}

	// 前衛メンバーを選択する.
	void OnClick_FrontMember(UIPartsGVGFormationUser _v)
	{
		// ユーザー以外を選択不可.
		if(_v.isUser == false || isInitialized == false) {
			if(isInitialized == true) {
				ResetSelect();
			}
			return;
		}


		if(frontToBackUser == null) {
			frontToBackUser		= _v.GuildMemberData;
			frontToBackUserIdx	= _v.index;

			int idx = 0;
			foreach(Transform t in gridFrontMember.transform) {
				if(idx != _v.index) {
					t.GetComponent<UIPartsGVGFormationUser>().spriteBarrier.gameObject.SetActive(true);
				}
				else {
					t.GetComponent<UIPartsGVGFormationUser>().spriteSelected.gameObject.SetActive(true);
				}
				idx++;
			}

			if(backToFrontUser != null) {
				CheckChangeFormation();
			}
		}
		else {
			ResetSelect();
		}
	}

	// 後衛メンバーを選択する.
	void OnClick_BackMember(UIPartsGVGFormationUser _v)
	{
		// ユーザー以外を選択不可.
		if(_v.isUser == false || isInitialized == false) {
			if(isInitialized == true) {
				ResetSelect();
			}
			return;
		}
		
		if(backToFrontUser == null) {
			backToFrontUser		= _v.GuildMemberData;
			backToFrontUserIdx	= _v.index;

			int idx = 0;
			foreach(Transform t in gridBackMember.transform) {
				if(idx != _v.index) {
					t.GetComponent<UIPartsGVGFormationUser>().spriteBarrier.gameObject.SetActive(true);
				}
				else {
					t.GetComponent<UIPartsGVGFormationUser>().spriteSelected.gameObject.SetActive(true);
				}
				idx++;

			}

			if(frontToBackUser != null) {
				CheckChangeFormation();
			}
		}
		else {
			ResetSelect();
		}
	}

	/// <summary>
	/// Preview only: the back pick is drawn in the front slot and the front pick in the back slot;
	/// nothing reaches the server until the swap is confirmed.
	/// </summary>
	private void CheckChangeFormation()
	{
		if(m_frontList.Count > 0 && frontToBackUserIdx >= 0) {
			m_frontList[frontToBackUserIdx].GuildMemberData = backToFrontUser;
		}
		if(m_backList.Count > 0 && backToFrontUserIdx >= 0) {
			m_backList[backToFrontUserIdx].GuildMemberData = frontToBackUser;
		}

		if(Toggle_BtnOk != null) { Toggle_BtnOk.booleanValue = true; }

		m_isEdit = true;
	}

	/// <summary>
	/// After a Yes, the position change is sent with the front pick as userId1 and the back pick as
	/// userId2, then the status list is fetched again. The rows are rebuilt with the same rules as
	/// Init's server-position layout, and ResetList redraws them. An error at either step, or No,
	/// only undoes the preview through ResetSelect.
	/// </summary>
	private void ExecCheckChangeFormation()
	{
		string msg = string.Format("{0}と\n{1}を\n入れ替えますが、よろしいですか？", frontToBackUser.userData.nickname, backToFrontUser.userData.nickname);
		UIDialogMsg.ShowDialog(
			string.Empty,
			msg,
			UIDialog.CommandType.YesNo,
			(int _command)=>{
				if(_command == RsCommandValue.OK) {
					APIRequestGuildBattlePositionChange api = new APIRequestGuildBattlePositionChange();
					api.userId1 = frontToBackUser.userId;
					api.userId2 = backToFrontUser.userId;
					APIAgent.Instance.Access<uGuildbattleUserStatusList>(api, (uGuildbattleUserStatusList res) => {
						LogHelper.Log("dev_log !!!!! End API1");

						APIRequestGuildBattleUserStatusList api2 = new APIRequestGuildBattleUserStatusList();
						APIAgent.Instance.Access<uGuildbattleUserStatusList>(api2, (uGuildbattleUserStatusList res2) => {
							LogHelper.Log("dev_log !!!!! End API2");

							// Reverts the preview and clears the picks before the rows are
							// rebuilt; ResetList then writes the new server positions over every
							// slot.
							ResetSelect();

							List<uTeamMemberList> sortFrontList;
							sortFrontList = masterDataManager.Instance.GetSortedTeamMemberList((MemberSortType)sortIndex);
							frontMemberList.Clear();
							backMemberList.Clear();
							LogHelper.Log("dev_log !!!!! memberList.Count : " + sortFrontList.Count);
							foreach(uTeamMemberList member in sortFrontList) {
								uGuildbattleUserStatusData statusData = masterDataManager.Instance.UserGuildbattleUserStatusList.userList.Find(x => x.userId == member.userId);
								if(statusData != null) {
									LogHelper.Log("dev_log !!!!! member - " +  member.userId + " | position - " + statusData.position);
									if(statusData.position == 1) {
										frontMemberList.Add(member);
									}
									else if(statusData.position == 2) {
										backMemberList.Add(member);
									}
								}
								else {
									if(frontMemberList.Count < 8) {
										if(member.battlePosition == 2 && backMemberList.Count < 4) {
											backMemberList.Add(member);
										}
										else {
											frontMemberList.Add(member);
										}
									}
									else {
										backMemberList.Add(member);
									}
								}
							}

							ResetList();
							
						}, (APIError e2) => {
							ResetSelect();
						});											

					}, (APIError e) => {
						ResetSelect();
					});

				}
				else {
					// OKじゃなかったら("いいえ")
					ResetSelect();
				}
				return;
			}
		);
	}

	/// <summary>
	/// A slot is restored only if it still shows the swapped-in user. Example: front pick A in slot
	/// 2 and back pick B; after the preview slot 2 shows B, so it gets A back. Indices return to -1
	/// only on restore, and the next pick overwrites them. Then picks and highlight sprites are
	/// cleared, and every slot button is switched back on for a new pick.
	/// </summary>
	private void ResetSelect()
	{
		if(backToFrontUser != null) {
			if(m_frontList.Count > 0 && frontToBackUserIdx >= 0 && m_frontList[frontToBackUserIdx].GuildMemberData.userId == backToFrontUser.userId) {
				m_frontList[frontToBackUserIdx].GuildMemberData = frontToBackUser;
				frontToBackUserIdx = -1;
			}
		}
		if(frontToBackUser != null) {
			if(m_backList.Count > 0 && backToFrontUserIdx >= 0 && m_backList[backToFrontUserIdx].GuildMemberData.userId == frontToBackUser.userId) {
				m_backList[backToFrontUserIdx].GuildMemberData = backToFrontUser;
				backToFrontUserIdx = -1;
			}
		}

		if(Toggle_BtnOk != null) { Toggle_BtnOk.booleanValue = false; }

		m_isEdit = false;

		frontToBackUser	= null;
		backToFrontUser	= null;

		int idx = 0;
		foreach(Transform t in gridFrontMember.transform) {
			t.GetComponent<UIPartsGVGFormationUser>().spriteBarrier.gameObject.SetActive(false);
			t.GetComponent<UIPartsGVGFormationUser>().spriteSelected.gameObject.SetActive(false);
			idx++;
		}

		idx = 0;
		foreach(Transform t in gridBackMember.transform) {
			t.GetComponent<UIPartsGVGFormationUser>().spriteBarrier.gameObject.SetActive(false);
			t.GetComponent<UIPartsGVGFormationUser>().spriteSelected.gameObject.SetActive(false);
			idx++;
		}

		foreach(UIPartsGVGFormationUser item in m_frontList) {
			item.ChangeButtonActive(true);
		}
		
		foreach(UIPartsGVGFormationUser item in m_backList) {
			item.ChangeButtonActive(true);
		}

	}

	/// <summary>
	/// Opens the formation help page in a web view dialog with a single OK command.
	/// </summary>
	private void OnClick_HelpFormation()
	{
		UIDialogWebView.ShowDialog(
			"ヘルプ",
			"help/HelpView/?helpId=6&isWebViewLaunch=1&id=section37",
			UIDialog.CommandType.OK,
			null,
			UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
			false,
			false
		);
	}

	/////////////////////////////////////////////////////////////////
	//
	// 次戦の配置を入れ替える.
	//
	/////////////////////////////////////////////////////////////////

	// 配置入替ボタンクリック.
	private void OnClick_ChangeFormation()
	{
		if(m_isEdit == true) {
			return;
		}

		m_isEdit = true;

		if(Go_BtnChange != null) {
			Go_BtnChange.SetActive(false);
		}
		if(Toggle_BtnOk != null) {
			Toggle_BtnOk.gameObject.SetActive(true);
			Toggle_BtnOk.booleanValue = false;
		}

		foreach(UIPartsGVGFormationUser item in m_frontList) {
			item.ChangeButtonActive(true);
		}
		foreach(UIPartsGVGFormationUser item in m_backList) {
			item.ChangeButtonActive(true);
		}
	}

	// 配置を確定ボタンクリック.
	private void OnClick_ConfirmFormation()
	{
		LogHelper.Log("dev_log ~~~~~ OnClick_ConfirmFormation A");

		if(m_isEdit == false || frontToBackUser == null || backToFrontUser == null) {
			return;
		}

		LogHelper.Log("dev_log ~~~~~ OnClick_ConfirmFormation B");

		foreach(UIPartsGVGFormationUser item in m_frontList) {
			item.ChangeButtonActive(false);
		}
		foreach(UIPartsGVGFormationUser item in m_backList) {
			item.ChangeButtonActive(false);
		}

		ExecCheckChangeFormation();
	}
}
