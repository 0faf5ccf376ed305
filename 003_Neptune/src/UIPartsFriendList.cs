/*
 * Shows one user as a row in the friend, search, application, unapproved, bookmark, blacklist or
 * footprint-history lists, and runs the server actions for that row's buttons. Initialize must run
 * first, because the button type it stores decides which toggle index is chosen and which labels
 * SetUserStatusData hides. Equip should also be set before SetUserStatusData, or the weapon and
 * armor icons load card id 0. Each button handler sends a batch of API requests and, on success,
 * usually ends in DialogApiAccess, which flags the social top for reload and asks the owning
 * dialog to refetch. Membership checks read the friend, application and unapproved lists cached in
 * masterDataManager, which those requests refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// UIのプロフィール
/// </summary>
public class UIPartsFriendList : MonoBehaviour
{
	//----------------------------------
	// UI
	//----------------------------------
	[SerializeField]
	private UICompositeToggle Toggle_Btns = null;        // トグルボタン

	/// <summary>
	/// Mirrors m_Check. Both OnValueChange_CheckBox and SetCheckBox write it.
	/// </summary>
	[SerializeField]
	private UICompositeToggle toggleCheckMark = null;        // チェックマーク

	[SerializeField]
	private UITexture textureAvatar = null;		// アバター

	[SerializeField]
	private UITexture textureWepon = null;		// 最新武器

	[SerializeField]
	private UITexture textureArmor = null;		// 最新防具

	[SerializeField]
	private UILabel labelRank = null;			// 好感度ランク

	[SerializeField]
	private UILabel labelName = null;			// ユーザ名

	[SerializeField]
	private UILabel labelLogin = null;        // ログイン

	[SerializeField]
	private UILabel labelJobName = null;		// 職業名

	[SerializeField]
	private UILabel labelPower = null;			// 戦闘力

	[SerializeField]
	private UILabel labelDescription = null;	// プロフコメント

	[SerializeField]
	private UILabel labelBattleTowerRankName = null;	// バトルタワーのランク

	[SerializeField]
	private UITexture battletowerLeagueIcon = null;  // バトルタワーリーグ

	/// <summary>
	/// Declared next to cToggleOnOffline, but only cToggleOnOffline is read or hidden in the code
	/// here.
	/// </summary>
	[SerializeField]
	private UIToggleGroup toggleGroupOnOffLine = null;  // on/offラインボタン

	[SerializeField]
	private UICompositeToggle cToggleOnOffline = null;  // on/offラインボタン

	/// <summary>
	/// Of all the button types, only UNAPPROVED leaves this label active. Every other type hides it
	/// further down in SetUserStatusData.
	/// </summary>
	[SerializeField]
	private UILabel labelRegistDate = null;	// 登録した日時

	[SerializeField]
	private UISprite spriteBg = null; // 背景のスプライト

	[SerializeField]
	private UISprite spriteComment = null; // 説明分のスプライト

	/// <summary>
	/// Only FRIEND rows keep this label active. It shows either the online tag or a relative
	/// last-login string.
	/// </summary>
	[SerializeField]
	private UILabel labelLastLogin;

	/// <summary>
	/// Initialize also writes the cast value into Toggle_Btns.indexValue. That makes FRIEND, SEARCH
	/// and APPLICATION (0, 1, 2) match the registered, unregistered and applied states that
	/// SetUserStatusData and Reload set later. OnClick_BookmarkButton sets 4 (IS_BOOKMARK) after a
	/// bookmark succeeds.
	/// </summary>
	public enum BUTTON_TYPE
	{
		FRIEND		= 0,
		SEARCH		= 1,
		APPLICATION	= 2,
		UNAPPROVED	= 3,
		IS_BOOKMARK	= 4,
		BLACKLIST	= 5,
		HISTORY		= 6
	}

	private bool m_isFromQuest=false;
	public bool IsFromQuest
	{
		get {return m_isFromQuest;}
		set {m_isFromQuest = value;}
	}

	// ===========================================================================
	public UICompositeToggle toggleIsNew;
	/// <summary>
	/// Set only by the uUserStatusData overload of SetUserStatusData. Every button handler reads
	/// its userId and nickname, so handlers assume that overload has already run with non-null
	/// data.
	/// </summary>
	uUserStatusData			m_UserStatusData;
	public uUserStatusData UserStatusData
	{
		get{ return m_UserStatusData;}
	}
	public UIDialogFriend Dialog;
	public UIDialogFriendSearchResult DialogResult;

	/// <summary>
	/// Receives this row as its argument, so a list owner can read Check and UserStatusData from
	/// the row that changed.
	/// </summary>
	public System.Action<UnityEngine.Object> CheckButtonCallback;
	public System.Action<bool> ApplyButtonCallback;
	public System.Action m_RequestSuccessCallback;

	/// <summary>
	/// Flipped by OnValueChange_CheckBox, overwritten by SetCheckBox, and reset to false by
	/// Initialize.
	/// </summary>
	bool m_Check;

	public bool Check
	{
		get{ return m_Check;}
	}

	UIButtonTween _buttonPart;
	public UIButtonTween buttonPart {
		get {
			// Looked up once on first access and then reused from _buttonPart.
			_buttonPart = _buttonPart ?? GetComponent<UIButtonTween>();
			return _buttonPart;
		}
	}

	/// <summary>
	/// Defaults to FRIEND until Initialize stores the real type. SetUserStatusData and Reload
	/// branch on it.
	/// </summary>
	BUTTON_TYPE selfButtonType = BUTTON_TYPE.FRIEND;

	bool buttonLock;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize(bool ActiveButton, BUTTON_TYPE ButtonType=BUTTON_TYPE.FRIEND)
	{
		// Initialize clears the check state and shows or hides the toggle buttons. It preloads
		// their index with the enum value, which SetUserStatusData may replace.
		buttonLock = false;

		LogHelper.Log("dev_log >>>>> ButtonType : " + ButtonType);

		if (Toggle_Btns != null) 
		{
			Toggle_Btns.gameObject.SetActive(ActiveButton);
			Toggle_Btns.indexValue = (int)ButtonType;
		}

		m_Check = false;

		if (toggleCheckMark != null) 
		{
			toggleCheckMark.booleanValue = m_Check;
		}

		selfButtonType = ButtonType;
	}

	//----------------------------------
	// ユーザー情報の設定
	//----------------------------------
	public void SetUserStatusData(uUserStatusData UserData,string _createTime="")
	{
		// A null argument deactivates the whole row and returns before any label is touched.
		m_UserStatusData = UserData;

		if (m_UserStatusData == null) 
		{
			gameObject.SetActive(false);
			return;
		}

		// UNAPPROVED, IS_BOOKMARK and BLACKLIST rows keep the index Initialize gave them. Other
		// types take it from the cached friend lists.
		if (Toggle_Btns != null
			&& selfButtonType != BUTTON_TYPE.UNAPPROVED
			&& selfButtonType != BUTTON_TYPE.IS_BOOKMARK
			&& selfButtonType != BUTTON_TYPE.BLACKLIST) 
		{
			int Index = UserStatusData.userId;

			// A pending application wins over friendship. If a user is in both cached lists, index
			// 2 is shown.
			if (IsExistApply(Index))
			{
				Toggle_Btns.indexValue = 2; // 申請中
			}
			else
			{
				if (IsExistFriend(Index))
				{
					Toggle_Btns.indexValue = 0; // 登録済み
				}
				else
				{
					Toggle_Btns.indexValue = 1; // 未登録
				}
			}
		}

		// アバター
		if (m_UserStatusData.jobData != null)
		{
			RsSingleton<RsAssetManager>
			.Instance.LoadAvatarIconAsync(m_UserStatusData.jobData.jobAvatarId, (x)=> 
			{
					textureAvatar.mainTexture = x;

			});
		}

		// The equip value comes from the Equip setter. When it is unset, both slots request card
		// id 0 instead.
		if(equip != null) {
			// 武器
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(equip.leaderAttackCardId, textureWepon, (x) => {
				// The load finishes asynchronously, so the texture is null-checked again when the
				// callback runs.
				if(x!=null && textureWepon!=null)
				{
					textureWepon.mainTexture = x;
				}
			}, true);

			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(equip.leaderDefenseCardId, textureArmor, (x) => {
				if(x!=null && textureArmor!=null)
				{
					textureArmor.mainTexture = x;
				}
			}, true);
		} else {
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(0, textureWepon, (x) => {
				if(x!=null && textureWepon!=null)
				{
					textureWepon.mainTexture = x;
				}
			}, true);

			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(0, textureArmor, (x) => {
				if(x!=null && textureArmor!=null)
				{
					textureArmor.mainTexture = x;
				}
			}, true);
		}

		// ランク
		labelRank.text = m_UserStatusData.level.ToString();
		// 名前
		labelName.text = m_UserStatusData.nickname;
		// 総合力
		labelPower.text = string.Format("{0:N0}",m_UserStatusData.userCardStatus.totalStatus);
		// コメント
		labelDescription.text = m_UserStatusData.description;

		// バトルタワー
		if (m_UserStatusData.battleTowerStatus != null) 
		{
			// リーグランク
			BattleTowerRankData battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData (m_UserStatusData.battleTowerStatus.rank);
			// If the master data has no entry for the rank, the rank name and league icon are left
			// unchanged and only a warning is logged.
			if (battleTowerRankData != null) 
			{
					// ランク名
					labelBattleTowerRankName.text = battleTowerRankData == null ? string.Empty : battleTowerRankData.RankName;
				if (battletowerLeagueIcon != null) 
				{
					// The icon is looked up by the master data's Rank value, not by the raw rank
					// from battleTowerStatus.
					RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync (battleTowerRankData.Rank, (x) => 
						{
							battletowerLeagueIcon.mainTexture = x;
						});
				}
			} 
			else 
			{
				Debug.LogWarning ("@@@ illigal no rankData : " + m_UserStatusData.battleTowerStatus.rank);
			}
		}// if( m_UserStatusData.battleTowerStatus != null )


		// ログイン
		if( labelLogin != null )
		{
			labelLogin.text = UserData.loginTime;
		}


		// 登録した日時
		if( labelRegistDate != null )
		{
			// Unapproved rows show the passed-in creation time. Every other type shows the last
			// login time here, though later steps hide this label for all of those types.
			if (selfButtonType == BUTTON_TYPE.UNAPPROVED) 
			{
				// これ申請都合上渡してくるだけで、普通は入らない
				// 渡されない場合も考慮してエラー処理
				if (!RsUtil.IsNullOrEmpty (_createTime)) {

					DateTime dt;
					if (DateTime.TryParse (_createTime, out dt)) {
						// The format gives month and day without leading zeros, a 24-hour hour and
						// two-digit minutes.
						labelRegistDate.text = dt.ToString ("M/d H:mm");
					}

				} 
			} 
			else 
			{
				DateTime dt;
				// 最終ログイン
				if (DateTime.TryParse (UserData.lastLoginTime,out dt))
				{
					// 秒はサーバからもらわないので直書きしました。
					labelRegistDate.text = dt.ToString ("M/d H:mm");
				}
			}
		}

		// オンライン・オフラインを設定
		if( cToggleOnOffline != null )
		{
			// クライアントの現在時間とLastLoginTimeを取得して判断
			DateTime _LStLoginTime;
			// This uses the client clock (DateTime.Now). The online toggle turns on while now
			// minus (last login + 5 minutes) is at most 5 minutes. For example, a login 8 minutes
			// ago gives a difference of 3, so online; 11 minutes ago gives 6, so offline.
			if (DateTime.TryParse (UserData.lastLoginTime,out _LStLoginTime))
			{
				// 比較
				_LStLoginTime = _LStLoginTime.AddMinutes(5);
				TimeSpan _2Timedif = DateTime.Now - _LStLoginTime;
				if(_2Timedif.TotalMinutes <= 5)
				{
					cToggleOnOffline.booleanValue		= true;
				}
				else
				{
					cToggleOnOffline.booleanValue		= false;
				}
			}
		}

		// フレンド検索時は、登録日時非表示に
		if (selfButtonType == BUTTON_TYPE.SEARCH
			&& labelRegistDate != null) {
			labelRegistDate.gameObject.SetActive (false);
		}
		// フレンド申請中一覧時は、登録日時非表示に
		if (selfButtonType == BUTTON_TYPE.APPLICATION
			&& labelRegistDate != null) {
			labelRegistDate.gameObject.SetActive (false);
		}

		// 未承認者一覧時は、OnOff時間非表示に
		if (selfButtonType == BUTTON_TYPE.UNAPPROVED
			&& cToggleOnOffline != null) {
			cToggleOnOffline.gameObject.SetActive (false);
		}

		// フレンド時
		if (selfButtonType ==BUTTON_TYPE.FRIEND) 
		{
			// 登録日時
			if( labelRegistDate != null )
			{
				labelRegistDate.gameObject.SetActive(false);
			}

			// オンラインOfflineボタン
			if( cToggleOnOffline != null )
			{
				cToggleOnOffline.gameObject.SetActive(false);
			}

			// 最終ログイン
			if( labelLastLogin != null )
			{
				// This is the text kept when the user counts as online. The bracketed hex and [-]
				// are a color tag around the word.
				string _OnLineOrNot = "[33d700]オンライン[-]";

				// Unlike the online toggle, this check uses the server time from
				// masterDataManager.Instance.UserTime, and it uses Parse rather than TryParse.
				// Online means last login + 5 minutes is later than the server time; otherwise the
				// text comes from UISupporter.GetBeforeString.
				DateTime _LstTime = DateTime.Parse(UserData.lastLoginTime);
				DateTime _LstTimeEx = _LstTime.AddMinutes(5);
				DateTime _CurTime = DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
				if( _LstTimeEx > _CurTime )
				{

				}
				else
				{
					_OnLineOrNot =	UISupporter.GetBeforeString(_LstTime, _CurTime);
				}
				
				if( labelLastLogin != null )
				{
					labelLastLogin.text = _OnLineOrNot;
				}
			}
		}
		else
		{
			if( labelLastLogin != null )
			{
				labelLastLogin.gameObject.SetActive(false);
			}
		}

		// ブラックリスト時
		if (selfButtonType == BUTTON_TYPE.BLACKLIST
			&& labelRegistDate != null) {
			labelRegistDate.gameObject.SetActive (false);
		}

		// History and bookmark rows hide both the login text and the date label.
		if (selfButtonType == BUTTON_TYPE.HISTORY
			|| selfButtonType == BUTTON_TYPE.IS_BOOKMARK) {
			if (labelLogin != null) {
				labelLogin.gameObject.SetActive (false);
			}

			if (labelRegistDate != null) {
				labelRegistDate.gameObject.SetActive (false);
			}

		}

		// History rows also lose their action buttons, and the comment sprite is given a fixed
		// width.
		if (selfButtonType == BUTTON_TYPE.HISTORY) {

			
			if (Toggle_Btns != null) {
				Toggle_Btns.gameObject.SetActive (false);	
			}

			if (spriteComment) {

				spriteComment.width = 388;
			}
		}
	}


	/// <summary>
	/// This is the common success exit of the button flows. It flags the social top for reload,
	/// clears buttonLock, then refetches through Dialog, or through DialogResult only when Dialog
	/// is unset.
	/// </summary>
	private void DialogApiAccess() {
		masterDataManager.profileWork.isReloadSocialTop = true;
		buttonLock = false;

		if (Dialog != null) 
		{
			Dialog.ApiAccess ();
		}
		else if (DialogResult != null) 
		{
			DialogResult.ApiAccess ();
		}
	}

	//----------------------------------
	// プロフィールより取得より設定
	//----------------------------------
	public void SetUserStatusData( uUserProfileData _profileData)
	{
		// アバター
		RsSingleton<RsAssetManager>
		.Instance.LoadAvatarTallIconAsync(_profileData.jobData.jobAvatarId, (x)=> 
		{
				// This overload fills the row from a full profile instead. It loads the tall
				// avatar, requires jobData, null-checks each label, and passes the description
				// through InputMessageController.CorrectStringForDisplay. It does not touch the
				// toggles or any visibility rules.
				textureAvatar.mainTexture = x;
		}, true);

		// ランク
		if( labelRank != null )
		{
			labelRank.text = _profileData.level.ToString();
		}

		// 名前
		if( labelName != null )
		{
			labelName.text = _profileData.nickname;
		}

		// ログイン
		if( labelLogin != null )
		{
			labelLogin.text = _profileData.loginTime;
		}

		// 職業名
		if( labelJobName != null )
		{
			labelJobName.text = _profileData.jobData.name;
		}

		// 戦闘力
		if( labelPower != null )
		{
			labelPower.text = _profileData.totalStatus.ToString();
		}

		// コメント
		if( labelDescription != null )
		{
			labelDescription.text = InputMessageController.CorrectStringForDisplay( _profileData.description);
		}
	}

	//----------------------------------
	// 相手のプロフィールを表示するボタン
	//----------------------------------
	void Button_Profile()
	{
		// Without user data set, the profile button does nothing.
		if( !m_UserStatusData )
		{
			return;
		}
		// The target id is stored in shared profileWork before the profile dialog is requested.
		masterDataManager.profileWork.TargetUserId = m_UserStatusData.userId;
		UIDialogCommonProfile _profileDialog = RsGUIManager.ReqDialog<UIDialogCommonProfile>("Profile/UIDialogCommonProfile", false,
			(x)=>{
				// When the dialog closes, the list is refetched only if profileWork.isChangeStatus
				// was raised, and the flag is then cleared so the next close does not refetch
				// again.
				if(masterDataManager.profileWork.isChangeStatus){
					DialogApiAccess ();
					masterDataManager.profileWork.isChangeStatus = false;
				}});
		// Opening the profile clears this row's new marker.
		if(toggleIsNew){
			toggleIsNew.booleanValue = false;
		}
	}

	//----------------------------------
	// 申請取り消しボタン
	//----------------------------------
	void Button_ApplicationCancel() {
		// After the user confirms, the application cancel goes out together with refreshed friend
		// list and info requests in one batch. Choosing No sends nothing.
		UIDialogMsg.ShowDialog (string.Empty,
			m_UserStatusData.nickname + "さんへの\n申請を取り下げてもよろしいですか？" ,
			UIDialog.CommandType.YesNo, (x) => {

				if (x == RsCommandValue.OK) {
				
					List<APIRequestBase> rList= new List<APIRequestBase>();

					APIRequestFriendApplicationCancel re = new APIRequestFriendApplicationCancel ();
					// The cancel request takes a list of ids, so the single user is wrapped.
					re.targetUserId = new List<object>{ m_UserStatusData.userId};

					rList.Add (re);
					rList.Add (new APIRequestFriendList ());
					rList.Add (new APIRequestFriendInfo ());

					APIAgent.Instance.Access<uFriendInfo> (rList, (res) => {
						DialogApiAccess ();
					}, 
						(error) => {
						});
				}
			
		});
	}

	public System.Action<int> m_deleteAction;
	//----------------------------------
	// 未認証者を許可ボタン
	//----------------------------------
	void Button_UnApprovedOk() {

		// Accepting runs in two rounds, and each round first refetches the unapproved list, the
		// friend list and the target's friend info. The first round checks state before the
		// confirmation message; the second, in CheckUnApprovedOk2, checks again after it, so
		// changes made while the message was open are caught.
		List<APIRequestBase> rList= new List<APIRequestBase>();
		rList.Add (new APIRequestFriendUnaprovedList ());
		rList.Add (new APIRequestFriendList ());

		APIRequestFriendInfo rRequest = new APIRequestFriendInfo ();
		rRequest.targetUserId = m_UserStatusData.userId;
		rList.Add (rRequest);

		APIAgent.Instance.Access<uFriendList> (rList, (res) => {
			CheckUnApprovedOk ();
		}, (error) => {
			// On failure the button layer is cleared and no dialog is shown.
			UIButtonTween.ClearLayer ();
		});
	}

	/// <summary>
	/// The checks run in this order: the applicant is no longer pending; this user's list is full
	/// (count equals max); the target's list is full; the target's friends plus applications plus
	/// unapproved exceed its max. Only when all pass is the confirmation shown.
	/// </summary>
	void CheckUnApprovedOk() {
		if (!IsExistUnAproved (m_UserStatusData.userId)) {
			UISupporter.ReqSocialMsg ("APPLY_WAITING_FRIEND_APPLY_CANCEL_TARGET", new System.Action (DialogApiAccess));
		} else {
			uFriendList rClient = masterDataManager.Instance.UserFriendList;
			if (rClient.friendMaxCount == rClient.friendCount) {
				UISupporter.ReqSocialMsg ("APPLY_WAITING_FRIEND_APPLY_UPPER_OWN", new System.Action (DialogApiAccess));
			} else {
				uFriendInfoData data = masterDataManager.Instance.UserFriendInfo.friendInfo;
				if (data.friendMaxCount <= data.friendCount) {
					UISupporter.ReqSocialMsg ("APPLY_WAITING_FRIEND_APPLY_UPPER_TARGET", new System.Action (DialogApiAccess));
				} else {
					// For example, max 50 with 45 friends, 3 applications and 3 unapproved gives
					// 51, which is over 50, so the accept is refused even though 45 is below the
					// limit.
					if (data.friendMaxCount < data.friendCount + data.friendApplicationCount + data.friendUnapprovedCount) {
						UISupporter.ReqSocialMsg ("APPLY_WAITING_FRIEND_APPLY_UPPER_APPLY_TARGET", new System.Action (DialogApiAccess));
					} else {
						UISupporter.ReqSocialMsg ("APPLY_WAITING_FRIEND_APPLY_SUCCESS", () => {

							List<APIRequestBase> rList = new List<APIRequestBase> ();

							rList.Add (new APIRequestFriendUnaprovedList ());
							rList.Add (new APIRequestFriendList ());

							APIRequestFriendInfo rRequest = new APIRequestFriendInfo ();
							rRequest.targetUserId = m_UserStatusData.userId;
							rList.Add (rRequest);

							APIAgent.Instance.Access<uFriendList> (rList, (res) => {
								CheckUnApprovedOk2 ();
							}, (error) => {
							});

						}, null, m_UserStatusData.nickname);	
					}
				}
			}
		}

	}

	/// <summary>
	/// This repeats the CheckUnApprovedOk checks against the freshly fetched lists, using the
	/// DIALOG message keys. Only if all pass is the application decision sent.
	/// </summary>
	void CheckUnApprovedOk2() {
		if (!IsExistUnAproved (m_UserStatusData.userId)) {
			UISupporter.ReqSocialMsg ("APPLY_WAITING_FRIEND_APPLY_DIALOG_CANCEL_TARGET", new System.Action (DialogApiAccess));
		} else {
			uFriendList rClient = masterDataManager.Instance.UserFriendList;
			if (rClient.friendMaxCount == rClient.friendCount) {
				UISupporter.ReqSocialMsg ("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_OWN", new System.Action (DialogApiAccess));
			} else {
				uFriendInfoData data = masterDataManager.Instance.UserFriendInfo.friendInfo;
				if (data.friendMaxCount <= data.friendCount) {
					UISupporter.ReqSocialMsg ("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_TARGET", new System.Action (DialogApiAccess));
				} else {
					if (data.friendMaxCount < data.friendCount + data.friendApplicationCount + data.friendUnapprovedCount) {
						UISupporter.ReqSocialMsg ("APPLY_WAITING_FRIEND_APPLY_DIALOG_UPPER_APPLY_TARGET", new System.Action (DialogApiAccess));
					} else {
						List<APIRequestBase> rList = new List<APIRequestBase> ();
						APIRequestFriendApplicationDecision re = new APIRequestFriendApplicationDecision ();
						re.targetUserId = new List<object>{ m_UserStatusData.userId};
						// decide = 1 accepts the application; Button_UnApprovedCancel sends 2 to
						// refuse.
						re.decide = 1;
						rList.Add (re);
						rList.Add (new APIRequestFriendList ());
						rList.Add (new APIRequestFriendInfo ());

						APIAgent.Instance.Access<uFriendInfo> (rList, (res) => {
							// A null errorListKey counts as success. Any error key is only logged,
							// and the list is not refetched.
							if (res.errorListKey == null) {
								UISupporter.ReqSocialMsg ("APPLY_WAITING_FRIEND_APPLY_DIALOG_SUCCESS", new System.Action (() => {
									// The cached friend-application news count is lowered by one
									// locally, so the badge drops without another fetch.
									masterDataManager.Instance.Mypage.userNewsCountList.friendApplication--;
									DialogApiAccess ();
								}));

							} else {
								LogHelper.Log ("dev_log @@@@@ errorListKey : " + res.errorListKey);
							}
						}, (error) => {
						});

					}
				}
			}
		}
	}

	//----------------------------------
	// 未認証者を拒否するボタン
	//----------------------------------
	void Button_UnApprovedCancel() {
		// Refusing first refetches the unapproved and friend lists. If the applicant is still
		// pending, the confirmation is shown, the lists are fetched again after it, and only then
		// is decide = 2 sent.
		List<APIRequestBase> rList= new List<APIRequestBase>();
		rList.Add (new APIRequestFriendUnaprovedList ());
		rList.Add (new APIRequestFriendList ());

		APIAgent.Instance.Access<uFriendList> (rList, (res0) => {
			if (!IsExistUnAproved (m_UserStatusData.userId)) {
				UISupporter.ReqSocialMsg ("REFUSE_WAITING_FRIEND_APPLY_CANCEL", new System.Action (()=>{
					DialogApiAccess ();
				}), null, string.Empty);
				return;
			}

			UISupporter.ReqSocialMsg ("REFUSE_WAITING_FRIEND_APPLY_SUCCESS", () => {
				List<APIRequestBase> rList1= new List<APIRequestBase>();
				rList1.Add (new APIRequestFriendUnaprovedList ());
				rList1.Add (new APIRequestFriendList ());

				APIAgent.Instance.Access<uFriendList> (rList1, (res1) => {
					if (!IsExistUnAproved (m_UserStatusData.userId)) {
						UISupporter.ReqSocialMsg ("REFUSE_WAITING_FRIEND_APPLY_DIALOG_CANCEL", new System.Action (()=>{
							DialogApiAccess ();
						}), null, string.Empty);
						return;
					}

					List<APIRequestBase> rList2= new List<APIRequestBase>();

					APIRequestFriendApplicationDecision re = new APIRequestFriendApplicationDecision ();
					re.targetUserId = new List<object>{ m_UserStatusData.userId};
					re.decide = 2;
					rList2.Add (re);
					rList2.Add (new APIRequestFriendList ());
					rList2.Add (new APIRequestFriendInfo ());

					APIAgent.Instance.Access<uFriendInfo> (rList2, (res) => {
						UISupporter.ReqSocialMsg ("REFUSE_WAITING_FRIEND_APPLY_DIALOG_SUCCESS", new System.Action (()=>{
							DialogApiAccess ();
						}), null, string.Empty);
					}, (error) => {
						UIButtonTween.ClearLayer ();
					});
				}, (error) => {
					UIButtonTween.ClearLayer ();
				});
			}, null, m_UserStatusData.nickname);

		}, (error) => {
			// A failure in the first fetch only clears buttonLock. Failures in later steps clear
			// the button layer instead.
			buttonLock = false;
		});

	}


	//----------------------------------
	// ブックマーク削除ボタン
	//----------------------------------
	void Button_BookmarkDelete() {
		// Removal uses the bookmark edit request with delete = 1. It is batched with refreshed
		// bookmark and blacklist lists, and the row refetches through DialogApiAccess on success.
		UIDialogMsg.ShowDialog (string.Empty,
			UserStatusData.nickname + "さんの\nブックマークを解除しますか？",
			UIDialog.CommandType.YesNo, (x) => {
				
				if (x == RsCommandValue.OK) {
					
					List<APIRequestBase> rList= new List<APIRequestBase>();

					APIRequestUserBookMarkEdit re = new APIRequestUserBookMarkEdit ();
					re.targetUserId = UserStatusData.userId;
					re.delete = 1;

					rList.Add (re);
					rList.Add (new APIRequestUserBookMarkList ());
					rList.Add (new APIRequestUserBlackListList ());

					APIAgent.Instance.Access<APIResponseBase> (rList, (res) => {
						DialogApiAccess ();

					}, 
						(error) => {
						}, true);
				}

		});
	}

	//----------------------------------
	// ブラックリスト削除ボタン
	//----------------------------------
	void Button_BlackListDelete()
	{
		// setFlg = 0 removes the blacklist entry. The done message is opened and DialogApiAccess
		// runs right after, without waiting for that message to close.
		UIDialogMsg.ShowDialog (string.Empty,
			m_UserStatusData.nickname + "さんの\nブラックリスト登録を解除しますか？",
			UIDialog.CommandType.YesNo, (x) => 
			{
				if (x == RsCommandValue.OK) 
				{
					List<APIRequestBase> rList= new List<APIRequestBase>();

					APIRequestUserBlackListEdit re = new APIRequestUserBlackListEdit ();
					re.targetUserId = m_UserStatusData.userId;
					re.setFlg = 0;

					rList.Add (re);
					rList.Add (new APIRequestUserBookMarkList ());
					rList.Add (new APIRequestUserBlackListList ());

					APIAgent.Instance.Access<APIResponseBase> (rList, (res) => 
						{
							UIDialogMsg.ShowDialog(string.Empty,
								"ブラックリスト登録を解除しました",
								UIDialog.CommandType.OK, (x2) => {
							});

							DialogApiAccess ();
						}, 
						(error) => 
						{
						}, true);
				}

			});
	}


	//----------------------------------
	// フレンド削除ボタン
	//----------------------------------
	void Button_FriendDelete()
	{
		// The friend list is refetched first, so a user no longer listed gets the already-deleted
		// message instead of a break request.
		List<APIRequestBase> rList1= new List<APIRequestBase>();
		rList1.Add (new APIRequestFriendList ());

		APIAgent.Instance.Access<uFriendList> (rList1, (res) => {
			if (!IsExistFriend (m_UserStatusData.userId)) {
				UISupporter.ReqSocialMsg ("FRIEND_LIST_DELETE_ALREADY", new System.Action (DialogApiAccess));
			} else {

				UISupporter.ReqSocialMsg ("FRIEND_LIST_DELETE_SUCCESS", ()=> {

					DeleteFriend();

				}, null, m_UserStatusData.nickname);	    
			}
		}, (error) => {
		});
	}

	/// <summary>
	/// Runs after the confirmation and checks friendship again on a fresh list, because the
	/// friendship may have ended while the message was open. Only then is the break request sent.
	/// </summary>
	void DeleteFriend() {
		List<APIRequestBase> rList1= new List<APIRequestBase>();
		rList1.Add (new APIRequestFriendList ());

		APIAgent.Instance.Access<uFriendList> (rList1, (res) => {
			if (!IsExistFriend (m_UserStatusData.userId)) {
				UISupporter.ReqSocialMsg ("FRIEND_LIST_DELETE_DIALOG_ALREADY", new System.Action (DialogApiAccess));
			} else {
				List<APIRequestBase> rList= new List<APIRequestBase>();

				APIRequestFriendBreak re = new APIRequestFriendBreak ();
				re.targetUserId = m_UserStatusData.userId;

				rList.Add (re);
				rList.Add (new APIRequestFriendList ());
				rList.Add (new APIRequestFriendInfo ());

				APIAgent.Instance.Access<APIResponseBase> (rList, (res2) => {
					UISupporter.ReqSocialMsg ("FRIEND_LIST_DELETE_DIALOG_SUCCESS", new System.Action (() => {
						DialogApiAccess ();
					}), null, string.Empty);
				}, (error) => {
				});
			}
		}, (error) => {
		});
	}

	//----------------------------------
	// ブックマーク登録ボタン
	//----------------------------------
	void OnClick_BookmarkButton() {
		// delete = 0 adds the bookmark. On success the toggle jumps to index 4, the IS_BOOKMARK
		// layout, without refetching the list.
		UIDialogMsg.ShowDialog (string.Empty,
			UserStatusData.nickname + "さんを\nブックマークしますか？",
			UIDialog.CommandType.YesNo, (x) => {
				
				if (x == RsCommandValue.OK) {

					List<APIRequestBase> rList= new List<APIRequestBase>();

					APIRequestUserBookMarkEdit re = new APIRequestUserBookMarkEdit ();
					re.targetUserId = UserStatusData.userId;
					re.delete = 0;

					rList.Add (re);
					rList.Add (new APIRequestUserBookMarkList ());
					rList.Add (new APIRequestUserBlackListList ());

					APIAgent.Instance.Access<APIResponseBase> (rList, (res) => {
						Toggle_Btns.indexValue = 4;

					}, 
						(error) => {
						},true);
				}
		});
	}
	//----------------------------------
	// CheckBoxを押された
	//----------------------------------
	void OnValueChange_CheckBox() {
		// Flips the stored state and mirrors it to the check mark, then tells the owner which row
		// changed.
		m_Check = !m_Check;
		toggleCheckMark.booleanValue = m_Check;

		if( CheckButtonCallback != null )
		{
			CheckButtonCallback(this);
		}
	}
	//----------------------------------
	// 外部からチェック設定
	//----------------------------------
	public void SetCheckBox(bool Check) {
		// Unlike the click handler, this sets an explicit value, but it still fires
		// CheckButtonCallback even when the value does not change.
		m_Check = Check;
		toggleCheckMark.booleanValue = m_Check;
		if(CheckButtonCallback != null)
		{
			CheckButtonCallback(this);
		}
	}

	//--
	// 再読み込み
	//--
	void Reload() {
		// The owning dialog refetches first. The toggle index is then recomputed from the cached
		// lists, and the two callbacks fire, but only when Toggle_Btns is assigned.
		DialogApiAccess();

		if (Toggle_Btns != null) {
			// 足跡履歴表示時はボタン表示を更新しない
			if (selfButtonType != BUTTON_TYPE.HISTORY) {
				int Index = UserStatusData.userId;

				if (IsExistApply(Index))
				{
					Toggle_Btns.indexValue = 2; // 申請中
				}
				else
				{
					if (IsExistFriend(Index))
					{
						Toggle_Btns.indexValue = 0; // 登録済み
					}
					else
					{
						Toggle_Btns.indexValue = 1; // 未登録
					}
				}
				LogHelper.Log("dev_log >>>>> Toggle_Btns.indexValue : " + Toggle_Btns.indexValue);
			}

			if (ApplyButtonCallback != null)
			{
				ApplyButtonCallback(true);
			}

			if (m_RequestSuccessCallback != null)
			{
				m_RequestSuccessCallback();
			}
		}
	}
	//----------------------------------
	// フレンド申請を送るボタン
	//----------------------------------
	void OnClick_InviteButton() {
		// The confirmation comes first. After it, the target's friend info, the target's profile
		// and the application list are fetched, and the reply's friendStatus decides what happens
		// next.
		UISupporter.ReqSocialMsg ("PROFILE_FRIEND_SUCCESS", new System.Action (() => {
			List<APIRequestBase> rList1= new List<APIRequestBase>();

			APIRequestFriendInfo re2 = new APIRequestFriendInfo ();
			re2.targetUserId = UserStatusData.userId;
			rList1.Add (re2);

			APIRequestUserProfile re3 = new APIRequestUserProfile ();
			re3.targetUserId = UserStatusData.userId;
			rList1.Add (re3);

			rList1.Add (new APIRequestFriendApplicationList ());

			APIAgent.Instance.Access<uFriendInfo> (rList1, (res) => {
				LogHelper.LogWarning ("@@@ OK1");
				uUserProfile profile = masterDataManager.Instance.UserProfile;
				switch (profile.friendStatus) {
				case uUserProfile.FriendStatus.NO_FREE_FRIEND_MY:
					uFriendList rClient = masterDataManager.Instance.UserFriendList;
					// Equal counts mean this user's list is full; otherwise the limit hit is the
					// one that also counts pending applications.
					if (rClient.friendMaxCount == rClient.friendCount) {
						UISupporter.ReqSocialMsg ("PROFILE_FRIEND_DIALOG_UPPER_OWN");
					} else {
						UISupporter.ReqSocialMsg ("PROFILE_FRIEND_DIALOG_UPPER_APPLY_OWN");
					}
					break;
				case uUserProfile.FriendStatus.NO_FREE_FRIEND_YOUR:
					uFriendInfoData data = masterDataManager.Instance.UserFriendInfo.friendInfo;
					// The same split for the target's side. After the message, the row reloads so
					// the button state catches up.
					if (data.friendMaxCount == data.friendCount) {
						UISupporter.ReqSocialMsg ("PROFILE_FRIEND_DIALOG_UPPER_TARGET", new System.Action (Reload));
					} else {
						UISupporter.ReqSocialMsg ("PROFILE_FRIEND_DIALOG_UPPER_APPLY_TARGET", new System.Action (Reload));
					}
					break;
				case uUserProfile.FriendStatus.Applied:
						UISupporter.ReqSocialMsg ("PROFILE_FRIEND_DIALOG_NOW_APPLY_TARGET", new System.Action (() => {
						Reload ();
					}));
					break;
				// Only a stranger is actually sent an application, together with refreshed
				// application, friend and friend info lists.
				case uUserProfile.FriendStatus.Stranger:
                        List<APIRequestBase> rList= new List<APIRequestBase>();

						APIRequestFriendApplication re = new APIRequestFriendApplication ();
						re.targetUserId = UserStatusData.userId;

						rList.Add (re);
						rList.Add (new APIRequestFriendApplicationList ());
						rList.Add (new APIRequestFriendList ());
						rList.Add (new APIRequestFriendInfo ());

						LogHelper.LogWarning ("@@@ OK2");
						APIAgent.Instance.Access<APIResponseFriendApplication> (rList, (res2) => {
							// Whether or not an error key comes back, the flow ends in
							// cbSuccessInvite and so in Reload. Only the success case shows a
							// message first.
							if (res2.errorListKey == null) {
								UISupporter.ReqSocialMsg ("PROFILE_FRIEND_DIALOG_SUCCESS", new System.Action (() => {
									cbSuccessInvite ();
								}),null, string.Empty);

							} else {
								LogHelper.Log ("dev_log @@@@@ errorListKey : " + res2.errorListKey);

								cbSuccessInvite ();
							}
						}, (error) => {
						});
					break;
				default:
					LogHelper.LogWarning ("@@@ profile.friendStatus = " + profile.friendStatus);
					break;
				}
			}, (error) => {
			}
			);
		}), null, UserStatusData.nickname);
	}

	/// <summary>
	/// This is the shared end of the invite flow; it only reloads the row.
	/// </summary>
	void cbSuccessInvite () {
		Reload ();
	}


	//----------------------------------
	// フレンド申請を取り消すボタン
	//----------------------------------
	void OnClick_InviteButtonCancell() {
		// Refetches the application and friend lists. Only if the application is still pending
		// does the confirmation lead to OnPressRefuse; otherwise the row reloads after an
		// already-accepted or already-refused message.
		List<APIRequestBase> rList1= new List<APIRequestBase>();

		rList1.Add (new APIRequestFriendApplicationList ());
		rList1.Add (new APIRequestFriendList ());

		APIAgent.Instance.Access<uFriendList> (rList1, (res1) => {

			int Index = UserStatusData.userId;

			if (IsExistApply(Index))
			{
				UISupporter.ReqSocialMsg ("APPLY_LIST_CANCEL_SUCCESS", new System.Action (()=>{
					OnPressRefuse ();
				}),null, UserStatusData.nickname);
			}
			else
			{
				if (IsExistFriend(Index))
				{
					UISupporter.ReqSocialMsg ("APPLY_LIST_CANCEL_ALREADY_ACCEPT", new System.Action (Reload));
				}
				else
				{
					UISupporter.ReqSocialMsg ("APPLY_LIST_CANCEL_ALREADY_REFUSE", new System.Action (Reload));
				}
			}
		}, (error) => {
		});
	}
	//----------------------------------
	// フレンド申請を却下するボタン
	//----------------------------------
	void OnPressRefuse() {
		// Checks the application again on fresh lists, because it may have been accepted or
		// refused while the confirmation was open, before sending the cancel.
		List<APIRequestBase> rList1= new List<APIRequestBase>();

		rList1.Add (new APIRequestFriendApplicationList ());
		rList1.Add (new APIRequestFriendList ());

		APIAgent.Instance.Access<uFriendList> (rList1, (res1) => {

			int Index = UserStatusData.userId;

			if (IsExistApply(Index))
			{
				List<APIRequestBase> rList= new List<APIRequestBase>();

				APIRequestFriendApplicationCancel re = new APIRequestFriendApplicationCancel ();
				re.targetUserId = new List<object>{ UserStatusData.userId};

				rList.Add (re);
				rList.Add (new APIRequestFriendApplicationList ());
				rList.Add (new APIRequestFriendList ());
				rList.Add (new APIRequestFriendInfo ());
			

				APIAgent.Instance.Access<uFriendInfo> (rList, (res) => {
					// As in the invite flow, an error key is only logged, and the row still
					// reloads.
					if (res.errorListKey == null) {
						UISupporter.ReqSocialMsg ("APPLY_LIST_DIALOG_CANCEL_SUCCESS", new System.Action (() => {
							Reload ();
						}),null, string.Empty);
					} else {
						LogHelper.Log ("dev_log @@@@@ errorListKey : " + res.errorListKey);

						Reload ();
					}
				}, (error) => {
				});

			}
			else
			{
				if (IsExistFriend(Index))
				{
					UISupporter.ReqSocialMsg ("APPLY_LIST_DIALOG_CANCEL_ALREADY_ACCEPT", new System.Action (Reload));
				}
				else
				{
					UISupporter.ReqSocialMsg ("APPLY_LIST_DIALOG_CANCEL_ALREADY_REFUSE", new System.Action (Reload));
				}
			}

		}, (error) => {
		});
	}

    //----------------------------
    // 未認証一覧中にいるか
    //----------------------------
    private bool IsExistUnAproved(int userId)
    {
        // All three membership helpers return false for a missing or empty cached list, and
        // otherwise match on userData.userId.
        if (masterDataManager.Instance.UserFriendUnApplyList == null)
        {
            return false;
        }

        if (masterDataManager.Instance.UserFriendUnApplyList.friendList.Count == 0)
        {
            return false;
        }

        List<uFriendListData> list = masterDataManager.Instance.UserFriendUnApplyList.friendList;
        uFriendListData friendData = list.Find(x => (x.userData.userId == userId));
        if (friendData == null)
        {
            return false;
        }

        return true;
    }

    //----------------------------
    // 申請一覧中にいるか
    //----------------------------
    private bool IsExistApply(int userId)
    {
        if (masterDataManager.Instance.UserFriendApplyList == null) 
        {
            return false;
        }

        if (masterDataManager.Instance.UserFriendApplyList.friendList.Count == 0) 
        {
            return false;
        }

		List<uFriendListData> list = masterDataManager.Instance.UserFriendApplyList.friendList;
		// Only this helper dumps the cached application list to the log on every call.
		masterDataManager.Instance.UserFriendApplyList.DumpLog ();
        uFriendListData friendData = list.Find(x => (x.userData.userId == userId));
        if (friendData == null) 
        {
            return false;
        }

        return true;
    }
    //----------------------------
    // フレンドか
    //----------------------------
    private bool IsExistFriend(int userId)
    {
        if (masterDataManager.Instance.UserFriendList == null)
        {
            return false;
        }

        if (masterDataManager.Instance.UserFriendList.friendList.Count == 0) 
        {
            return false;
        }

        List<uFriendListData> list = masterDataManager.Instance.UserFriendList.friendList;
        uFriendListData friendData = list.Find(x => (x.userData.userId == userId));
        if (friendData == null) 
        {
            return false;
        }

        return true;
    }

	/// <summary>
	/// Leader equipment supplies the weapon and armor card ids. It is write-only from outside and
	/// is read once, when SetUserStatusData runs.
	/// </summary>
	uLeaderEquipment equip = null;

	public uLeaderEquipment Equip {
		set { equip = value; }
	}
}
