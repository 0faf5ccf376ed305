/*
 * Shows recommended users for the rookie friend-application campaign, along with a counter of
 * received approvals against the total. Init closes the dialog when no approvals remain; otherwise
 * SetupListUI fetches friend data and CreateListUI builds one row per entry, each with a profile
 * handler and an apply handler. Applying goes through a confirmation, a friend info and profile
 * request, and then a batched campaign application. Success leads to either a reward dialog or
 * co_FadeReload, and both routes end by refreshing the counter and the list. m_isApply blocks
 * repeat applications until a cancel, a failure or the end of co_FadeReload clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogSocialRecommendFriendCrystal : UIDialog
{
	// 表示用
	[SerializeField]
	private UILabel labelCanInviteFriendNum;
	[SerializeField]
	private UITable Grid;
	[SerializeField]
	private UIScrollView scrollView;
	
	// アニメ用
	[SerializeField]
	private UICanvasWidgetBase canvasAnim;
	[SerializeField]
	private UICanvasWidgetBase canvas2;
	[SerializeField]
	private UICanvasWidgetBase canvas3;

	/// <summary>
	/// Read from masterDataManager.Instance.UserFriendCampaignSearch after the requests in
	/// SetupListUI, not from the response object; CreateListUI and WaitReloadList both iterate it.
	/// </summary>
	List<uFriendListData> friendList;
	
	bool IsConnect;
	
	/// <summary>
	/// True while the received count is below the total; co_FadeToProfile passes it to the profile
	/// dialog.
	/// </summary>
	bool canGetCampaignReward;
	
	bool m_isApply;						// 申請中
	int m_targetUserId = 0;				// リスポンスで使うユーザーID
	bool m_isReload;
    /// <summary>
    /// Guards OnClick_Reload against repeat taps; WaitReloadList clears it only after both fades
    /// finish.
    /// </summary>
    bool m_isClick;
	
	int _range = 30;
	/// <summary>
	/// Each row created in CreateListUI is appended here in the same order as friendList, which
	/// WaitReloadList relies on when it pairs the two by index.
	/// </summary>
	List<UIPartsSocialRecommendList> _pList = new List<UIPartsSocialRecommendList>();


	// Use this for initialization
	protected override IEnumerator Init()
	{
        APIAgent.Instance.ForceShowConnectingIndicator(1.0f, 0.0f);

		m_isApply = false;
		m_targetUserId = 0;
		m_isReload = false;
        m_isClick = false;
		
		canvasAnim.CanvasIn();
		
		int totalNum = masterDataManager.Instance.friendApproveInfo.totalCnt;
		int recieveNum = masterDataManager.Instance.friendApproveInfo.receiveCnt;
		// Example: totalCnt 5 and receiveCnt 5 give 0, so the indicator is hidden and the dialog
		// closes through OnClick_BackButton, which also refreshes the social top screen; totalCnt
		// 5 and receiveCnt 3 continue on.
		if( totalNum - recieveNum < 1 )
		{
            APIAgent.Instance.ForceHideConnectingIndicator();

            OnClick_BackButton();
			yield break;
		}
		// The NGUI colour tags make the received count yellow, for example "3/5" with the 3
		// highlighted.
		labelCanInviteFriendNum.text = string.Format("[ffff00]{0}[-]/{1}", recieveNum, totalNum);

		// The early exit above guarantees received < total here, so inside Init this is always
		// true.
		canGetCampaignReward = recieveNum < totalNum;
		
		yield return RsUtil.StartCoroutineSafe(this, SetupListUI());
	}
	
	private IEnumerator SetupListUI()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestFriendList());
		requestList.Add(new APIRequestFriendInfo());
		requestList.Add(new APIRequestFriendCampaignSearch());
		// The three requests go out as one hidden batch, and the success callback does nothing;
		// the result is read from masterDataManager on the next line.
		yield return APIAgent.Instance.AccessHidden<uFriendList>(requestList, (res) => {
		}
		, (e) => {
			InitFailed();
		});
		friendList = masterDataManager.Instance.UserFriendCampaignSearch.friendList;
		yield return RsUtil.StartCoroutineSafe(this, CreateListUI());
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

    private IEnumerator StartInitAnim()
    {
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
    }

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
    
    IEnumerator CreateListUI()
    {
		// Unity's Destroy takes effect at the end of the frame, so the yield below lets the old
		// rows disappear before new ones are added and Reposition lays them out.
		foreach (Transform child in Grid.GetChildList())
		{
			Destroy(child.gameObject);
		}
		
		yield return null;
		
		List<UIWidget> _listForCanvas = new List<UIWidget>();
        foreach( var _data in friendList )
        {
			UIPartsSocialRecommendList p = RsGUIManager.CreateUI<UIPartsSocialRecommendList>("UIPartsSocialRecommendList", Grid.gameObject);
			// Each button is bound by method name with this row's entry as its argument, so a tap
			// calls Callback_dialog or OnClick_Apply for that user.
			EventDelegate.Add(p.buttonProfile.CallbackOnClick, new EventDelegate(this, "Callback_dialog", _data));
			EventDelegate.Add(p.buttonApply.CallbackOnClick, new EventDelegate(this, "OnClick_Apply", _data));
			
			_pList.Add(p);
			p.SetData( _data );
			
			if( _listForCanvas.Count < 6 )
			{
				_listForCanvas.Add( p.GetComponent<UIWidget>() );
			}
        }
		Grid.Reposition();
		
		// Scrolls the rebuilt list back to its start.
		scrollView.ResetPosition();
    }


    public override void OnClick_BackButton()
    {
		// The current screen is cast and refreshed only when its name is UIScreenSocialTop; in all
		// cases the dialog then closes through the base handler.
		var currentScreen = RsGUIManager.currentScreen2;
		if( currentScreen != null && currentScreen.name == "UIScreenSocialTop" )
		{
			var socialTop = (UIScreenSocialTop)currentScreen;
			socialTop.Reflesh();
		}

        base.OnClick_BackButton();
    }


	void Callback_dialog(uFriendListData _f)
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		// isRookieFriendApply is reset here, so WaitReloadList can later tell whether an
		// application was made from the profile.
		masterDataManager.profileWork.TargetUserId = _f.userData.userId;
		masterDataManager.profileWork.isRookieFriendApply = false;
		RsUtil.StartCoroutineSafe(this, co_FadeToProfile());
	}


	IEnumerator co_FadeToProfile()
	{
		// This dialog fades out before the profile opens, and the profile's close callback fades
		// it back in through co_FadeReturn.
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeOut(false, false));
		canvasAnim.CanvasOut();
		
		var dialog = RsGUIManager.ReqDialog<UIDialogCommonProfile>("Profile/UIDialogCommonProfile", true, (_v)=>{
			RsUtil.StartCoroutineSafe(this, co_FadeReturn());
		});
		dialog.isRookieBonusCampaign = true;
		dialog.canGetCampaignReward = canGetCampaignReward;
		
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}
	
	
	private IEnumerator co_FadeReturn()
	{
		yield return StartCoroutine(canvasAnim.FadeIn(false));
	}
	
	
	
	
	void OnClick_Apply(uFriendListData _f)
	{
		// 二重タップ防止
		if( m_isApply )
		{
			return;
		}
		m_isApply = true;
		// Stored in a field because the nested callbacks below read it after this method returns.
		m_targetUserId = _f.userData.userId;
		
		// Shows a confirmation naming the user. Confirming fetches that user's friend info and
		// profile with visit set to 0 and then continues to ShowFrientApplyDialog; cancelling or a
		// request failure clears m_isApply.
		UISupporter.ReqSocialMsg("PROFILE_FRIEND_SUCCESS", () => {
			
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestFriendInfo requestFriendInfo = new APIRequestFriendInfo();
			requestFriendInfo.targetUserId = m_targetUserId;
			requestList.Add(requestFriendInfo);
			
			APIRequestUserProfile requestUserProfile = new APIRequestUserProfile();
			requestUserProfile.targetUserId = m_targetUserId;
			requestUserProfile.visit = 0;
			requestList.Add(requestUserProfile);
			
			APIAgent.Instance.Access<uFriendInfo>(requestList, (res) => {
				ShowFrientApplyDialog();
			}
			, (e) => {
				m_isApply = false;
			}
			);
			
		}
		, () => {
				m_isApply = false;
			
		}, _f.userData.nickname);
	}
	
	
	void ShowFrientApplyDialog()
	{
		// The application is batched with the limit, count, friend list, friend info and
		// approve-info requests; co_FadeReload later reads friendApproveInfo from
		// masterDataManager.
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestFriendCampaignApplication requestFriendCampaignApplication = new APIRequestFriendCampaignApplication();
		requestFriendCampaignApplication.targetUserId = m_targetUserId;
        requestList.Add(requestFriendCampaignApplication);
		requestList.Add(new APIRequestFriendCampaignApplicationLimit());
		requestList.Add(new APIRequestFriendCampaignApplicationCount());
		requestList.Add(new APIRequestFriendList());
		requestList.Add(new APIRequestFriendInfo());
		requestList.Add(new APIRequestFriendApproveInfo());
        
		APIAgent.Instance.Access<uFriendCampaignApplication>(requestList, (res) => {
			// A null errorListKey means success. After the success message, a non-empty rewardList
			// opens the reward dialog, whose close also runs co_FadeReload; any other case reloads
			// directly.
			if( res.errorListKey == null )
			{
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_SUCCESS", () => {
					if( masterDataManager.Instance.UserFriendCampaignApplication != null )
					{
						if( masterDataManager.Instance.UserFriendCampaignApplication.rewardList != null && masterDataManager.Instance.UserFriendCampaignApplication.rewardList.Count > 0 )
						{
							RsUtil.StartCoroutineSafe(this, OpenFriendRequestReward());
						}
						else
						{
							RsUtil.StartCoroutineSafe(this, co_FadeReload());
						}
					} else {
						RsUtil.StartCoroutineSafe(this, co_FadeReload());
					}
				}
				, null, string.Empty);

			}
			else
			{
				LogHelper.Log("drararen_log @@@@@ errorListKey : " + res.errorListKey);
				m_isApply = false;
			}
		}
		, (e) => {

			// On failure, the forefront barrier is removed so that the dialog accepts input again.
			RsGUIManager.HideBarrier(false,UIBarrier.BarrierType.Forefront);
				
			m_isApply = false;
			
		}
		, false, false, false, false, -1, -1, 0.0f, false);

	}
	
	
	/// <summary>
	/// 送ったで、ボタンなどのリフレッシュ
	/// </summary>
	private IEnumerator co_FadeReload()
	{
		// m_isApply stays set throughout this refresh, so apply taps are ignored until the rows
		// have been rebuilt and faded back in.
		yield return RsUtil.StartCoroutineSafe(this, canvas3.FadeOut(false, false));
		canvas3.CanvasOut();
		
		int totalNum = masterDataManager.Instance.friendApproveInfo.totalCnt;
		int recieveNum = masterDataManager.Instance.friendApproveInfo.receiveCnt;
		labelCanInviteFriendNum.text = string.Format("[ffff00]{0}[-]/{1}", recieveNum, totalNum);

		// Unlike Init there is no early exit here, so this becomes false once the received count
		// reaches the total.
		canGetCampaignReward = recieveNum < totalNum;
		
		
        yield return RsUtil.StartCoroutineSafe(this, SetupListUI());
		yield return null;

		canvas3.CanvasIn();
		yield return RsUtil.StartCoroutineSafe(this, canvas3.FadeIn(false));

		
		m_isApply = false;
		m_targetUserId = 0;
		m_isReload = false;
		yield break;
	}
	
	
	private IEnumerator OpenFriendRequestReward()
	{
		var dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, (_) => {
			RsUtil.StartCoroutineSafe(this, co_FadeReload());
		});
		dialog.DirectTitle = "ルーキーへフレンド申請\nキャンペーン報酬";
		// Only the first entry of rewardList is shown.
		dialog.SetRewardData( masterDataManager.Instance.UserFriendCampaignApplication.rewardList[0] );

		yield break;
	}
	
	
	/// <summary>
	/// 友達としてプロフィールから戻って来た時の処理
	/// </summary>
	private void OnClick_Reload()
	{
		// 二重タップ防止
		if (m_isClick)
		{
			return;
		}
		
		m_isClick = true;
		RsUtil.StartCoroutineSafe(this, WaitReloadList());
	}
	
	
	private IEnumerator WaitReloadList()
	{
		m_isReload = true;

		int totalNum = masterDataManager.Instance.friendApproveInfo.totalCnt;
		int recieveNum = masterDataManager.Instance.friendApproveInfo.receiveCnt;
		labelCanInviteFriendNum.text = string.Format("[ffff00]{0}[-]/{1}", recieveNum, totalNum);

		canGetCampaignReward = recieveNum < totalNum;
		
		// 申請して戻ってきた時
		if (masterDataManager.profileWork.isRookieFriendApply)
		{
			int _loopCount = 0;
			foreach (var _data in this.friendList)
			{
				// Rows are matched to friendList entries by position, so _pList must hold at least
				// as many rows as friendList has entries.
				EventDelegate.Remove(this._pList[_loopCount].buttonProfile.CallbackOnClick, new EventDelegate(this, "Callback_dialog", _data));
				_loopCount++;
			}
			_pList.Clear();
			
            //本当にやり直すので，ユーザーの情報を最初に持ってくるようにする
            yield return StartCoroutine(SetupListUI());
			

		}
		else
		{
			yield return StartCoroutine(CreateListUI());
		}
		
		// フェードしない
		canvasAnim.CanvasIn();
		canvas3.CanvasIn();
		yield return StartCoroutine(canvasAnim.FadeIn(false));
		yield return StartCoroutine(canvas3.FadeIn(false));
		
		m_isClick = false;
		yield return null;
	}
}
