/*
 * Plays the rank-up result dialog: it shows the rank, total power and stamina before and after,
 * then on a tap runs follow-up dialogs in turn before closing. Boot stores the status before the
 * rank-up, an optional current status and the close callback. Init derives the new rank and power
 * from them and fills the labels. OnShown starts the animation and a timer that, after
 * animTrans.Time, shows the touch button and sets isEnableTouch, which both tap handlers require.
 * While m_isAPRecovery is set, OnUpdate drives an optional stamina gauge animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class UIDialogQuestRankUp : UIDialog
{
	[SerializeField]
	private ParticleActivation particleRankup;
	[SerializeField]
	private GameObject rankTexture;

	[SerializeField]
	private ParticleActivation ptclRankUp;				// ランクアップのエフェクト.
	[SerializeField]
	private UILabel labelTitleRank;						// ランク数.
	[SerializeField]
	private UILabel labelRankNum;						// ランク.
	[SerializeField]
	private UISprite spriteBarExp;						// EXPバー.

	[SerializeField]
	private GameObject partsAP;							// ＡＰ関連.
	[SerializeField]
	private UISprite[] apBlockList;						// ＡＰゲージ.
	[SerializeField]
	private GameObject[] apEffectList;					// ＡＰエフェクト.
	[SerializeField]
	private UILabel labelAPRecovery;					// ＡＰ回復.
	[SerializeField]
	private UILabel labelAPNum;							// ＡＰ数.

	[SerializeField]
	private UILabel labelBeforeRank;					// ランクアップ前.
	[SerializeField]
	private UILabel labelAfterRank;						// ランクアップ後.
	[SerializeField]
	private TMPro.TextMeshPro labelAfterRankGlow;		// 後ろランク文字
	[SerializeField]
	private UILabel labelBeforeWeaponCost;				// ランクアップ前_武器コスト
	[SerializeField]
	private UILabel labelAfterWeaponCost;				// ランクアップ後_武器コスト
	[SerializeField]
	private TMPro.TextMeshPro labelAfterWeaponCostGlow;	// 後ろ文字_武器コスト
	[SerializeField]
	private UILabel labelBeforeArmorCost;				// ランクアップ前_防具コスト
	[SerializeField]
	private UILabel labelAfterArmorCost;				// ランクアップ後_防具コスト
	[SerializeField]
	private TMPro.TextMeshPro labelAfterArmorCostGlow;	// 後ろ文字_防具コスト
	[SerializeField]
	private UILabel labelBeforePower;					// 総合戦力_ランクアップ前
	[SerializeField]
	private UILabel labelAfterPower;					// 総合戦力_ランクアップ後.
	[SerializeField]
	private TMPro.TextMeshPro labelAfterPowerGlow;		// 総合戦力_後ろ文字.
	[SerializeField]
	private AnimationTransformController	animTrans;	// アニメーションコントローラ

	[SerializeField]
	private UIButtonTween					buttonTouch;

	[SerializeField]
	private GameObject                      rankMaxObject;
	[SerializeField]
	private UICanvasWidgetBase				canvas;

	//--- ウィンドウタイプ.
	private enum WindowType : int
	{
		TOP		= 0,
		CONFIRM,
		END,
	};

	/// <summary>
	/// Must be set through Boot before Init runs, since Init reads it without a check; PlayCostFree
	/// also takes the old deck costs from it.
	/// </summary>
	private uUserStatusData					m_beforeUserStatus;	// ランクアップ前のステータスデータ.
	private System.Action					m_callback;			// ダイアログを閉じたときのリターン.

	private bool							m_isInput;			// 触っていい状態にあるかどうか

	//--- ＡＰ回復用.
	private int								m_preAP;			// 回復前のＡＰ.
	private int								m_maxAP;			// 回復後のＡＰ.
	private int								m_apRecoveryVal;	// 回復値.
	private bool							m_isAPRecovery;		// ＡＰ回復アニメーションを行うか.
	private int								m_apRecoveryMax;	// 表示させる最大数.
	/// <summary>
	/// Number of one-point steps left; OnUpdateRecoveryAP stops the animation when this reaches
	/// zero.
	/// </summary>
	private int								m_apRecoveryCnt;	// 回復アニメーションする回数.
	/// <summary>
	/// Index into both apBlockList and apEffectList, wrapped back to 0 at the end of apBlockList.
	/// </summary>
	private int								m_apRecoveryIdx;	// ＡＰゲージのインデックス番号.
	private float							m_timeInterval;		// 回復アニメーションの再生時間.

	//--- ウィンドウ情報.
	private WindowType						windowType;

	// 武器コスト用.
	private int								m_haveCost;
	private int 							attackCost;
	private int								attackSet;

	// 防具コスト用.
	private int 							defenceCost;
	private int								defenceSet;

	private string							m_tweenId;			// ステータスの加算.

	private System.Collections.Hashtable	m_hash;				

	private uUserStatusData					nowStatus;

	private bool							isPlayCostFree = false;

	private APIResponseMissionGetRankup response;

	private int newRank;
	private int beforePower;
	private int afterPower;

	/// <summary>
	/// Gates both tap handlers; it is cleared while the tap sequence runs so repeated taps are
	/// ignored.
	/// </summary>
	private bool isEnableTouch = false;


	/// <summary>
	/// 開く.
	/// </summary>
	/// <param name="_before_status">ランクアップ前のステータスデータ<see cref="uUserStatusData"/>.</param>
	/// <param name="_callback">コールバック.</param>
	public void Boot( uUserStatusData _before_status, System.Action _callback = null, uUserStatusData nowStatus = null )
	{
		m_beforeUserStatus = _before_status;
		m_callback = _callback;
		this.nowStatus = nowStatus;
		// The rank-max marker comes from UISupporter at boot time, independent of the statuses
		// passed in.
		rankMaxObject.SetActive(RsSingleton<UISupporter>.Instance.IsRankMax());
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override IEnumerator Init()
	{
		m_isInput = true;
		UISupporter.SetEnableButtonTweenShowHide(buttonTouch,false);
		uUserStatusData _status = null;

		int nextLevel = 0;
		int nextTotalPower = 0;
		// A supplied current status wins; otherwise the next rank is one above the old rank and
		// the power is estimated from the old value.
		if(nowStatus != null)
		{
			nextLevel = nowStatus.level;
			nextTotalPower = nowStatus.userCardStatus.totalStatus;
		}
		else
		{
			nextLevel = m_beforeUserStatus.level + 1;
			nextTotalPower = m_beforeUserStatus.userCardStatus.totalStatus;

			// The 800 is added unless RankHidePower is positive and the new rank reaches it.
			// Example: old rank 9 gives rank 10; with RankHidePower 0 or 11 the power rises by
			// 800, with RankHidePower 10 it stays the same.
			if(masterDataManager.Instance.RankHidePower <= 0 || nextLevel < masterDataManager.Instance.RankHidePower)
			{
				nextTotalPower += 800;
			}
		}

		newRank = nextLevel;

		// ＡＰ数.
		if( labelAPNum != null )
		{
			// Both sides use staminaMax, so a maximum of 50 shows as 50/50.
			labelAPNum.text = string.Format("{0}/{0}",m_beforeUserStatus.staminaMax);
		}

		// ランク数.
		if( labelTitleRank != null )
		{
			labelTitleRank.text = nextLevel.ToString();
		}

		// ランクアップ前のランク.
		if( labelBeforeRank != null )
		{
			labelBeforeRank.text = m_beforeUserStatus.level.ToString();
		}

		// ランクアップ後のランク.
		if( labelAfterRank != null )
		{
			labelAfterRank.text = nextLevel.ToString();
		}

		// ランクアップ後の後ろランク.
		if( labelAfterRankGlow != null )
		{
			labelAfterRankGlow.text = nextLevel.ToString();
		}

		// ランクアップ前・総合戦力
		if( labelBeforePower != null )
		{
			// The format adds group separators: 12345 shows as 12,345.
			labelBeforePower.text = string.Format("{0:#,0}",m_beforeUserStatus.userCardStatus.totalStatus);
		}

		// ランクアップ後・総合戦力
		if( labelAfterPower != null )
		{
			labelAfterPower.text = string.Format("{0:#,0}",nextTotalPower);
		}

		// 総合戦力_後ろ文字
		if( labelAfterPowerGlow != null )
		{
			labelAfterPowerGlow.text = string.Format("{0:#,0}",nextTotalPower);
		}

		// 総合戦力
		beforePower = m_beforeUserStatus.userCardStatus.totalStatus;
		// Kept for CoTouchObject, which opens the rank-up notice only when afterPower is greater
		// than beforePower.
		afterPower = nextTotalPower;


		// 通信待ちマーク削除
		APIAgent.Instance.HideConnectingIndicator();
		// 通信中のローディングダイアログ削除
		APIAgent.Instance.ShowLoadingDialog = false;

		if(RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			if(! RsSingleton<TutorialManager>.Instance.GetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_RANKUP))
			{
				// The talk plays only while its flag is unset, and the talk's callback sets the
				// flag, so it plays once.
				TutorialManager.PlaySceneTalk(this.gameObject.transform,"TALK_QUEST_RANKUP",(int x) => {
					RsSingleton<TutorialManager>.Instance.SetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_RANKUP,true);
				});
			}
		}

		yield break;
	}

	protected override void OnUpdate()
	{
		if( m_isAPRecovery == true )
		{
			OnUpdateRecoveryAP();
		}
	}

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    override protected void OnEnable()
    {
        base.OnEnable();
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    override protected void OnDisable()
    {
        base.OnDisable();
    }

	override protected void OnDestroy ()
	{
		base.OnDestroy ();
	}

    /// <summary>
    /// Raises the shown event.
    /// </summary>
    override protected void OnShown()
    {
		base.OnShown();

		m_isInput = false;

		animTrans.AnimationSequence();
		
		if( ptclRankUp != null )
		{
			ptclRankUp.PlayOneShot(true);
		}

		// The stamina animation runs only when there is a recovery amount and stamina is below its
		// maximum; together these make the step count in SetAPRecovery at least 1.
		if( m_apRecoveryVal > 0 && m_preAP < m_maxAP )
		{
			RsUtil.StartCoroutineSafe(this,"co_StartUIAnimation");
		}
		RsUtil.StartCoroutineSafe(this,EnableTouch());
    }

	private IEnumerator EnableTouch()
	{
		// Touch opens only after the show animation's duration has passed.
		yield return new WaitForSeconds(animTrans.Time);
		UISupporter.SetEnableButtonTweenShowHide(buttonTouch,true);
		isEnableTouch = true;
	}

	private void OnClick_TouchObject()
	{
		if(!isEnableTouch)
			return;

		// Cleared before starting, so further taps are ignored while the sequence below runs.
		isEnableTouch = false;
		RsUtil.StartCoroutineSafe(this,CoTouchObject());
	}
	private IEnumerator CoTouchObject()
	{
		canvas.CanvasIn();
		if( particleRankup )
		{				
			particleRankup.gameObject.SetActive(false);		
		}

		yield return RsUtil.StartCoroutineSafe(this,canvas.FadeIn(false));
		if(beforePower < afterPower)
		{
			yield return RsUtil.StartCoroutineSafe(this,PlayNoticeRankup());
		}
		if(isPlayCostFree)
		{
			yield return RsUtil.StartCoroutineSafe(this,PlayCostFree());
		}
		// Holds until BattleManager's isNowAccessLevel flag clears; only then is the mission
		// response read and checked for rewards.
		while(RsSingleton<BattleManager>.Instance.isNowAccessLevel)
		{
			yield return null;
		}

		response = masterDataManager.Instance.MissionGetRankup;
		if(this.IsExistRankupMissionReward())
		{
			yield return RsUtil.StartCoroutineSafe(this,PlayRankupMission());
		}

		// Must be set again before OnClick_BackButton, whose guard would otherwise return without
		// running the callback or closing.
		isEnableTouch = true;
		OnClick_BackButton();
		yield break;
	}

	/// <summary>
	/// False for a null response, a null receive list or an empty list.
	/// </summary>
	private bool IsExistRankupMissionReward()
	{
		if(this.response == null)
			return false;
		if(this.response.receiveList == null)
			return false;
		if(this.response.receiveList.Count <= 0)
			return false;
		return true;
	}

	/// <summary>
	/// Adds up the assetNum of the first FRIEND_LIMIT reward in each received mission's list;
	/// entries without one add nothing. Example: entries holding 5 and 3 give 8.
	/// </summary>
	private int GetRewardFriendMaxNum()
	{
		int friendMaxNum = 0;
		if(this.IsExistRankupMissionReward())
		{
			foreach(APIMissionGetRankupReceive reward in response.receiveList)
			{
				APIMissionGetRankupReceiveReward rewardData = reward.rewardList.Find((APIMissionGetRankupReceiveReward x) => { return x.assetCategoryId == masterDataManager.eAssetCategory.FRIEND_LIMIT; });
				if(rewardData != null)							
					friendMaxNum += rewardData.assetNum;
			}
		}
		return friendMaxNum;
	}

	private IEnumerator PlayCostFree()
	{
		bool isFinish = false;
		// isFinish flips in the dialog's close callback, and the loop below holds the sequence
		// until then.
		UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward",true,(int x) => { isFinish=true; });
			dialog.ViewType		  	= UIDialogCommonReward.VIEW_TYPE.Cost;
			dialog.WeaponBeforeCost	= m_beforeUserStatus.attackDeckMaxCost;
			dialog.ArmorBeforeCost	= m_beforeUserStatus.defenseDeckMaxCost;
			// The current rank is read from the live user status, not from the value computed in
			// Init.
			dialog.RankNow 			= masterDataManager.Instance.UserStatus.playerInfo.level;
			dialog.SetAssetValues(masterDataManager.eAssetCategory.ITEM,10002,1);
		
		while(!isFinish)
		{
			yield return null;
		}
	}

	private IEnumerator PlayNoticeRankup()
	{
		int friendMaxNum = 0;

		bool isFinish = false;
		UIDialogNoticeRankup dialog = RsGUIManager.ReqDialog<UIDialogNoticeRankup>("UIDialogNoticeRankup",true,null);
		// The notice gets the new rank, the local friend count of 0 and the power before and
		// after; the coroutine returns once the notice's callback fires.
		dialog.Boot(() => { isFinish = true; },newRank,friendMaxNum,beforePower,afterPower);

		while(!isFinish)
		{
			yield return null;
		}
	}

    /// <summary>
    /// Raises the hidden event.
    /// </summary>
    override protected void OnHidden()
    {
		base.OnHidden();
    }

    /// <summary>
    /// Raises the click back button event.
    /// </summary>
    override public void OnClick_BackButton()
    {
		// Ignores presses before EnableTouch has run and during the tap sequence; clearing the
		// flag makes the callback run at most once.
		if(!isEnableTouch)
			return;

		isEnableTouch = false;
		if( m_callback != null ){ m_callback(); }

        base.OnClick_BackButton();
    }

	//========================================================================================.
	// ＡＰ関連--------
	//========================================================================================.
	
	/// <summary>
	/// ＡＰの回復数と回復アニメーション開始.
	/// </summary>
	private IEnumerator co_StartUIAnimation()
	{
		yield return new WaitForSeconds(1.0f);

		// The target is capped at m_maxAP: 8 plus 5 with a maximum of 10 gives 10.
		int _rcv = m_preAP + m_apRecoveryVal;
		if( _rcv > m_maxAP )
		{
			_rcv = m_maxAP;
		}
		
		SetAPRecovery( _rcv );
	}
	
	/// <summary>
	/// ＡＰ回復の更新.
	/// </summary>
	private void OnUpdateRecoveryAP()
	{
		// Advances at most one point per frame, because the timer resets to zero each time it
		// passes 0.01 seconds.
		m_timeInterval += Time.deltaTime;
		if( m_timeInterval >= 0.01f )
		{
			m_timeInterval = 0.0f;
			m_preAP++;

			LogHelper.Log( "OnUpdateRecoveryAP : " + m_preAP );			
			if( labelAPNum != null )
			{
				labelAPNum.text = m_preAP.ToString() + "/" + m_maxAP.ToString();
			}

			// Above 20 a block turns orange if its index plus 20 is below the stamina, else green.
			// Above 10 the same test with 10 picks green or on. Otherwise the index alone picks on
			// or off. Example: stamina 15 at block 4 gives 4+10 < 15, so green; stamina 12 at
			// block 3 gives 13 < 12 false, so on.
			if( m_preAP > 20 )
			{
				if( m_apRecoveryIdx + 20 < m_preAP )
				{
					apBlockList[m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_Orange";
				}
				else
				{
					apBlockList[m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_Green";
				}
			}
			else
			if( m_preAP > 10 )
			{
				if( m_apRecoveryIdx + 10 < m_preAP )
				{
					apBlockList[m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_Green";
				}
				else
				{
					apBlockList[m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_On";
				}
			}
			else
			{
				if( m_apRecoveryIdx < m_preAP )
				{
					apBlockList[m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_On";
				}
				else
				{
					apBlockList[m_apRecoveryIdx].spriteName = "CommonUI01_AP_Gauge_Off";
				}
			}

			// Per-block effects light here only for partial recoveries; a recovery equal to the
			// maximum already lit every effect in SetAPRecovery.
			if(m_apRecoveryVal < m_maxAP)
			{
				apEffectList[m_apRecoveryIdx].SetActive( true );
			}

			m_apRecoveryIdx++;

			// Wraps so the index never runs past the block array.
			if( m_apRecoveryIdx >= apBlockList.Length )
			{
				m_apRecoveryIdx = 0;
			}

			m_apRecoveryCnt--;

			if( m_apRecoveryCnt == 0 )
			{
				m_isAPRecovery = false;
			}
        }
	}
	
	/// <summary>
	/// ＡＰ回アニメーションの開始.
	/// </summary>
	/// <param name="_val">回復した後の値.</param>
	private void SetAPRecovery( int _val )
	{
		SoundManager.SeStagingPlay ("ap_recovery03");
		
		m_timeInterval = 0.0f;
		m_apRecoveryCnt = _val - m_preAP;
		// Starts on the block matching the current stamina within a cycle of 10: stamina 23 starts
		// at block 3.
		m_apRecoveryIdx = m_preAP % 10;
		
		m_isAPRecovery = true;
		if(m_apRecoveryVal == m_maxAP)
		{
			for( int i = 0;i < apEffectList.Length;++i )
			{
				apEffectList[i].SetActive( true );
			}
		}
	}
}
