using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the rare raid emergency opening one segment at a time through calls to StartAnimation.
/// Boot finds the rare raid boss and event from the league assignment held by masterDataManager, or
/// uses fixed ids when none is available. It collects the boss's match-count subjugation rewards,
/// picks the reward entry to feature, and requests the normal mission list. Each StartAnimation
/// runs PreProc, where index 0 fills the UI and waits for that request. It then activates the
/// segment and waits for the segment's Callback. Last it runs PostProc, which shows a talk or waits
/// for a click, depending on the index. missionLevel and m_isConnectFin carry the request's result
/// into Initialized and PostProc.
/// </summary>
public class UIAnimationSubjugationEmergencyOP : MonoBehaviour
{
	[SerializeField]
	private List<AnimationTransformController> animList;

	[SerializeField]
	private UILabel missionSubTitle;

	[SerializeField]
	private UITexture textureRaidImage;

	[SerializeField]
	public UIPartsTalkCharaEx naviTalk;

	[SerializeField]
	private UIGrid rewardGrid;

	[SerializeField]
	private UISprite spriteRewardBg;

	[SerializeField]
	private UILabel pickupKillNum;

	[SerializeField]
	private UITexture texturePickupItemImage;

	[SerializeField]
	private UILabel pickupRewardItemName;

	[SerializeField]
	private UILabel pickupRewardText;

	[SerializeField]
	private UILabel affiliationLeagueName;

	[SerializeField]
	private UILabel labelPowerMissionLv;

	[SerializeField]
	private UILabel labelLeagueName;

	[SerializeField]
	private UnityEngine.GameObject effectAffiliationLeague;

	[SerializeField]
	private BoxCollider buttonCollider;

	[SerializeField]
	private UIButtonTween buttonTween;

	private RaidbossData m_raidData;

	private RareRaidbossData m_rareRaidbossData;

	public int RareRaidBossId;

	public int RareRaidbossEventId;

	public List<RaidbossRewardData> RewardData;

	private ItemData m_rewardItemData;

	private int missionLevel;

	private int rainbowNum;

	private bool m_isInput;

	private bool m_isConnectFin;

	private bool isAnimateFinish;

	private bool isOnClick;

	private bool finishTalk;

	public void Boot()
	{
		m_isInput = true;
		// The button stays inert until PostProc reaches segment 1 or 2.
		buttonTween.enabled = false;
		buttonCollider.enabled = false;
		LogHelper.Log(">@>@>@>@> Boot");
		if (masterDataManager.Instance.RareRaidbossLeagueAssign != null)
		{
			LogHelper.Log(">@>@>@>@> Boot NULL1 : " + masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueId);
			// Stores the looked-up league data on the shared assignment object, and the later null
			// checks in this class read it from there.
			masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData = masterDataManager.Instance.GetRaidbossLeagueDataLeagueId(masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueId);
		}
		if (masterDataManager.Instance.RareRaidbossLeagueAssign != null && masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData != null)
		{
			LogHelper.Log(">@>@>@>@> Boot NULL2");
			m_rareRaidbossData = masterDataManager.Instance.GetRareRaidbossDataEventId(masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData.RareRaidbossEventId);
			RareRaidBossId = m_rareRaidbossData.RaidbossId;
			RareRaidbossEventId = m_rareRaidbossData.RareRaidbossEventId;
		}
		else
		{
			LogHelper.Log(">@>@>@>@> Boot NULL3");
			// These fixed ids are used when there is no assignment, or when its league id matched
			// no league data.
			RareRaidBossId = 11;
			RareRaidbossEventId = 1;
		}
		RewardData = new List<RaidbossRewardData>();
		// Only rewards for this boss with the Subjugation hit type and the Match count type are
		// kept.
		RewardData = masterDataManager.Instance.MasterRaidbossRewardList.FindAll((RaidbossRewardData x) => x.RaidbossId == RareRaidBossId && x.HitType == RaidbossRewardData.eHitType.Subjugation && x.CountType == RaidbossRewardData.eCountType.Match);
		LogHelper.Log("RareRaidBossId : " + RareRaidBossId);
		LogHelper.Log("RewardData.Count : " + RewardData.Count);
		LogHelper.Log("MasterRaidbossRewardList.Count : " + masterDataManager.Instance.MasterRaidbossRewardList.Count);
		m_raidData = masterDataManager.Instance.GetRaidbossData(RareRaidBossId);
		// The featured reward is the entry whose AssetValue is 30, and its Count becomes
		// rainbowNum. If no entry matches, rainbowNum is 1 and item 30 is used directly.
		RaidbossRewardData raidbossRewardData = RewardData.Find((RaidbossRewardData x) => x.AssetValue == 30);
		if (raidbossRewardData != null)
		{
			rainbowNum = raidbossRewardData.Count;
			m_rewardItemData = masterDataManager.Instance.GetItemData(raidbossRewardData.AssetValue);
		}
		else
		{
			rainbowNum = 1;
			m_rewardItemData = masterDataManager.Instance.GetItemData(30);
		}
		rewardGrid.Reposition();
		// The flag is cleared before the request, and Initialized waits on it.
		m_isConnectFin = false;
		AccessMission();
	}

	private void AccessMission()
	{
		APIRequestMissionNormalList request = new APIRequestMissionNormalList();
		APIAgent.Instance.Access<uMissionNormalList>(request, OnSuccess_API_MissionNormalList, OnFailed_API_MissionNormalList);
	}

	public IEnumerator Initialized()
	{
		// The labels are set right away, while the image loads finish later through their
		// callbacks without being awaited. Only the mission request is waited for.
		missionSubTitle.text = m_raidData.RaidbossName + "を" + rainbowNum + "体討伐せよ";
		RsSingleton<RsAssetManager>.Instance.LoadRaidbossImageIconAsync(RareRaidBossId, delegate(Texture2D x)
		{
			textureRaidImage.mainTexture = x;
		});
		pickupKillNum.text = rainbowNum + "体";
		RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync(30, delegate(Material x)
		{
			texturePickupItemImage.material = x;
		});
		pickupRewardItemName.text = m_rewardItemData.ItemTitle;
		pickupRewardText.text = "レアレイドを一定数討伐した時に獲得できる宝石。レイド討伐局でSRレシピと交換する事ができる\n※１度の開催期間で取得できる虹のオーブは１個です";
		if (masterDataManager.Instance.RareRaidbossLeagueAssign != null && masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData != null)
		{
			affiliationLeagueName.text = masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData.RareRaidbossLeagueName + "リーグ";
			if (labelLeagueName != null)
			{
				labelLeagueName.text = masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData.RareRaidbossLeagueName + "リーグ";
			}
		}
		while (!m_isConnectFin)
		{
			yield return null;
		}
		int _level = missionLevel;
		// Moves the effect by mission level: below 4 gives y 68, 4 to 5 gives -1, and 6 or more
		// gives -65. Level 5 therefore lands at -1.
		if (effectAffiliationLeague != null)
		{
			Vector3 _pos = effectAffiliationLeague.transform.localPosition;
			if (_level < 4)
			{
				_pos.y = 68f;
			}
			else if (_level < 6)
			{
				_pos.y = -1f;
			}
			else
			{
				_pos.y = -65f;
			}
			effectAffiliationLeague.transform.localPosition = _pos;
		}
		if (labelPowerMissionLv != null)
		{
			labelPowerMissionLv.text = "Lv." + _level;
		}
		int event_id = RareRaidbossEventId;
		// The event id is padded to three digits, so event 7 loads "RaidOp/evt_talk_raid_op_007".
		string file_name = "RaidOp/evt_talk_raid_op_" + event_id.ToString("D3");
		RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, file_name);
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx(naviTalk, "LAPIS");
		RsSingleton<TalkManager>.Instance.AddMacro("RAIDBOSS_NAME", m_raidData.RaidbossName);
		RsSingleton<TalkManager>.Instance.AddMacro("SUBJUGATION_NUM", rainbowNum.ToString());
		if (masterDataManager.Instance.RareRaidbossLeagueAssign != null && masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData != null)
		{
			RsSingleton<TalkManager>.Instance.AddMacro("LEAGUE_NAME", masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData.RareRaidbossLeagueName + "リーグ");
		}
	}

	/// <summary>
	/// Reads the category list from masterDataManager and not from res. The level of category 1
	/// becomes missionLevel, and if no category has id 1 the level stays unchanged, 0 by default.
	/// </summary>
	private void OnSuccess_API_MissionNormalList(uMissionNormalList res)
	{
		foreach (uMissionNormalListData category in masterDataManager.Instance.UserMissionNormalList.categoryList)
		{
			switch (category.normalMissionCategoryId)
			{
			case 1:
				missionLevel = category.level;
				break;
			}
		}
		m_isConnectFin = true;
	}

	/// <summary>
	/// Retries at once with no limit, so Initialized keeps waiting until a request succeeds.
	/// </summary>
	private void OnFailed_API_MissionNormalList(APIError error)
	{
		AccessMission();
	}

	/// <summary>
	/// Callers use this count to step StartAnimation through every index.
	/// </summary>
	public int GetAnimListCount()
	{
		return animList.Count;
	}

	public IEnumerator StartAnimation(int index)
	{
		yield return RsUtil.StartCoroutineSafe(this, PreProc(index));
		// The flag is reset after PreProc and before the segment is enabled, so only this
		// segment's Callback can end the wait.
		isAnimateFinish = false;
		animList[index].gameObject.SetActive(true);
		animList[index].Callback = OnFinishCallback;
		while (!isAnimateFinish)
		{
			yield return null;
		}
		yield return RsUtil.StartCoroutineSafe(this, PostProc(index));
	}

	private IEnumerator PreProc(int index)
	{
		switch (index)
		{
		case 0:
			// Started by method name, and the coroutine yields until Initialized has finished.
			yield return RsUtil.StartCoroutineSafe(this, "Initialized", null);
			break;
		case 1:
			LogHelper.Log("=======prepcoc");
			break;
		}
	}

	private IEnumerator PostProc(int index)
	{
		LogHelper.Log("=======post proc: " + index);
		switch (index)
		{
		// Index 0 waits for talk EVT_01, indices 1 and 2 wait for a button click, and 3 and 4 wait
		// for EVT_02 and EVT_03. Index 5 depends on IS_CBT and mission level, and 6 plays EVT_06
		// only outside CBT. Any other index returns at once.
		case 0:
			finishTalk = false;
			RsSingleton<TalkManager>.Instance.StartTalk("EVT_01", delegate
			{
				finishTalk = true;
			}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
			while (!finishTalk)
			{
				yield return null;
			}
			break;
		case 1:
		case 2:
			buttonTween.enabled = true;
			buttonCollider.enabled = true;
			isOnClick = false;
			while (!isOnClick)
			{
				yield return null;
			}
			buttonTween.enabled = false;
			buttonCollider.enabled = false;
			break;
		case 3:
			finishTalk = false;
			RsSingleton<TalkManager>.Instance.StartTalk("EVT_02", delegate
			{
				finishTalk = true;
			}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
			while (!finishTalk)
			{
				yield return null;
			}
			break;
		case 4:
			finishTalk = false;
			RsSingleton<TalkManager>.Instance.StartTalk("EVT_03", delegate
			{
				finishTalk = true;
			}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
			while (!finishTalk)
			{
				yield return null;
			}
			break;
		case 5:
		{
			LogHelper.Log("AAA");
			if (masterDataManager.Instance.IS_CBT)
			{
				finishTalk = false;
				RsSingleton<TalkManager>.Instance.StartTalk("EVT_05", delegate
				{
					finishTalk = true;
				}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
				while (!finishTalk)
				{
					yield return null;
				}
			}
			else
			{
				finishTalk = false;
				string talkInfo = "EVT_04";
				// Outside CBT, mission level 1 gets EVT_05 in place of EVT_04.
				if (missionLevel == 1)
				{
					talkInfo = "EVT_05";
				}
				RsSingleton<TalkManager>.Instance.StartTalk(talkInfo, delegate
				{
					LogHelper.Log("BBB");
					finishTalk = true;
				}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
				LogHelper.Log("CCC");
				while (!finishTalk)
				{
					yield return null;
				}
			}
			LogHelper.Log("DDD");
			break;
		}
		case 6:
			if (!masterDataManager.Instance.IS_CBT)
			{
				finishTalk = false;
				RsSingleton<TalkManager>.Instance.StartTalk("EVT_06", delegate
				{
					finishTalk = true;
				}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
				while (!finishTalk)
				{
					yield return null;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Releases the click wait in PostProc segments 1 and 2.
	/// </summary>
	private void OnClick()
	{
		isOnClick = true;
	}

	/// <summary>
	/// Set as each segment's Callback in StartAnimation.
	/// </summary>
	private void OnFinishCallback()
	{
		isAnimateFinish = true;
	}
}
