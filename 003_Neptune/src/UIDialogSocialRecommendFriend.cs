/*
 * Shows a dialog of recommended users the player can send friend requests to. Init pools the row
 * prefab, shows the connecting indicator and runs SetupUI, which fetches recommendations, friend
 * info and the friend list in one request list, then CreateListUI fills the table view through the
 * UITableViewListener callbacks and sets m_isCreate. Each row sends profile taps to a profile
 * dialog and apply taps to OnClick_Apply, whose result dialogs may call Reload to fetch and redraw
 * the list behind canvas3 and canvas2 fades. m_isApply and m_isClick block a second tap until the
 * running flow clears them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CustomAnimation;
using System.Linq;
using System;
using Pelvifen;

public class UIDialogSocialRecommendFriend : UIDialog, UITableViewListener {

	[SerializeField] private UITableViewWrapper TableView;
	/// <summary>
	/// Rows backing the table; NumberOfCell and CellForRowAtIndexPath read it, and CreateListUI
	/// points it at the same list object as friendList.
	/// </summary>
	private List<uFriendListData> ListForTableView = null;
	[SerializeField] UILabel labelCanInviteFriendNum;

	/// <summary>
	/// Set only inside SetupUI's success callback, from the search result's userList.
	/// </summary>
	private List<uFriendListData> friendList; 

	[SerializeField] GameObject Go_NoData;

	[SerializeField] UICanvasWidgetBase canvasAnim;

	[SerializeField] UICanvasWidgetBase canvas2;
	[SerializeField] UICanvasWidgetBase canvas3;

	private int _range = 30;

	/// <summary>
	/// True from an apply tap until a cancel, an error, a result dialog closing, or the end of
	/// co_FadeReload.
	/// </summary>
	private bool m_isApply = false;
	/// <summary>
	/// Captured at tap time so the later profile and application requests all target the same user.
	/// </summary>
	private int m_targetUserId = 0;
	/// <summary>
	/// Set by CreateListUI when it finishes; Init and co_FadeReload wait on it.
	/// </summary>
	private bool m_isCreate = false;
	private bool m_isReload = false;
	/// <summary>
	/// Re-entry guard for OnClick_Reload, cleared at the end of WaitReloadList.
	/// </summary>
	private bool m_isClick = false;

	private uUserProfile profile
	{
		get { return masterDataManager.Instance.UserProfile; }
		set { masterDataManager.Instance.UserProfile = value; }
	}

	protected override IEnumerator Init() {
		// The listener and the pooled prefab must be in place before CreateListUI rebuilds the
		// table, because the rebuild calls CellForRowAtIndexPath, which may create rows from this
		// pool.
		TableView.Listener = this;
		RsGUIManager.PoolPrefabUI<UIPartsSocialRecommendList>("UIPartsSocialRecommendList");
		// The indicator shown here is hidden at the end of CreateListUI.
		APIAgent.Instance.ForceShowConnectingIndicator (1, 0);
		m_isApply = false;
		m_targetUserId = 0;
		m_isReload = false;
		m_isClick = false;

		canvasAnim.CanvasIn(); 
		canvas2.CanvasIn();

		m_isCreate = false;
		yield return RsUtil.StartCoroutineSafe(this, SetupUI());		
		while(!m_isCreate) yield return null;
	}


	//メモリ解放のため
	protected override void OnDestroy() {
		base.OnDestroy();
		// Matches the PoolPrefabUI call in Init.
		RsGUIManager.ReleasePrefabUI("UIPartsSocialRecommendList");
	}

	#region フレンド申請XXX到達時のUIリロード

	private IEnumerator SetupUI() {

		var requestList = new List<APIRequestBase>();
		{
			// Asks for 30 recommended users.
			var request = new APIRequestUserSearchRecomend {
				displayNum = 30
			};
			requestList.Add(request);
		}
		{
			var request = new APIRequestFriendInfo();
			requestList.Add(request);
		}
		// フレンド取得
		requestList.Add(new APIRequestFriendList ());

		// 検索
		yield return APIAgent.Instance.Access<uUserSearch>(
			requestList,
			res => {
				// With a free count of 3 the label reads "あと3人…", the number drawn in yellow by
				// the [ffff00]…[-] color tags.
				int emptyNum = masterDataManager.Instance.UserFriendInfo.friendInfo.friendApplicationFreeCount;
				labelCanInviteFriendNum.text = string.Format( "あと[ffff00]{0}人[-]にフレンド申請できます", emptyNum );
				this.friendList = masterDataManager.Instance.UserSocialSearch.userList;
		    },
			e => {
			});
		// One frame passes before the table is rebuilt from the new friendList.
		yield return null;
		yield return RsUtil.StartCoroutineSafe(this, CreateListUI());
	}

	#endregion

	protected override void OnShown() {
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim() {
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
		// canvas2's fade is started without waiting, so it runs while StartInitAnim ends.
		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
	}

	private void Reload(){
		RsUtil.StartCoroutineSafe (this, co_FadeReload ());	
	}

	/// <summary>
	/// Passed as the close callback of the result dialogs; clearing m_isApply and m_targetUserId
	/// only after both fades lets the next apply tap through.
	/// </summary>
	private IEnumerator co_FadeReload(){
		yield return RsUtil.StartCoroutineSafe (this, canvas3.FadeOut (false));
		canvas3.CanvasOut ();

		m_isCreate = false;
		m_isReload = true;
		yield return RsUtil.StartCoroutineSafe(this, SetupUI());		
		while(!m_isCreate) yield return null;
		canvas3.CanvasIn ();
		yield return RsUtil.StartCoroutineSafe (this, canvas3.FadeIn (false));

		canvas2.CanvasIn ();
		yield return RsUtil.StartCoroutineSafe (this, canvas2.FadeIn (false));

		m_isApply = false;
		m_targetUserId = 0;
		m_isReload = false;		
	}

	/// <summary>
	/// テーブルビューのリスト生成
	/// </summary>
	/// <returns></returns>
	private IEnumerator CreateListUI() {

		yield return null;

		ListForTableView = new List<uFriendListData>();

		// Shares the reference with friendList, so both names point to the same rows.
		ListForTableView = this.friendList;

		List<UIWidget> _listForCanvas = new List<UIWidget>();

		if(null != friendList){									
			// An empty list skips the rebuild.
			if( 0 < ListForTableView.Count ){
				yield return TableView.Rebuild(0, true);
			}			

			List<UIWidget> widgetList = TableView.GetWidgetList();

			// Keeps at most the first six widgets, indices 0 to 5; with 10 rows, 6 go to canvas2.
			for (int i = 0; i < widgetList.Count; i++) {
				if(i <= 5) _listForCanvas.Add(widgetList[i]);
				else break;
			}

			if(0 < friendList.Count){			
				Go_NoData.SetActive(false);		
			} else {
				Go_NoData.SetActive(true);
			}
		}else{
			Go_NoData.SetActive(true);
		}

		// Replacing target group 0 makes canvas2's fade animate only the rows just built.
		canvas2.ClearTargetList(0);
		canvas2.AddTargetList(0, _listForCanvas);
		canvas2.CanvasIn();

		yield return null;

		APIAgent.Instance.ForceHideConnectingIndicator ();
		
		m_isCreate = true;
	}

	/// <summary>
	/// テーブルビューのセル数
	/// </summary>
	/// <returns></returns>
	public int NumberOfCell()
	{
		if( ListForTableView == null )return 0;
		
		return ListForTableView.Count;
	}
	
	/// <summary>
	/// ROW
	/// </summary>
	/// <returns></returns>
	public GameObject CellForRowAtIndexPath(int index)
	{	
		if( ListForTableView == null )return null;
		// Out-of-range indices, past the end or negative, yield no cell.
		if( ListForTableView.Count <= index )return null;
		if (index < 0)return null;
		
		UIPartsSocialRecommendList parts = null;
		// A row returned through CellRemove is reused before a new one is created.
		if( TableView.HasPooledObj() )
		{
			var obj = TableView.GetPooledObj();
			obj.SetActive(true);
			parts = obj.GetComponent<UIPartsSocialRecommendList>();
		}
		else
		{
			parts = RsGUIManager.CreateUI<UIPartsSocialRecommendList>("UIPartsSocialRecommendList");
		}
		parts.name = "UIPartsSocialRecommendList" + index;	
		
		var f = ListForTableView[index];

		// A fresh list drops the handlers a pooled row kept from its previous entry, so each tap
		// acts on the current row's data.
		parts.buttonProfile.CallbackOnClick = new List<EventDelegate>();
		// The delegate names the method by string and passes this row's entry as its argument.
		EventDelegate.Add(parts.buttonProfile.CallbackOnClick,  new EventDelegate(this, "Callback_dialog", f) );

		parts.buttonApply.CallbackOnClick = new List<EventDelegate>();
		EventDelegate.Add(parts.buttonApply.CallbackOnClick,  new EventDelegate(this, "OnClick_Apply", f) );
		
		parts.SetData(f);
		
		return parts.gameObject;
	}
	
	/// <summary>
	/// Cellがいなくなった時
	/// </summary>
	/// <param name="index"></param>
	/// <param name="obj"></param>
	public void CellRemove(int index, GameObject obj)
	{
		TableView.AddObjToPool(obj);
	}


	private void Callback_dialog(uFriendListData _f){
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		// Cleared here so co_FadeReturn fetches the recommendations again only when the flag is
		// true after the profile dialog closes.
		masterDataManager.profileWork.isFriendApply = false;
		masterDataManager.profileWork.TargetUserId = _f.userData.userId;		
		RsUtil.StartCoroutineSafe (this, co_FadeToProfile ());
	}

	private IEnumerator co_FadeToProfile(){

		yield return RsUtil.StartCoroutineSafe (this, canvasAnim.FadeOut (false, false));
		canvasAnim.CanvasOut ();

		// When the profile dialog closes, co_FadeReturn refreshes the list and fades this dialog
		// back in.
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true, (_v) => {
			RsUtil.StartCoroutineSafe (this, co_FadeReturn ());
		});

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	/// <summary>
	/// Fetches friend info and the friend list, updates the free-count label, then either fetches
	/// the recommendations again or only rebuilds the table from the current friendList.
	/// </summary>
	private IEnumerator co_FadeReturn(){

		//フレンド情報を取得..
		var requestList = new List<APIRequestBase>();
		var request = new APIRequestFriendInfo();
		requestList.Add(request); 
		requestList.Add (new APIRequestFriendList ());
		yield return APIAgent.Instance.Access<uFriendInfo>(
			requestList,
			res => {				
			},
			e => {
			});
		
		m_isReload = true;
		int emptyNum = masterDataManager.Instance.UserFriendInfo.friendInfo.friendApplicationFreeCount;
		labelCanInviteFriendNum.text = string.Format( "あと[ffff00]{0}人[-]にフレンド申請できます", emptyNum );

		if (masterDataManager.profileWork.isFriendApply == true) {
			yield return RsUtil.StartCoroutineSafe(this, SetupUI());
		}else {
			yield return RsUtil.StartCoroutineSafe(this, CreateListUI());
		}

		canvasAnim.CanvasIn ();
		canvas2.CanvasIn ();
		yield return RsUtil.StartCoroutineSafe( this, canvasAnim.FadeIn(false) );
		yield return RsUtil.StartCoroutineSafe( this, canvas2.FadeIn(false) );

		yield break;
	}
	
	
	#region フレンド申請（リストUI）
	
	/// <summary>
	/// フレンド申請ボタンを押した時
	/// </summary>
	/// <param name="_f"></param>
	private void OnClick_Apply(uFriendListData _f){
		// A second tap is ignored while an application flow is running.
		if (m_isApply == true) {
			return;
		}
		m_isApply = true;
		m_targetUserId = _f.userData.userId;
		// The confirmation shows the nickname; on OK it fetches friend info and the profile for
		// the target, and on cancel it clears the guard.
		UISupporter.ReqSocialMsg("PROFILE_FRIEND_SUCCESS", () => {
			var requestList = new List<APIRequestBase>();
			  APIRequestFriendInfo request = new APIRequestFriendInfo ();
			request.targetUserId = m_targetUserId;
			requestList.Add (request); 
			APIRequestUserProfile request2 = new APIRequestUserProfile ();
			request2.targetUserId = m_targetUserId;
			request2.visit = 0;
			requestList.Add (request2); 

			APIAgent.Instance.Access<uFriendInfo>(
				requestList,
				res => {
					profile = masterDataManager.Instance.UserProfile;
					// The dialog choice reads friendStatus from the profile just fetched.
					ShowFrientApplyDialog ();
				},
				e => {
					m_isApply = false;
				}
			);
		}, () => {
			m_isApply = false;
		}, _f.userData.nickname);
	}
	
	/// <summary>
	/// 各種ダイアログ表示（一部処理あり）
	/// </summary>
	private void ShowFrientApplyDialog() {
		// Own-limit cases clear m_isApply in the message callback; target-limit and Applied cases
		// call Reload, which clears it at its end.
		switch (profile.friendStatus) {
		case uUserProfile.FriendStatus.NO_FREE_FRIEND_MY:
			// 自分が申請を送れる上限を超えていた場合
			uFriendList userFriendList = masterDataManager.Instance.UserFriendList;
			// Chooses between two messages by whether friendCount equals friendMaxCount, e.g. 50
			// of 50 picks UPPER_OWN.
			if( userFriendList.friendMaxCount == userFriendList.friendCount ) {
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_OWN", () => {
					m_isApply = false;		
				});
			} else {
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_APPLY_OWN", () => {
					m_isApply = false;	
				});
			}
			break;
			
		case uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR:
			// 相手が申請を受ける上限を超えていた場合
			uFriendInfoData other_myFriendInfo = masterDataManager.Instance.UserFriendInfo.friendInfo;
			// This friend info came from the request made with the target's user id in
			// OnClick_Apply.
			if( other_myFriendInfo.friendMaxCount == other_myFriendInfo.friendCount ) {
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_TARGET", Reload);
			} else {
				UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_UPPER_APPLY_TARGET", Reload);
			}
			break;
			
		case uUserProfile.FriendStatus.Applied:
			// 相手からフレンド申請を受けていた場合
			UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_NOW_APPLY_TARGET", Reload);
			break;
			
		case uUserProfile.FriendStatus.Stranger:
			// フレンド申請をだす
			
			var requestList = new List<APIRequestBase>();

			// The application is sent together with fresh friend list and friend info requests, so
			// the counts are current after it.
			APIRequestFriendApplication request = new APIRequestFriendApplication ();
			request.targetUserId = m_targetUserId;
			requestList.Add (request); 
			requestList.Add (new APIRequestFriendList ());
			requestList.Add (new APIRequestFriendInfo ());
			
			APIAgent.Instance.Access<APIResponseFriendApplication>(
				requestList,
				res => {
					// A null errorListKey counts as success; any key only logs it and frees the
					// guard.
					if( res.errorListKey == null ) {
						UISupporter.ReqSocialMsg("PROFILE_FRIEND_DIALOG_SUCCESS", () => {
							// Marks the profile work data as changed before the list is fetched
							// again.
							masterDataManager.profileWork.isChangeStatus = true;		   			
							Reload ();
						});
					} else {
						LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
						m_isApply = false;
					}
				},
				e => {
					m_isApply = false;		
				}
			);
			break;
		}
	}
	
	#endregion
	
	
	#region リロードボタン関連

	private void OnClick_Reload() {
		if( m_isClick == true ) {
			return;
		}
		m_isClick = true;
		RsUtil.StartCoroutineSafe(this, WaitReloadList());
	}

	/// <summary>
	/// Fades canvas3 out, fetches and rebuilds the list through SetupUI, then fades canvas3 and
	/// canvas2 back in before allowing another reload tap.
	/// </summary>
	private IEnumerator WaitReloadList() {		
		yield return RsUtil.StartCoroutineSafe (this, canvas3.FadeOut (false));
		canvas3.CanvasOut ();

		m_isReload = true;
		yield return RsUtil.StartCoroutineSafe(this, SetupUI());		
		yield return null;
		canvas3.CanvasIn ();
		yield return RsUtil.StartCoroutineSafe (this, canvas3.FadeIn (false));

		canvas2.CanvasIn ();
		yield return RsUtil.StartCoroutineSafe (this, canvas2.FadeIn (false));

		m_isClick = false;
	}	
	
	#endregion
	
}
