/*
 * Tutorial dialog that shows a raid boss's discoverer profile and its attack log. Init sends the
 * profile request when there is an owner, and always sends the attack-log request. It then waits
 * frame by frame until both isUserProfileAccessEnd and isRaidbossAttackLogListAccessEnd are set,
 * and only then enables the scroll view. Each success or error callback sets its flag. The log
 * callback sets its flag once the first ten rows are built, so the wait can end while later rows
 * are still being added. Update counts down the chain time only after both flags are set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//チュートリアル用 討伐戦況ヒストリーリスト ダイアログに使用するクラス
public class UIDialogTutorialMonsterSubjugationBattleSituation : UIDialog {

	//Scroll設定有効化
	[SerializeField] UIPanel uiScrollView;
	
	//画像設定
	//発見者画像
	[SerializeField] private UITexture textureDiscoverer;
	//リーダーアタックカード画像
	[SerializeField] private UITexture leaderAttack;
	//リーダーディフェンスカード画像
	[SerializeField] private UITexture leaderDefense;
	
	//ラベル設定
	//発見者名
	[SerializeField] private UILabel labelDiscovererName;
	//発見日時
	[SerializeField] private UILabel labelDiscovererTime;
	//発見者のアタック力
	[SerializeField] private TMPro.TextMeshPro tmpDiscovererPowerNum;
	//発見者の階級(Lv)?
	[SerializeField] private UILabel labelDiscovererRank;
	//マルチ制限時間
	private int chainLimitTime;
	/// <summary>
	/// Whole second of Time.time at which chainLimitTime was last brought up to date; Update
	/// measures elapsed seconds from it.
	/// </summary>
	private int chainStartTime;
	//参加人数ラベル
	[SerializeField] private UILabel labelParticipantsNum;
	[SerializeField]	UIAutoTable autoTable;

	private bool isUserProfileAccessEnd = false;
	private bool isRaidbossAttackLogListAccessEnd = false;

	//APIプロフ用
	private uUserProfile userProfileData = null;

	#region プロパティ

	//マルチ制限時間
	public int ChainLimitTime
	{
		get{ return chainLimitTime; }
		set
		{ 
			// Setting the limit also records the current whole second as the start of the
			// countdown.
			chainLimitTime=value; 
			//表示時間用
			chainStartTime = (int)Time.time;
		}
	}

	#endregion プロパティ

	//初期化
	protected override IEnumerator Init()
	{
		isUserProfileAccessEnd = false;
		isRaidbossAttackLogListAccessEnd = false;

		//プロフィールアクセス
		uRaidbossInfo infoData = masterDataManager.Instance.UserRaidbossInfo;
		// With no owner data there is no profile to fetch, so the profile flag is set at once and
		// the wait depends only on the log request.
		if(infoData.ownerUserData != null)
		{
			var apiReqUserProfile = new APIRequestUserProfile();
			apiReqUserProfile.targetUserId = infoData.ownerUserData.userId;
			apiReqUserProfile.visit = 0;
			APIAgent.Instance.Access<uUserProfile>(apiReqUserProfile,
				(uUserProfile res) =>
				{
					cbSuccessForUserProfile();
				},
				(APIError e) =>
				{
					// The error callback also sets the profile flag, so a failed profile
					// request does not keep Init waiting or the countdown stopped.
					cbErrorForUserProfile();
				}
			);
		}
		else
		{
			isUserProfileAccessEnd = true;
		}
		//攻撃ログ一覧アクセス
		{
			var request = new APIRequestRaidbossAttackLoginList();
			// This request is sent in every case and reads userRaidbossData from the same raid
			// info.
			request.userRaidbossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId;
			APIAgent.Instance.Access<uRaidbossAttackLogList>(request, 

				(uRaidbossAttackLogList res) =>
				{
					cbSuccessForRaidbossAttackLogList();
				},
				(APIError e) =>
				{
					// The same holds here: a failed log request also sets its flag, so Init does
					// not stay waiting.
					cbErrorForRaidbossAttackLogList();
				}
			);
		}
		//既にチェインが進んでいる場合は残り時間の差し込みをする
		if(infoData.userRaidbossData.chainCount > 0)
		{
			//残り時間の差し込み
			ChainLimitTime = infoData.userRaidbossData.chainLimitTime;
		}

		//参加人数表示用
		if(labelParticipantsNum){
			labelParticipantsNum.text = "2";
		}

		// Init stays in this loop, yielding once per frame, until both requests have reported
		// success or failure.
		while (isUserProfileAccessEnd == false || isRaidbossAttackLogListAccessEnd == false)
		{
			yield return null;
		}
		//Scroll設定有効化
		if (uiScrollView != null)
		{
			// The scroll view is activated only after the rows exist, and ResetPosition returns it
			// to the start of the content.
			uiScrollView.gameObject.SetActive(true);
			uiScrollView.GetComponent<UIScrollView> ().ResetPosition ();
		}
	}



	//プロフィール通信呼び出し
	void cbSuccessForUserProfile()
	{
		// Reads the profile from masterDataManager rather than from the callback argument.
		userProfileData = masterDataManager.Instance.UserProfile;
		//発見者画像
		if (textureDiscoverer) 
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync (userProfileData.jobData.jobAvatarId, (Texture2D x) => 
				{
					textureDiscoverer.mainTexture = x;
				});
		}
		//リーダーアタックカード画像
		if (leaderAttack) 
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(
				userProfileData.leaderEquipment.leaderAttackCardId, leaderAttack, (Texture2D x) => 
				{
					leaderAttack.mainTexture = x;
				}, true);
		}
		//リーダーディフェンスカード画像
		if (leaderDefense) 
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(
				userProfileData.leaderEquipment.leaderDefenseCardId, leaderDefense, (Texture2D x) => 
				{
					leaderDefense.mainTexture = x;
				}, true);
		}
		//発見者名
		if(labelDiscovererName)
		{
			labelDiscovererName.text = userProfileData.userData.nickname;
		}
		//発見日時
		if(labelDiscovererTime)
		{
			LogHelper.Log(">@>@>@>@> createTime : " + masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.createTime);
			// DateTime.Parse throws a FormatException on a createTime it cannot read. The result
			// is shown as month/day hour:minute, for example 3/05 14:07.
			System.DateTime createTimeDt = System.DateTime.Parse(masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.createTime);
			labelDiscovererTime.text = createTimeDt.ToString("M/dd HH:mm");
		}
		//発見者 アタック力
		if(tmpDiscovererPowerNum)
		{
			// #,0 groups digits and drops decimals, so 1234567 shows as 1,234,567 in a culture
			// that uses commas.
			tmpDiscovererPowerNum.text = string.Format("{0:#,0}" , userProfileData.userData.totalStatus);
		}
		//発見者の階級(Lv)?
		if(labelDiscovererRank)
		{
			labelDiscovererRank.text = userProfileData.userData.level.ToString();
		}

		isUserProfileAccessEnd = true;
	}
	void cbErrorForUserProfile()
	{
		isUserProfileAccessEnd = true;
	}

	void cbSuccessForRaidbossAttackLogList()
	{
		RsUtil.StartCoroutineSafe(this, co_cbSuccessForRaidbossAttackLogList());
	}
	private IEnumerator co_cbSuccessForRaidbossAttackLogList()
	{
		uRaidbossAttackLogList attackLogList = masterDataManager.Instance.UserRaidbossAttackLogList;
		int checkCount = 0;
		foreach(var it in attackLogList.userRaidbossLogList)
		{
			//表示UIのデータのセット
			UIPartsMonsterSubjugationBattleSituation userParts = RsGUIManager.CreateUI<UIPartsMonsterSubjugationBattleSituation>("UIPartsMonsterSubjugationBattleSituation", autoTable.gameObject, true);
			// Passing false makes each row show its ago label instead of the date.
			userParts.SetParam(it ,false);
			checkCount++;
			// Every tenth row sets the done flag if it is not yet set, then yields a frame. With
			// 25 entries, Init's wait ends after row 10, and rows 11 to 25 follow over the next
			// frames.
			if ((checkCount%10)==0) {
				if (!isRaidbossAttackLogListAccessEnd) {
					isRaidbossAttackLogListAccessEnd = true;
				}
				yield return null;
			}
		}
		//10件以下の場合
		if (checkCount < 10) {
			// Lists of 0 to 9 entries never reach a tenth row, so the flag is set here; a list of
			// exactly 10 has already set it inside the loop.
			isRaidbossAttackLogListAccessEnd = true;
		}
	}

	void cbErrorForRaidbossAttackLogList()
	{
		isRaidbossAttackLogListAccessEnd = true;
	}


	void Update()
	{
		if(isUserProfileAccessEnd == false || isRaidbossAttackLogListAccessEnd == false)
		{
			return;

		}
		// Runs only while time remains and once a new whole second has begun. For example,
		// chainLimitTime 30, chainStartTime 100 and Time.time 102.4 give 30 + 100 - 102 = 28, and
		// chainStartTime becomes 102.
		if(chainLimitTime >= 0 && chainStartTime < (int)Time.time)
		{
			//制限時間の更新
			chainLimitTime += chainStartTime - (int)Time.time;
			uRaidbossInfo infodata = masterDataManager.Instance.UserRaidbossInfo;
			//時間の更新
			chainStartTime = (int)Time.time;
			// A negative value is clamped to 0 only when winFlg is set. Otherwise it stays
			// negative, and the first condition stops any further countdown.
			if(chainLimitTime >= 0 || infodata.userRaidbossData.winFlg)
			{
				chainLimitTime = chainLimitTime < 0 ? 0 : chainLimitTime;
			}
		}
	}

	#region ボタン

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	/// <summary> プロフィール </summary>
	void OnClick_Profile ()
	{
		// Nothing happens unless the profile request succeeded, since userProfileData stays null until then.
		if (userProfileData == null)
		{
			return;
		}
		masterDataManager.profileWork.TargetUserId = userProfileData.userData.userId;
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true);
	}
	#endregion ボタン
}
