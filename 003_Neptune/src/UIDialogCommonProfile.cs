/*
 * Drives a profile dialog for the viewing player or another user, built around a set of relation
 * flags (applyStatus) that decide which buttons appear and what they do. Init records the visited
 * profile in a shared history list, then SetupView sends one batched request for the profile,
 * friend info, message board, bookmarks and, when the viewer has a guild, team data, and lays the
 * view out from the results. Button handlers send further API requests and, when they succeed,
 * mostly call Reload, which runs SetupView again so the view matches the server. The profile
 * itself is not stored here; it is read and written through
 * masterDataManager.Instance.UserProfile, so any request that refreshes that object changes what
 * this dialog shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogCommonProfile : UIDialog
{
	/// <summary>
	/// The summary view is given the shared profile in SetupView and is also read back later, for
	/// example for the target's user id and nickname in the yale and scout requests.
	/// </summary>
	[SerializeField]
	private UIViewUserProfileSummary viewUserProfileSummary;
	[SerializeField]private UICompositeToggle toggleGuildInvite;
	[SerializeField] private UICompositeToggle toggleFriendButton;
	[SerializeField] private UICompositeToggle toggleLibrary;
	[SerializeField] private Shader shaderGrayscale;
	[SerializeField] private UIButtonTween buttonYale;
	[SerializeField] private UIButtonTween inputEdit;
	[SerializeField] private UIButtonTween inputEditName;
	[SerializeField] private UITable Table_MessageContainer;
	[SerializeField] private UITable Table_MessageList;
	/// <summary>
	/// Typed as social message lists; no code in this class reads or assigns these two fields.
	/// </summary>
	private uSocialMessageList _messageListAll;
	private uSocialMessageList _messageListMes;
	[SerializeField] private UICompositeToggle buttonMore;
	[System.NonSerialized] public UIDialogFriend Dialog;
	private bool isStamp;
	[SerializeField] private UICompositeToggle toggleIsSelfLayout;
	[SerializeField] private UILabel labelGuildName;
	[SerializeField] private BoxCollider colliderGuildInfo;
	[SerializeField] private UITransition transitionFooter;
	private bool isOpenedContent;
	private int drawerIndex;
	[SerializeField] private UISprite spriteToGuild;
	[SerializeField] private UICompositeToggle cToggleBtnHome;
	[SerializeField] private UISprite spriteCommentBg;
	[SerializeField] private UILabel labelMessageCommon;
	[SerializeField] private UIButtonTween buttonRemoveAll;
	[SerializeField] private GameObject objButtonBack;
	[SerializeField] private UICompositeToggle btnPushPost;
	[SerializeField] private UICompositeToggle btnBookmark;
	[SerializeField] private UIPanel panelAllRemove;
	[SerializeField] private GameObject bannerCrystalBonus;

	/// <summary>
	/// Set by whoever opens the dialog. SetFriendButton reads this flag and canGetCampaignReward to
	/// decide on the bonus banner, and ShowFrientApplyDialog uses it to pick the campaign friend
	/// request instead of the normal one.
	/// </summary>
	[HideInInspector] public bool isRookieBonusCampaign;
	[HideInInspector] public bool canGetCampaignReward;

	/// <summary>
	/// Filled by co_CheckTeamData2 and read by co_GuildInviteConfirm, where an empty value means
	/// every guild check passed and the scout request may be sent.
	/// </summary>
	private string m_dialogMsg = string.Empty;

	/// <summary>
	/// Bit flags for how the viewer relates to the target (self, friend, guild, scout and yale
	/// state). They are rebuilt from userProfileRelation.Relation(0) after each profile fetch and
	/// sometimes changed by hand after scout requests so the button can be redrawn without a fetch.
	/// </summary>
	private UserProfileRelation.eApplyStatusFlgs applyStatus;
	private UserProfileRelation userProfileRelation;
	private uTeamUserRecruitData recruitData;

	/// <summary>
	/// Forwards to the shared master data, so assigning here replaces the profile seen by every
	/// other screen, and a later fetch made anywhere replaces what this dialog reads.
	/// </summary>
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

	/// <summary>
	/// Run by OnClick_Home only when IsFromQuest is also true.
	/// </summary>
	public System.Action _callback;

	/// <summary>
	/// Guards OnClick_Home against a second tap; SetupView clears it again after each load.
	/// </summary>
	private bool m_isInput;
	private UIPartsPocoSystem m_PocoSystem;
	[SerializeField] private List<GameObject> FootMsgList;
	[SerializeField] private List<UIButtonTween> buttonProfList;
	[SerializeField] private List<UITexture> textureIconList;
	[SerializeField] private UILabel labelMessage;
	[SerializeField] private UICompositeToggle toggleCloseButton;
	/// <summary>
	/// Free friend slots of the viewed user: maximum minus current count, e.g. 50 - 42 = 8, shown
	/// in labelEmptyCount.
	/// </summary>
	private int emptyNum;
	[SerializeField] private UILabel labelEmptyCount;
	[SerializeField] private UICanvasWidgetBase canvasAnim;
	private uSocialMessageItem.MessageType requestMessageType;
	[SerializeField] private UIPanel panelRemoveBtn;
	/// <summary>
	/// Passed with m_dialogMsg to the OK dialog in co_GuildInviteConfirm; set only for the no-guild
	/// failures, where it sends the player to the my page screen.
	/// </summary>
	private System.Action<int> m_callback;
	/// <summary>
	/// Set to true before a scout check request and cleared only when that check returns no error
	/// key, so a false value after the check means the check passed and the confirmation dialog may
	/// be shown.
	/// </summary>
	private bool m_isNoError;

	/// <summary>
	/// When true, profile requests are sent with visit = 0 instead of 1.
	/// </summary>
	public bool DisableVisitFlg { get; set; }

	public bool IsFromQuest { get; set; }

	public bool IsGoStamp { get; set; }

	public event System.Action OnCallback;

    /// <summary>
    /// Keeps the profile history shared across dialog instances. A missing list means this is the
    /// first profile in a chain, so a new list is made; an existing list means earlier profiles are
    /// stacked, so the remove-all button is shown.
    /// </summary>
    protected override IEnumerator Init()
	{
		if( masterDataManager.profileWork.viewHistory == null )
		{
			masterDataManager.profileWork.viewHistory = new List<profileHistory>();
		}
		else
		{
			buttonRemoveAll.gameObject.SetActive( true );
		}

		// A forward navigation appends this user to the history. OnClick_BackButton sets
		// isBackRequest before reopening an earlier profile so that entry is not appended a second
		// time; the flag is cleared at once so the next forward open appends again.
		if( false == masterDataManager.profileWork.isBackRequest )
		{
			profileHistory prof = new profileHistory();
			prof.historyType = profileHistory.e_historyType.USER;
			prof.targetId = masterDataManager.profileWork.TargetUserId;
			masterDataManager.profileWork.viewHistory.Add( prof );
		}
		masterDataManager.profileWork.isBackRequest = false;

		canvasAnim.CanvasIn();
		// Cleared on each open; friend and scout handlers set it when the relation changes.
		masterDataManager.profileWork.isChangeStatus = false;
		yield return RsUtil.StartCoroutineSafe( this, this.SetupView() );
	}

	/// <summary>
	/// Loads everything the view needs in one batched call and then lays the view out. The order
	/// matters: applyStatus, recruitData and the free slot count are only valid after the callback,
	/// and the layout code below reads them. Reload runs this again after most successful actions.
	/// </summary>
	private IEnumerator SetupView()
	{
		userProfileRelation = new UserProfileRelation();
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		{
			var request = new APIRequestUserProfile();
			request.targetUserId = masterDataManager.profileWork.TargetUserId;
			// The viewer's own profile has no recruit data to show, so that request is only sent
			// for other users.
			request.visit = DisableVisitFlg ? 0 : 1;
			requestList.Add( request );
		}
		if (masterDataManager.profileWork.TargetUserId != APIAgent.Instance.userId)
		{
			requestList.Add( new APIRequestTeamUserRecruit() );
		}
		{
			var request =new APIRequestFriendInfo();
			request.targetUserId = masterDataManager.profileWork.TargetUserId;
			requestList.Add( request );
		}
		{
			APIRequestUserBbs request = GetUserBBSRequest(eBbsSortType.All, masterDataManager.profileWork.TargetUserId);
			requestList.Add( request );
		}
		requestList.Add( new APIRequestUserBookMarkList() );

		// Guild-related requests only make sense when the viewer belongs to a guild (teamId other
		// than 0); SetInviteGuildButton and CheckGuildMember read the team info this fetches.
		if (masterDataManager.Instance.UserStatus.playerInfo.teamId != 0)
		{
			requestList.Add( new APIRequestTeamInfo() );
			requestList.Add( new APIRequestTeamSolicitationMember() );
			{
				var request = new APIRequestTeamSolicitationCount();
				request.teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
				requestList.Add( request );
			}
		}

		yield return APIAgent.Instance.Access<uUserProfile>( requestList,
			(res) =>
			{
				// The relation flags are derived once the batch has refreshed the shared profile
				// and friend data, so every check below sees the new state.
				applyStatus = (UserProfileRelation.eApplyStatusFlgs)this.userProfileRelation.Relation(0);
				// 他ユーザーの時だけ
				if (masterDataManager.profileWork.TargetUserId != APIAgent.Instance.userId)
				{
					this.recruitData = masterDataManager.Instance.UserTeamUserRecruit.userRecruitData;
				}

				emptyNum = masterDataManager.Instance.UserFriendInfo.friendInfo.friendMaxCount - masterDataManager.Instance.UserFriendInfo.friendInfo.friendCount;
				labelEmptyCount.text = string.Format("[ffcc00]{0}名[-]空きあり", emptyNum);
				// Fills the three message preview slots from the board data fetched in the same
				// batch.
				PostProcApiAccessMessageList();
			},
			( e ) =>
			{
			},
			false, false, false, false );
		this.profile = masterDataManager.Instance.UserProfile;
		this.viewUserProfileSummary.UserProfile = this.profile;
		masterDataManager.profileWork.UserName = this.profile.userData.nickname;

		// プロフ見た目戻す
		if( (this.applyStatus & UserProfileRelation.eApplyStatusFlgs.SELF_PRORILE) != 0 )
		{
			// 自分
			toggleIsSelfLayout.booleanValue = true;
			spriteCommentBg.width = 522;
			labelMessageCommon.width = 464;
		}
		else
		{
			// 他人
			toggleIsSelfLayout.booleanValue = false;
			spriteCommentBg.width = 418;
			labelMessageCommon.width = 405;

			this.SetFriendButton(this.profile.friendStatus);
			this.SetInviteGuildButton();
		}

		// Without a guild, the guild name label is shown but its collider is disabled and the
		// arrow sprite hidden, so OnClick_GuildInfo cannot be triggered by tapping it.
		if ((this.applyStatus & UserProfileRelation.eApplyStatusFlgs.BELONG_GUILD) == 0)
		{
			labelGuildName.gameObject.SetActive(true);
			this.colliderGuildInfo.enabled = false;
			spriteToGuild.gameObject.SetActive(false);
		}

		// PUSHボタンOn/Off
		bool pushBtnOn = true;
		if ( (applyStatus & UserProfileRelation.eApplyStatusFlgs.SELF_PRORILE) != 0 )
		{
			pushBtnOn = false;
		}
		if ( (applyStatus & UserProfileRelation.eApplyStatusFlgs.IS_FRIEND) == 0 && !this.CheckGuildMember() )
		{
			pushBtnOn = false;
		}
		btnPushPost.booleanValue = pushBtnOn;
		// The bookmark toggle is true only for another user who is not bookmarked yet (isBookMark
		// is 0).
		btnBookmark.booleanValue = ( this.profile.isBookMark == 0 &&  (applyStatus & UserProfileRelation.eApplyStatusFlgs.SELF_PRORILE) == 0 );

		this.m_isInput = false;

		// Two frames pass before the back control is chosen from the screen that opened this
		// dialog.
		yield return null;
		yield return null;
		//生成元に戻るボタンを。
		if(null != RsGUIManager.currentScreen2)
		{
			// Opened from the guild top screen, a common back control is created under
			// panelRemoveBtn; opened from the social top screen, the close toggle switches to its
			// third state.
			if(RsGUIManager.currentScreen2.name == "Guild/UIScreenGuildTop")
			{
				var commonBack = UIPartsCommonBack.Create(this.panelRemoveBtn, false, null);
				commonBack.isDialog = true;
				commonBack.isProfile = true;
                commonBack.gameObject.SetActive(true);
			}
			else if(RsGUIManager.currentScreen2.name == "UIScreenSocialTop" )
            {
				this.toggleCloseButton.indexValue = 2;
            }
		}
	}

	/// <summary>
	/// Starts SetupView without waiting for it, so callers continue at once while the fetch runs.
	/// </summary>
	private void Reload()
	{
		RsUtil.StartCoroutineSafe( this, SetupView() );
	}

	/// <summary>
	/// 一発演出
	/// </summary>
	/// <returns>The init anim.</returns>
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe( this, this.canvasAnim.FadeIn(false) );
	}

	/// <summary>
	/// ギルドメンバーか
	/// </summary>
	/// <returns><c>true</c>, if guild member was checked, <c>false</c> otherwise.</returns>
	private bool CheckGuildMember()
	{
		int myTeamId = -1;
		if (masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null)
		{
			myTeamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
		}
		if( this.profile.teamData != null )
		{
			return (this.profile.teamData.teamId == myTeamId);
		}
		else
		{
			return false;
		}
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe( this, StartInitAnim() );
	}

	/// <summary>
	/// Refetches only the message board for the target and redraws the preview slots; used after a
	/// message is written or when the message list dialog asks for a reload.
	/// </summary>
	private void ApiAccessForUserMessage()
	{
		APIRequestUserBbs request = GetUserBBSRequest(eBbsSortType.All, masterDataManager.profileWork.TargetUserId);
		APIAgent.Instance.Access<uUserBbs>( request,
			(res) =>
			{
				PostProcApiAccessMessageList();
			},
			( e ) =>
			{
			} );
	}

	/// <summary>
	/// Refreshes the viewer's status and team data plus the target profile and recomputes
	/// applyStatus. It redraws no buttons, so callers must read the new flags themselves, as
	/// co_CheckTeamData2 does.
	/// </summary>
	public IEnumerator ReloadTeamInfo()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		{
			var request = new APIRequestTeamSolicitationCount();
			request.teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
			requestList.Add( request );
		}
		{
			var request = new APIRequestUserProfile();
			request.targetUserId = masterDataManager.profileWork.TargetUserId;
			request.visit = DisableVisitFlg ? 0 : 1;
			requestList.Add( request );
		}

		requestList.Add( new APIRequestTeamInfo() );
		requestList.Add( new APIRequestUserStatus() );
		requestList.Add( new APIRequestTeamSolicitationMember() );
		yield return APIAgent.Instance.Access<uTeamInfo>( requestList,
													 ( res ) =>
		{
			this.applyStatus = (UserProfileRelation.eApplyStatusFlgs)this.userProfileRelation.Relation(0);
		},
													 ( e ) =>
		{
		} );
	}

	/// <summary>
	/// Toggles the bookmark on the target. Both branches send the edit together with fresh bookmark
	/// and blacklist lists so cached lists match the server, then Reload redraws the toggle.
	/// </summary>
	private void OnClick_Bookmark()
	{
		bool isOther = false;
		if ( (applyStatus & UserProfileRelation.eApplyStatusFlgs.SELF_PRORILE) == 0 )
		{
			isOther = true;
		}
		if( !isOther )
		{
			UIDialogMsg.ShowDialog(string.Empty, "自分のプロフィールは\nブックマークできません", UIDialog.CommandType.OK, (r) =>
			{
			});
			return;
		}

		// The lookup result is only logged and does not change the flow.
		var objDg = UnityEngine.GameObject.Find("UIDialogSocialBookMarkMenu");
		if(null != objDg)
		{
			LogHelper.Log("find UIDialogSocialBookMarkMenu");
		}

		//すでにブックマーク済み
		if( profile.isBookMark > 0 )
		{
			List<APIRequestBase> alreadyBmList = new List<APIRequestBase>();
			APIRequestUserBookMarkEdit request = new APIRequestUserBookMarkEdit();
			request.targetUserId = masterDataManager.profileWork.TargetUserId;
			request.delete = 1;
			alreadyBmList.Add( request );
			alreadyBmList.Add( new APIRequestUserBookMarkList() );
			alreadyBmList.Add( new APIRequestUserBlackListList() );
			APIAgent.Instance.Access<APIResponseBase>( alreadyBmList,
													   (res) =>
			{
				UISupporter.ReqSocialMsg("BOOKMARK_DELETE_SUCCESS", Reload);
			},( e ) =>
			{
			}, true );
		}
		else
		{
			//登録数超えてないか
			uUserBookmarkList bookMarkList = masterDataManager.Instance.UserBookmarkList;

			// Adding is refused once the count has reached the limit, e.g. with a limit of 30 and
			// 30 bookmarks the upper-limit message is shown and nothing is sent.
			if( bookMarkList.bookMarkLimit <= bookMarkList.bookMarkList.Count )
			{
				UISupporter.ReqSocialMsg("BOOKMARK_UPPER", null);
				return;
			}
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestUserBookMarkEdit request = new APIRequestUserBookMarkEdit();
			request.targetUserId = masterDataManager.profileWork.TargetUserId;
			request.delete = 0;
			requestList.Add( request );
			requestList.Add( new APIRequestUserBookMarkList() );
			requestList.Add( new APIRequestUserBlackListList() );
			APIAgent.Instance.Access<APIResponseBase>( requestList,
														 (res) =>
			{
				UISupporter.ReqSocialMsg("BOOKMARK_SUCCESS", Reload, null, profile.userData.nickname);
			},( e ) =>
			{
			}, true );
		}
	}

	private void OnClick_Chat()
	{
		UIDialogProfileMessageSend dialog = RsGUIManager.ReqDialog<UIDialogProfileMessageSend>("Profile/UIDialogProfileMessageSend");
		// After the send dialog reports a written message, only the message previews are
		// refreshed, not the whole profile.
		dialog.OnWrittenMessage += this.ApiAccessForUserMessage;
	}

	/// <summary>
	/// Sends a yale only when the relation flags allow it. On success isGreet is cleared,
	/// applyStatus is recomputed and the viewer's daily greet counter on the my page data is
	/// reduced by one.
	/// </summary>
	private void OnClick_SendYale( UICompactToggle _v )
	{
		if( (applyStatus & UserProfileRelation.eApplyStatusFlgs.CAN_SEND_YALE) != 0 )
		{
			APIRequestUserAreSend request = new APIRequestUserAreSend();
			request.targetUserId = this.viewUserProfileSummary.UserProfile.userData.userId;
			APIAgent.Instance.Access<APIResponseBase>( request,
													   (res) =>
			{
				profile.isGreet = 0;
				applyStatus = (UserProfileRelation.eApplyStatusFlgs)this.userProfileRelation.Relation(0);
				--masterDataManager.Instance.Mypage.userInfo.todayGreetCnt;
				UIDialogMsg.ShowDialog(string.Empty, "エールを送りました", UIDialog.CommandType.OK, (r) =>
				{
				});
			},( e ) =>
			{
			} );
		}
		else
		{
			UIDialogMsg.ShowDialog(string.Empty, "エールを送れません", UIDialog.CommandType.OK, (r) =>
			{
			});
		}
	}

	private void OnClick_GuildInfo()
	{
		// Only a user in a guild has a guild profile to open; this dialog is removed before the
		// guild dialog is requested.
		if ((this.applyStatus & (UserProfileRelation.eApplyStatusFlgs.BELONG_GUILD)) != 0)
		{
			masterDataManager.guildWork.IsVisitLeave = true;
			masterDataManager.guildWork.GuildData.teamId = masterDataManager.Instance.UserProfile.teamData.teamId;
			RsGUIManager.RemoveDialog(this);
			RsGUIManager.ReqDialog( "Guild/UIDialogGuildProfile");
		}
	}

	/// <summary>
	/// fフレンドボタン
	/// </summary>
	public void SetFriendButton(uUserProfile.FriendStatus _status)
	{
		// The bonus banner is hidden first so it only stays visible when the stranger case below
		// turns it on again.
		bannerCrystalBonus.SetActive(false);
		if ( profile != null )
		{
			this.profile.friendStatus = _status;

			switch ( profile.friendStatus )
			{
				// フレンド済
				case uUserProfile.FriendStatus.Friend:
				case uUserProfile.FriendStatus.NO_APPLICATION_APPROVAL:
					this.toggleFriendButton.indexValue = 0;
					break;
				// フレンド数満杯
				case uUserProfile.FriendStatus.NO_FREE_FRIEND_MY:
				case uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR:
				case uUserProfile.FriendStatus.NO_APPLICATION:
					this.toggleFriendButton.indexValue = 3;
					break;
				// 友達じゃない
				case uUserProfile.FriendStatus.Stranger:
					this.toggleFriendButton.indexValue = 4;
					// ルーキーフレ申キャン
					if( this.isRookieBonusCampaign )
					{
						// The banner appears only while the campaign runs, the viewer can still
						// earn its reward and no campaign request has been sent to this user.
						if ( this.canGetCampaignReward && !profile.isFriendApplicationCampaign )
						{
							bannerCrystalBonus.SetActive(true);
						}
					}
					break;
				// 申請中
				case uUserProfile.FriendStatus.Applying:
					this.toggleFriendButton.indexValue = 1;
					break;
				// 申請を受けている
				case uUserProfile.FriendStatus.Applied:
					this.toggleFriendButton.indexValue = 2;
					break;
			}
		}

		//ブラックリスト
		if( profile.isBlackList != 0 )
		{
			LogHelper.Log("========black list user");
			this.toggleFriendButton.indexValue = 3;
		}
	}
	/// <summary>
	/// ルーキー用にフレンド申請を行ったときの報酬表示
	/// </summary>
	private IEnumerator OpenFriendRequestReward()
	{
		UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward");
		dialog.DirectTitle = "ルーキーへフレンド申請\nキャンペーン報酬";
		dialog.SetRewardData(masterDataManager.Instance.UserFriendCampaignApplication.rewardList[0]);
		yield break;
	}

	/// <summary>
	/// After the OK, the button is reset to the stranger state locally instead of refetching.
	/// </summary>
	private void FriendBreakSuccess()
	{
		UIDialogMsg.ShowDialog(string.Empty, "フレンドを解除しました", UIDialog.CommandType.OK
		, ( r ) =>
		{
			SetFriendButton(uUserProfile.FriendStatus.Stranger);
		});
	}

	/// <summary>
	/// State 0 means the button showed a friend, so the tap is a removal: the friend list is
	/// refetched to confirm the friendship still exists before asking. Any other state refetches
	/// friend info and the profile so FriendButton decides from the server's current status, not
	/// the one drawn earlier.
	/// </summary>
	private void OnClick_FriendButton()
	{
		//既に友達になっている場合、友達リストを再取得
		if( this.toggleFriendButton.indexValue == 0 )
		{
			var requestList = new List<APIRequestBase>();
			requestList.Add( new APIRequestFriendList() );
			APIAgent.Instance.Access<uFriendList>( requestList,
			  (res) =>
				{
					if( !IsExistFriend( masterDataManager.profileWork.TargetUserId ) )
					{
						// The friendship was already gone on the server; the message is followed
						// by Reload so the button catches up.
						UISupporter.ReqSocialMsg("FRIEND_LIST_DELETE_ALREADY", Reload);
						return;
					}
					UISupporter.ReqSocialMsg("FRIEND_LIST_DELETE_SUCCESS", 
						()=> { DeleteFriend(); }
					, null, this.viewUserProfileSummary.UserProfile.userData.nickname);
				},
			  ( e ) =>
				{
				});
		}
		//アプリケーションか認証ステータスのユーザー情報を取得
		else
		{
			var requestList = new List<APIRequestBase>();
			{
				var request = new APIRequestFriendInfo();
				request.targetUserId = masterDataManager.profileWork.TargetUserId;
				requestList.Add( request );
			}
			{
				var request = new APIRequestUserProfile();
				request.targetUserId = masterDataManager.profileWork.TargetUserId;
				requestList.Add( request );
			}
			requestList.Add( new APIRequestFriendList() );
			APIAgent.Instance.Access<uFriendInfo>( requestList,
			  (res) =>
			{
				profile = masterDataManager.Instance.UserProfile;
				FriendButton();
			},
			  ( e ) =>
				{
				});
		}
	}

	/// <summary>
	/// Checks the friend list a second time just before removing, because the confirmation dialog
	/// may stay open while the friendship changes elsewhere. The break request carries list and
	/// info refreshes so the cached friend data is current before Reload.
	/// </summary>
	private void DeleteFriend()
	{
		var checkList = new List<APIRequestBase>();
		checkList.Add( new APIRequestFriendList() );
		APIAgent.Instance.Access<uFriendList>( checkList,
												 ( res ) =>
		{
			if( !IsExistFriend( masterDataManager.profileWork.TargetUserId ) )
			{
				masterDataManager.profileWork.isChangeStatus = true;
				UISupporter.ReqSocialMsg("FRIEND_LIST_DELETE_DIALOG_ALREADY", Reload);
				return;
			}

			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestFriendBreak request2 = new APIRequestFriendBreak();
			request2.targetUserId = masterDataManager.profileWork.TargetUserId;
			requestList.Add( request2 );
			requestList.Add( new APIRequestFriendList() );
			requestList.Add( new APIRequestFriendInfo() );
			APIAgent.Instance.Access<APIResponseBase>( requestList,
				(res2) =>
				{
					UISupporter.ReqSocialMsg("FRIEND_LIST_DELETE_DIALOG_SUCCESS", ()=> 
					{
						masterDataManager.profileWork.isChangeStatus = true;
						Reload();
					});
				},
			  ( e ) =>
				{
				} );
		},( e ) =>
		{
		} );
	}

	/// <summary>
	/// Acts on the status just refreshed by OnClick_FriendButton. Each case either explains why
	/// nothing can be done or starts the matching flow: cancel a sent request, answer a received
	/// one, or send a new one.
	/// </summary>
	private void FriendButton()
	{
		if ( profile != null )
		{
			switch ( profile.friendStatus )
			{
				// 自分の友達申請コマンドの上限数 (フレンド + 申請数で判定)
				case uUserProfile.FriendStatus.NO_FREE_FRIEND_MY:
					uFriendList list = masterDataManager.Instance.UserFriendList;
					// The own limit counts friends and pending requests together. With a maximum
					// of 50 and 50 friends the friend limit message is shown; with 45 friends the
					// limit was reached through pending requests, so the request limit message is
					// shown instead.
					if( list.friendMaxCount == list.friendCount )
					{
						UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_OWN");
					}
					else
					{
						UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_APPLY_OWN");
					}
					break;

				// 対象の友達申請コマンドの上限数(フレンド + 申請数で判定)
				case uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR:
					uFriendInfoData info = masterDataManager.Instance.UserFriendInfo.friendInfo;
					if( info.friendMaxCount == info.friendCount )
					{
						UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_TARGET");
					}
					else
					{
						UISupporter.ReqSocialMsg("PROFILE_FRIEND_UPPER_APPLY_TARGET");
					}
					break;

				// 友達申請中
				case uUserProfile.FriendStatus.Applying:
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_NOW_APPLY_OWN", 
						() =>
						{
						var requestList = new List<APIRequestBase>();
						requestList.Add( new APIRequestFriendApplicationList() );
						requestList.Add( new APIRequestFriendList() );
						APIAgent.Instance.Access<uFriendList>( requestList,
						 ( res1 ) =>
						{
							// 取得した情報から、申請を受けたリストに本人が居たら
							int targetUserId = masterDataManager.profileWork.TargetUserId;
							if( IsExistApply( targetUserId ) )
							{
								List<APIRequestBase> cancelRequestList = new List<APIRequestBase>();
								APIRequestFriendApplicationCancel reqAplCan = new APIRequestFriendApplicationCancel()
								{
									targetUserId = new List<object> { targetUserId },
								};
								cancelRequestList.Add( reqAplCan );
								cancelRequestList.Add( new APIRequestFriendApplicationList() );
								cancelRequestList.Add( new APIRequestFriendList() );
								cancelRequestList.Add( new APIRequestFriendInfo() );
								APIAgent.Instance.Access<uFriendInfo>( cancelRequestList,
								(res) =>
								{
									// A response can succeed at transport level yet carry an error
									// key; then the result is only logged and the view reloaded.
									if(null == res.errorListKey)
									{
										UISupporter.ReqSocialMsg("APPLY_LIST_DIALOG_CANCEL_SUCCESS", ()=>
										{
											masterDataManager.profileWork.isChangeStatus = true;
											Reload();
										});										
									}
									else
									{
										LogHelper.Log( "dev_log @@@@@ errorListKey : " + res.errorListKey );
										Reload();
										return;
									}
								},
								( e ) =>
								{
								} );
							}
							else
							{
								if( IsExistFriend( targetUserId ) )
								{
									UISupporter.ReqSocialMsg("APPLY_LIST_DIALOG_CANCEL_ALREADY_ACCEPT", Reload);
								}
								else
								{
									UISupporter.ReqSocialMsg("APPLY_LIST_DIALOG_CANCEL_ALREADY_REFUSE", Reload);
								}
							}
						},
						 ( e ) =>
						{
						} );
						}
					);
					break;

				// Answering a received request is left to the approval dialog; its callback marks
				// the status as changed and reloads.
				case uUserProfile.FriendStatus.Applied:
					var dialog = RsGUIManager.ReqDialog<UIDialogFriendApprovalConfirm>("Others/UIDialogFriendApprovalConfirm", true, (r) => { });
					dialog.Callback = 
						()=>
						{
							masterDataManager.profileWork.isChangeStatus = true;
							Reload();
						};
					break;
				case uUserProfile.FriendStatus.Friend:
				case uUserProfile.FriendStatus.NO_APPLICATION_APPROVAL:
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_ALREADY", Reload);
					break;

				case uUserProfile.FriendStatus.Stranger:
					// The server says stranger but the button still showed a received request
					// (state 2), so the other user withdrew it; the message and a reload are shown
					// instead of sending a request.
					if(toggleFriendButton.indexValue == 2)
					{
						UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_CANCEL_TARGET", Reload);
					}
					else
					{
						// After the confirmation, the profile and friend info are fetched again
						// and ShowFrientApplyDialog decides from that fresh status, since the
						// target's limits may have changed while the dialog was open.
						UISupporter.ReqSocialMsg("PROFILE_FRIEND_SUCCESS", 
							()=>
							{
								var requestList = new List<APIRequestBase>();
								{
									var request = new APIRequestFriendInfo();
									request.targetUserId = masterDataManager.profileWork.TargetUserId;
									requestList.Add( request );
								}
								{
									var request = new APIRequestUserProfile();
									request.targetUserId = masterDataManager.profileWork.TargetUserId;
									request.visit = DisableVisitFlg ? 0 : 1;
									requestList.Add( request );
								}
								APIAgent.Instance.Access<uFriendInfo>( requestList,
								  (res) =>
								{
									profile = masterDataManager.Instance.UserProfile;
									ShowFrientApplyDialog();
								},
								  ( e ) =>
									{
									} );
							}, null, this.profile.userData.nickname
						);
					}
					
					break;
			}
		}
	}

	/// <summary>
	/// 「承認待ち」ボタン
	/// </summary>
	private void CheckUnApprovedOk()
	{
		// サーバから承認待ちリストを再取得して、指定のユーザが其処に居なかったら
		if( !IsExistUnAproved( masterDataManager.profileWork.TargetUserId ) )
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_CANCEL_TARGET", Reload);
			return;
		}

		uFriendList list = masterDataManager.Instance.UserFriendList;
		if( list.friendMaxCount == list.friendCount )
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_OWN", Reload);
			return;
		}
		uFriendInfoData info = masterDataManager.Instance.UserFriendInfo.friendInfo;
		if( info.friendMaxCount <= info.friendCount )
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_TARGET", Reload);
			return;
		}
		// The target's total of friends, sent and unapproved requests may not pass its maximum,
		// e.g. max 50 with 40 friends, 6 sent and 5 unapproved gives 51 and the request is
		// refused.
		if( info.friendMaxCount < ( info.friendCount + info.friendApplicationCount + info.friendUnapprovedCount ) )
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_UPPER_APPLY_TARGET", Reload);
			return;
		}

		var requestList = new List<APIRequestBase>();
		requestList.Add( new APIRequestFriendUnaprovedList() );
		requestList.Add( new APIRequestFriendList() );
		{
			var request = new APIRequestFriendInfo();
			request.targetUserId = masterDataManager.profileWork.TargetUserId;
			requestList.Add( request );
		}
		APIAgent.Instance.Access<uFriendList>( requestList,
		  ( res ) =>
		{
			CheckUnApprovedOk2();
		},
		  ( e ) =>
			{
			} );
	}

	/// <summary>
	/// Repeats the checks of CheckUnApprovedOk with dialog message keys on the freshly fetched
	/// data, then accepts the request with decide = 1.
	/// </summary>
	private void CheckUnApprovedOk2()
	{
		if( !IsExistUnAproved( masterDataManager.profileWork.TargetUserId ) )
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_CANCEL_TARGET", Reload);
			return;
		}

		uFriendList list = masterDataManager.Instance.UserFriendList;
		if( list.friendMaxCount == list.friendCount )
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_OWN", Reload);
			return;
		}

		uFriendInfoData info = masterDataManager.Instance.UserFriendInfo.friendInfo;
		if( info.friendMaxCount <= info.friendCount )
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_TARGET", Reload);
			return;
		}

		if( info.friendMaxCount < ( info.friendCount + info.friendApplicationCount + info.friendUnapprovedCount ) )
		{
			UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_APPLY_TARGET", Reload);
			return;
		}

		var requestList = new List<APIRequestBase>();
		APIRequestFriendApplicationDecision request = new APIRequestFriendApplicationDecision()
		{
			targetUserId = new List<object> { masterDataManager.profileWork.TargetUserId },
			decide = 1,
		};
		requestList.Add( request );
		requestList.Add( new APIRequestFriendList() );
		requestList.Add( new APIRequestFriendInfo() );
		APIAgent.Instance.Access<uFriendInfo>( requestList,
												( res ) =>
		{
			if(null == res.errorListKey)
			{
				UISupporter.ReqSocialMsg("APPLY_WAITING_FRIEND_APPLY_DIALOG_SUCCESS",()=>
				{
					// The accepted request no longer counts as news, so the my page badge counter
					// for friend requests drops by one before the reload.
					masterDataManager.Instance.Mypage.userNewsCountList.friendApplication--;
					Reload();
				});
			}
			else
			{
				LogHelper.Log( "dev_log @@@@@ errorListKey : " + res.errorListKey );
				Reload();
				return;
			}
		},
												( e ) =>
		{
		} );
	}

	/// <summary>
	/// Called with freshly fetched data after the player confirmed a friend request. Limit cases
	/// only show messages; the stranger case sends the request.
	/// </summary>
	private void ShowFrientApplyDialog()
	{
		switch ( profile.friendStatus )
		{
			// 自分の友達申請コマンドの上限数
			case uUserProfile.FriendStatus.NO_FREE_FRIEND_MY:
				uFriendList list = masterDataManager.Instance.UserFriendList;
				if( list.friendMaxCount == list.friendCount )
				{
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_OWN");
				}
				else
				{
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_APPLY_OWN");
				}
				break;

			case uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR:
				// 対象の友達申請コマンドの上限数
				uFriendInfoData info = masterDataManager.Instance.UserFriendInfo.friendInfo;
				if( info.friendMaxCount == info.friendCount )
				{
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_TARGET", Reload);
				}
				else
				{
					UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_APPLY_TARGET", Reload);
				}
				break;

			case uUserProfile.FriendStatus.Applied:
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_NOW_APPLY_TARGET", Reload);
				break;

			case uUserProfile.FriendStatus.Stranger:
				List<APIRequestBase> requestList = new List<APIRequestBase>();

				// フレンド申請APIを投げる
				if (this.isRookieBonusCampaign)
				{
					APIRequestFriendCampaignApplication requestFriendCampaignApply = new APIRequestFriendCampaignApplication();
					requestFriendCampaignApply.targetUserId = masterDataManager.profileWork.TargetUserId;
					requestList.Add(requestFriendCampaignApply);
					requestList.Add(new APIRequestFriendCampaignApplicationLimit());
					requestList.Add(new APIRequestFriendCampaignApplicationCount());
					requestList.Add(new APIRequestFriendList());
					requestList.Add(new APIRequestFriendInfo());
					requestList.Add(new APIRequestFriendApproveInfo());

					APIAgent.Instance.Access<uFriendCampaignApplication>(requestList,
					  (res) =>
					  {
						  masterDataManager.profileWork.isRookieFriendApply = true;
						  UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_SUCCESS",()=>
						  {
							  if (
								  masterDataManager.Instance.UserFriendCampaignApplication != null
								  && masterDataManager.Instance.UserFriendCampaignApplication.rewardList != null
								  && masterDataManager.Instance.UserFriendCampaignApplication.rewardList.Count > 0
							  )
							  {
								  // The reward dialog is only opened when the campaign data came
								  // back with at least one reward, because OpenFriendRequestReward
								  // reads the first entry.
								  RsUtil.StartCoroutineSafe(this, this.OpenFriendRequestReward());
							  }
							  Reload();
						  });
						  
					  },
					  (e) =>
					  {
						  // The campaign error path hides the forefront barrier; the plain request
						  // path has no error handling.
						  RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
					  });
				}
				else
				{
					APIRequestFriendApplication requestFriendApply = new APIRequestFriendApplication();
					requestFriendApply.targetUserId = masterDataManager.profileWork.TargetUserId;
					requestList.Add(requestFriendApply);
					requestList.Add(new APIRequestFriendList());
					requestList.Add(new APIRequestFriendInfo());
					APIAgent.Instance.Access<APIResponseFriendApplication>(requestList,
					  (res) =>
					  {
						  if (null == res.errorListKey)
						  {
							  masterDataManager.profileWork.isFriendApply = true;
							  UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_SUCCESS", ()=>
							  {
								  // The button is set to the sent state immediately so it is
								  // correct before the reload finishes.
								  SetFriendButton(uUserProfile.FriendStatus.Applying);
								  masterDataManager.profileWork.isChangeStatus = true;
								  Reload();
							  });
							  
						  }
						  else
						  {
							  LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
							  Reload();
							  return;
						  }
					  },
					  (e) =>
					  {
					  });
				}
				break;
		}
	}

	/// <summary>
	/// ギルドに誘う設定
	/// </summary>
	public void SetInviteGuildButton()
	{
		// 一時所属ギルドがあり is_guild_scout フラグが 0 で
		if (masterDataManager.Instance.UserStatus.playerInfo.teamId != 0)
		{
			// (自分が管理者なら)
			if (masterDataManager.Instance.UserTeamInfo.IsUserGuildMasterOrSubGuildMaster(masterDataManager.Instance.UserStatus.playerInfo.userId))
			{
				// 相手が can_guild_invite == 1 であれば
				if ((this.applyStatus & UserProfileRelation.eApplyStatusFlgs.CAN_INVITE_GUILD) != 0)
				{
					if ((this.applyStatus & UserProfileRelation.eApplyStatusFlgs.GUILD_SELFTEAM_LIMIT) != 0)
					{
						this.toggleGuildInvite.indexValue = 3;	// 満員
					}
					else
					{
						this.toggleGuildInvite.indexValue = 0;	// 有効
					}
				}
				else
				{
					if ((this.applyStatus & UserProfileRelation.eApplyStatusFlgs.GUILD_SELF_TEAM) != 0)
					{
						this.toggleGuildInvite.indexValue = 2; // グレー
					}
					else if ((this.applyStatus & UserProfileRelation.eApplyStatusFlgs.GUILD_ISAPPLYING) != 0)
					{
						this.toggleGuildInvite.indexValue = 1;	// 承認待ち
					}
					else
					{
						this.toggleGuildInvite.indexValue = 3;	// 満員
					}
				}
			}
			else
			{
				if ((this.applyStatus & UserProfileRelation.eApplyStatusFlgs.CAN_INVITE_GUILD) != 0)
				{
					this.toggleGuildInvite.indexValue = 3;	// 満員
				}
				else
				{
					if ((this.applyStatus & UserProfileRelation.eApplyStatusFlgs.GUILD_SELF_TEAM) != 0)
					{
						this.toggleGuildInvite.indexValue = 2;	// グレー
					}
					else
					{
						this.toggleGuildInvite.indexValue = 3;	// 満員
					}
				}
			}
		}
		else
		{
			// all off
			this.toggleGuildInvite.indexValue = 3;	// 満員
		}
	}
	
	/// <summary>
	/// ギルドに誘う押下
	/// </summary>
	private void OnClick_GuildInvite()
	{
		if ( this.toggleGuildInvite.indexValue == 0 )
		{
			RsUtil.StartCoroutineSafe( this, this.co_GuildInviteSet() );
		}
		else if( this.toggleGuildInvite.indexValue == 1 )
		{
			RsUtil.StartCoroutineSafe( this, this.co_ScoutCancelSet() );
		}
		else
		{
			string msg = string.Empty;
			if ((this.applyStatus & UserProfileRelation.eApplyStatusFlgs.GUILD_SELF_NO_TEAM) != 0)
			{
				msg = "ギルド無所属のため、\nスカウトできません";
				UIDialogMsg.ShowDialog(string.Empty, msg, UIDialog.CommandType.OK, (r) =>
				{
				});
				return;
			}
			else if ((this.applyStatus & UserProfileRelation.eApplyStatusFlgs.GUILD_SELF_TEAM) != 0)
			{
				msg = "同じギルドに所属しているため、\nスカウトできません";
				UIDialogMsg.ShowDialog(string.Empty, msg, UIDialog.CommandType.OK, (r) =>
				{
				});
				return;
			}

			RsUtil.StartCoroutineSafe( this, this.co_GuildInviteSet() );
		}
	}

	/// <summary>
	/// スカウト登録できるかのチェックAPI
	/// </summary>
	/// <returns></returns>
	private IEnumerator CheckTeamSolicitationRegisterAPI() {

    	UISupporter.ErrorUserName = viewUserProfileSummary.UserProfile.userData.nickname;
    	UISupporter.cb_OkAct = () => {};
		APIRequestTeamSolicitationRegister request = new APIRequestTeamSolicitationRegister();
		request.teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		request.targetUserId = this.viewUserProfileSummary.UserProfile.userData.userId;
		request.check = 1;
		yield return APIAgent.Instance.AccessHidden<APIResponseTeamSolicitationRegister>(
			request,
			(res) =>
			{
				if (null == res.errorListKey)
				{
					// 正常（エラーなし）
					this.m_isNoError = false;
				}
				else
				{
					LogHelper.Log( "dev_log @@@@@ errorListKey : " + res.errorListKey );
				}
			},
			(e) =>
			{
			}
			);
	}

	/// <summary>
	/// スカウトする設定
	/// </summary>
	private IEnumerator co_GuildInviteSet()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		this.m_isNoError = true;
		yield return RsUtil.StartCoroutineSafe( this, this.CheckTeamSolicitationRegisterAPI() );
		if (!this.m_isNoError)
		{
			UIDialogMsg _msg = UIDialogMsg.ShowDialog(string.Empty, 
				masterDataManager.Instance.UserProfile.userData.nickname + "さんを\nスカウトしてよろしいですか？"
			, UIDialog.CommandType.YesNo, ( r ) =>
			{
				if ( r == RsCommandValue.OK)
				{
					// The real request has no check field, so it registers the scout.
					APIRequestTeamSolicitationRegister request = new APIRequestTeamSolicitationRegister();
					request.teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
					request.targetUserId = this.viewUserProfileSummary.UserProfile.userData.userId;
					APIAgent.Instance.Access<APIResponseTeamSolicitationRegister>( request,
					(res) =>
					{
						if (null == res.errorListKey)
						{
							APIRequestTeamSolicitationMember request2 = new APIRequestTeamSolicitationMember();
							APIAgent.Instance.AccessHidden<uTeamSolicitationMember>( request2,
							(res2) =>
							{
								// After the solicitation member list is refreshed, the flags are
								// updated by hand to pending with the guild limit cleared, and the
								// button is redrawn from them without a full reload.
								applyStatus |= UserProfileRelation.eApplyStatusFlgs.GUILD_ISAPPLYING;
								applyStatus &= ~UserProfileRelation.eApplyStatusFlgs.GUILD_SELFTEAM_LIMIT;
								this.SetInviteGuildButton();
								UIDialogMsg.ShowDialog(string.Empty, "スカウトしました", UIDialog.CommandType.OK, (r2) =>
								{
								});
								masterDataManager.profileWork.isChangeStatus = true;
							},
							(e2) =>
							{
							});
						}
						else
						{
							LogHelper.Log( "dev_log @@@@@ errorListKey : " + res.errorListKey );
						}
					},
					(e) =>
					{
					} );
				}
			} );
			_msg.SetButtons("スカウト\nする", "キャンセル");
		}
		
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	/// <summary>
	/// スカウトキャンセルのチェックAPI
	/// </summary>
	/// <returns></returns>
	private IEnumerator CheckTeamSolicitationCancelAPI()
	{
		APIRequestTeamSolicitationCancel request = new APIRequestTeamSolicitationCancel();
		request.targetUserId = new List<int>();
		request.targetUserId.Add( this.viewUserProfileSummary.UserProfile.userData.userId );
		request.check = 1;
		yield return APIAgent.Instance.AccessHidden<APIResponseBase>( request,
												( res ) =>
		{
			if (null == res.errorListKey)
			{
				// 正常（エラーなし）
				this.m_isNoError = false;
			}
			else
			{
				LogHelper.Log( "dev_log @@@@@ errorListKey : " + res.errorListKey );
			}
		},
												( e ) =>
		{
		} );
	}

	/// <summary>
	/// スカウトキャンセル設定
	/// </summary>
	/// <returns></returns>
	private IEnumerator co_ScoutCancelSet()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		this.m_isNoError = true;
		yield return RsUtil.StartCoroutineSafe( this, this.CheckTeamSolicitationCancelAPI() );
		if (!this.m_isNoError)
		{
			string targetUserName = this.viewUserProfileSummary.UserProfile.userData.nickname;

			UIDialogMsg _msg = UIDialogMsg.ShowDialog(string.Empty, targetUserName + "さんの\nスカウトを取下げてもよろしいですか？", UIDialog.CommandType.YesNo, ( r ) =>
			{
				if ( r == RsCommandValue.OK)
				{
					APIRequestTeamSolicitationCancel request = new APIRequestTeamSolicitationCancel();
					request.targetUserId = new List<int>();
					request.targetUserId.Add( this.viewUserProfileSummary.UserProfile.userData.userId );
					APIAgent.Instance.Access<APIResponseBase>( request,
					(res) =>
					{
						if (null == res.errorListKey)
						{
							this.cbSuccessForSolicitationCancel();
						}
						else
						{
							LogHelper.Log( "dev_log @@@@@ errorListKey : " + res.errorListKey );
						}
					},
					(e) =>
					{
						this.cbErrorForSolicitationCancel();
					});
				}
			} );
			_msg.SetButtons("取下げる", "キャンセル");
		}
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	/// <summary>
	/// スカウト取下げが成功したときの処理
	/// </summary>
	private void cbSuccessForSolicitationCancel()
	{
		// スカウト中フラグを削除
		applyStatus &= ~UserProfileRelation.eApplyStatusFlgs.GUILD_ISAPPLYING;
		// スカウト出せるフラグを追加
		this.applyStatus |= UserProfileRelation.eApplyStatusFlgs.CAN_INVITE_GUILD;
		// 表示を更新
		this.SetInviteGuildButton();

		UIDialogMsg.ShowDialog(string.Empty, "スカウトを取下げました", UIDialog.CommandType.OK, (r) =>
		{
		});
		masterDataManager.profileWork.isChangeStatus = true;
	}

	/// <summary>
	/// スカウト取下げが失敗したときの処理
	/// </summary>
	private void cbErrorForSolicitationCancel()
	{
		// 失敗したときはサクセスが呼ばれないので、特に何もしない。
	}

	/// <summary>
	/// ギルド勧誘時の最終チェック
	/// </summary>
	/// <returns></returns>
	private IEnumerator co_GuildInviteConfirm()
	{
		yield return RsUtil.StartCoroutineSafe( this, this.co_CheckTeamData2() );

		if (this.m_dialogMsg != string.Empty)
		{
			UIDialogMsg.ShowDialog(string.Empty, this.m_dialogMsg, UIDialog.CommandType.OK, this.m_callback, false, UIScreen.Tag.Impotant);
			yield break;
		}

		APIRequestTeamSolicitationRegister request = new APIRequestTeamSolicitationRegister();
		request.targetUserId = this.viewUserProfileSummary.UserProfile.userData.userId;
		APIAgent.Instance.Access<APIResponseTeamSolicitationRegister>( request,
		(res) =>
		{
			if (res.result == 1)
			{
				APIRequestTeamSolicitationMember request2 = new APIRequestTeamSolicitationMember();
				APIAgent.Instance.AccessHidden<uTeamSolicitationMember>( request2,
				(res2) =>
				{
					applyStatus |= UserProfileRelation.eApplyStatusFlgs.GUILD_ISAPPLYING;
					applyStatus &= ~UserProfileRelation.eApplyStatusFlgs.GUILD_SELFTEAM_LIMIT;
					this.SetInviteGuildButton();
					UIDialogMsg.ShowDialog(string.Empty, "スカウトしました", UIDialog.CommandType.OK, (r) =>
					{
					});
					masterDataManager.profileWork.isChangeStatus = true;
				},
				(e2) =>
				{
				});
			}
		},
		(e) =>
		{
		} );
	}
	/// <summary>
	/// Reloads team info, then fills m_dialogMsg with the first failing check. Each check runs only
	/// while the message is still empty, so the earliest failure wins and later checks never
	/// overwrite it.
	/// </summary>
	private IEnumerator co_CheckTeamData2()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return RsUtil.StartCoroutineSafe( this, this.ReloadTeamInfo() );

		this.m_dialogMsg = string.Empty;
		this.m_callback = null;

		int userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		int teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		uTeamInfo userTeamInfo = masterDataManager.Instance.UserTeamInfo;

		if (this.m_dialogMsg == string.Empty && teamId == 0)
		{
			this.m_dialogMsg = "ギルドに所属していません\nホーム画面に戻ります";
			this.m_callback = (r) =>
			{
				masterDataManager.guildWork.IsBackMypage = true;
				UISupporter.ReqScreenMyPage();
			};
		}
		// This check also shields the admin check at the end: if the team info is missing the
		// message is already set, so userTeamInfo is never dereferenced there.
		if (this.m_dialogMsg == string.Empty && masterDataManager.Instance.UserTeamInfo == null)
		{
			this.m_dialogMsg = "ギルドに所属していません\nホーム画面に戻ります";
			this.m_callback = (r) =>
			{
				masterDataManager.guildWork.IsBackMypage = true;
				UISupporter.ReqScreenMyPage();
			};
		}
		if (this.m_dialogMsg == string.Empty && RsUtil.HasFlag(this.applyStatus, UserProfileRelation.eApplyStatusFlgs.GUILD_SELFTEAM_LIMIT))
		{
			this.m_dialogMsg = "ギルドメンバーが定員に達しているため\nこれ以上スカウトは出せません";
		}

		// The scout count is read from guildWork.TeamInfo and compared against its maximum, e.g. 5
		// of 5 used blocks any further scout.
		if (this.m_dialogMsg == string.Empty && userTeamInfo != null && masterDataManager.guildWork.TeamInfo.solicitationCnt >= masterDataManager.guildWork.TeamInfo.solicitationCntMax)
		{
			this.m_dialogMsg = "スカウト可能上限数に達しているため\nこれ以上スカウトは出せません";
		}
		else if (this.m_dialogMsg == string.Empty && RsUtil.HasFlag(this.applyStatus, UserProfileRelation.eApplyStatusFlgs.GUILD_ISAPPLYING))
		{
			this.m_dialogMsg = masterDataManager.Instance.UserProfile.userData.nickname + "さんは\nすでにスカウト中です";
		}
		else if (this.m_dialogMsg == string.Empty)
		{
			// ギルドバトル前後の場合、中身消す
			uGuildbattleEntryInfo entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
			if( entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS ||
			    entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING ||
			    entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.DURING_MATCHING )
			{
				this.m_dialogMsg = string.Empty;
			}
		}

		
		if (this.m_dialogMsg == string.Empty && RsUtil.HasFlag(this.applyStatus, UserProfileRelation.eApplyStatusFlgs.GUILD_TARGET_ADMIN))
		{
			this.m_dialogMsg = string.Empty;
		}
		// Only the guild master or a sub master may scout; any other member is stopped here.
		if (this.m_dialogMsg == string.Empty && userTeamInfo.IsUserGuildMaster(userId) == false && userTeamInfo.IsUserSubGuildMaster(userId) == false)
		{
			this.m_dialogMsg = "ギルド管理者の権限がないため\n操作できません\n\nギルドマスター・副マスターのみ\n操作可能です";
		}

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	/// <summary>
	/// 位置のリセット用
	/// </summary>
	/// <returns>The layout.</returns>
	private IEnumerator ResetLayout()
	{
		// Hands the current shared profile to the summary view again and then waits two frames.
		viewUserProfileSummary.UserProfile = this.profile;

		yield return null;
		yield return null;
	}

	/// <summary>
	/// Seeds the edit dialog with the current description and, when it closes, shows the
	/// description stored on the player status.
	/// </summary>
	private void OnClick_ChangeComment()
	{
		masterDataManager.profileWork.UserComment = masterDataManager.Instance.UserProfile.userData.description;
		RsGUIManager.ReqDialog("Profile/UIDialogProfileCommentEdit", false, (_v) =>
		{
			this.viewUserProfileSummary.OnUpdateUserComment(masterDataManager.Instance.UserStatus.playerInfo.description);
		});
	}

	private void OnClick_ChangeUserName()
	{
		// Seeds the rename dialog with the current nickname; its Callback shows the new name from
		// the player status.
		masterDataManager.profileWork.UserName = masterDataManager.Instance.UserProfile.userData.nickname;
	    var dialog = RsGUIManager.ReqDialog<UIDialogProfileChangeUserName>("Profile/UIDialogProfileChangeUserName", false, ( _v ) =>
		{
		});
		dialog.Callback = ()=>
		{
            this.viewUserProfileSummary.OnUpdateUserName(masterDataManager.Instance.UserStatus.playerInfo.nickname);
            //更新。しないとたまにおかしい。
            masterDataManager.Instance.IsChangedFaceHeader = true;
		};
	}
	private void OnClick_Siryoukan()
	{
		UIDialogPalaceMuseum dialog = RsGUIManager.ReqDialog<UIDialogPalaceMuseum>( "Palace/UIDialogPalaceMuseum" );
		dialog.targetUserId = masterDataManager.profileWork.TargetUserId;
	}

	/// <summary>
	/// Only the first tap acts, because m_isInput stays set until SetupView runs again.
	/// </summary>
	private void OnClick_Home()
	{
		if (this.m_isInput)
		{
			return;
		}
		this.m_isInput = true;

		if (IsFromQuest && this._callback != null)
		{
			this._callback();
		}

		UISupporter.ReqScreenMyPage();
	}

	/// <summary>
	/// メッセージ受信データ取得処理.
	/// </summary>
	private void PostProcApiAccessMessageList()
	{
		uUserBbs data = masterDataManager.Instance.UserBbs;
		if ((data.receiveList.Count) > 0)
		{
			if (this.labelMessage)
			{
				this.labelMessage.gameObject.SetActive(false);
			}

			int bbsMessageCount = 0;
			foreach (uUserBbsData userBbsData in data.receiveList)
			{

				if (bbsMessageCount < 3)
				{
					this.FootMsgList[bbsMessageCount].gameObject.SetActive(true);
					int avaCardId = (((userBbsData.messageType & 32) != 0) ? 99999 : userBbsData.jobAvatarId);	// 送ったエールはアイコンを丸で出す
					// Each slot has its own branch with a fixed texture index. A lambda capturing
					// bbsMessageCount would read the counter when the icon finishes loading, after
					// it had already been incremented, and would write the icon into the wrong
					// slot.
					if (bbsMessageCount == 0)
					{
						// アイコン画像ロード
						RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(avaCardId,
						(tex2d) =>
						{
							this.textureIconList[0].mainTexture = tex2d;
						});
					}
					else if (bbsMessageCount == 1)
					{
						// アイコン画像ロード
						RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(avaCardId,
						(tex2d) =>
						{
							this.textureIconList[1].mainTexture = tex2d;
						});
					}
					else if (bbsMessageCount == 2)
					{
						// アイコン画像ロード
						RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(avaCardId,
						(tex2d) =>
						{
							this.textureIconList[2].mainTexture = tex2d;
						});
					}

					(this.FootMsgList[bbsMessageCount].transform.FindChild("Label_userName")).GetComponent<UILabel>().text = userBbsData.nickname;
					(this.FootMsgList[bbsMessageCount].transform.FindChild("Label_Message")).GetComponent<UILabel>().text = userBbsData.comment;
					(this.FootMsgList[bbsMessageCount].transform.FindChild("Label_Time")).GetComponent<UILabel>().text = System.DateTime.Parse(userBbsData.createTime).ToString("M/dd H:mm");
					// Old click handlers are cleared first, so a refreshed slot opens only its new sender.
					this.buttonProfList[bbsMessageCount].CallbackOnClick.Clear();
					// The handler is bound by method name with the sender's user id as its
					// argument, so renaming OnClick_ProfileIcon breaks these buttons without a
					// compile error.
					EventDelegate.Add(this.buttonProfList[bbsMessageCount].CallbackOnClick, new EventDelegate(this, "OnClick_ProfileIcon", userBbsData.userId));
					bbsMessageCount++;
				}
			}
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				this.FootMsgList[i].gameObject.SetActive(false);
			}
			if (this.labelMessage)
			{
				this.labelMessage.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// ユーザー掲示板取得APIの作成
	/// </summary>
	/// <returns></returns>
	private APIRequestUserBbs GetUserBBSRequest(eBbsSortType type,int targetUserId)
	{
		APIRequestUserBbs request = new APIRequestUserBbs()
		{
			targetUserId = targetUserId,
			messageType = (int)type,
			noSave = 1
		};
		return request;
	}

	#region 2016 9・1予定の差し込み

	private void OnClick_MessageList()
	{
	}

	/// <summary>
	/// スカウト受け取りボタン
	/// </summary>
	/// <param name="_v"></param>
	private void OnClick_ScoutSetting( UICompositeToggle _v)
	{
		if (this.recruitData != null)
		{
			string msg = string.Empty;
			if (_v.booleanValue)
			{
				msg = "スカウトを拒否にしますか？";
			}
			else
			{
				msg = "スカウト希望を公開中にしますか？";
			}
			UIDialogMsg dialogMsg = UIDialogMsg.ShowDialog(string.Empty, msg, UIDialog.CommandType.YesNo, (r) =>
			{
				if( r == 1)
				{
					APIRequestTeamUserRecruitRegister request = new APIRequestTeamUserRecruitRegister();
					msg = string.Empty;
					request.recruitComment = this.recruitData.recruitComment;
					APIAgent.Instance.Access<APIResponseTeamUserRecruitRegister>( request,
	                	(res) =>
	                	{
							_v.booleanValue = !_v.booleanValue;
							UIDialogMsg.ShowDialog(string.Empty, msg, UIDialog.CommandType.OK, (r1) =>
							{
							});
	            		},
						(e) =>
						{
						});
				}
			});
		}
	}

	/// <summary>
	/// 欄の押下
	/// </summary>
	private void OnClick_PlayDataDetail()
	{
	}

	/// <summary>
	/// MVPランキング開く
	/// </summary>
	private void OnClick_MvpRanking()
	{
		UIDialogWebView.ShowDialog( "週間MVPランキング", "help/HelpView/?helpId=13&isWebViewLaunch=1&id=section07", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,false, false );
	}

	/// <summary>
	/// 資料館を見るボタン in イベント（2017/11)
	/// </summary>
	/// <param name="_v"></param>
	private void OnClick_ToLibrary( UICompositeToggle _v )
	{
		// 非公開の場合
		if (_v.booleanValue == false)
		{
			UIDialogMsg dialog = UIDialogMsg.ShowDialog(string.Empty, "[ff9900]" + profile.userData.nickname +
										"[-]さんの資料館は\n現在非公開です", UIDialog.CommandType.OK, ( r )=>{});
			return;
		}

		UIDialogPalaceMuseum dialogLibrary = RsGUIManager.ReqDialog<UIDialogPalaceMuseum>( "Palace/UIDialogPalaceMuseum" );
		dialogLibrary.targetUserId = masterDataManager.profileWork.TargetUserId;
	}

	private void OnClick_ScoutDetail()
	{
		// The viewer's own profile opens the scout settings editor; another user's opens the
		// read-only scout info with this profile.
		if (masterDataManager.profileWork.TargetUserId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			UIDialogGuildInfoScoutEdit dialog = RsGUIManager.ReqDialog<UIDialogGuildInfoScoutEdit>( "Guild/UIDialogGuildInfoScoutEdit" );
		}
		else
		{
			UIDialogGuildInfoScout dialog = RsGUIManager.ReqDialog<UIDialogGuildInfoScout>( "Guild/UIDialogGuildInfoScout" );
			dialog.TargetUserProfile = this.profile;
		}
	}

	/// <summary>
	/// Replaces this dialog with a profile of the given user. isBackRequest is false here, so the
	/// new dialog's Init appends that user to the history.
	/// </summary>
	private void OnClick_ProfileIcon(int _v)
	{
		RsGUIManager.RemoveDialog(this);

		masterDataManager.profileWork.TargetUserId = _v;
		RsGUIManager.ReqDialog( "Profile/UIDialogCommonProfile" );
	}

	/// <summary>
	/// With two or more history entries the previous one is reopened. Example: history A, B, C
	/// while viewing C opens B and trims the list to A, B. With one entry or none, the dialog
	/// closes normally and the history is dropped so the next profile starts a fresh chain.
	/// </summary>
	public override void OnClick_BackButton()
	{
		if ( null != masterDataManager.profileWork.viewHistory && masterDataManager.profileWork.viewHistory.Count > 1 )
		{
			//ツブす
			RsGUIManager.RemoveDialog(this);

			profileHistory prof = masterDataManager.profileWork.viewHistory[masterDataManager.profileWork.viewHistory.Count - 2 ];
			// Set before requesting the dialog so the reopened profile's Init does not append its
			// user again.
			masterDataManager.profileWork.isBackRequest = true;
			if(prof.historyType == profileHistory.e_historyType.GUILD)
			{
				masterDataManager.guildWork.GuildData.teamId = prof.targetId;
				RsGUIManager.ReqDialog( "Guild/UIDialogGuildProfile");
			}
			else
			{
				masterDataManager.profileWork.TargetUserId = prof.targetId;
				RsGUIManager.ReqDialog( "Profile/UIDialogCommonProfile");
			}

			// The last entry is the profile being left; removing it keeps the list ending at the
			// profile now shown.
			masterDataManager.profileWork.viewHistory.RemoveAt( masterDataManager.profileWork.viewHistory.Count - 1 );
		}
		else
		{
			base.OnClick_BackButton();
			//見てきた履歴を削除。
			if( masterDataManager.profileWork.viewHistory != null )
			{
				masterDataManager.profileWork.viewHistory.Clear();
				masterDataManager.profileWork.viewHistory = null;
			}
		}
	}

	/// <summary>
	/// Closes all stacked dialogs, keeping the guild information top dialog when it exists, and
	/// drops the history so the next profile opens as the first in a new chain.
	/// </summary>
	public void OnClick_RemoveDialogAll( )
	{
		//処理少ないから取ってくる。
		var objDg = UnityEngine.GameObject.Find("Guild/UIDialogGuildInformationTop");
		if(null != objDg)
		{
			UIDialog dg = objDg.GetComponent<UIDialog>();
			RsGUIManager.RemoveOtherDialogAll(dg, true,null,false);
		}
		else
		{
			RsGUIManager.RemoveDialogAll( true, null, false );
		}

		//見てきた履歴を削除。
		if( masterDataManager.profileWork.viewHistory != null )
		{
			masterDataManager.profileWork.viewHistory.Clear();
			masterDataManager.profileWork.viewHistory = null;
		}
	}

	private void OnClick_PushSendCommentEdit()
	{
		// Same rule as the push button state in SetupView: not self, and either a friend or in the
		// viewer's guild. The message below names the first rule that failed.
		bool flag = true;
		if( (applyStatus & UserProfileRelation.eApplyStatusFlgs.SELF_PRORILE) != 0 )
		{
			flag = false;
		}
		if( (applyStatus & UserProfileRelation.eApplyStatusFlgs.IS_FRIEND) == 0 && !CheckGuildMember() )
		{
			flag = false;
		}

		if( flag == false )
		{
			if( (applyStatus & UserProfileRelation.eApplyStatusFlgs.SELF_PRORILE) != 0 )
			{
				UIDialogMsg.ShowDialog(string.Empty, "自分にプッシュ通知は\n送信できません", UIDialog.CommandType.OK, (r) => { });
			}
			else if( (applyStatus & UserProfileRelation.eApplyStatusFlgs.IS_FRIEND) == 0 && !CheckGuildMember() )
			{
				UIDialogMsg.ShowDialog(string.Empty, "フレンド・ギルドメンバー以外の\nユーザーにプッシュ通知は\n送信できません", UIDialog.CommandType.OK, (r) => { });
			}
		}
		else
		{
			var dialog = RsGUIManager.ReqDialog<UIDialogPushSendCommentEdit>("Profile/UIDialogPushSendCommentEdit");
			dialog.targetUserId = this.profile.userData.userId;
			// A target without team data is sent with team id 0.
			dialog.targetTeamId = this.profile.teamData != null ? this.profile.teamData.teamId : 0;
			dialog.SendType = UIDialogPushSendCommentEdit.NotificationType.FRIEND;
		}
	}

	// デッキ
	private void OnClick_MainAtk()
	{
		// A card id of 0 or less means no leader card is set, so nothing opens. The viewer's own
		// profile opens the owned card; another user's opens the card by id without icons.
		if(profile.leaderEquipment.leaderAttackCardId > 0)
		{
			var dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail");
			if((applyStatus & UserProfileRelation.eApplyStatusFlgs.SELF_PRORILE) != 0)
			{
				dialog.IsSelf = true;
				dialog.UserCardId = masterDataManager.Instance.UserCardList.AttackLeaderUserCardId;
			}
			else
			{
				dialog.IsUseIcons = false;
				dialog.CardId = profile.leaderEquipment.leaderAttackCardId;
			}
		}
	}
	private void OnClick_MainDef()
	{
		// Same as OnClick_MainAtk for the defense leader card.
		if( profile.leaderEquipment.leaderDefenseCardId > 0 )
		{
			var dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail");
			if((applyStatus & UserProfileRelation.eApplyStatusFlgs.SELF_PRORILE) != 0)
			{
				dialog.IsSelf = true;
				dialog.UserCardId = masterDataManager.Instance.UserCardList.DefenseLeaderUserCardId;
			}
			else
			{
				dialog.IsUseIcons = false;
				dialog.CardId = profile.leaderEquipment.leaderDefenseCardId;
			}
		}
	}
	private void OnClick_MessageButton()
	{
		// The message list targets the viewed user; tapping an icon there navigates the same way
		// as a preview slot, and a reload there refreshes this dialog's previews.
		masterDataManager.profileWork.MessageListTargetUserId = masterDataManager.profileWork.TargetUserId;
		UIDialogMessage dialog = RsGUIManager.ReqDialog<UIDialogMessage>( "Guild/UIDialogMessage" );
		dialog.SetIconCallback( this.OnClick_ProfileIcon );
		dialog.ReloadCallback = ()=>{this.ApiAccessForUserMessage();};
	}

	private void OnClick_PlayData()
	{
		RsGUIManager.ReqDialog("Profile/UIDialogProfilePlayData");
	}

	/// <summary>
	/// Searches the cached unapproved list; it is only as fresh as the last fetch, so callers
	/// refetch it before relying on the answer.
	/// </summary>
	private bool IsExistUnAproved( int userId )
	{
		List<uFriendListData> inList = masterDataManager.Instance.UserFriendUnApplyList.friendList;
		uFriendListData x = inList.Find( x0 => x0.userData.userId == userId );
		return ( x != null );
	}
	/// <summary>
	/// Searches the cached list of requests the viewer has sent.
	/// </summary>
	private bool IsExistApply( int userId )
	{
		List<uFriendListData> inList = masterDataManager.Instance.UserFriendApplyList.friendList;
		uFriendListData x = inList.Find( x0 => x0.userData.userId == userId );
		return ( x != null );
	}
	/// <summary>
	/// Searches the cached friend list; the removal flows refetch it first so the result reflects
	/// the server.
	/// </summary>
	private bool IsExistFriend( int userId )
	{
		List<uFriendListData> inList = masterDataManager.Instance.UserFriendList.friendList;
		uFriendListData x = inList.Find( x0 => x0.userData.userId == userId );
		return ( x != null );
	}

	#endregion
}
