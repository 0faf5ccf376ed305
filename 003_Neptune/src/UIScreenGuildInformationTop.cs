/*
 * Drives the guild information hub screen. Init starts up to six server requests, works out the
 * player's guild standing from the cached team info, sets titles, badges and toggles from the
 * results, and yields frame by frame until every request has called back. OnShown then plays the
 * logo and background transitions, or on a return skips them, and Callback_TransitionEnd greets
 * with a random navigator line. Button handlers branch on the stored standing to open search,
 * creation or scout dialogs, and the advice button slides a panel aside with iTween while a talk
 * runs, which EndTalk reverses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using RS.DeviceKit;

public class UIScreenGuildInformationTop : UIScreen
{
	/// <summary>
	/// Index values for toggleGroupAdvice; OnClick_Advice selects MEMBER, which is 2.
	/// </summary>
	public enum TOGGLE_INDEX_ADVICE	//	相談所
	{
		NONE	= 0,
		MASTER	= 1,
		MEMBER	= 2
	};

	/// <summary>
	/// The player's relation to a guild; Init always replaces the NONE default with one of the
	/// other four values, and GUILD_MEMBER (1) doubles as the title toggle index for a pending
	/// application.
	/// </summary>
	private enum eMyGuildStatus
	{
		NONE,					//	未加入
		GUILD_MEMBER,			//	ギルドメンバー
		GUILD_MASTER,			//	ギルド委員長
		GUILD_SUBMASTER,		//	副ギルド委員長

		NO_GUILD,				//	無所属
	};

	//==============================================================
	//@@@Unity上でアタッチされているStateVariable

	//やり取り系
	[SerializeField] private UICompositeToggle		cToggleSubTitleName;
	[SerializeField] private UILabel				labelSubTitleGuildName;
	[SerializeField] private UISprite				spriteTitleArrow;
	[SerializeField] private UICompositeToggle		cToggleScoutButton;
	[SerializeField] private UILabel				labelScoutStatus = null;
	[SerializeField] private UICompositeToggle		cToggleScoutHasFlg;
	[SerializeField] private UICompositeToggle		cToggleMemberWantedButton;
	[SerializeField] private UILabel				labelWantedStatus = null;
	[SerializeField] private UICompositeToggle		cToggleMemberHasFlg;

	[SerializeField] private UIButtonTween			buttonScoutFromGuild;
	[SerializeField] private UITexture				textureCreateGuild;
	[SerializeField] private UITexture				textureSearchGuild;
	[SerializeField] private UITexture				textureSearchMember;
	[SerializeField] private UIBadge				BadgeReqGuild;
	
	[SerializeField] private TMPro.TextMeshPro		tmTotalGuildNum = null;			//  現在結成されているギルド数

	bool connectFin = false;		//	TopAPI終了フラグ

	eMyGuildStatus myGuildStatus = eMyGuildStatus.NONE;		//	ギルドとの関係状態

	[SerializeField] private UIToggleGroup toggleGroupAdvice;
	[SerializeField] private GameObject TalkHideObj;
	[SerializeField] private GameObject TalkShowObj;

	[SerializeField] private GameObject SkipButton;
	[SerializeField] private UIPartsTalkCharaEx NaviChara;
	[SerializeField] private GameObject TalkStartObj;
	/// <summary>
	/// Seconds for the slide and scale tweens in StartTalk and EndTalk; StartTalk waits 0.1 s less
	/// than this before the talk begins.
	/// </summary>
	[SerializeField] private float talkMoveTime = 0.3f;
	/// <summary>
	/// Local x that TalkStartObj slides to while the advice talk is open; EndTalk moves it back to
	/// 0.
	/// </summary>
	[SerializeField] private float talkMoveX = -150f;
	[SerializeField] private UITransition transitionGuildNum;

	// 推薦者数
	private uTeamUserRecruitData recruitData;

	// カメラワークパート(BGとロゴ)
	[SerializeField] private UITransition transitionFadeInBG;
	[SerializeField] private UITransition transitionGuildLogo;

	// 表示パネル
	[SerializeField] private UIPanel panelTransition;

	//==============================================================

	/// <summary>初期化</summary>
	protected override IEnumerator Init()
	{
		// 非同期通信もあるので先にトランジションパネルを非表示にしておく.
		if( isBacked )
		{
			// On a return, the transition panel is hidden before the first yield so it stays
			// hidden while the requests below are pending.
			panelTransition.gameObject.SetActive( false );
		}

		// Set the BGM.
		SoundManager.BgmCrossFade( SoundManager.BGM_ID._BGM027, 1.0f, true, 1.0f );

		// 一瞬待つ.
		yield return null;

		//------------
		// Create the BP system.
		UIPartsPocoSystem.Create( this );

		// The solicitation button starts hidden, and only the solicitation-list callback can show
		// it.
		buttonScoutFromGuild.gameObject.SetActive( false );	// 64415	デフォルト非表示扱い

		// Each request raises accessNum before it starts and raises accessCompletionNum when it
		// ends, on success or failure; Init waits until the two match.
		int accessNum			= 0;
		// The callbacks below capture both counters, so their increments are seen by the wait loop
		// at the end of Init.
		int accessCompletionNum	= 0;

		// マスター役：加入申請者の数取得
		{
			accessNum ++;

			{
				APIRequestTeamSolicitationList request = new APIRequestTeamSolicitationList();
				APIAgent.Instance.Access<uTeamSolicitationList>(request,
					(uTeamSolicitationList res) =>
					{
						// The callback reads the list cached on masterDataManager rather than res;
						// a null or empty list keeps the button hidden, otherwise the badge shows
						// the count, e.g. three applicants give a badge of 3.
						List<uTeamRecruitData> list = masterDataManager.Instance.UserTeamSolicitationList.teamSolicitationList;
						if (	list				!= null &&
								list.Count			>  0	)
						{
							buttonScoutFromGuild.gameObject.SetActive( true );	// 64415	一人以上いれば表示
							BadgeReqGuild.num = list.Count;
						}
						else
						{
							buttonScoutFromGuild.gameObject.SetActive( false );
						}
						accessCompletionNum ++;
					},
					(APIError e) =>
					{
						accessCompletionNum ++;
					}
				);
			}
		}

		//----------------
		// ギルド内の立場を判定
		if( masterDataManager.Instance.UserTeamInfo != null &&
			masterDataManager.Instance.UserTeamInfo.teamData != null )
		{
			var userId	= masterDataManager.Instance.UserStatus.playerInfo.userId;
			var teamInfo = masterDataManager.Instance.UserTeamInfo;

			// Master is tested before submaster, so a user matching both counts as master; anyone
			// else in the team is a plain member.
			if( teamInfo.IsUserGuildMaster(userId) )
			{
				myGuildStatus	= eMyGuildStatus.GUILD_MASTER;
			}
			else if( teamInfo.IsUserSubGuildMaster(userId) )
			{
				myGuildStatus	= eMyGuildStatus.GUILD_SUBMASTER;
			}
			else
			{
				myGuildStatus	= eMyGuildStatus.GUILD_MEMBER;
			}
		}
		else
		{
			// A missing UserTeamInfo or teamData counts as having no guild.
			myGuildStatus		= eMyGuildStatus.NO_GUILD;
		}

		// 引き抜きＰＴ推薦フラグ取得.
		accessNum ++;// まず個別で確認

		{
			APIRequestTeamUserRecruit request = new APIRequestTeamUserRecruit();
			APIAgent.Instance.Access<uTeamUserRecruit>(request,
				(uTeamUserRecruit res) =>
				{
					recruitData =  masterDataManager.Instance.UserTeamUserRecruit.userRecruitData;
					// Any nonzero openFlg turns the scout toggle on; 0 turns it off.
					cToggleScoutButton.booleanValue =  recruitData.openFlg == 0 ?  false : true;
					accessCompletionNum ++;
				},
				(APIError e) =>
				{
					accessCompletionNum ++;
				}
			);
		}

		// 申請中のギルドがあるか判定
		if (masterDataManager.Instance.UserStatus.playerInfo.requestingTeamId > 0)
		{
			accessNum ++;
			// A pending application decides the title: the requested team id is stored in the
			// shared guildWork before the request, and the success path reads the name from
			// guildWork.TeamInfo rather than from res.
			masterDataManager.guildWork.GuildData.teamId = masterDataManager.Instance.UserStatus.playerInfo.requestingTeamId;

			APIRequestTeamInfoOther request = new APIRequestTeamInfoOther();
			request.teamId = masterDataManager.guildWork.GuildData.teamId;

			APIAgent.Instance.Access<uTeamInfo>(request,
				(uTeamInfo res) =>
				{
					// Index 1 selects the title variant for a pending application; the no-guild
					// and joined branches both use 0.
					cToggleSubTitleName.indexValue = (int)eMyGuildStatus.GUILD_MEMBER;
					labelSubTitleGuildName.text = "[ffff33]" + masterDataManager.guildWork.TeamInfo.teamData.teamName +  "[-]";
					accessCompletionNum ++;
				},
				(APIError e) =>
				{
					accessCompletionNum ++;
				}
			);
		}
		// 未加入のプレイヤー
		else if (myGuildStatus == eMyGuildStatus.NO_GUILD)
		{
			cToggleSubTitleName.indexValue = 0;
			labelSubTitleGuildName.text = "[cccccc]無所属[-]";
			// With no guild, the title shows a grey label and the arrow is hidden.
			spriteTitleArrow.gameObject.SetActive(false);
		}
		// 加入あり.
		else
		{
			// 名称.
			labelSubTitleGuildName.text =  "[ffff33]" +  masterDataManager.Instance.UserTeamInfo.teamData.teamName;

			// 加入している.
			cToggleSubTitleName.indexValue = 0;
		}

		//　メニューそれぞれの有効フラグを初期化
		switch(myGuildStatus)
		{
			// Per standing, the shader is cleared on the menu textures that standing may use, and
			// the member-wanted toggle is on only for master and submaster.
			case eMyGuildStatus.NO_GUILD:
				textureSearchGuild.		shader		= null;
				textureCreateGuild.		shader		= null;
				cToggleMemberWantedButton.booleanValue = false;
				break;
			case eMyGuildStatus.GUILD_MEMBER:
				//	新規ギルド加入希望のみ
				textureSearchGuild.		shader		= null;
				cToggleMemberWantedButton.	booleanValue= false;
				break;
			case eMyGuildStatus.GUILD_SUBMASTER:
				textureSearchGuild.		shader		= null;
				textureSearchMember.	shader		= null;
				cToggleMemberWantedButton.	booleanValue= true;
				break;
			case eMyGuildStatus.GUILD_MASTER:
				//	委員長は他ギルドに転向できない
				textureSearchGuild.		shader		= null;
				textureSearchMember.	shader		= null;
				// Only the master case also forces the scout toggle off here.
				cToggleScoutButton.booleanValue = false;
				cToggleMemberWantedButton.	booleanValue= true;

				break;
		}

		// 現在編成されているギルド数取得
		accessNum ++;// まず個別で確認
		{
			APIRequestTeamTotalNum request = new APIRequestTeamTotalNum();
			APIAgent.Instance.Access<uTeamActiveCount>(request,
				(uTeamActiveCount res) =>
				{
					tmTotalGuildNum.text = string.Format( "{0}", masterDataManager.Instance.TeamTotalNum.activeNum );
					accessCompletionNum ++;
				},
				(APIError e) =>
				{
					accessCompletionNum ++;
				}
			);
		}

		// ギルド：加入申請中かどうか取得
		accessNum ++;// まず個別で確認
		{
			APIRequestTeamIsRecruitGuild request = new APIRequestTeamIsRecruitGuild();
			APIAgent.Instance.Access<uTeamIsRecruit>(request,
				(uTeamIsRecruit res) =>
				{
					var value = masterDataManager.Instance.HasRecruitTeam.hasRecruit; 
					// The server's hasRecruit value is used directly as the toggle index; the
					// member request below does the same.
					cToggleScoutHasFlg.indexValue = value; 
					
					accessCompletionNum ++;

				},
				(APIError e) =>
				{
					accessCompletionNum ++;
				}
			);
		}

		// メンバー：加入申請中かどうか取得
		accessNum ++;// まず個別で確認
		{
			APIRequestTeamIsRecruitMember request = new APIRequestTeamIsRecruitMember();
			APIAgent.Instance.Access<uTeamIsRecruit>(request,
				(uTeamIsRecruit res) =>
				{
					var value = masterDataManager.Instance.HasRecruitMember.hasRecruit; 
					cToggleMemberHasFlg.indexValue = value; 
					
					accessCompletionNum ++;
				},
				(APIError e) =>
				{
					accessCompletionNum ++;
				}
			);
		}

		// とりあえずAPI全部
		while(accessNum > accessCompletionNum)
		{
			// Init stays here one frame per pass until every started request has called back, on
			// success or error: six callbacks with a pending application, otherwise five.
			yield return null;
		}

		// Once all data has arrived, the transition panel is placed 8 above maxDepth.
		if(panelTransition != null)
			panelTransition.depth = maxDepth + 2 + 2 + 4;
		
		yield return null;
	}


	/// <summary> トランジションエンド。 </summary>
	private void Callback_TransitionEnd()
	{
		// ローディング閉じる.
		UIDialogLoadingBarrier.HideDialog(0.0f, false);

		// 閉じて戻った以外ならナビーの挨拶.
		if( ! isBacked )
		{
			// A fresh entry gets a random greeting; a return skips it.
			InitTalk();
		}
	}

	/// <summary>描画問い合わせ後に呼び出し</summary>
	protected override void OnShown()
	{
		base.OnShown();

		// On a first visit the logo and background transitions run; on a return both are skipped
		// and the end callback runs at once.
		if( ! isBacked )
		{
			// トランジション.
			transitionGuildLogo.	Show( true );
			transitionFadeInBG.		Hide( true );
		}
		else
		{
			Callback_TransitionEnd();
		}

		// チュートリアル
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.GUILD_INFO_TOP ))
		{
			// チュートリアル会話
			SubTutorialTalk(gameObject, TutorialManager.SUB_TUTORIAL_ID.GUILD_INFO_TOP, "TALK_SUB_GUILD_INFO_TOP", TalkManager.REMAIN_TYPE.NO_COLLIDER);
		}
	}
	/// <summary>
	/// Any talk this screen started is destroyed before the next screen is shown.
	/// </summary>
	protected override void OnHideNextShownBefore()
	{
		base.OnHideNextShownBefore();

		// 会話削除.
		RsSingleton<TalkManager>.Instance.DestroyTalk();
	}



	private void OnClick_SearchGuild()
	{
		RsGUIManager.ReqDialog("Guild/UIDialogGuildInfoSearchGuild", true);
	}

	private void OnClick_SearchMember()
	{
		// Only master and submaster open the member search; no-guild and member get an OK dialog
		// explaining why, and NONE does nothing.
		switch(myGuildStatus)
		{
			case eMyGuildStatus.NO_GUILD:
				UIDialogMsg.ShowDialog( "", "ギルドに所属していない方は\nギルドメンバーを探せません", UIDialog.CommandType.OK, (x) =>
					{
					}
					 );
				break;
			case eMyGuildStatus.GUILD_MEMBER:
				UIDialogMsg.ShowDialog( "", "ギルド管理権限がない場合\nギルドメンバーを探せません", UIDialog.CommandType.OK, (x) =>
					{
					}
					 );
				break;

			case eMyGuildStatus.GUILD_MASTER:
			case eMyGuildStatus.GUILD_SUBMASTER:
				RsGUIManager.ReqDialog("Guild/UIDialogGuildInfoSearchMember", false);
				break;
		}


	}

	/// <summary>ギルド結成ボタンを押した時</summary>
	private void OnClick_CreateGuild()
	{
		// Only a player with no guild reaches the launch screen; every guild standing gets a
		// dialog saying the current guild must be left first.
		switch(myGuildStatus)
		{
			case eMyGuildStatus.NO_GUILD:
				RsGUIManager.ReqScreen("Guild/UIScreenGuildInfoLaunchGuild", true);
				break;
			case eMyGuildStatus.GUILD_MEMBER:
			case eMyGuildStatus.GUILD_MASTER:
			case eMyGuildStatus.GUILD_SUBMASTER:
				UIDialogMsg.ShowDialog( "", "所属中のギルドがあるため\nギルドを立ち上げられません\n\n※ギルドを立ち上げるためには今のギルドを脱退する必要があります", UIDialog.CommandType.OK, (x) =>
					{
					}
					 );
				break;
		}
	}

	/// <summary>参加者募集編集</summary>
	private void OnClick_ScoutButton( UICompositeToggle _v )
	{
		// The player's own user id is stored in the shared guildWork as the target before the edit
		// dialog opens.
		masterDataManager.guildWork.TargetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		RsGUIManager.ReqDialog("Guild/UIDialogGuildInfoScoutEdit", true);

	}

	/// <summary> 参加者募集依頼文確認へ移動する. </summary>
	private void OnClick_ScoutListButton()
	{
		RsGUIManager.ReqDialog("Other/UIDialogProfileSolicitingFromGuild", true);
	}

	/// <summary>ヘルプボタンを押された時</summary>
	private void OnClick_Help()
	{
		// Each help handler opens the same web view dialog with a different section id; the
		// other-guild and transfer buttons share one section.
		UIDialogWebView.ShowDialog("ギルド案内所", "help/HelpView/?helpId=6&isWebViewLaunch=1&id=section24",
			UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	public override void OnClick_BackButton()
	{
		// With team data the screen goes back normally; without it a loading barrier is shown and
		// the my-page screen is requested instead.
		if( masterDataManager.Instance.UserTeamInfo != null &&
			masterDataManager.Instance.UserTeamInfo.teamData != null )
		{
			base.OnClick_BackButton();
		}
		else
		{
			//	ローディングとして処理
			UIDialogLoadingBarrier.ShowDialog();

			UISupporter.ReqScreenMyPage( null );
		}
	}

	private void OnClick_Advice()
	{
		// サブチュートリアル：終了
		if(RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.GUILD_INFO_TOP ))
		{
			// While the guild-info sub-tutorial is active it is ended on the server first and the
			// advice talk starts in that callback; otherwise the talk starts at once.
			RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(
			TutorialManager.SUB_TUTORIAL_ID.GUILD_INFO_TOP, () => {

				RsUtil.StartCoroutineSafe (this, StartTalk ("START"));
				toggleGroupAdvice.indexValue = ( int )TOGGLE_INDEX_ADVICE.MEMBER;
			},false);
		}
		else
		{
			RsUtil.StartCoroutineSafe (this, StartTalk ("START"));
			toggleGroupAdvice.indexValue = ( int )TOGGLE_INDEX_ADVICE.MEMBER;
		}

	}

	private IEnumerator StartTalk(string TalkKey)
	{
		// Any open talk is reset and closed before the panel swap and tweens.
		RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
		RsSingleton<TalkManager>.Instance.CloseTalk(false,false);

		if(TalkHideObj != null)
		{
			TalkHideObj.SetActive(false);
		}
		if(TalkShowObj != null)
		{
			TalkShowObj.SetActive(true);
		}
		// TalkStartObj slides to talkMoveX and grows to scale 1.1; with the defaults it moves to x
		// -150 over 0.3 s.
		iTween.MoveTo(TalkStartObj, iTween.Hash("x", talkMoveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeInOutQuad));
		iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1.1f, "y", 1.1f, "z", 1.1f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeInOutQuad));

		// With the default talkMoveTime of 0.3 the wait is 0.2 s, so the talk begins just before
		// the tweens finish.
		yield return new WaitForSeconds(talkMoveTime - 0.1f);

		StartTalkInitEnd(TalkKey);

	}

	/// <summary>会話開始用Init終了</summary>
	private void StartTalkInitEnd(string TalkKey)
	{
		RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
		RsSingleton<TalkManager>.Instance.CloseTalk(false,false);

		// Uses the same event data and navigator as InitTalk but places the window at the TOP
		// position.
		RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_guild_information_001");
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "NOAH");
		RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);

		RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, (x) => { }, TalkCommand.POSITION.TOP, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX,true,false);
		RsSingleton<TalkManager>.Instance.DisableAllColisiton();
	}

	/// <summary> 会話終了処理 </summary>
	private void EndTalk()
	{
		if(TalkHideObj != null)
		{
			TalkHideObj.SetActive(true);
		}
		if(TalkShowObj != null)
		{
			TalkShowObj.SetActive(false);
		}
		// Reverses StartTalk: the object returns to local x 0 and scale 1.0 over talkMoveTime.
		float returnX = 0f;
		iTween.MoveTo(TalkStartObj, iTween.Hash("x", returnX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeInOutQuad));
		iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeInOutQuad));
	}

	/// <summary>アドバイス</summary>
	private void InitTalk()
	{
		// Range with int bounds excludes 4, so talkNum is 0 to 3 and the key is INIT_1 to INIT_4;
		// e.g. 2 gives INIT_3.
		int talkNum = UnityEngine.Random.Range(0, 4);
		string talkKey = "INIT_" + (talkNum + 1);

		RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
		RsSingleton<TalkManager>.Instance.CloseTalk(false,false);
		RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_guild_information_001");
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "NOAH");
		// Unlike StartTalkInitEnd, this greeting is set to erase when it ends.
		RsSingleton<TalkManager>.Instance.SetTalkEndErase(true);
		RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
		RsSingleton<TalkManager>.Instance.StartTalk(talkKey, (x) => { }, TalkCommand.POSITION.GUILD_INFO, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX,false,true);
		RsSingleton<TalkManager>.Instance.DisableAllColisiton();
	}

	/// <summary>
	/// Closes the advice talk and restores the panel through EndTalk.
	/// </summary>
	private void OnClick_TalkAdviceEnd()
	{
		RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
		RsSingleton<TalkManager>.Instance.CloseTalk(false,false);
		EndTalk();
	}


	/// <summary>ギルドコイン取得</summary>
	private void OnClick_CoinPark()
	{
		RsGUIManager.ReqDialog("Town/UIDialogToWaGuildCoin", true);
	}
	
	// テキストボタン
	private void OnClickHelpOtherGuild() // ──────────── [他のギルドを探す]ﾍﾙﾌﾟﾎﾞﾀﾝを押した時
	{
		// [ヘルプ]
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=6&isWebViewLaunch=1&id=section03",
			UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}
	
	// テキストボタン
	private void OnClickHelpGuildEstablish() // ──────────── [ギルドを設立する]ﾍﾙﾌﾟﾎﾞﾀﾝを押した時
	{
		// [ヘルプ]
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=6&isWebViewLaunch=1&id=section28",
			UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	// テキストボタン
	private void OnClickHelpGuildTransfer() // ──────────── [ギルドを移籍する]ﾍﾙﾌﾟﾎﾞﾀﾝを押した時
	{
		// [ヘルプ]
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=6&isWebViewLaunch=1&id=section03",
			UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	// テキストボタン
	private void OnClickHelpGuildLeave() // ──────────── [ギルドを脱退する]ﾍﾙﾌﾟﾎﾞﾀﾝを押した時
	{
		// [ヘルプ]
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=6&isWebViewLaunch=1&id=section24",
			UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	// 申請中ギルド・所属ギルドへボタン
	private void OnClickToGuild()
	{
		// A pending application takes priority, so the profile opened is the requested guild,
		// otherwise the player's own; IsVisitLeave is set on guildWork before the dialog opens.
		if (masterDataManager.Instance.UserStatus.playerInfo.requestingTeamId > 0)
		{
			masterDataManager.guildWork.GuildData.teamId = masterDataManager.Instance.UserStatus.playerInfo.requestingTeamId;
		}
		else
		{
			masterDataManager.guildWork.GuildData.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
		}

		masterDataManager.guildWork.IsVisitLeave = true;

		RsGUIManager.ReqDialog("Guild/UIDialogGuildProfile", true);
		}

	/// <summary>サブのチュートリアルで会話開始</summary>
	private void SubTutorialTalk(GameObject GameObj, TutorialManager.SUB_TUTORIAL_ID Id, string TalkKey, TalkManager.REMAIN_TYPE RemainType = TalkManager.REMAIN_TYPE.RESET)
	{
		// Resets and closes any talk, binds the tutorial event data to GameObj and starts TalkKey
		// at the default position; OnShown passes NO_COLLIDER instead of the RESET default.
		RsSingleton<TalkManager>.Instance.ResetCloseTalk(false,false);
		RsSingleton<TalkManager>.Instance.SetEventData(GameObj.transform, "evt_talk_tutorial_001");
		RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, (x) => { }, TalkCommand.POSITION.DEFAULT, RemainType,true);
	}

}
