/*
 * Drives the social top screen. Init loads friend, bookmark, timeline, guild-invite and campaign
 * data in one hidden batch, fills the head drawer and three badges, and wires the drawer
 * callbacks. Reflesh repeats most of that fetch, runs on resume and whenever a child dialog closes
 * with profileWork.isReloadSocialTop set, and also stores the badge counts in local save data. The
 * drawer handlers share isOpenHead, isOpenedContent and drawerIndex to keep the head drawer's
 * panel depth, collider and footer in step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenSocialTop : UIScreen
{
	[SerializeField] private UIDragDrawer drawerHead;
	[SerializeField] private UIPartsSocialDrawerHeadContents socialHeadContents;
	[SerializeField] private UIViewSocialSummary viewSocialSummary;
	[SerializeField] private UITransition transitionFootButton;
	[SerializeField] private UILabel labelFriendListButton;
	[SerializeField] private UILabel labelFriendApplyButton;
	[SerializeField] private UILabel labelFriendWaitButton;
	[SerializeField] private UILabel labelBookmarkMember;
	[SerializeField] private UILabel labelBookmarkGuild;
	[SerializeField] private UILabel labelBlackList;
	[SerializeField] private UIBadge badgeWait;
	[SerializeField] private UIBadge badgeMessage;
	[SerializeField] private UIPanel footer;
	[SerializeField] private UILabel labelGetBlueCrystal;
	[SerializeField] private UITexture textureHeadDrawerBg;

	private UIPartsCommonBack commonBack;

	private			int							CurrentIndex;
	private			bool						isChangeNow;
	/// <summary>
	/// Passed to socialHeadContents when contents switch; Collback_DrawerFin sets it when the head
	/// drawer reports Opened, and Onclick_DrawerClose acts only while it is true.
	/// </summary>
	private			bool						isOpenHead = false;
	/// <summary>
	/// Set when the head drawer finishes opened and cleared on any other finish; while set, clicks
	/// on a drawer that is not Opened are ignored.
	/// </summary>
	private			bool						isOpenedContent = false;

	/// <summary>
	/// Panel depth of drawerHead taken in Init; the drawer handlers restore this depth or drop the
	/// head drawer to one less so the other panel draws above it.
	/// </summary>
	private			int							drawerIndex;

	[SerializeField]
	private UICanvasWidgetBase	canvasAnim;
	[SerializeField]
	private UICanvasWidgetBase	canvasFooter;
    [SerializeField]
    private UIBadgeHome Badge_NewFriend;
    [SerializeField]
    private UIBadgeHome Badge_NewWait;
    [SerializeField]
    private UIBadgeHome Badge_ReqGuild;

    [SerializeField]
    private TweenUI scoutTween;

	private enum TOGGLE_BANNER
	{
		FRIEND_MISSION,			// フレンドミッション案内
		FRIEND_CRYSTAL,			// フレンドクリスタル案内
	};

	/// <summary>
	/// Init waits until this banner reports it is initialized, and OnFocusIn refreshes its view.
	/// </summary>
	[SerializeField]
	private UIBannerSetting toggleBanner = null;

	// ----------------------------------------------------
	protected override IEnumerator Init()
	{
		// The connecting indicator is forced on and the loading dialog suppressed for all of Init;
		// OnShown undoes both once the screen is visible.
		APIAgent.Instance.ForceShowConnectingIndicator();
		APIAgent.Instance.ShowLoadingDialog	= false;

		// Both canvases are put in their starting state here and faded in by StartInitAnim after
		// the screen is shown.
		canvasAnim.CanvasIn();
		canvasFooter.CanvasIn();

		UIPartsPocoSystem.Create(footer, false);
		// The footer transition stays inactive until StartInitAnim has finished the main fade-in.
		transitionFootButton.gameObject.SetActive(false);

		UIPartsCommonBack commonBack = UIPartsCommonBack.Create(footer, false, null);
		commonBack.ForceSetButton("UIScreenLoginBonus", 1);

		toggleBanner.gameObject.SetActive(true);

		// With no texture assigned the load is skipped; otherwise Init waits for it and the
		// callback assigns the loaded texture.
		if(textureHeadDrawerBg) {
			// メインメニュー背景を取得、設定
			yield return RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("SocialTimeLine", x => {
				textureHeadDrawerBg.mainTexture	= x;
			});
		}

		masterDataManager.statusWork.currentSelectMode = StatusWork.eMystatusMode.TYPE_REGULAR;

        transitionFootButton.Hide(false);

		{
			// 自分のフレンドリスト取得
			APIAccessParameter param = new APIAccessParameter();
			param.m_nTimelineOffset = 0;

			List<APIRequestBase> requestList = new List<APIRequestBase>();
			requestList.Add(new APIRequestFriendList());
			requestList.Add(new APIRequestFriendInfo());
			requestList.Add(new APIRequestUserBookMarkList());
			requestList.Add(new APIRequestUserBookMarkGuildList());
			requestList.Add(new APIRequestUserBlackListList());
			requestList.Add(new APIRequestUserNewsCountInfo());
			requestList.Add(new APIRequestUserTimelineList() { limit = 100 });
			requestList.Add(new APIRequestUserTimelineHistoryList());
			requestList.Add(new APIRequestTeamSolicitationList());
			requestList.Add(new APIRequestFriendCampaignApplicationLimit());
			requestList.Add(new APIRequestFriendCampaignApplicationCount());
			requestList.Add(new APIRequestUserProfile
			{
				targetUserId = APIAgent.Instance.userId,
			});

			requestList.Add(new APIRequestSystemGetTime());

			// Results are read afterwards from masterDataManager, not from res; the success
			// callback only marks the summary view as changed, and the empty error callback lets
			// Init go on after a failure.
			yield return	APIAgent.Instance.AccessHidden<uFriendList>(
							requestList,
							(res) => {
								int applicationLimit = masterDataManager.Instance.UserFriendCampaignApplicationLimit.applicationLimit;
								int applicationCnt   = masterDataManager.Instance.UserFriendCampaignApplicationCount.applicationCnt;

								if (viewSocialSummary != null)
									viewSocialSummary.isChanged = true;
							},
							(e) => {
							}
			);

			// Init always starts with the timeline closed, so the list parts are built with true,
			// the same value co_reflesh passes when isTimelineOpen is false.
			masterDataManager.profileWork.isTimelineOpen = false;
			yield return RsUtil.StartCoroutineSafe(this, socialHeadContents.SetListParts(true));
		}
		{
			// Callbacks are bound by method name, so renaming Collback_DrawerFin or
			// Callback_DrwerDrag breaks them without a compile error.
			EventDelegate.Add(drawerHead.CallbackOnComplete, new EventDelegate((MonoBehaviour)this, "Collback_DrawerFin", true));
			EventDelegate.Add(drawerHead.CallbackOnDrag, new EventDelegate((MonoBehaviour)this, "Callback_DrwerDrag", true));
		}
        // Badges start from the counts just fetched; unlike co_reflesh, Init does not write them
        // to save data.
        if (Badge_NewFriend != null)
        {
            Badge_NewFriend.Boot(masterDataManager.Instance.UserNewsCountInfo.newFriendApprovalCnt);
        }
        if (Badge_NewWait != null)
        {
            Badge_NewWait.Boot(masterDataManager.Instance.UserNewsCountInfo.newFriendApplicationCnt);
        }
        if (Badge_ReqGuild != null)
        {
            int cntReq = 0;
            // A missing solicitation list counts as no guild invitations, so the badge is booted
            // with 0.
            if(masterDataManager.Instance.UserTeamSolicitationList == null) {
                //情報なし.
            }else{
                cntReq = masterDataManager.Instance.UserTeamSolicitationList.teamSolicitationList.Count;
            }
            Badge_ReqGuild.Boot(cntReq);
        }

        drawerIndex = drawerHead.GetComponent<UIPanel>().depth;

        {
            // The scout tween is activated only when hasRecruit is 0 and a tween is assigned; a
            // failed request leaves it untouched.
            APIRequestTeamIsRecruitMember request= new APIRequestTeamIsRecruitMember();

			yield return APIAgent.Instance.AccessHidden<uTeamIsRecruit>(request,
                (res) =>
                {
                    if (masterDataManager.Instance.HasRecruitMember.hasRecruit == 0 && scoutTween)
                    {
                        scoutTween.gameObject.SetActive(true);
                    }
                },
                (e) =>
                {
                }
			);
        }

        TimelineManager.checkTimelineFlgDelete(TimelineManager.PAGE_ID.SOCIAL_TOP);

        // おすすめリストの表示更新
        RsGUIManager.PoolPrefabUI<UIPartsSocialRecommendList>("UIPartsSocialRecommendList");

        // バナー初期化待機だけはあとのほうで
		while(toggleBanner.IsInitialized() == false)
		{
			// Polls once per frame; if the banner never reports initialized, Init never completes.
			yield return null;
		}

		// Cleared at the end so that only dialogs which set the flag after loading trigger Reflesh
		// when they close.
		masterDataManager.profileWork.isReloadSocialTop = false;
	}

	// ----------------------------------------
	// 画面コンテンツ部分のリフレッシュ処理
	public void Reflesh()
	{
		LogHelper.Log("dev_log @@@@@ SocialTop - Reflesh");
		// Returns at once; the refresh runs as a coroutine on this screen.
		RsUtil.StartCoroutineSafe(this, co_reflesh());
	}

    private IEnumerator co_reflesh()
    {
		// 自分のフレンドリスト取得
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		// Same requests as Init without the system time request, and sent with Access instead of
		// AccessHidden.
		requestList.Add(new APIRequestFriendList());
		requestList.Add(new APIRequestFriendInfo());
		requestList.Add(new APIRequestUserBookMarkList());
		requestList.Add(new APIRequestUserBookMarkGuildList());
		requestList.Add(new APIRequestUserBlackListList());
		requestList.Add(new APIRequestUserNewsCountInfo());
		requestList.Add(new APIRequestUserTimelineList() { limit = 100 });
		requestList.Add(new APIRequestUserTimelineHistoryList());
		requestList.Add(new APIRequestTeamSolicitationList());

		requestList.Add(new APIRequestFriendCampaignApplicationLimit());
		requestList.Add(new APIRequestFriendCampaignApplicationCount());

		APIRequestUserProfile request = new APIRequestUserProfile();
		request.targetUserId = APIAgent.Instance.userId;
		requestList.Add(request);

		yield return	APIAgent.Instance.Access<uFriendList>(
						requestList,
						(res) => {
							// Hides or shows the timeline list to match profileWork.isTimelineOpen
							// before the list parts are rebuilt below with the inverse flag.
							socialHeadContents.HideTimelineList(masterDataManager.profileWork.isTimelineOpen);

							int applicationLimit = masterDataManager.Instance.UserFriendCampaignApplicationLimit.applicationLimit;
							int applicationCnt   = masterDataManager.Instance.UserFriendCampaignApplicationCount.applicationCnt;

							if (viewSocialSummary != null)
								viewSocialSummary.isChanged = true;
						},
						(e) => {
						}
            );

        yield return RsUtil.StartCoroutineSafe(this, socialHeadContents.SetListParts(!masterDataManager.profileWork.isTimelineOpen));
        
        // Each badge count is also stored as the last seen count in local save data, and Save runs
        // once after all three.
        if (Badge_NewFriend != null)
        {
            Badge_NewFriend.Boot(masterDataManager.Instance.UserNewsCountInfo.newFriendApprovalCnt);
			RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialNewFriendLastCount = masterDataManager.Instance.UserNewsCountInfo.newFriendApprovalCnt;
		}
        if (Badge_NewWait != null)
        {
            Badge_NewWait.Boot(masterDataManager.Instance.UserNewsCountInfo.newFriendApplicationCnt);
			RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialApplicationLastCount = masterDataManager.Instance.UserNewsCountInfo.newFriendApplicationCnt;
        }
        if (Badge_ReqGuild != null)
        {
            int cntReq = 0;
            if(masterDataManager.Instance.UserTeamSolicitationList == null) {
                //情報なし.
            }else{
                cntReq = masterDataManager.Instance.UserTeamSolicitationList.teamSolicitationList.Count;
            }
            Badge_ReqGuild.Boot(cntReq);
			// The badge shows the size of the solicitation list while the saved count is
			// newTeamSolicitationCnt, so the two can differ.
			RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialSolicitationLastCount = masterDataManager.Instance.UserNewsCountInfo.newTeamSolicitationCnt;
		}

		RsSingleton<SaveDataManager>.Instance.Save();

		// Cleared so a later dialog close refreshes again only if the flag is set anew.
		masterDataManager.profileWork.isReloadSocialTop = false;

		yield return null;
	}

	// ----------------------------------------
	protected override void OnFocusIn()
	{
		base.OnFocusIn();

		toggleBanner.RefleshView();
	}

	// 終了処理
	protected override void OnDestroy()
	{
		base.OnDestroy();

        RsGUIManager.ReleasePrefabUI("UIPartsSocialRecommendList");
	}

	// ----------------------------------------
	protected override void OnShown()
	{
		base.OnShown();

		// The fade-in runs on its own, while the footer finish and the loading indicator reset
		// take effect at once, undoing what Init set at its start.
		RsUtil.StartCoroutineSafe(this, StartInitAnim());

		UIFaceFooter.Instance.FinishInitialize();

		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();

        //	ソーシャル.
        if(RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SOCIAL_RECO)) {
            //  ソーシャル:おすすめフレンド紹介.
            RsSingleton<TutorialManager>.Instance.SubTutorialTalk(this.gameObject, TutorialManager.SUB_TUTORIAL_ID.SOCIAL_RECO, "TALK_SUB_SOCIAL_RECO_001");
        }else{
        }

	}

	private IEnumerator StartInitAnim()
	{
		// The footer fades in only after the main canvas has finished, and the footer transition
		// is activated without waiting for the footer fade.
		yield return	RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
		RsUtil.StartCoroutineSafe(this, canvasFooter.FadeIn(false));

		transitionFootButton.gameObject.SetActive(true);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Unity calls this with false when the app resumes, so every resume refetches the social
		// data.
		if(pauseStatus==false)
		{
			Reflesh();
		}
	}

	private void OnClick_FriendListButton()
	{
		// On close, a flagged reload runs Reflesh; otherwise the new-approval count is saved as
		// the last seen count, 0 when the info is missing or not positive, and the badge itself is
		// not rebooted.
		UIDialogFriend dialog = RsGUIManager.ReqDialog<UIDialogFriend>("Others/UIDialogFriend",
			true,
			new System.Action<int>(call => {
				if (masterDataManager.profileWork.isReloadSocialTop)
				{
					Reflesh();
				}
				else
				{
					int LastCount = 0;
					if (masterDataManager.Instance.UserNewsCountInfo != null && masterDataManager.Instance.UserNewsCountInfo.newFriendApprovalCnt > 0)
					{
						LastCount = masterDataManager.Instance.UserNewsCountInfo.newFriendApprovalCnt;
					}
					else
					{
					}
					RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialNewFriendLastCount = LastCount;
					RsSingleton<SaveDataManager>.Instance.Save();
				}
			})
		);
		dialog.ListType = UIDialogFriend.eListType.FRIEND;
	}

	private void Oclick_FriendListAppicationButton()
	{
		// Unlike the other friend-list buttons, closing the application list only refreshes and
		// never touches saved counts.
		UIDialogFriend dialog = RsGUIManager.ReqDialog<UIDialogFriend>("Others/UIDialogFriend", true,
			new System.Action<int>(call => {
				if (masterDataManager.profileWork.isReloadSocialTop)
				{
					Reflesh();
				}
			})
		);
		dialog.ListType = UIDialogFriend.eListType.APPLICATION;
	}

	public void Oclick_FriendListUnapprovedButton()
	{
		UIDialogFriend dialog = RsGUIManager.ReqDialog<UIDialogFriend>("Others/UIDialogFriend", true,
			new System.Action<int>(call => {
				if (masterDataManager.profileWork.isReloadSocialTop)
				{
					Reflesh();
				}
				else
				{

					// Without a reload, the saved count and wait badge become 0 when the
					// unapproved list is missing or empty, else the positive
					// newFriendApplicationCnt; example: 3 unapproved entries with
					// newFriendApplicationCnt 2 gives 2.
					int LastCount = 0;
					if (masterDataManager.Instance.UserFriendUnApplyList == null ||
						masterDataManager.Instance.UserFriendUnApplyList.friendList.Count==0)
					{
					}
					else
					{
						if (masterDataManager.Instance.UserNewsCountInfo != null && masterDataManager.Instance.UserNewsCountInfo.newFriendApplicationCnt > 0)
						{
							LastCount = masterDataManager.Instance.UserNewsCountInfo.newFriendApplicationCnt;
						}
						else
						{
						}
					}
					if (Badge_NewWait != null)
					{
						Badge_NewWait.Boot(LastCount);
					}

					RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialApplicationLastCount = LastCount;
					RsSingleton<SaveDataManager>.Instance.Save();
				}
			})
		);
		dialog.ListType = UIDialogFriend.eListType.UNAPPROVED;
	}

	private void OnClick_FriendSearchAllButton()
	{
		// Closing this dialog refreshes only when a reload is flagged; the bookmark,
		// access-history and scout buttons below follow the same pattern.
		RsGUIManager.ReqDialog("UIDialogSocialFriendRelevance",
			true,
			new System.Action<int>(call => {
				if (masterDataManager.profileWork.isReloadSocialTop)
				{
					Reflesh();
				}
			}),
			null, false
		);
	}

	private void OnClick_BookmarkAllButton()
	{
		RsGUIManager.ReqDialog("UIDialogSocialBookMarkMenu",
			true,
			new System.Action<int>(call => {
				if (masterDataManager.profileWork.isReloadSocialTop)
				{
					Reflesh();
				}
			}),
			null
			, false);
	}

	private void OnClick_AccessHistoryButtonUser()
	{
		RsGUIManager.ReqDialog("Others/UIDialogSocialAccessHistory",
			true,
			new System.Action<int>(call => {
				if (masterDataManager.profileWork.isReloadSocialTop)
				{
					Reflesh();
				}
			}),
			null
			, false);
	}

	private void OnClick_ScoutBtn()
	{
		RsGUIManager.ReqDialog("Guild/UIDialogGuildInfoScoutEdit",
			true,
			new System.Action<int>(call => {
				if (masterDataManager.profileWork.isReloadSocialTop)
				{
					Reflesh();
				}
			}),
			null
			, false);
	}

	private void OnClick_ScoutGuildBtn()
	{
		RsGUIManager.ReqDialog("Others/UIDialogProfileSolicitingFromGuild",
			true,
			new System.Action<int>(call => {
				if (masterDataManager.profileWork.isReloadSocialTop)
				{
					Reflesh();
				}
				else
				{
					// The badge gets the full solicitation count, but the saved count is
					// newTeamSolicitationCnt only when isNew is non-zero and that count is
					// positive; example: a list of 4 with isNew 0 gives badge 4 and saved 0.
					int cntReq = 0;
					int LastCount = 0;
					if (masterDataManager.Instance.UserTeamSolicitationList == null)
					{
						//情報なし.
					}
					else
					{
						if (masterDataManager.Instance.UserTeamSolicitationList.isNew == 0)
						{ 
						}
						else if (masterDataManager.Instance.UserNewsCountInfo != null && masterDataManager.Instance.UserNewsCountInfo.newTeamSolicitationCnt > 0)
						{
							LastCount = masterDataManager.Instance.UserNewsCountInfo.newTeamSolicitationCnt;
						}
						else
						{
						}
						cntReq = masterDataManager.Instance.UserTeamSolicitationList.teamSolicitationList.Count;
					}
					if (Badge_ReqGuild != null)
					{
						Badge_ReqGuild.Boot(cntReq);
					}

					RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialSolicitationLastCount = LastCount;
					RsSingleton<SaveDataManager>.Instance.Save();
				}
			})
			, null
			, false);
	}

	private void OnClick_NoticeButton()
	{
		UIDialogWebView.ShowDialog(
				"ヘルプ",
			"help/HelpView/?helpId=8&isWebViewLaunch=1",
				UIDialog.CommandType.OK,
				null,
				UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
			false
			);
	}

	void compositeToggleToggle(UICompositeToggle _v)
	{
		_v.booleanValue = !_v.booleanValue;
	}

	// ランキングボタン
	void OnClick_Ranking()
	{
		RsGUIManager.ReqDialog("UIDialogRankingTop",	true, null, null, false);
	}

	// --------------------------------------------------
	void OnClick_Saloon()
	{
		RsGUIManager.ReqScreen("Town/UIScreenSaloonTop");
	}

	void Click_DrawerHead(UIDragDrawer _v)
	{
		// A click on a drawer that is not Opened is ignored while opened content is showing.
		if (_v.Opened == false && isOpenedContent == true)
		{
			return;
		}
		_v.Opened = !_v.Opened;

		// When the flip leaves the drawer closed, isOpenHead is set, its depth goes back to
		// drawerIndex and its collider is disabled; when it leaves it open, the collider is
		// re-enabled. The new isOpenHead then starts the content switch.
		if (_v.Opened == false)
		{
			isOpenHead = true;
			_v.GetComponent<UIPanel>().depth = drawerIndex;
			_v.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			isOpenHead = false;
			_v.GetComponent<BoxCollider>().enabled = true;
		}
		socialHeadContents.SwitchContentsStart(isOpenHead);
	}

	void Click_DrawerFoot(UIDragDrawer _v)
	{
		if (_v.Opened == false && isOpenedContent == true)
		{
			return;
		}
		_v.Opened = !_v.Opened;

		// When the foot drawer ends closed it takes drawerIndex and the head drawer drops to
		// drawerIndex - 1, so the foot draws above it, and isOpenHead is cleared.
		if (_v.Opened == false)
		{
			isOpenHead = false;
			_v.GetComponent<UIPanel>().depth = drawerIndex;
			drawerHead.GetComponent<UIPanel>().depth = drawerIndex - 1;
			_v.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			_v.GetComponent<BoxCollider>().enabled = true;
		}
	}

	void Collback_DrawerFin(bool _isHead)
	{
		LogHelper.Log("dev_log !!!!! Collback_DrawerFin - _isHead : "+_isHead);
		bool isOpen = false;
		// Only a head drawer that finishes Opened sets isOpenHead and isOpen; a closed head or any
		// foot finish leaves isOpenHead as it was and takes the else branch below.
		if (_isHead)
		{
			if (drawerHead.Opened)
			{
				isOpenHead = true;
				isOpen = true;
			}

			socialHeadContents.SwitchContentsEnd(isOpenHead);
		}
		else
		{

		}

		LogHelper.Log("dev_log !!!!! Collback_DrawerFin - isOpen : "+ isOpen);
		// When open, the footer buttons come in, the footer canvas fades out and clicks on a
		// closed drawer are blocked; otherwise the footer canvas is reset and faded back in and
		// the block is lifted.
		if (isOpen)
		{
			transitionFootButton.Show();
			RsUtil.StartCoroutineSafe(this, canvasFooter.FadeOut(false));
			isOpenedContent = true;
		}
		else
		{
			transitionFootButton.Hide();
			canvasFooter.CanvasIn();
			RsUtil.StartCoroutineSafe(this, canvasFooter.FadeIn());
			isOpenedContent = false;
		}
	}

	void Callback_DrwerDrag(bool _isHead)
	{
		// Dragging the head raises it back to drawerIndex and starts switching to the opposite of
		// the current isOpenHead; dragging the foot drops the head to one below drawerIndex.
		if (_isHead)
		{
			drawerHead.GetComponent<UIPanel>().depth = drawerIndex;
			socialHeadContents.SwitchContentsStart(!isOpenHead);
		}else{
			drawerHead.GetComponent<UIPanel>().depth = drawerIndex - 1;
		}
	}

	public void Onclick_DrawerClose()
	{
		// Closes through Click_DrawerHead only while isOpenHead is set, so the same depth and
		// collider steps apply.
		if (isOpenHead)
		{
			Click_DrawerHead(drawerHead);
		}
		else
		{
		}
	}

	// ----------------------------------------------------
	void OnClick_Banner()
	{
		RsGUIManager.ReqDialog("UIDialogSocialFreiendMission", true);
	}

	void OnClick_Banner_FriendMission()
	{
		LogHelper.LogWarning("@@@ OnClick_Banner_FriendMission");
		// Opens the same dialog as OnClick_Banner, with a warning logged first.
		RsGUIManager.ReqDialog("UIDialogSocialFreiendMission", true);
	}
	void OnClick_Banner_RookieFriendCrystalBonus()
	{

		RsGUIManager.ReqDialog("UIDialogSocialRookieFriendCrystalBonus", true);
	}
	void OnClick_TestFriendInvited()
	{

		RsGUIManager.ReqDialog("Others/UIDialogFriendInvitedGetBlueCrystal", true);
	}
}
