/*
 * Shows the post-battle result of a tutorial raid and then hands control back to the tutorial
 * flow. Init runs first: it hides the animated objects and the touch object, cross-fades the BGM,
 * fills in UserRaidbossId if needed, and waits for SetData to fill the background, summary, reward
 * list and toggles from masterDataManager. OnShown then reveals the animated objects and starts
 * the controller sequence, whose callback sets isFinishAnimation. During the tutorial, TalkDelay
 * polls that flag before playing the scene talk, and the talk's callback enables touchObject.
 * m_isInput is shared by the init steps and the battle history button to block clicks.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UIScreenTutorialRaidBattleResultAfter : UIScreen
{
	/// <summary>
	/// Index values for toggleWinLoseErr; SetData only ever selects Win.
	/// </summary>
	private enum eWinLoseErr
	{
		Win = 0,
		Lose,
		Err,
	}
	
	[SerializeField]
	private UITexture textureBg;	
		
	[SerializeField]
	private UIViewRaidSummary raidSummary;
		
	[SerializeField]
	private GameObject buttonRaidList;
	
	[SerializeField]
	private UICompositeToggle toggleWinLoseErr;
	
	[SerializeField]
	private List<UICompositeToggle> toggleList;
	
	[SerializeField]
	private UITexture textureRaidDown;
	
	[SerializeField]
	private UILabel labelCreateTime;

	[SerializeField]
	private GameObject labelRewardNothing;
	
	[SerializeField]
	private UIScrollView scrollViewRewardList;
	
	[SerializeField]
	private UIGrid gridRewardList;
	
	[SerializeField]
	private UISprite spriteRewardWindow;
	
	[SerializeField]
	private UILabel labelSubjugationName;
	
	[SerializeField]
	private GameObject objDiscovererName;
	
	[SerializeField]
	private GameObject objSubjugationName;
	
	[SerializeField]
	private UICompositeToggle toggleMyself;

	[SerializeField]
	private GameObject objRaidNameAndLevelText;

	[SerializeField]
	private GameObject objSubjugationText;

	[SerializeField]
	private GameObject objSubjugationSlashAndMaxText;

	[SerializeField] 
	private TMPro.TextMeshPro ChainTextMesh;
	
	/// <summary>
	/// RaidbossId picks the master raid data, the down material and the ending movie;
	/// UserRaidbossId of 0 is replaced in Init.
	/// </summary>
	public int RaidbossId = 0;
	public int UserRaidbossId = 0;
	
	/// <summary>
	/// True from the start of Init until OnShown ends, and while the battle history dialog is open;
	/// OnClick_BattleHistory ignores clicks while it is set.
	/// </summary>
	private bool m_isInput = false;
	
	[SerializeField]
	private UIPanel backButtonPanel;
	private UIPartsCommonBack commonBack;
		
	#region フッター
	[SerializeField]
	private GameObject touchObject;
	[SerializeField]
	private GameObject footer;
	#endregion
	
	
	[SerializeField] private AnimationTransformController controller;
	/// <summary>
	/// Reset in OnShown, set by the controller callback, and polled each frame by TalkDelay.
	/// </summary>
	private bool isFinishAnimation = false;

	/// <summary>
	/// Hidden during Init and shown in OnShown; null entries are skipped.
	/// </summary>
	[SerializeField] private GameObject[] animObject;

	[SerializeField] private GameObject touchObjectEd;

	protected override IEnumerator Init()
	{
		m_isInput = true;
		
		DispAnimObject();
		touchObject.SetActive(false);
		// Waits one frame after hiding the objects before starting sound and data loading.
		yield return null;
			
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM005, 1.0f, true, 1.0f);

		if(UserRaidbossId == 0)
		{
			UserRaidbossId = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.userRaidbossId;
		}
		
		// Init does not finish until SetData completes, including the awaited down-material load.
		yield return RsUtil.StartCoroutineSafe(this, SetData());		
	}
	
	protected override void OnShown()
	{
		base.OnShown();
		isFinishAnimation = false;
		DispAnimObject(true);
		controller.AnimationSequence();
		controller.Callback = () =>
		{
			OnFinishAnimation();
		};
		// The talk waits for the animation to finish, and touchObject is enabled only from the
		// talk's callback, so the player cannot advance before the talk.
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsUtil.StartCoroutineSafe(this, TalkDelay(()=>
			{
				TutorialManager.PlaySceneTalk(this.gameObject.transform, "TALK_RAID_RESULT", (x) => {
					touchObject.SetActive(true); 
				}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET);
			}));
		}

		m_isInput = false;
	}

	/// <summary>
	/// Checks the flag once per frame; if the controller never calls back, act never runs.
	/// </summary>
	private IEnumerator TalkDelay(Action act)
	{
		while (!isFinishAnimation)
			yield return null;
		
		act();
	}

	private void OnFinishAnimation()
	{
		isFinishAnimation = true;
	}
	
	/// <summary>
	/// With the default argument false, every non-null object is hidden.
	/// </summary>
	void DispAnimObject(bool _is_disp = false)
	{
		for (int i = 0; i < animObject.Length; i++)
		{
			if (animObject[i] != null)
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
	
	private IEnumerator SetData()
	{
		// raidData decides the background and is handed to each reward part; Rare uses
		// GuildSubjugation01 and any other type uses GuildSubjugation02.
		RaidbossData raidData = masterDataManager.Instance.GetRaidbossData(RaidbossId);			
		uRaidbossAttack raidAttack = masterDataManager.Instance.UserRaidbossAttack;
		uRaidbossData uRaidData = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData;
			
		if(raidData.RaidbossType == RaidbossData.eRaidbossType.Rare)
		{				
			// The load is not awaited, so the texture is assigned whenever its callback fires.
			RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("GuildSubjugation01",(Texture2D x) => 
			{	
				textureBg.mainTexture = x;
			});				
		}
		else
		{				
			RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("GuildSubjugation02",(Texture2D x) => 
			{	
				textureBg.mainTexture = x;
			});						
		}	
				
		// Every toggle in toggleList gets index 1.
		int _index = 1;
		foreach(UICompositeToggle _tog in toggleList)
		{
			_tog.indexValue = _index;
		}
		
			
		// ステータス
		
		raidSummary.WaitFlg = false;					
		// The summary's data must be assigned before ApplyParam reads it.
		raidSummary.UserRaidbossData = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData;
		raidSummary.UserRaidbossInfo = masterDataManager.Instance.UserRaidbossInfo;
		raidSummary.ApplyParam();			
		
		if(textureRaidDown)
		{
			yield return RsSingleton<RsAssetManager>.Instance.LoadRaidbossDownMaterialAsync(RaidbossId,(Material x) => 
			{
				textureRaidDown.material = x;	
			});	
		}
		
		if(labelCreateTime)
		{
			// The month and day have no leading zero, and the time is in 24-hour format.
			labelCreateTime.text = raidSummary.UserRaidbossInfo.userRaidbossData.FinishTime.ToString("yyyy/M/d HH:mm");
		}
		
		if(ChainTextMesh)
		{
			// "#,0" groups thousands, so a chainCount of 12345 shows as <i>12,345</i> and 0 shows
			// as 0.
			ChainTextMesh.text = string.Format("<i>{0:#,0}</i>",raidSummary.UserRaidbossInfo.userRaidbossData.chainCount);			
		}

		if(toggleWinLoseErr)
		{
			toggleWinLoseErr.indexValue = (int)eWinLoseErr.Win;
		}
		
		// Stays true, which shows the "nothing" label, unless the tutorial branch finds at least
		// one reward.
		bool rewardFlg = true;
		int guyAttackRewardWeaponId = 1747;

		if(gridRewardList && raidAttack != null)
		{
			int rewardNum = 0;
			if (RsSingleton<TutorialManager>.Instance.IsTutorial && masterDataManager.Instance.TutorialRaidBossSubjugation != null && masterDataManager.Instance.TutorialRaidBossSubjugation.reward.Count > 0)
			{
				rewardFlg = false;
				foreach(uRaidbossAttackRewardData reward in masterDataManager.Instance.TutorialRaidBossSubjugation.reward)
				{
					// rewardNum becomes 1 after the first part, so a list of three rewards still
					// produces one part.
					if(rewardNum == 0)
					{
						UIPartsRaidBattleResultAfterReward parts = RsGUIManager.CreateUI<UIPartsRaidBattleResultAfterReward>("UIPartsRaidBattleResultAfterReward",gridRewardList.gameObject,true);
						parts.RaidData = raidData;
						parts.RewardData = reward;
						// GuyFlg is set only for a CARD reward whose AssetValue equals
						// guyAttackRewardWeaponId.
						if (reward.AssetCategoryId == masterDataManager.eAssetCategory.CARD && reward.AssetValue == guyAttackRewardWeaponId)
						{
							parts.GuyFlg = true;
						}
						// True only when raidAttack.wonFlg is false and battleResult.winFlg is
						// true.
						parts.LastKillFlg = !raidAttack.wonFlg && raidAttack.battleResult.winFlg;
						parts.SetParam();									
						rewardNum += 1;						
					}									
				}
			}
			
			// Asks the grid to lay out the newly created parts.
			gridRewardList.repositionNow = true;
		}

		if(labelRewardNothing)
		{
			labelRewardNothing.SetActive(rewardFlg);
		}

		if(labelSubjugationName)
		{
			// With an empty log list, the label keeps its existing text.
			if(raidSummary.UserRaidbossInfo.userRaidbossLogList.Count > 0)
			{
				labelSubjugationName.text = "ガイ";
			}
		}
			
		
		// 自分のときは発見者を非表示にする。他人の名前を発見者表示する。
		if(raidSummary.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			// The toggle is false when the owner is the current player and true for anyone else.
			if(toggleMyself)
			{
				toggleMyself.booleanValue = false;
			}
		}
		else
		{
			if(toggleMyself)
			{
				toggleMyself.booleanValue = true;
			}
		}
		
				
		// The extra frame lets the grid reposition before the scroll view is reset.
		yield return null;
		
		if(scrollViewRewardList)
		{
			scrollViewRewardList.ResetPosition();
		}		
		
		// ボタン
		bool _is = false;
		if(!_is)
		{
			buttonRaidList.SetActive(false);				
		}
	
		// The footer and the raid list button stay hidden on this screen.
		footer.SetActive(false);
		buttonRaidList.SetActive(false);		
		yield return null;
	}

	private void OnClick_Tutorial()
	{
		// Fades to black over 0.8 seconds, then stops the BGM over 1.5 seconds and advances the
		// tutorial scene.
		RsGUIManager.CameraFadeBlackOut(0.8f, () => 
		{	
			SoundManager.BgmStop(1.5f);
			TutorialManager.NextSceneEvent();
		});
	}

	private void OnClick_BackHome()
	{
	}

	private void OnClick_RaidList()
	{
	}

	private void OnClick_RaidInfo()
	{
	}

	private void OnClick_RareRaidRanking()
	{
	}

	/// <summary>
	// 戦闘履歴
	/// </summary>	
	private void OnClick_BattleHistory()
	{
		// Blocks repeat opens and clicks made before OnShown.
		if(m_isInput)
		{
			return;
		}
		m_isInput = true;
		
		UIDialogMonsterSubjugationBattleSituation _dialog = RsGUIManager.ReqDialog<UIDialogMonsterSubjugationBattleSituation>("MonsterSubjugation/UIDialogMonsterSubjugationBattleSituation",true, (x) => 
		{	
			// Closing the dialog re-enables input.
			m_isInput = false;
		});
		// Opens the dialog in already-ended, tutorial mode.
		_dialog.IsAlreadyEnd = true;
		_dialog.IsTutorial = true;
	}

        /// <summary>
        /// 戦闘状況を閉じる(チュートリアルも使用するので切り分け)
        /// </summary>
        private void OnClick_CloseGameSituationPanel()
        {
	        // Requests the attack login list for UserRaidbossId and passes the two handlers below
	        // as callbacks.
	        APIRequestRaidbossAttackLoginList _req = new APIRequestRaidbossAttackLoginList();
	        _req.userRaidbossId = UserRaidbossId;
	        APIAgent.Instance.Access<uRaidbossAttackLogList>(_req,
		        cbSuccessForRaidbossAttackLogList,
		        cbErrorForRaidbossAttackLogList);
        }

	private void cbSuccessForRaidbossAttackLogList(uRaidbossAttackLogList res)
	{
	}
	
	private void cbErrorForRaidbossAttackLogList(APIError error)
	{
	}	
	
	//エンディング
	
	private void OnClick_TouchObjectEd()
	{
		// Replaces any previous movie info with a fresh one that carries only the ending boss id;
		// isGotoMyPage is true only when RaidbossId is 1.
		masterDataManager.Instance.QuestRaidbossMovieInfo = new uQuestRaidbossMovieInfo();		
		masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId = RaidbossId;	
		masterDataManager.Instance.isGotoMyPage = RaidbossId == 1;
		// When the movie finishes, the my page screen is requested.
		Action<UIScreenSubdueMissionMovie> _cbScreen = (UIScreenSubdueMissionMovie screen) =>
		{
			screen.SetFinishCallback(()=>
			{
				UISupporter.ReqScreenMyPage();
			});
		};
		RsGUIManager.ReqScreen<UIScreenSubdueMissionMovie>("UIScreenSubdueMissionMovie",true,false,false,_cbScreen); 		
	}

	private void EndAnimationForEd()
	{
		OnClick_BackHome();
	}

	private bool CheckMissionEd(int raidbossId)
	{
		// Returns UISupporter.IsBootSubdueEd's answer for the given boss id.
		return UISupporter.IsBootSubdueEd(raidbossId);
	}
}
