/*
 * Builds a guild-battle formation screen that places guild members into front and back slot grids,
 * or into one combined grid for a campaign layout. Init reads the entry and per-user battle status
 * and picks a layout from whether any status records exist. It then creates one slot widget per
 * position and hands them to the second canvas for its entrance. Sorting re-orders the front and
 * back lists and rebinds the existing slots instead of creating new ones. When slot clicks are
 * wired, one front and one back member are picked and confirmed, and a position-change request
 * swaps them before both lists are rebuilt.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenGuildNextFormation : UIScreen
{
	[SerializeField]
	UICanvasWidgetBase canvas;
	[SerializeField]
	UICanvasWidgetBase canvas2;
	[SerializeField]
	UIWidget widgetAfterMaching;
	[SerializeField]
	UIGrid gridFrontMember;
	[SerializeField]
	UIGrid gridBackMember;
	[SerializeField]
	UIGrid gridAllMember;
	[SerializeField]
	UISprite spriteOverGuildMember;
	[SerializeField]
	TMPro.TextMeshPro tmTitle;
	[SerializeField]
	UILabel labelTitle;
	[SerializeField]
	GameObject objFrontObi, objBackObi, objCampaign, objFrontAllObi;

	/// <summary>
	/// Index into MemberSortType used by every sort; it starts at 0 and is replaced from the popup
	/// in OnClick_SortBtn.
	/// </summary>
	int sortIndex = 0;
	/// <summary>
	/// Set only at the end of Init; the click handlers ignore input until then, so slots can't be
	/// used while the grids are still being built.
	/// </summary>
	bool isInitialized = false;
	List<uTeamMemberList> memberList = new List<uTeamMemberList>();
	List<uTeamMemberList> frontMemberList = new List<uTeamMemberList>();
	List<uTeamMemberList> backMemberList = new List<uTeamMemberList>();

	/// <summary>
	/// The pending swap pair, one picked from the front grid and one from the back grid; null means
	/// nothing is picked on that side, and the confirmation opens only when both are set.
	/// </summary>
	uTeamMemberList frontToBackUser, backToFrontUser;

	uGuildbattleEntryInfo _entry;

	/// <summary>
	/// True when the status list holds at least one record after the request in Init; it selects
	/// the layout where positions come from those records.
	/// </summary>
	bool isMatching = false;
	bool isCampaign = false;

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();

		List<UIWidget> _targetList = new List<UIWidget>();

		_entry = masterDataManager.Instance.UserGuildbattleEntryInfo;

		APIRequestGuildBattleUserStatusList req = new APIRequestGuildBattleUserStatusList();
		// Both callbacks are empty; the code after the yield reads masterDataManager's status
		// list, not the response, and it runs even if the request failed.
		yield return APIAgent.Instance.Access<uGuildbattleUserStatusList>(req, (res) =>
		{

		}, (e) => { });

		if (masterDataManager.Instance.UserGuildbattleUserStatusList.userList.Count > 0)
		{
			isMatching = true;
		}
		else
		{
			isMatching = false;
		}



		int uid = masterDataManager.Instance.UserStatus.playerInfo.userId;
		uTeamInfo tmInfo = masterDataManager.Instance.UserTeamInfo;
		bool isGuildOwner = false;
		// Only a master or sub-master of the team counts as owner; this later decides whether slot
		// clicks are wired.
		if (tmInfo.IsUserGuildMaster(uid) || tmInfo.IsUserSubGuildMaster(uid))
		{
			isGuildOwner = true;
		}
		memberList = masterDataManager.Instance.UserTeamInfo.memberList;
		// The list is sorted by the current sortIndex, and that order decides which slot each
		// member lands in.
		memberList = masterDataManager.Instance.GetSortedTeamMemberList((MemberSortType)sortIndex);

		if (isCampaign)
		{
			if (widgetAfterMaching)
			{
				widgetAfterMaching.gameObject.SetActive(false);
			}
			objFrontAllObi.SetActive(true);
			objFrontObi.SetActive(false);
			objBackObi.SetActive(false);
			objCampaign.SetActive(true);

			// Campaign layout: one slot per member capacity in the combined grid; slots past the
			// member count get the empty default layout.
			for (int i = 0;
				i < masterDataManager.Instance.UserTeamInfo.teamData.limitMaxMemberNum;
				i++)
			{
				var _parts = RsGUIManager.CreateUI<UIPartsGVGFormationUser>("UIPartsGVGFormationUser", gridAllMember.gameObject);
				_parts.index = i;
				if (i < memberList.Count)
				{
					_parts.GuildMemberData = memberList[i];
				}
				else
				{
					_parts.DefaultLayout();
				}
				_targetList.Add(_parts.GetComponent<UIWidget>());
			}
			gridAllMember.repositionNow = true;
			gridFrontMember.repositionNow = true;
			gridBackMember.repositionNow = true;
		}
		else if (!isMatching)
		{
			foreach (uTeamMemberList member in memberList)
			{
				// Members marked for the front fill it up to baseMaxMemberNum and the rest spill
				// to the back; e.g. with a base of 3 and five front-marked members, three go front
				// and two go back.
				if (member.battlePosition == 1)
				{
					if (frontMemberList.Count < uTeamData.baseMaxMemberNum)
					{
						frontMemberList.Add(member);
					}
					else
					{
						backMemberList.Add(member);
					}
				}
				else
				{
					// Back capacity is the member limit minus baseMaxMemberNum; other members fill
					// it and then spill to the front, where only the first baseMaxMemberNum are
					// given slots.
					if (backMemberList.Count < tmInfo.teamData.limitMaxMemberNum - uTeamData.baseMaxMemberNum)
					{
						backMemberList.Add(member);
					}
					else
					{
						frontMemberList.Add(member);
					}
				}
			}
			LogHelper.Log("dev_log @@@@@ No Matching");
			LogHelper.Log("dev_log @@@@@ frontmember : " + frontMemberList.Count);
			LogHelper.Log("dev_log @@@@@ backmember : " + backMemberList.Count);

			if (widgetAfterMaching)
			{
				widgetAfterMaching.gameObject.SetActive(false);
			}
			if (tmTitle)
			{
				tmTitle.text = "次戦の隊列希望";
				labelTitle.text = tmTitle.text;
			}
			for (int i = 0; i < uTeamData.baseMaxMemberNum; i++)
			{
				var _parts = RsGUIManager.CreateUI<UIPartsGVGFormationUser>("UIPartsGVGFormationUser", gridFrontMember.gameObject);
				_parts.index = i;
				if (i < frontMemberList.Count)
				{
					_parts.GuildMemberData = frontMemberList[i];
				}
				else
				{
					_parts.DefaultLayout();
				}
				_targetList.Add(_parts.GetComponent<UIWidget>());
			}
			objBackObi.SetActive(true);
			// Exactly four back slots are built, so back members after the fourth are not shown.
			for (int i = 0; i < 4; i++)
			{
				var _parts = RsGUIManager.CreateUI<UIPartsGVGFormationUser>("UIPartsGVGFormationUser", gridBackMember.gameObject);
				if (i < backMemberList.Count)
				{
					_parts.GuildMemberData = backMemberList[i];
				}
				else
				{
					_parts.DefaultLayout();
				}
				_targetList.Add(_parts.GetComponent<UIWidget>());
			}
			gridAllMember.repositionNow = true;
			gridFrontMember.repositionNow = true;
			gridBackMember.repositionNow = true;
		}
		else
		{
			LogHelper.Log("dev_log @@@@@ On Matching");
			var _title = string.Empty;
			// While the entry's sequence is IN_PROCESS the title names the current formation;
			// otherwise, or with no entry, the next battle's.
			if (_entry != null && _entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
			{
				_title = "現在の隊列";
			}
			else
			{
				_title = "次戦の隊列";
			}
			if (tmTitle != null)
			{
				tmTitle.text = _title;
			}
			if (labelTitle != null)
			{
				labelTitle.text = _title;
			}
			// The over-member sprite shows only when the guild has baseMaxMemberNum members or
			// fewer.
			if (memberList.Count > uTeamData.baseMaxMemberNum)
			{
				spriteOverGuildMember.gameObject.SetActive(false);
			}
			else
			{
				spriteOverGuildMember.gameObject.SetActive(true);
			}

			foreach (uTeamMemberList member in memberList)
			{
				// A member with no status record, or with a position other than 1, goes to the
				// back list.
				var _statusData = masterDataManager.Instance.UserGuildbattleUserStatusList.userList.Find((x) => x.userId.Equals(member.userId));
				if (_statusData != null && _statusData.position == 1)
				{
					frontMemberList.Add(member);
				}
				else
				{
					backMemberList.Add(member);
				}
			}
			LogHelper.Log("dev_log @@@@@ frontmember : " + frontMemberList.Count);
			LogHelper.Log("dev_log @@@@@ backmember : " + backMemberList.Count);

			for (int i = 0; i < uTeamData.baseMaxMemberNum; i++)
			{
				var _parts = RsGUIManager.CreateUI<UIPartsGVGFormationUser>("UIPartsGVGFormationUser", gridFrontMember.gameObject);
				_parts.index = i;
				if (frontMemberList.Count >= i + 1)
				{
					_parts.GuildMemberData = frontMemberList[i];
				}
				else
				{
					_parts.DefaultLayout();
				}
				_targetList.Add(_parts.GetComponent<UIWidget>());

				// Swap clicks are wired only for an owner, when members outnumber the front slots,
				// and while a known entry is not IN_PROCESS; each slot passes itself to the
				// handler.
				if (isGuildOwner
					&& memberList.Count > uTeamData.baseMaxMemberNum
					&& _entry!=null 
					&& _entry.GbSequence != uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS
					)
				{
					EventDelegate.Add(_parts.buttonObj.CallbackOnClick, new EventDelegate(this, nameof(OnClick_FrontMember), _parts));
				}

			}

			if (objBackObi != null)
			{
				objBackObi.SetActive(true);
			}

			for (int i = 0; i < 4; i++)
			{
				var _parts = RsGUIManager.CreateUI<UIPartsGVGFormationUser>("UIPartsGVGFormationUser", gridBackMember.gameObject);
				_parts.index = i;
				if (backMemberList.Count >= i + 1)
				{
					_parts.GuildMemberData = backMemberList[i];
				}
				else
				{
					_parts.DefaultLayout();
				}
				_targetList.Add(_parts.GetComponent<UIWidget>());

				if (isGuildOwner
					&& memberList.Count > uTeamData.baseMaxMemberNum
					&& _entry != null
					&& _entry.GbSequence != uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS
					)
				{
					EventDelegate.Add(_parts.buttonObj.CallbackOnClick, new EventDelegate(this, nameof(OnClick_BackMember), _parts));
				}
			}

			gridFrontMember.repositionNow = true;
			gridBackMember.repositionNow = true;
		}
		isInitialized = true;
		// Every slot created above is registered in group 0 of the second canvas before it comes
		// in.
		canvas2.AddTargetList(0, _targetList);
		canvas2.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		// Both canvases fade in together once the screen is shown.
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
	}
	void ResetList()
	{
		// Power and login time sort descending, join time ascending; an unknown type leaves both
		// lists in their current order.
		switch ((MemberSortType)sortIndex)
		{
			case MemberSortType.TypeBattlePower:
				frontMemberList = frontMemberList.Select(x => new { x }).OrderByDescending(x => x.x.totalStatus).Select(x => x.x).ToList();
				backMemberList = backMemberList.Select(x => new { x }).OrderByDescending(x => x.x.totalStatus).Select(x => x.x).ToList();
				break;
			case MemberSortType.TypeJoinTime:
				frontMemberList = frontMemberList.Select(x => new { x }).OrderBy(x => x.x.createTime).Select(x => x.x).ToList();
				backMemberList = backMemberList.Select(x => new { x }).OrderBy(x => x.x.createTime).Select(x => x.x).ToList();
				break;
			case MemberSortType.TypeLoginTime:
				frontMemberList = frontMemberList.Select(x => new { x }).OrderByDescending(x => x.x.userData.lastLoginTime).Select(x => x.x).ToList();
				backMemberList = backMemberList.Select(x => new { x }).OrderByDescending(x => x.x.userData.lastLoginTime).Select(x => x.x).ToList();
				break;
			default:
				break;
		}

		int index = 0;
		// Slots are reused: the i-th child takes the i-th member and children past the list length
		// get the empty layout, so child order must match creation order.
		foreach (Transform item in gridFrontMember.transform)
		{
			if (frontMemberList.Count >= (index + 1))
			{
				item.GetComponent<UIPartsGVGFormationUser>().GuildMemberData = frontMemberList[index];
			}
			else
			{
				item.GetComponent<UIPartsGVGFormationUser>().DefaultLayout();
			}
			index++;
		}
		index = 0;
		foreach (Transform item in gridBackMember.transform)
		{
			if (backMemberList.Count >= (index + 1))
			{
				item.GetComponent<UIPartsGVGFormationUser>().GuildMemberData = backMemberList[index];
			}
			else
			{
				item.GetComponent<UIPartsGVGFormationUser>().DefaultLayout();
			}
			index++;
		}
		gridFrontMember.repositionNow = true;
		gridBackMember.repositionNow = true;
	}
	void ResetListBeforeMaching()
	{
		// Re-fetches the sorted list and rebinds the combined grid the same way ResetList rebinds
		// the front and back grids.
		memberList = masterDataManager.Instance.GetSortedTeamMemberList((MemberSortType)sortIndex);
		int index = 0;
		foreach (Transform item in gridAllMember.transform)
		{
			if (memberList.Count >= (index + 1))
			{
				item.GetComponent<UIPartsGVGFormationUser>().GuildMemberData = memberList[index];
			}
			else
			{
				item.GetComponent<UIPartsGVGFormationUser>().DefaultLayout();
			}
			index++;
		}
	}
	public void OnClick_SortBtn(UICustomPopupList _v)
	{
		if (isInitialized)
		{
			// The popup's selected index becomes the sort type before the lists are re-sorted.
			sortIndex = _v.valueIndex;
			if (isMatching)
			{
				ResetList();
			}
			else
			{
				ResetList();
			}
		}
	}
	void OnClick_FrontMember(UIPartsGVGFormationUser _v)
	{
		if (_v.isUser && isInitialized)
		{
			// A second front click while a front member is already picked cancels both picks
			// instead of changing the pick.
			if (frontToBackUser == null)
			{
				frontToBackUser = _v.GuildMemberData;

				int index = 0;
				foreach (Transform item in gridFrontMember.transform)
				{
					// The index given at creation is matched against child order: other slots get
					// the barrier overlay, the clicked one the selected overlay.
					if (index != _v.index)
					{
						item.GetComponent<UIPartsGVGFormationUser>().spriteBarrier.gameObject.SetActive(true);
					}
					else
					{
						item.GetComponent<UIPartsGVGFormationUser>().spriteSelected.gameObject.SetActive(true);
					}
					index++;
				}

				// The dialog opens only once a back member is picked too, so the pair can be
				// chosen in either order.
				if (backToFrontUser != null)
				{
					CheckChangeFormation();
				}
			}
			else
			{
				ResetSelect();
			}
		}
		else if (isInitialized)
		{
			// Clicking an empty slot after init clears any pending pick.
			ResetSelect();
		}
	}
	void OnClick_BackMember(UIPartsGVGFormationUser _v)
	{
		if (_v.isUser && isInitialized)
		{
			// Mirrors the front handler for the back grid.
			if (backToFrontUser == null)
			{
				backToFrontUser = _v.GuildMemberData;

				int index = 0;
				foreach (Transform item in gridBackMember.transform)
				{
					if (index != _v.index)
					{
						item.GetComponent<UIPartsGVGFormationUser>().spriteBarrier.gameObject.SetActive(true);
					}
					else
					{
						item.GetComponent<UIPartsGVGFormationUser>().spriteSelected.gameObject.SetActive(true);
					}
					index++;
				}

				if (frontToBackUser != null)
				{
					CheckChangeFormation();
				}
			}
			else
			{
				ResetSelect();
			}
		}
		else if (isInitialized)
		{
			ResetSelect();
		}
	}
	void CheckChangeFormation()
	{
		// The message names the front pick first and the back pick second.
		string message = string.Format("{0}と\n{1}を\n入れ替えますが、よろしいですか？", frontToBackUser.userData.nickname, backToFrontUser.userData.nickname);

		UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.YesNo, (x) =>
		{
			if (x == RsCommandValue.OK)
			{
				var req = new APIRequestGuildBattlePositionChange();
				req.userId1 = frontToBackUser.userId;
				req.userId2 = backToFrontUser.userId;
				// The response value is not used; the lists are regrouped from masterDataManager's
				// status list with the rule Init uses, then ResetList sorts and rebinds them.
				APIAgent.Instance.Access<uGuildbattleUserStatusList>(req, (res) =>
				{
					ResetSelect();
					frontMemberList.Clear();
					backMemberList.Clear();

					foreach (var member in memberList)
					{
						var _statusData = masterDataManager.Instance.UserGuildbattleUserStatusList.userList.Find((x2) => x2.userId.Equals(member.userId));

						if (_statusData != null && _statusData.position == 1)
						{
							frontMemberList.Add(member);
						}
						else
						{
							backMemberList.Add(member);
						}
					}

					ResetList();
				}, (e) => { });
			}
			else
			{
				// Declining clears both picks and their overlays.
				ResetSelect();
			}
		});
	}

	void ResetSelect()
	{
		// Clears both picks and hides the barrier and selected overlays on every slot of both
		// grids.
		frontToBackUser = null;
		backToFrontUser = null;

		int index = 0;
		foreach (Transform item in gridFrontMember.transform)
		{
			item.GetComponent<UIPartsGVGFormationUser>().spriteBarrier.gameObject.SetActive(false);
			item.GetComponent<UIPartsGVGFormationUser>().spriteSelected.gameObject.SetActive(false);
			index++;
		}
		index = 0;
		foreach (Transform item in gridBackMember.transform)
		{
			item.GetComponent<UIPartsGVGFormationUser>().spriteBarrier.gameObject.SetActive(false);
			item.GetComponent<UIPartsGVGFormationUser>().spriteSelected.gameObject.SetActive(false);
			index++;
		}
	}
	void OnClick_HelpFormation()
	{
		// Opens the help page in a web-view dialog with a single OK command and a close button.
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=6&isWebViewLaunch=1&id=section37", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}
}
