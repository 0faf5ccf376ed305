/*
 * Hosts a UIPartsJobSelect that Init creates, and waits for its SetView before showing the canvas.
 * After the fade-in it polls until the part reports IsInitialized, then in quest mode ends the
 * STATUS_AVATAR sub-tutorial when it is due, and then runs the part's intro animation. Back either
 * invokes Callback and closes, when isStatas is set, or loads the world quest list screen and
 * opens its area list.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogJobSelectForParts : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	public bool isStatas;

	public bool IsFromQuest;

	public Action Callback;

	private UIPartsJobSelect m_jobSelect;

	protected override IEnumerator Init()
	{
		m_jobSelect = RsGUIManager.CreateUI<UIPartsJobSelect>("UIPartsJobSelect", base.gameObject, false);
		// The flag is cleared, so StartInitAnim waits until the part sets it again.
		m_jobSelect.IsInitialized = false;
		m_jobSelect.isFromQuestList = IsFromQuest;
		m_jobSelect.SpriteBG.SetActive(true);
		yield return RsUtil.StartCoroutineSafe(this, m_jobSelect.SetView());
		canvasAnim.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn());
		// This polls once per frame with no timeout.
		while (!m_jobSelect.IsInitialized)
		{
			yield return null;
		}
		if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_QUEST)
		{
			checkSubTutorial();
		}
		yield return RsUtil.StartCoroutineSafe(this, m_jobSelect.StartInitAnim());
		yield return new WaitForSeconds(0.6f);
	}

	private void checkSubTutorial()
	{
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.STATUS_AVATAR))
		{
			// Both lock states end the sub-tutorial with an empty completion handler.
			if (m_jobSelect.IsLock)
			{
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.STATUS_AVATAR, delegate
				{
				});
			}
			else
			{
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.STATUS_AVATAR, delegate
				{
				});
			}
		}
	}

	public void Boot(int jobId, int avatarId)
	{
		// These writes go to shared statusWork.jobEditData, where UIDialogJobLvUpBonus reads the
		// job id.
		masterDataManager.statusWork.jobEditData.jobId = jobId;
		masterDataManager.statusWork.jobEditData.avatarId = avatarId;
	}

	public override void OnClick_BackButton()
	{
		if (isStatas)
		{
			if (Callback != null)
			{
				Callback();
			}
			base.OnClick_BackButton();
			return;
		}
		// In this path Callback is not invoked and the base back handling does not run; the quest
		// list screen is requested instead.
		Action<UIScreenWorldQuestList> onLoadCallback = delegate(UIScreenWorldQuestList screen)
		{
			screen.BootAreaList();
		};
		RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList", true, false, false, onLoadCallback);
	}

	private void OnClick_JobTree()
	{
		UIDialogWebView.ShowDialog("ジョブツリー", "simpleView/Index?page=JobTreeNormal&isNormalJob=1&isExternalWeb=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}
}
