/*
 * Shows the result screen after a raid boss battle. Init locks input, hides the animated objects,
 * switches the BGM, fills the raid boss ids from cached master data, then sends one batch of API
 * requests. It then runs SetData, which reads the refreshed masterDataManager state to set up the
 * background, result toggles, boss summary, rewards, the free-battle-point badge and the ending
 * state. After that it shows animObject and starts the controller's animation sequence. OnShown
 * unlocks input, and each click handler uses m_isInput as a latch that is cleared by the dialog's
 * close callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;

// レイド戦闘後リザルト画面.
public class UIScreenRaidBattleResultAfter : UIScreen
{
	// 背景画像.
	[SerializeField]
	private UITexture textureBg = null;

	// 勇者情報.
	[SerializeField]
	private UIViewRaidSummary raidSummary = null;

	// レイドへボタン.
	[SerializeField]
	private GameObject buttonRaidList = null;

	// 無料バトルポイントで出現した数.
	[SerializeField]
	private UIBadge badgeFreeBpRaidbossCnt = null;

	// 討伐結果或いはレイドボスエラー.
	[SerializeField]
	private UICompositeToggle toggleWinLoseErr = null;

	// 勇者情報背景.
	[SerializeField]
	private List<UICompositeToggle> toggleList = new List<UICompositeToggle>();

	// 討伐したボスの名前（レイドが一つ取得）.
	[SerializeField]
	private UICompositeToggle toggleSubjugationNum = null;

	// 討伐したボスの下半身.
	[SerializeField]
	private UITexture textureRaidDown = null;

	// 出現回数.
	[SerializeField]
	private UILabel labelCreateTime = null;

	// 入手報酬なし.
	[SerializeField]
	private GameObject labelRewardNothing = null;

	// 報酬リストスクロールView.
	[SerializeField]
	private UIScrollView scrollViewRewardList = null;

	// 報酬リストグリッド.
	[SerializeField]
	private UIGrid gridRewardList = null;

	// 入手報酬枠.
	[SerializeField]
	private UISprite spriteRewardWindow = null;

	// 討伐した勇者の情報.
	[SerializeField]
	private UILabel labelSubjugationName = null;

	// 発見者の名前.
	[SerializeField]
	private GameObject objDiscovererName = null;

	// 討伐者の名前.
	[SerializeField]
	private GameObject objSubjugationName = null;

	// 討伐した自分或いはユーザー.
	[SerializeField]
	private UICompositeToggle toggleMyself = null;

	// レイド中のボス名とLV.
	[SerializeField]
	private GameObject objRaidNameAndLevelText = null;

	// 討伐の文字.
	[SerializeField]
	private GameObject objSubjugationText = null;

	// ボスのHP、スラッシュ、上限Lv.
	[SerializeField]
	private GameObject objSubjugationSlashAndMaxText = null;

	// 討伐数(連撃数).
	[SerializeField]
	private TextMeshPro ChainTextMesh = null;
	#region animation
	[SerializeField]
	private GameObject touchObject = null;
	[SerializeField]
	private GameObject footer = null;
	[SerializeField]
	private AnimationTransformController controller = null;
	[SerializeField]
	private GameObject[] animObject = null;
	#endregion
	#region mission finish
	[SerializeField]
	private GameObject touchObjectEd = null;
	#endregion
	// 出撃レイドボスのID.
	public int RaidbossId = 0;
	/// <summary>
	/// If this is still 0 when Init runs, it is filled from the cached user raid boss data. It is
	/// also the id sent for the attack log request.
	/// </summary>
	public int UserRaidbossId = 0;
	// クエストから出現時のレイドボス出撃.
	public bool FromQuest = false;
	/// <summary>
	/// While true, every OnClick handler that checks it returns at once. It is set at the start of
	/// Init and cleared in OnShown.
	/// </summary>
	private bool m_isInput = false;
	/// <summary>
	/// These values are used as indexes for the composite toggles. Err (2) is the default index
	/// when the battle was not won.
	/// </summary>
	private enum eWinLoseErr
	{
		Win = 0,
		Lose,
		Err
	}
	[SerializeField]
	private UIPanel backButtonPanel = null;
	/// <summary>
	/// Created in Init only when the subdue ending is not triggered, so it can be null and later
	/// code checks for that.
	/// </summary>
	private UIPartsCommonBack commonBack;
	/// <summary>
	/// Reset before the animation sequence starts and set to true by OnFinishAnimation when the
	/// controller calls back.
	/// </summary>
	private bool isFinishAnimation = false;
	protected override IEnumerator Init()
	{
		m_isInput = true;
		// Keeps the animated objects hidden until SetData has filled the screen; they are shown
		// again just before the sequence starts.
		DispAnimObject();
		touchObject.SetActive(false);

		yield return null;

		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM005);

		// A preset UserRaidbossId is kept, but RaidbossId is always overwritten from the cached
		// data.
		if (UserRaidbossId == 0) { 
			UserRaidbossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId;;
		}
		RaidbossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.raidbossId;;
		
		// All requests go out in one Access call. Both callbacks are empty, so Init continues to
		// SetData on success or error and reads whatever masterDataManager holds.
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestRaidbossInfo { userRaidbossId = UserRaidbossId});
		requestList.Add(new APIRequestRaidbossList());
		requestList.Add(new APIRequestRaidbossOccurrence());
		requestList.Add(new APIRequestItemList());
		requestList.Add(new APIRequestBattleTowerUserStatus());
		requestList.Add(new APIRequestRaidbossProgress{ raidbossIds = new List<object>{RaidbossId} });
		requestList.Add(new APIRequestUserGetNotification{ notificationIds = new List<object>{40} });	// お知らせ受け取り

		yield return APIAgent.Instance.Access<uRaidbossInfo>(requestList, res =>
		{
			cbSuccessForRaidbossInfo();
		},
		e =>
		{
			cbErrorForRaidbossInfo();
		}, false);

		// The back button must exist before SetData runs, because SetData may redirect it when
		// FromQuest is set.
		if (!CheckMissionEd(RaidbossId))
		{
			commonBack = UIPartsCommonBack.Create(backButtonPanel);
			commonBack.ForceSetButton("UIScreenLoginBonus", 1);
			
			UIPartsPocoSystem.Create(backButtonPanel, false);
		}
		// SetData, including its awaited texture load, finishes before the animated objects
		// appear.
		yield return RsUtil.StartCoroutineSafe(this, SetData());
		isFinishAnimation = false;
		DispAnimObject(true);
		controller.AnimationSequence();
		controller.Callback = OnFinishAnimation;

	}
	protected override void OnShown()
	{
		base.OnShown();
		m_isInput = false;
	}
	void OnFinishAnimation()
    {
		isFinishAnimation = true;
    }
	/// <summary>
	/// Called with no argument, it hides every entry; null entries are skipped.
	/// </summary>
	void DispAnimObject(bool _is_disp = false)
    {
		for (int i = 0; i < animObject.Length; i++)
        {
			if(animObject[i] != null)
            {
				animObject[i].SetActive(_is_disp);
			}
        }
    }
	void cbSuccessForRaidbossInfo()
	{
	}
	void cbErrorForRaidbossInfo()
	{
	}
	/// <summary>
	/// raidAttack is the cached result of the latest attack and may be null, in which case no
	/// reward parts are built.
	/// </summary>
	IEnumerator SetData()
	{
		RaidbossData raidData = masterDataManager.Instance.GetRaidbossData(RaidbossId);
		uRaidbossAttack raidAttack = masterDataManager.Instance.UserRaidbossAttack;
		uRaidbossData uRaidData = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData;
		
		// Rare bosses use background GuildSubjugation01 and all others use GuildSubjugation02. The
		// load is not awaited, so the texture is assigned whenever its callback runs.
		if (raidData.RaidbossType == RaidbossData.eRaidbossType.Rare)
		{
			RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync ("GuildSubjugation01", (x) =>
			{
				textureBg.mainTexture = x;
			});
		}
		else
		{
			RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync ("GuildSubjugation02", (x) =>
			{
				textureBg.mainTexture = x;
			});
		}

		// A win on a Rare boss gives 0, a win on any other boss gives 1, and a battle that was not
		// won keeps 2. The value is applied to every toggle in toggleList.
		int _index = (int)eWinLoseErr.Err;
		// 戦闘結果のセット.
		if (uRaidData.winFlg)
		{
			if (raidData.RaidbossType == RaidbossData.eRaidbossType.Rare)
            {
				_index = 0;
			}
			else
            {
				_index = 1;
			}
		}

		foreach (UICompositeToggle _tog in toggleList)
		{
			_tog.indexValue = _index;
		}

		// 最終一撃の場合、勇者情報背景の色変更.
		bool _is_myself = (masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId);
		// ボスの最終HPに「9999」が設定されていた場合は最終HP表示しない
		if (toggleSubjugationNum != null) {
			// For example, a won normal boss with max level 50 gives index 1 when the raid owner
			// is the current player, and 2 when it is someone else. A max level of 9999 or more
			// forces 0 for the owner.
			if (raidData.RaidbossMaxLevel >= 9999) {
				_index = 0;
			}
			toggleSubjugationNum.SetIndexValue(_is_myself ? _index : 2);
		}

		// 討伐したボスの情報セット.
		raidSummary.WaitFlg = false;
		// ApplyParam is called after both data fields are set.
		raidSummary.UserRaidbossData = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData;
		raidSummary.UserRaidbossInfo = masterDataManager.Instance.UserRaidbossInfo;
		raidSummary.ApplyParam();

		// 討伐したボスの下半身.
		if (textureRaidDown) {
			// Unlike the background, this material load is awaited.
			yield return RsSingleton<RsAssetManager>.Instance.LoadRaidbossDownMaterialAsync (RaidbossId, (x) =>{
				textureRaidDown.material = x;
			});
		}

		// 出現回数.
		if (labelCreateTime)
		{
			// Shows the month and day without zero padding and the hour in 24-hour form.
			labelCreateTime.text = raidSummary.UserRaidbossInfo.userRaidbossData.FinishTime.ToString("yyyy/M/d HH:mm");
		}

		// 討伐数(連撃数).
		if (ChainTextMesh)
		{
			// Groups thousands, so a chainCount of 12345 becomes "12,345" under a comma-separator
			// culture; 0 shows as "0".
			ChainTextMesh.text = string.Format ("{0:#,0}", raidSummary.UserRaidbossInfo.userRaidbossData.chainCount);
		}

		//　結果.
		if (uRaidData.winFlg)
		{
			if (toggleWinLoseErr)
			{
				toggleWinLoseErr.indexValue = (int)eWinLoseErr.Win;
			}
		}
		else
		{
			if (toggleWinLoseErr)
			{
				toggleWinLoseErr.indexValue = (int)eWinLoseErr.Lose;
			}

			// On a loss the discoverer name moves to its parent's origin and the slayer name is
			// hidden.
			if (objDiscovererName)
			{
				objDiscovererName.transform.localPosition = new Vector3(0f, 0f, 0f);
			}

			if (objSubjugationName) 
			{
				objSubjugationName.SetActive(false);
			}
		}

		// 報酬.
		bool rewardFlg = true;
		// Card rewards with this asset value are marked with GuyFlg.
		int guyAttackRewardWeaponId = 1747;
		// rewardFlg stays true, which shows the no-reward label, when defeatBonus is null or
		// empty.
		if (gridRewardList && raidAttack != null) {
			int rewardNum = 0;
			if (raidAttack.battleResult.reward.defeatBonus != null && raidAttack.battleResult.reward.defeatBonus.Count > 0)
			{
				rewardFlg = false;
				foreach (uRaidbossAttackRewardData reward in raidAttack.battleResult.reward.defeatBonus) 
				{
					// Card rewards with this asset value get no reward part.
					if (reward.AssetCategoryId == masterDataManager.eAssetCategory.CARD && reward.AssetValue == 4345)
					{
						continue;
					}
					UIPartsRaidBattleResultAfterReward parts = 
						RsGUIManager.CreateUI<UIPartsRaidBattleResultAfterReward>("UIPartsRaidBattleResultAfterReward", gridRewardList.gameObject);
					parts.RaidData = raidData;
					parts.RewardData = reward;
					if (reward.AssetCategoryId == masterDataManager.eAssetCategory.CARD && reward.AssetValue == guyAttackRewardWeaponId)
					{
						parts.GuyFlg = true;
					}
					// True when the attack's own wonFlg is false but its battleResult.winFlg is
					// true.
					parts.LastKillFlg = !raidAttack.wonFlg && raidAttack.battleResult.winFlg;
					parts.SetParam();
					rewardNum++;
				}
			}
			// Asks the grid to lay out the newly created reward parts.
			gridRewardList.repositionNow = true;
		}

		// 入手報酬なしラベル.
		if (labelRewardNothing)
		{
			labelRewardNothing.SetActive(rewardFlg);
		}

		// 討伐した勇者の名前.
		if (labelSubjugationName)
		{
			if (raidSummary.UserRaidbossInfo.userRaidbossLogList.Count > 0)
			{
				// Uses the nickname of the first log entry with winFlg set, or empty text if none.
				// The label is left unchanged when the log list is empty.
				var log = raidSummary.UserRaidbossInfo.userRaidbossLogList.Find(x => x.winFlg == true);
				labelSubjugationName.text = log == null ? string.Empty : log.nickname;
			}

            // This redirect runs only when labelSubjugationName is assigned and a back button was
            // created.
            if (FromQuest && commonBack != null)
            {
                commonBack.ForceSetButtonFunc( RaidBattleManager.ReturnQuest, 21 );
            }
		}

		if (toggleMyself) 
		{
			// True when the raid owner is another user.
			toggleMyself.booleanValue = !_is_myself;
		}

		// Waits one frame so the requested grid layout can apply before the scroll view is reset.
		yield return null;

		// 報酬.
		if (scrollViewRewardList) 
		{
			scrollViewRewardList.ResetPosition();
		}

		// レイド出現しているかどうか.
		bool isAppear = false;
		// Any nonzero value counts as a boss having appeared; otherwise the raid list button is
		// hidden.
		if (masterDataManager.Instance.UserRaidbossOccurrence.isAnyRaidbossAppear != 0)
		{
			isAppear = true;
		}
		if (!isAppear)
		{
			buttonRaidList.SetActive(false);
		}

		// 無料バトルポイントで出現した数
		CheckFreeBp();

		// With the subdue ending, the footer and raid list button are hidden and touchObjectEd
		// becomes the way forward.
		if (CheckMissionEd(RaidbossId))
		{
			//ボタン非表示
			footer.SetActive(false);
			buttonRaidList.SetActive(false);

			touchObjectEd.SetActive(true);
		}
		else
		{
			touchObjectEd.SetActive(false);
		}

		yield return null;
	}
	/// <summary>
	/// 無料バトルポイントで出現した数チェック
	/// </summary>
	public void CheckFreeBp() {
		// The user raid list takes priority. In both its area and rare lists it counts assist
		// bosses the user has not attacked, and it falls back to FreeBpCnt only when that list is
		// missing. For example, 2 unattacked area bosses and 1 unattacked rare boss show a badge
		// of "3", and a total of 0 hides the badge.
		int freeBpCnt = 0;
		// ■ リストを先に見る
		if (masterDataManager.Instance.UserRaidbossList != null && 
			masterDataManager.Instance.UserRaidbossList.raidbossList != null){
			uRaidbossListData raidList = masterDataManager.Instance.UserRaidbossList.raidbossList;

			if (raidList.areaRaidList.assistRaidboss != null && raidList.areaRaidList.assistRaidboss.Count > 0)
			{
				// 討伐可能
				var attackFlg = raidList.areaRaidList.assistRaidboss.Find(x => x.userAttackFlg == false);
				// The Find result only confirms that at least one match exists before FindAll
				// counts them.
				if (attackFlg != default(uUserRaidListData)){
					freeBpCnt += raidList.areaRaidList.assistRaidboss.FindAll(x => x.userAttackFlg == false).Count();
				}
			}
			if (raidList.rareRaidList.assistRaidboss != null && raidList.rareRaidList.assistRaidboss.Count > 0)
			{
				// 討伐可能
				var attackFlg = raidList.rareRaidList.assistRaidboss.Find(x => x.userAttackFlg == false);
				if (attackFlg != default(uUserRaidListData)){
					freeBpCnt += raidList.rareRaidList.assistRaidboss.FindAll(x => x.userAttackFlg == false).Count();
				}
			}
		}
		else if (masterDataManager.Instance.RaidbossFreeCount != null)
		{
			APIResponseRaidbossFreeCount raidNum = masterDataManager.Instance.RaidbossFreeCount;
			freeBpCnt = raidNum.FreeBpCnt;
		}
		if (freeBpCnt > 0) {
			badgeFreeBpRaidbossCnt.gameObject.SetActive(true);
			badgeFreeBpRaidbossCnt.text = freeBpCnt.ToString ();
		} else {
			badgeFreeBpRaidbossCnt.gameObject.SetActive(false);
		}
	}

	// ////////////////////////////////////////////////////////////
	void OnClick_Tutorial()
	{
		// Fades to black over 0.8 seconds, then fades the BGM out over 1.5 seconds and moves the
		// tutorial to its next scene.
		RsGUIManager.CameraFadeBlackOut(0.8f,() =>
		{
			SoundManager.BgmStop(1.5f);
			
			TutorialManager.NextSceneEvent();
		});
	}
	
	// ////////////////////////////////////////////////////////////

	void OnClick_BackHome()
	{
		if (m_isInput == true)
		{
			return;
		}
		// This handler does not reset the latch itself; it is left set while the screen changes to
		// my page.
		m_isInput = true;

		UISupporter.ReqScreenMyPage();
	}

	void OnClick_RaidList()
	{
		if (m_isInput == true)
		{
			return;
		}
		m_isInput = true;

		APIRequestRaidbossList request = new APIRequestRaidbossList();
		APIAgent.Instance.Access<uUserRaidbossList>(request,
        res =>
        {
			// The dialog opens only from the success callback, and closing it clears m_isInput.
			UIDialogRaidList dialog = RsGUIManager.ReqDialog<UIDialogRaidList>("QuestUI/UIDialogRaidList", true, (arg)=>{
				m_isInput = false;
			});

			dialog.QuestFlg = FromQuest;
        },
        e =>
        {
        });

	}

	void OnClick_RaidInfo()
	{
		if (m_isInput == true)
		{
			return;
		}
		m_isInput = true;
	
		// レイド情報ダイアログ
		UIDialogRaidInfo dialog = RsGUIManager.ReqDialog<UIDialogRaidInfo>("QuestUI/UIDialogRaidInfo", false, (arg)=>{
			m_isInput = false;
		});

		// RaidbossId is assigned after ReqDialog returns the dialog instance.
		dialog.RaidbossId = raidSummary.UserRaidbossData.raidbossId;
	}

	// 希少レイド.
	void OnClick_RareRaidRanking()
	{
		if (m_isInput == true)
		{
			return;
		}
		m_isInput = true;
		
		// お知らせ　日付：20130905時点では「情報」、
		UIDialogWebView.ShowDialog ("お知らせ", "information/InformationEventView", UIDialog.CommandType.OK, (x) => {
			m_isInput = false;
		}, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	void OnClick_BattleHistory()
	{
		if (m_isInput == true)
		{
			return;
		}
		m_isInput = true;

		UIDialogMonsterSubjugationBattleSituation dialog = RsGUIManager.ReqDialog <UIDialogMonsterSubjugationBattleSituation>
			("MonsterSubjugation/UIDialogMonsterSubjugationBattleSituation", true, (arg)=>{
				m_isInput = false;
			});
		// Opens the battle situation dialog in its ended-raid mode.
		dialog.IsAlreadyEnd = true;
	}

	void OnClick_CloseGameSituationPanel()
	{
		// Requests the attack log list for UserRaidbossId; both callbacks do nothing.
		APIRequestRaidbossAttackLoginList request = new APIRequestRaidbossAttackLoginList();
		request.userRaidbossId = UserRaidbossId;
		APIAgent.Instance.Access<uRaidbossAttackLogList>(request,
			cbSuccessForRaidbossAttackLogList,
			cbErrorForRaidbossAttackLogList);
	}

	void cbSuccessForRaidbossAttackLogList(uRaidbossAttackLogList res)
	{
	}
	void cbErrorForRaidbossAttackLogList(APIError error)
	{
	}

	void OnClick_TouchObjectEd()
	{
		// A fresh movie info carries the ending boss id, and isGotoMyPage is true only for raid
		// boss id 1. When the movie finishes, its callback opens my page.
		masterDataManager.Instance.QuestRaidbossMovieInfo = new uQuestRaidbossMovieInfo();
		masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId = RaidbossId;
		masterDataManager.Instance.isGotoMyPage = RaidbossId == 1;
		System.Action<UIScreenSubdueMissionMovie> cb = (screen) => {
			screen.SetFinishCallback(() => {
				UISupporter.ReqScreenMyPage();
				});
			};


		RsGUIManager.ReqScreen<UIScreenSubdueMissionMovie>("UIScreenSubdueMissionMovie",true,false,false,cb);
	}

	private void EndAnimationForEd()
    {
		OnClick_BackHome();
    }
	private bool CheckMissionEd(int raidbossId)
    {
		// Used both in Init, to skip creating the back button, and in SetData, to switch the
		// footer to touchObjectEd.
		return UISupporter.IsBootSubdueEd(raidbossId);
	}
}
