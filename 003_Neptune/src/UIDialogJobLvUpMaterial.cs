/*
 * Plays one of four result animations, chosen by TYPE. Init does nothing, so the caller has to
 * call Initialize after the dialog is requested. The toggle index is the enum's position, from
 * MATERIAL at 0 to JOB_CHANGE at 3. Only the material animation gets a finish callback, which
 * plays a tutorial talk while the tutorial is active.
 */
using System.Collections;
using UnityEngine;

public class UIDialogJobLvUpMaterial : UIDialog
{
	public enum TYPE
	{
		MATERIAL,
		MASTER,
		EXTRA,
		JOB_CHANGE
	}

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

	protected override IEnumerator Init()
	{
		yield break;
	}

	/// <summary>
	/// Each type reads only its own argument: MATERIAL uses GetMaterialId, MASTER and EXTRA use
	/// JobId, and JOB_CHANGE uses JobChangeStr.
	/// </summary>
	public void Initialize(TYPE Type, int JobId, int GetMaterialId = 0, string JobChangeStr = "")
	{
		toggleType.indexValue = (int)Type;
		switch (Type)
		{
		case TYPE.MATERIAL:
			viewMaterialSummary.MaterialId = GetMaterialId;
			AnimControllerMaterial.AnimationSequence();
			AnimControllerMaterial.Callback = OnFinishMaterialAnim;
			break;
		case TYPE.MASTER:
			viewMyJobSummary.JobId = JobId;
			AnimControllerMaster.AnimationSequence();
			break;
		case TYPE.EXTRA:
			viewMyJobSummary.JobId = JobId;
			AnimControllerExtra.AnimationSequence();
			break;
		case TYPE.JOB_CHANGE:
			Label_JobChange.text = JobChangeStr;
			AnimControllerJobChange.AnimationSequence();
			break;
		}
	}

	private void OnFinishMaterialAnim()
	{
		// Outside the tutorial, the end of the material animation has no effect.
		if (TutorialManager.GetIsTutorial())
		{
			TutorialManager.PlaySceneTalk(base.gameObject.transform, "TALK_RAID_LV_UP", delegate
			{
				LogHelper.LogWarning("@@@ FInish!!!!!");
			}, TalkCommand.POSITION.RAID_TUTORIAL);
		}
	}
}
