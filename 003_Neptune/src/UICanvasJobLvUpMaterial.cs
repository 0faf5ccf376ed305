/*
 * Shows the result popup for a job level-up or job change. The widget starts nearly invisible, and
 * Initialize starts the StartAnim coroutine. StartAnim switches the toggle to the chosen TYPE,
 * fills the matching view, plays that type's animation and reveals the widget two frames later. In
 * a tutorial, Initialize starts auto-play and the material animation's finish handler ends it
 * after a scene talk. Callback fires once on a background click.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UICanvasJobLvUpMaterial : UICanvasWidgetBase 
{
	public enum TYPE
	{
		MATERIAL=0,
		MASTER,
		EXTRA,
		JOB_CHANGE,
	}
	
	[SerializeField]
	private UIWidget Widget_Main;

	[SerializeField]
	private UICompositeToggle toggleType;

	[SerializeField]
	private UIViewMaterialSummary viewMaterialSummary;
	
	[SerializeField]
	private UIViewMyJobSummary viewMyJobSummary;

	[SerializeField]
	private UILabel Label_JobChange;
	
	[SerializeField]
	private AnimationTransformController AnimControllerMaterial;

	[SerializeField]
	private AnimationTransformController AnimControllerMaster;

	[SerializeField]
	private AnimationTransformController AnimControllerExtra;
	
	[SerializeField]
	private AnimationTransformController AnimControllerJobChange;
	
	public System.Action Callback = null;
	
	public void InitWidget()
	{
		// Kept just above zero until StartAnim sets it to 1.
		Widget_Main.alpha = 0.01f;
		LogHelper.Log("dev_log @@@@@ Widget_Main alpha 0");
	}

	public override void CanvasIn()
	{
		base.CanvasIn();
		InitWidget();
	}

	public override IEnumerator FadeOut(bool toRight = false, bool isLastWait = false)
	{
		LogHelper.Log("dev_log @@@@@ FadeOut Start");
		
		yield return RsUtil.StartCoroutineSafe(this, base.FadeOut(toRight, isLastWait));
		
		LogHelper.Log("dev_log @@@@@ FadeOut End");
	}
	
	public void Initialize(TYPE Type, int JobId, int GetMaterialId = 0, string JobChangeStr = "")
	{
		if (TutorialManager.GetIsTutorial())
		{
			RsSingleton<UISupporter>.Instance.StartAutoPlay();	
		}
		
		RsUtil.StartCoroutineSafe(this, this.StartAnim(Type, JobId, GetMaterialId, JobChangeStr));
	}

	private IEnumerator StartAnim(TYPE Type, int JobId, int GetMaterialId = 0, string JobChangeStr = "")
	{
		JobData job_data = masterDataManager.Instance.GetJobData(JobId);
		int index=0;
		
		// The enum value is used as the toggle index, so the enum order must match the toggle
		// states: MATERIAL 0, MASTER 1, EXTRA 2, JOB_CHANGE 3.
		toggleType.indexValue = (int)Type;
		// One frame passes between switching the toggle and filling the view.
		yield return null;
		
		switch(Type) {
		// Each case reads only its own argument: the material id, the job id, or the job change
		// text.
		case TYPE.MATERIAL:
			viewMaterialSummary.MaterialId = GetMaterialId;
			AnimControllerMaterial.AnimationSequence ();
			AnimControllerMaterial.Callback = OnFinishMaterialAnim;
			break;
		case TYPE.MASTER:
			viewMyJobSummary.JobId = JobId;
			AnimControllerMaster.AnimationSequence ();
			break;
		case TYPE.EXTRA:
			viewMyJobSummary.JobId = JobId;
			AnimControllerExtra.AnimationSequence ();
			break;
		case TYPE.JOB_CHANGE:
			Label_JobChange.text = JobChangeStr;
			AnimControllerJobChange.AnimationSequence ();
			break;
		}

		yield return null;
		
		Widget_Main.alpha = 1.0f;
		LogHelper.Log("dev_log @@@@@ Widget_Main alpha 1");
	}
	
	private void OnFinishMaterialAnim()
	{
		// Pairs with StartAutoPlay in Initialize. FinishAutoPlay runs right after the talk starts,
		// not in the talk's callback.
		if (TutorialManager.GetIsTutorial())
		{
			TutorialManager.PlaySceneTalk(base.gameObject.transform, "TALK_RAID_LV_UP", x=>
			{
				LogHelper.LogWarning("@@@ FInish!!!!!");
				return;
			}, TalkCommand.POSITION.RAID_TUTORIAL, TalkManager.REMAIN_TYPE.RESET, 0f);
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		}
	}
	
			
	private void OnClick_BG()
	{
		// Clearing it after the call means later clicks do nothing until a new callback is
		// assigned.
		if(Callback != null)
		{
			Callback();
			Callback = null;
		}
	}
}
