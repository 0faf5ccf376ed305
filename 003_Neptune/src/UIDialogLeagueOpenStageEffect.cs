/*
 * Shows a dialog for a newly opened league. Init loads the "evt_talk_newleague" talk data before
 * the dialog appears. OnShown plays the stage animation, starts a three-second timer and opens the
 * first talk in a slim window. The dialog closes either when that talk's callback runs or when the
 * touch button is pressed after the timer has set m_IsEndEffect.
 */
using System.Collections;
using UnityEngine;

public class UIDialogLeagueOpenStageEffect : UIDialog
{
	#region EOITOR_VARIABLE
	[SerializeField] private AnimationTransformController m_StageEffect = null;
	[SerializeField] private UIViewAssetSummary m_AssetSummary = null;
	#endregion

	#region PRIVATE_VARIABLE
	/// <summary>
	/// False from OnShown until WaitEffect has waited three seconds; it gates OnClick_TouchButton.
	/// </summary>
	private bool m_IsEndEffect;
	#endregion

	#region PROPERTY
	public UIViewAssetSummary assetSummary { get { return m_AssetSummary; } }
	#endregion

	#region FUNCTION_BASE

	/// <summary>
	/// トーク読み込み
	/// </summary>
	/// <returns></returns>
	protected override IEnumerator Init()
	{
		yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_newleague"));
	}

	/// <summary>
	/// 表示時にエフェクト起動
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		m_StageEffect.playAnimationType = AnimationTransformController.PlayAnimationType.Non;
		m_StageEffect.AnimationSequence();
		m_IsEndEffect = false;
		RsUtil.StartCoroutineSafe(this, WaitEffect());
		RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_newleague");
		RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
		// The talk's completion callback closes the dialog whatever its int argument is, and it
		// does not wait for the effect timer.
		RsSingleton<TalkManager>.Instance.StartTalk("NEW_LEAGUE_TALK_1", (int x) => { this.OnClick_BackButton(); });
	}

	IEnumerator WaitEffect()
	{
		yield return new WaitForSeconds(3.0f);
		m_IsEndEffect = true;
	}
	#endregion	

	public void OnClick_TouchButton()
	{
		// Touches during the first three seconds are ignored, so the effect cannot be skipped.
		if (m_IsEndEffect == false)
		{
			return;
		}
		this.OnClick_BackButton();
	}
}
