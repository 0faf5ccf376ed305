using System.Collections;
using UnityEngine;

/// <summary>
/// Rare raid version of the subdue opening. Boot reads a short-play flag and forces rare raid mode
/// before starting the base sequence. It then sets up the boss avatar and loads a ranking texture.
/// PostProc holds each segment for a talk or a click, using one layout for the full sequence and
/// another for the short one.
/// </summary>
public class UIMonsterSubjugationMisson : UIAnimationSubdueBase
{
	[SerializeField]
	private NGUIForSpine raidAvatar;

	[SerializeField]
	private UILabel appearInfoLabel;

	[SerializeField]
	private UITexture rareRaidTowaTexture;

	[SerializeField]
	private AnimationPlaySE playSE_appear_1st;

	[SerializeField]
	private AnimationPlaySE playSE_threat;

	private bool m_isShort;

	public override void Boot(int raidbossId)
	{
		// The filtered id drives the avatar, its scale and its offsets, while the id as passed is
		// used for the name, the texture and the base sequence.
		int raidbossId2 = UISupporter.FilterRaidbossId(raidbossId);
		m_isShort = false;
		uDataBaseUnityConstData subduePlayFlagList = masterDataManager.Instance.DataBaseUnityConst.SubduePlayFlagList;
		if (subduePlayFlagList != null)
		{
			int isShort = 0;
			// Short mode is on only when the value parses to exactly 1. A missing or unparsable
			// value keeps the full sequence.
			if (int.TryParse(subduePlayFlagList.unityValue, out isShort))
			{
				m_isShort = isShort == 1;
			}
		}
		// Must be set before base.Boot, because BootCoroutine reads it before its first yield.
		isRareRaid = true;
		base.Boot(raidbossId);
		// A filtered id of 12, for example, gives avatar 10012, and both sound players use the
		// same id.
		raidAvatar.AvatarId = raidbossId2 + 10000;
		playSE_appear_1st.avatarId = raidAvatar.AvatarId;
		playSE_threat.avatarId = raidAvatar.AvatarId;
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
		appearInfoLabel.text = "アヴァロン全域に\n" + raidbossData.RaidbossName + "が出現";
		RaidbossData raidbossData2 = masterDataManager.Instance.GetRaidbossData(raidbossId2);
		// The scale is only overridden for positive values, so 0 keeps the avatar's existing
		// factor.
		if (raidbossData2.Scale2 > 0f)
		{
			raidAvatar.ScaleFactor = raidbossData2.Scale2;
		}
		Vector3 localPosition = raidAvatar.transform.localPosition;
		localPosition.x += raidbossData2.opAdjustX;
		localPosition.y += raidbossData2.opAdjustY;
		raidAvatar.transform.localPosition = localPosition;
		RsSingleton<RsAssetManager>.Instance.LoadTowaRareRaidRankingOp(raidbossId, delegate(Material x)
		{
			rareRaidTowaTexture.material = x;
		});
	}

	/// <summary>
	/// Full sequence: segment 1 waits for EVT_RARE_01, segment 6 for EVT_RARE_02, and every other
	/// segment, index 0 included, for a click. The short sequence plays the same two talks at
	/// segments 1 and 2.
	/// </summary>
	protected override IEnumerator PostProc(int index)
	{
		if (!m_isShort)
		{
			switch (index)
			{
			case 1:
				yield return RsUtil.StartCoroutineSafe(this, WaitTalk("EVT_RARE_01"));
				break;
			case 6:
				yield return RsUtil.StartCoroutineSafe(this, WaitTalk("EVT_RARE_02"));
				break;
			default:
				yield return RsUtil.StartCoroutineSafe(this, WaitClick());
				break;
			}
			yield break;
		}
		switch (index)
		{
		case 1:
			yield return RsUtil.StartCoroutineSafe(this, WaitTalk("EVT_RARE_01"));
			break;
		case 2:
			yield return RsUtil.StartCoroutineSafe(this, WaitTalk("EVT_RARE_02"));
			break;
		default:
			yield return RsUtil.StartCoroutineSafe(this, WaitClick());
			break;
		}
	}
}
