/*
 * Fills and animates the login bonus canvas in one of two layouts chosen by
 * masterDataManager.Instance.WeeklyLoginBonusFlag. A value of 0 shows the day circles plus the
 * continuous-login mana panel, 1 shows the weekly stamp card, and any other value changes neither.
 * Boot fills the chosen layout from the first reward entry. CanvasIn starts auto-play and runs the
 * matching animation, and either its end callback or the first touch-up reaches StartInitAnim,
 * which ends auto-play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UICanvasLoginBonusNormal : UICanvasWidgetBase
{
	[HideInInspector]
	public UIDialogLoginBonus rootObj;

	[SerializeField]
	private AnimationTransformController animationController;

	[SerializeField]
	private AnimationTransformController animationControllerWeekly;

	[SerializeField]
	private List<AnimationTransformController> listAnimationControllerSe;

	[SerializeField]
	private GameObject Go_Normal;

	[SerializeField]
	private GameObject Go_Weekly;
	private bool m_isFirstLogin;
	private bool m_isGetCrystal;

	public override void CanvasIn()
	{
		// Auto-play is switched on here and off again in StartInitAnim, whichever of
		// cb_EndAnimation or touchSkip gets there first.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		base.CanvasIn();
		StartCoroutine(this.FadeIn());

		if (masterDataManager.Instance.WeeklyLoginBonusFlag == 0)
		{
			animationController.Callback = cb_EndAnimation;
			animationController.AnimationSequence();

			foreach (var sub in listAnimationControllerSe)
			{
				if (sub != null)
				{
					sub.AnimationSequence();
				}
			}
		}
		else if (masterDataManager.Instance.WeeklyLoginBonusFlag == 1)
		{
			animationControllerWeekly.Callback = cb_EndAnimation;
			animationControllerWeekly.AnimationSequence();
		}

		// The handler unsubscribes itself, so only the first touch-up after CanvasIn skips the
		// animation.
		EasyTouch.On_TouchUp += touchSkip;
	}

	void touchSkip(Gesture gesture)
	{
		// The callback is cleared before Skip so a skip that ends the sequence has no end callback
		// to call; StartInitAnim is started directly below instead.
		if (masterDataManager.Instance.WeeklyLoginBonusFlag == 0)
		{
			animationController.Callback = null;
			animationController.Skip();
		}
		else if (masterDataManager.Instance.WeeklyLoginBonusFlag == 1)
		{
			animationControllerWeekly.Callback = null;
			animationControllerWeekly.Skip();
		}

		RsUtil.StartCoroutineSafe(this, StartInitAnim());
		EasyTouch.On_TouchUp -= touchSkip;
	}

	void cb_EndAnimation()
	{
		LogHelper.Log("dev_log @@@@@ cb_EndAnimation : " + normalCntx.labelLoginReward.text);
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	System.Collections.IEnumerator StartInitAnim()
	{
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		yield break;
	}

	void checkSubTutorial()
	{
		// Runs the login-bonus sub-tutorial talk only when TutorialManager says it should boot,
		// and reports the tutorial finished when the talk ends.
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.HOME_LOGIN_BONUS))
		{
			RsSingleton<TalkManager>.Instance.ResetCloseTalk();

			RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_tutorial_001");

			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_LOGIN_BONUS_001", (index) =>
			{
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.HOME_LOGIN_BONUS, () =>
				{
				});
			}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true);
		}
	}

	public void Boot(uLoginBonusData normal, uLoginBonusData continuous)
	{
		// The continuous data is used only in the normal layout; the weekly layout is filled from
		// the normal data alone.
		if (masterDataManager.Instance.WeeklyLoginBonusFlag == 0)
		{
			if (Go_Normal != null)
			{
				Go_Normal.SetActive(true);
			}
			if (Go_Weekly != null)
			{
				Go_Weekly.SetActive(false);
			}

			BootNormal(normal);
			BootContinuous(continuous);
		}
		else if (masterDataManager.Instance.WeeklyLoginBonusFlag == 1)
		{
			if (Go_Normal != null)
			{
				Go_Normal.SetActive(false);
			}
			if (Go_Weekly != null)
			{
				Go_Weekly.SetActive(true);
			}

			BootWeekly(normal);
		}
	}

	#region Normal
	[SerializeField]
	private NormalCntx normalCntx;
	void BootNormal(uLoginBonusData normal)
	{
		// rewardList must hold at least one entry. Example: loginCount 5 lights circles 0 to 4,
		// puts both glow toggles on index 4 and shows MAX_DAY minus 5 days left; from loginCount
		// MAX_DAY on, toggleClear turns on.
		normal.DumpLog();
		var NC = normalCntx;
		var nowDay = normal.loginCount;
		var maxDay = UILoginBonus.MAX_DAY;
		SetCircle(nowDay, maxDay);
		NC.restDayLabel.text = (maxDay - nowDay).ToString() + "日";
		NC.glowToggle.indexValue = nowDay - 1;
		NC.glowEffectToggle.indexValue = NC.glowToggle.indexValue;
		NC.toggleClear.booleanValue = (maxDay - nowDay) <= 0;
		NC.labelRewardClearDay.text = normal.rewardList[0].loginCount + "日目報酬";

		m_isFirstLogin = normal.rewardList[0].loginCount == 1;
		var reward = normal.rewardList[0];
		NC.labelLoginReward.text = AssetSupport.GetAssetNameAndNum((masterDataManager.eAssetCategory)reward.assetCategoryId, reward.assetValue, reward.assetNum);
		// When loginCount is a multiple of MAX_DAY, such as exactly MAX_DAY, this load is skipped
		// and the pickup texture loaded at the end is put on textureLoginReward instead.
		if (normal.loginCount % UILoginBonus.MAX_DAY > 0)
		{
			AssetSupport.LoadAsync(NC.textureLoginReward, (masterDataManager.eAssetCategory)reward.assetCategoryId, reward.assetValue, null, (texture) =>
			{
				NC.textureLoginReward.mainTexture = texture;
			}, (material) =>
			{
				NC.textureLoginReward.material = material;
			}, 0, true);
		}

		AssetSupport.LoadAsync(NC.textureRaidFree, masterDataManager.eAssetCategory.ITEM, 10001, null, null, (material) =>
		{
			NC.textureRaidFree.material = material;
		}, 0, true);
		AssetSupport.LoadAsync(NC.textureMana, masterDataManager.eAssetCategory.MONEY, 1, null, null, (material) =>
		{
			NC.textureMana.material = material;
		}, 0, true);

		m_isGetCrystal = (reward.assetCategoryId == (int)masterDataManager.eAssetCategory.ITEM_CHARGE);

		var data = UILoginBonus.GetPickupAsset(normal.loginBonusId, normal.groupId);
		// Without pickup data the method logs and returns, so rewardTexture is not set, while the
		// loads started above carry on.
		if (data == null)
		{
			LogHelper.LogError("illigal no data pickup asset : loginBonusId = " + normal.loginBonusId + ", groupId = " + normal.groupId);
			return;
		}
		RsSingleton<RsAssetManager>.Instance.LoadLoginRewardTexture((int)data.AssetCategoryId, data.AssetValue, data.AssetNum, (material) =>
		{
			NC.rewardTexture.material = material;
			if ((normal.loginCount % UILoginBonus.MAX_DAY) == 0)
			{
				NC.textureLoginReward.material = material;
			}
		});
	}

	int GetNowDay(int loginCount, int groupId)
	{
		var dayList =
			masterDataManager.Instance.MasterLoginBonusRewardList
			.FindAll(x => x.LoginBonusGroupId == groupId)
			.OrderBy(x => x.LoginCount).ToList()
			;

		var firstDay = dayList[0].LoginCount;

		return loginCount - firstDay + 1;
	}

	void SetCircle(int nowDay, int maxDay)
	{
		var NC = normalCntx;
		// Circle i is on when i is below nowDay: nowDay 3 lights indices 0, 1 and 2, and nowDay 0
		// lights none.
		for (var i = 0; i < NC.circleToggleList.Count; i++)
		{
			NC.circleToggleList[i].booleanValue = i <= nowDay - 1;
		}
	}

	[Serializable]
	struct NormalCntx
	{
		public List<UICompositeToggle> circleToggleList;
		public UICompositeToggle glowToggle;
		public UICompositeToggle glowEffectToggle;
		public UILabel restDayLabel;
		public UITable rewardTable;

		public UITexture rewardTexture;

		/// <summary>
		/// ログイン報酬のアイテム名とテクスチャ
		/// </summary>
		public UILabel labelLoginReward;
		public UITexture textureLoginReward;
		/// <summary>
		/// 参戦チケットテクスチャ
		/// </summary>
		public UITexture textureRaidFree;
		/// <summary>
		/// マナテクスチャ
		/// </summary>
		public UITexture textureMana;

		/// <summary>
		/// NEXTログインBONUSの31日目表示条件
		/// </summary>
		public UICompositeToggle toggleClear;
		/// <summary>
		/// NEXTログインBONUSの31日目が表示されたときの文言
		/// </summary>
		public UILabel labelRewardClearDay;
	}
	#endregion

	#region Weekly
	[SerializeField]
	private WeeklyCntx weeklyCntx;

	void BootWeekly(uLoginBonusData normal)
	{

		// rewardList must hold at least one entry; unlike the normal layout, the reward texture is
		// loaded on every day.
		normal.DumpLog();
		var WC = weeklyCntx;

		m_isFirstLogin = normal.rewardList[0].loginCount == 1;
		var reward = normal.rewardList[0];
		WC.labelLoginReward.text = AssetSupport.GetAssetNameAndNum((masterDataManager.eAssetCategory)reward.assetCategoryId, reward.assetValue, reward.assetNum);

		AssetSupport.LoadAsync(WC.textureLoginReward, (masterDataManager.eAssetCategory)reward.assetCategoryId, reward.assetValue, null, (texture) =>
		{
			WC.textureLoginReward.mainTexture = texture;
		}, (material) =>
		{
			WC.textureLoginReward.material = material;
		}, 0, true);

		//SPARMな画像はロイヤルスターのデザインに合わせるためずらす
		if (reward.assetCategoryId == (int)masterDataManager.eAssetCategory.SPARM)
		{
			RsUtil.AddLocalPosY(WC.textureLoginReward.transform, 30f);
			WC.textureLoginReward.transform.localScale = new Vector3(1.25f, 1.25f, 1.0f);
		}

		m_isGetCrystal = (reward.assetCategoryId == (int)masterDataManager.eAssetCategory.ITEM_CHARGE);

		// Stamps count from 0: loginCount 4 gives index 3, the mask (1 << 3) - 1 = 7 marks days 0
		// to 2 as already stamped, and stampToday shows index 3; loginCount 1 gives mask 0.
		var todayStampIndex = normal.loginCount - 1;
		if (WC.stampAlready != null)
		{
			WC.stampAlready.bitMaskValue = todayStampIndex == 0 ? 0 : (1 << todayStampIndex) - 1;
		}

		if (WC.stampToday != null)
		{
			WC.stampToday.indexValue = todayStampIndex; ;
		}

		var data = UILoginBonus.GetPickupAsset(normal.loginBonusId, normal.groupId);
		// Here a missing pickup entry is only logged, and the weekly texture, chosen by groupId
		// alone, is still loaded.
		if (data == null)
		{
			LogHelper.LogError("illigal no data pickup asset : loginBonusId = " + normal.loginBonusId + ", groupId = " + normal.groupId);
		}

		RsSingleton<RsAssetManager>.Instance.LoadLoginRewardWeeklyTexture(normal.groupId, (material) =>
		{
			WC.textureLoginRewardWeekly.material = material;
		});
	}

	[Serializable]
	struct WeeklyCntx
	{
		public UICompositeToggle stampAlready;
		public UICompositeToggle stampToday;
		/**
		 * ログイン報酬アイテム名
		 */
		public UILabel labelLoginReward;
		/**
		 * ログイン報酬テクスチャ
		 */
		public UITexture textureLoginReward;
		/**
		 * 週間ログイン報酬テクスチャ
		 */
		public UITexture textureLoginRewardWeekly;
	}
	#endregion

	#region Continuous
	void BootContinuous(uLoginBonusData continuous)
	{
		var CC = continuousCntx;
		// A null argument or groupId 0 hides the whole continuous panel.
		if (continuous == null || continuous.groupId == 0)
		{
			CC.root.gameObject.SetActive(false);
			return;
		}

		CC.dayLabel.text = continuous.loginCount.ToString();
		CC.toggleLimit.booleanValue = continuous.moneyOverFlg;
		if (continuous.rewardList.Count > 0)
		{
			// N0 adds group separators and drops decimals, e.g. 12000 becomes 12,000 where the
			// culture uses commas.
			CC.manaLabel.text = string.Format("{0:N0}", continuous.rewardList[0].assetNum) + "マナ\n獲得！";
			CC.manaLimitLabel.text = string.Format("{0:N0}", continuous.rewardList[0].assetNum) + "マナ\n獲得できませんでした";
		}
		else
		{
			LogHelper.LogWarning("@@ illigal rewardList");
			CC.manaLabel.text = string.Format("{0:N0}", 0) + "マナ\n獲得！";
		}
	}

	[Serializable]
	struct ContinuousCntx
	{
		public GameObject root;
		public UILabel dayLabel;
		public UILabel manaLabel;
		public UILabel manaLimitLabel;
		public UICompositeToggle toggleLimit;
	}
	[SerializeField]
	ContinuousCntx continuousCntx;
	#endregion
	#region Callback

	void OnClick_FinishNormal()
	{
		if (rootObj)
		{
			rootObj.OnClick_FinishNormal();
		}
	}
	#endregion
}
