/*
 * Runs the raid-boss ending sequence. Boot sets the avatar and picks the isDamo path when the boss
 * id is 1. The base class calls PostProc once per step, and each step waits on a talk label or a
 * click.
 */
using System.Collections;
using UnityEngine;

public class UIPartsSubdueMissionED : UIAnimationSubdueBase
{
	[SerializeField]
	private NGUIForSpine raidAvatar;

	private bool isDamo;

	private int raidbossId;

	public override void Boot(int raidbossId)
	{
		base.Boot(raidbossId);
		if (raidAvatar != null)
		{
			// Avatar ids are the boss id offset by 10000, so boss 3 shows avatar 10003.
			raidAvatar.AvatarId = raidbossId + 10000;
		}
		isDamo = (raidbossId == 1);
		this.raidbossId = raidbossId;
	}

	/// <summary>
	/// Builds the talk key from the boss's area: area 4 with id 1 gives EVT_END_04_01. Area 0 logs
	/// a warning and gives EVT_END_01.
	/// </summary>
	private string GetTalkLabel(int id)
	{
		int areaIdFromRaidbossId = UISupporter.GetAreaIdFromRaidbossId(raidbossId);
		if (areaIdFromRaidbossId == 0)
		{
			Debug.LogWarning("@@@ illigal no raidbossId = " + raidbossId + ", @ world_area_m", false);
			return "EVT_END_" + $"{id:D2}";
		}
		return "EVT_END_" + $"{areaIdFromRaidbossId:D2}" + "_" + $"{id:D2}";
	}

	protected override IEnumerator PostProc(int index)
	{
		if (isDamo)
		{
			yield return RsUtil.StartCoroutineSafe(this, PostProcDamo(index));
			yield break;
		}
		switch (index)
		{
		case 0:
			yield return RsUtil.StartCoroutineSafe(this, WaitTalk(GetTalkLabel(1)));
			break;
		case 1:
		case 2:
			yield return RsUtil.StartCoroutineSafe(this, WaitClick());
			break;
		case 3:
			yield return RsUtil.StartCoroutineSafe(this, WaitTalk(GetTalkLabel(3)));
			break;
		default:
			yield return RsUtil.StartCoroutineSafe(this, WaitClick());
			break;
		}
	}

	private IEnumerator PostProcDamo(int index)
	{
		switch (index)
		{
		case 0:
			yield return RsUtil.StartCoroutineSafe(this, WaitTalk("EVT_END_01"));
			// After the opening talk on this path, sets the base-class isInterruptFinish flag.
			isInterruptFinish = true;
			break;
		default:
			yield return RsUtil.StartCoroutineSafe(this, WaitClick());
			break;
		}
	}
}
