/*
 * Reward screen that, on OK, closes a tutorial talk event with the server and then hands control
 * on. Boot stores the event id and an optional callback before running the base Boot, so both are
 * in place before OK can be pressed. OnClick_Ok sends one batched hidden request. Its success
 * handler marks the event locally, runs a sub-tutorial, closes the talk and asks for the review
 * dialog, then calls the callback or falls back to the base back button.
 */
using Chopin;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenRewardCharacterExcalibur : UIScreenRewardCharacterBase
{
	private int m_EventId;

	private Action m_Callback;

	[SerializeField]
	private UITexture textureBg;

	public UIScreenRewardCharacterExcalibur()
	{
	}

	protected override IEnumerator Init()
	{
		yield break;
	}

	public void Boot(masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum, string headerText, int EventId, Action Callback = null)
	{
		m_EventId = EventId;
		m_Callback = Callback;
		Boot(assetCategoryId, assetValue, assetNum, headerText);
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	protected override void OnClick_Ok()
	{
		List<APIRequestBase> requests = new List<APIRequestBase>();
		// The event id is sent as a single bit, so event 3 becomes talkEventId 8.
		APIRequestTutorialTalkEventEnd talkEventEnd = new APIRequestTutorialTalkEventEnd
		{
			talkEventId = 1 << m_EventId
		};
		requests.Add(talkEventEnd);
		requests.Add(new APIRequestTutorialTalkEventStatus());
		requests.Add(new APIRequestCardList());
		masterDataManager.Instance.UserMonitor = null;
		APIRequestSystemUserMonitor userMonitor = new APIRequestSystemUserMonitor
		{
			monitorId = 100025
		};
		requests.Add(userMonitor);
		// Only a positive id adds the story-talk read request. GetStoryTalkId returns -1 when
		// nothing matches or when the match is flagged always.
		int storyTalkId = GetStoryTalkId(106);
		if (storyTalkId > 0)
		{
			APIRequestStoryTalkRead storyTalkRead = new APIRequestStoryTalkRead
			{
				storyTalkId = new List<int>()
			};
			storyTalkRead.storyTalkId.Add(storyTalkId);
			requests.Add(storyTalkRead);
		}
		APIAgent.Instance.AccessHidden(requests, (APIResponseTutorialTalkEventEnd res) => {
			masterDataManager.Instance.SetTalkEventStatus(m_EventId, 2);
			BootSubTutorial(() => {
				RsSingleton<TalkManager>.Instance.CloseTalkForce();
				RsUtil.StartCoroutineSafe(this, UIReview.ReqDialog(UIReview.DIALOG_TYPE.EXCALIBUR, delegate
				{
					if (m_Callback != null)
					{
						m_Callback();
					}
					else
					{
						base.OnClick_BackButton();
					}
				}));
			}, 5);
		}, delegate(APIError error)
		{
		});
	}

	/// <summary>
	/// Returns the id of the first master story talk whose whole name, or the part before its first
	/// comma, parses to id. For "106,2", the part "106" matches 106. A match with AlwaysFlg above
	/// zero yields -1 at once, without looking further.
	/// </summary>
	private int GetStoryTalkId(int id)
	{
		List<StoryTalkData> masterStoryTalkDataList = masterDataManager.Instance.MasterStoryTalkDataList;
		foreach (StoryTalkData storyTalk in masterStoryTalkDataList)
		{
			string[] talkNames = storyTalk.TalkName.Split(',');
			int talkNumber = 0;
			int talkNameCount = talkNames.Length;
			int firstTalkNumber = 0;
			LogHelper.Log("dev_log @@@@@ talk : " + talkNames[0]);
			if (talkNameCount > 0 && int.TryParse(talkNames[0], out firstTalkNumber) && firstTalkNumber == id)
			{
				if (storyTalk.AlwaysFlg > 0)
				{
					return -1;
				}
				return storyTalk.StoryTalkId;
			}
			if (int.TryParse(storyTalk.TalkName, out talkNumber) && talkNumber == id)
			{
				if (storyTalk.AlwaysFlg > 0)
				{
					return -1;
				}
				return storyTalk.StoryTalkId;
			}
		}
		return -1;
	}
}
