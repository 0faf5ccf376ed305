/*
 * Plays the raid boss subdue mission opening as a chain of coroutines, and subclasses supply the
 * per-segment pauses. Boot starts BootCoroutine, which reads the raid boss and last-reward master
 * data and registers talk macros. For a rare raid it also makes two API calls to find a league
 * name. It then runs SetupReward, which fills the labels and loads the reward textures, then
 * starts Play. Play activates each entry of animList in order and runs the overridable PostProc
 * hook after each one. Skipping jumps to the last entry, and callers poll IsFinish to learn when
 * the sequence has ended, including when setup stops early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAnimationSubdueBase : MonoBehaviour
{
	[SerializeField]
	protected List<AnimationTransformController> animList;

	[SerializeField]
	protected UIButtonTween buttonTween;

	[SerializeField]
	private UILabel missionTitleLabel;

	[SerializeField]
	private UILabel rewardNameLabel;

	[SerializeField]
	private UILabel rewardDescriptionLabel;

	[SerializeField]
	private List<UITexture> rewardTextureList;

	[SerializeField]
	private List<UILabel> subdueNumLabelList;

	[SerializeField]
	private UILabel raidbossNameLabel;

	[SerializeField]
	public UIPartsTalkCharaEx naviTalk;

	protected bool isRareRaid;

	private bool isAllFinish;

	/// <summary>
	/// Stays -1 until Play starts, so the skip branch in Play can tell whether any entry was ever
	/// activated.
	/// </summary>
	private int m_animationIndex = -1;

	private int m_raidbossId;

	[HideInInspector]
	public UIScreenSubdueMissionMovie parent;

	protected bool isInterruptFinish;

	private bool push_skip;

	private bool isOnClick;

	/// <summary>
	/// Keeps the continue button hidden until WaitClick shows it.
	/// </summary>
	private void Start()
	{
		UISupporter.SetEnableButtonTweenShowHide(buttonTween, false);
	}

	public virtual void Boot(int raidbossId)
	{
		RsUtil.StartCoroutineSafe(this, BootCoroutine(raidbossId));
	}

	private IEnumerator BootCoroutine(int raidbossId)
	{
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
		RaidbossRewardData raidbossLastReward = masterDataManager.Instance.GetRaidbossLastReward(raidbossId);
		if (raidbossLastReward == null)
		{
			// Marking the sequence finished keeps a caller polling IsFinish from waiting forever,
			// even though nothing is played.
			Debug.LogWarning((object)("@@@ illigal no lastReward : raidbossId = " + raidbossId + ", RaidbossName = " + raidbossData.RaidbossName), false);
			isAllFinish = true;
			yield break;
		}
		int Count = raidbossLastReward.Count;
		RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "SubdueMission/evt_talk_subdue_mission_op_001");
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx(naviTalk, "LAPIS");
		RsSingleton<TalkManager>.Instance.AddMacro("RAIDBOSS_NAME", raidbossData.RaidbossName);
		RsSingleton<TalkManager>.Instance.AddMacro("SUBDUE_NUM", Count.ToString());
		// isRareRaid has to be set before Boot is called, because this check runs before the
		// coroutine's first yield.
		if (isRareRaid)
		{
			UIDialogLoadingConnect.SetIgnoreHide(true);
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			requestList.Add(new APIRequestRaidbossRareEventCurrent());
			int eventId = 0;
			int leagueId = 0;
			// The error handler is empty, so a failed call leaves eventId at 0 and the ranking
			// request is skipped.
			yield return APIAgent.Instance.Access<APIResponseRaidbossRareEventCurrent>(requestList, delegate(APIResponseRaidbossRareEventCurrent res)
			{
				eventId = res.eventId;
			}, delegate(APIError x)
			{
			});
			if (eventId != 0)
			{
				APIRequestRaidbossOpenHistoryRanking req2 = new APIRequestRaidbossOpenHistoryRanking();
				req2.eventId = eventId;
				yield return APIAgent.Instance.AccessHidden<APIResponseRaidbossOpenHistoryRanking>(req2, delegate(APIResponseRaidbossOpenHistoryRanking res2)
				{
					leagueId = res2.leagueId;
				}, delegate(APIError e)
				{
				});
			}
			string leagueName = string.Empty;
			// With no league found, LEAGUE_NAME is registered as an empty string and is not left
			// unset.
			if (leagueId > 0)
			{
				RareRaidbossLeagueData raidbossLeagueDataLeagueId = masterDataManager.Instance.GetRaidbossLeagueDataLeagueId(leagueId);
				if (raidbossLeagueDataLeagueId != null)
				{
					leagueName = raidbossLeagueDataLeagueId.RareRaidbossLeagueName;
				}
				else
				{
					LogHelper.LogWarning((object)("illigal no league Id = " + leagueId));
				}
			}
			UIDialogLoadingConnect.SetForceHide();
			RsSingleton<TalkManager>.Instance.AddMacro("LEAGUE_NAME", leagueName);
		}
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM003_b, 1f, true, 1f);
		// SetupReward starts Play without waiting for it, so this coroutine ends once the reward
		// setup is done.
		yield return RsUtil.StartCoroutineSafe(this, SetupReward(raidbossId));
	}

	private IEnumerator SetupReward(int raidbossId)
	{
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
		RaidbossRewardData raidbossLastReward = masterDataManager.Instance.GetRaidbossLastReward(raidbossId);
		// A rare raid title leaves out the count. For a normal raid with Count 3, the count goes
		// between the boss name and the suffix.
		string macroUnit = ((!isRareRaid) ? ("を" + raidbossLastReward.Count + "体討伐せよ！") : "を討伐せよ！");
		if ((bool)missionTitleLabel)
		{
			missionTitleLabel.text = raidbossData.RaidbossName + macroUnit;
		}
		int lastRewardId = raidbossLastReward.RaidbossRewardId;
		// The extend-reward row is matched both on the reward id and on the key naming the table
		// it points to.
		ExtendRewardData exdata = masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.PrimaryId == lastRewardId && x.PrimaryKey == "raidboss_reward_id");
		if (exdata == null)
		{
			LogHelper.LogError("illigal no raid reward @ extend_reward_m : lastRewardId = " + lastRewardId);
			// Like a missing last reward, this ends the sequence without playing any animation.
			isAllFinish = true;
			yield break;
		}
		if ((bool)rewardDescriptionLabel)
		{
			rewardDescriptionLabel.text = AssetSupport.GetAssetDescription(exdata.AssetCategoryId, exdata.AssetValue);
		}
		string rewardNameAndNum = AssetSupport.GetAssetNameAndNum(exdata.AssetCategoryId, exdata.AssetValue, exdata.AssetNum);
		if ((bool)rewardNameLabel)
		{
			rewardNameLabel.text = rewardNameAndNum;
		}
		if (rewardTextureList != null && rewardTextureList.Count > 0)
		{
			// The textures load one at a time. Each iteration waits for its callback, so the
			// shared loop variable i still holds the right index when the callback uses it.
			for (int i = 0; i < rewardTextureList.Count; i++)
			{
				bool finishLoad = false;
				AssetSupport.LoadAsync(rewardTextureList[i], exdata.AssetCategoryId, exdata.AssetValue, null, null, delegate(Material x)
				{
					rewardTextureList[i].material = x;
					finishLoad = true;
				}, 0, true);
				while (!finishLoad)
				{
					yield return null;
				}
			}
		}
		RsSingleton<TalkManager>.Instance.AddMacro("REWARD_NAME", rewardNameAndNum);
		if ((bool)raidbossNameLabel)
		{
			raidbossNameLabel.text = raidbossData.RaidbossName;
		}
		foreach (UILabel subdueNumLabel in subdueNumLabelList)
		{
			subdueNumLabel.text = raidbossLastReward.Count.ToString();
		}
		RsUtil.StartCoroutineSafe(this, Play());
	}

	/// <summary>
	/// This also sets the click flag, so a pending WaitClick is released along with any running
	/// wait.
	/// </summary>
	public void OnClick_SkipButton()
	{
		push_skip = true;
		OnClick();
	}

	protected IEnumerator Play()
	{
		buttonTween.gameObject.SetActive(false);
		isAllFinish = false;
		for (int i = 0; i < animList.Count; i++)
		{
			m_animationIndex = i;
			// The parent's skip button is hidden before the last entry, because a skip always ends
			// by playing that entry anyway.
			if (i == animList.Count - 1 && (bool)parent)
			{
				parent.SetSkipButton(false);
			}
			yield return RsUtil.StartCoroutineSafe(this, StartAnimation(i));
			if (isInterruptFinish || push_skip)
			{
				break;
			}
		}
		// On skip, the current entry is hidden and the last entry is played in full. For example,
		// with 5 entries and a skip during entry 1, entry 1 is hidden and entry 4 runs. The flag
		// is cleared first so StartAnimation does not cut entry 4 short and its PostProc still
		// runs.
		if (push_skip)
		{
			if (m_animationIndex >= 0)
			{
				AnimationTransformController animationTransformController = animList[m_animationIndex];
				animationTransformController.gameObject.SetActive(false);
			}
			push_skip = false;
			yield return RsUtil.StartCoroutineSafe(this, StartAnimation(animList.Count - 1));
		}
		isAllFinish = true;
	}

	public bool IsFinish()
	{
		return isAllFinish;
	}

	/// <summary>
	/// Waits for the longer of the clip's Time and CallBackTime, plus 0.3 s. For example, Time 2.0
	/// and CallBackTime 2.5 gives a 2.8 s wait. A skip cuts the wait short and leaves out PostProc.
	/// </summary>
	private IEnumerator StartAnimation(int index)
	{
		AnimationTransformController controller = animList[index];
		controller.gameObject.SetActive(true);
		float waitTime = controller.Time;
		if (waitTime < controller.CallBackTime)
		{
			waitTime = controller.CallBackTime;
		}
		float timestamp = Time.time + waitTime + 0.3f;
		while (Time.time < timestamp && !push_skip)
		{
			yield return null;
		}
		if (!push_skip)
		{
			yield return RsUtil.StartCoroutineSafe(this, PostProc(index));
		}
	}

	private IEnumerator ProcAndSkip(int index, Action callback)
	{
		yield return RsUtil.StartCoroutineSafe(this, PostProc(index));
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// The base version does nothing. Subclasses override it to hold each entry for a talk or a
	/// click.
	/// </summary>
	protected virtual IEnumerator PostProc(int index)
	{
		yield break;
	}

	/// <summary>
	/// With no parent, the talk starts with its adjust flag set. With a parent, this waits until
	/// loading has begun and then raises the talk's depth by 50. A skip closes the talk by force.
	/// </summary>
	protected IEnumerator WaitTalk(string talkName)
	{
		bool finishTalk = false;
		bool adjust = parent == null;
		RsSingleton<TalkManager>.Instance.StartTalk(talkName, delegate
		{
			finishTalk = true;
		}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, adjust, false, 0f, false);
		if (!adjust)
		{
			while (!RsSingleton<TalkManager>.Instance.IsLoading())
			{
				yield return null;
			}
			RsSingleton<TalkManager>.Instance.AddDepth(50);
		}
		while (!finishTalk)
		{
			if (push_skip)
			{
				RsSingleton<TalkManager>.Instance.CloseTalkForce();
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// isOnClick is cleared first, so a click made before the button appears does not count.
	/// </summary>
	protected IEnumerator WaitClick()
	{
		isOnClick = false;
		UISupporter.SetEnableButtonTweenShowHide(buttonTween, true);
		buttonTween.gameObject.SetActive(true);
		while (!isOnClick)
		{
			yield return null;
		}
		UISupporter.SetEnableButtonTweenShowHide(buttonTween, false);
		buttonTween.gameObject.SetActive(false);
		isOnClick = false;
	}

	protected void OnClick()
	{
		isOnClick = true;
	}
}
