/*
 * Shows the league battle and then its result dialog. Init captures masterDataManager's
 * BattleTowerBattle and hands it to the summary view with isResult false; unless colosseum skip is
 * on, it also loads the PvP animation data, cross-fades the BGM, sets the PvP attack process type
 * and waits for the BATTLE take to preload. OnShown runs that take with OnReceiveAnimationEnd as
 * its completion callback, or calls it at once when skipping; that handler marks the summary as a
 * result and starts ShowResult.
 */
using Chopin;
using System.Collections;
using UnityEngine;

public class UIScreenLeagueMain : UIScreen
{
	[SerializeField]
	public GameObject m_PvPBattle;
	[SerializeField]
	private UIViewLeagueMainSummary m_LeagueMainSummary;
	[SerializeField]
	private UILabel Label_damage,
		Label_jobLv,
		Label_jobLvMax,
		Label_addPoint,
		Label_totalPoint,
		Label_jobExp,
		Label_jobExpRemain;
	[SerializeField]
	private UIBar Bar_exp;
	private uBattleTowerBattle _battleResultData;

	protected override IEnumerator Init()
	{
		this._battleResultData = masterDataManager.Instance.BattleTowerBattle;

		if (m_LeagueMainSummary)
		{
			m_LeagueMainSummary.BattleResultData = this._battleResultData;
			m_LeagueMainSummary.isResult = false;
		}

		// コロシアムのスキップ設定が有効の場合
		if (RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isColosseum)
		{
			// With skip on, no preload happens, and OnShown goes straight to the result.
			yield break;
		}

		AnimationPVPBattle animData = masterDataManager.AnimationPVPBattleData;
		animData.SetData(_battleResultData);

		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM023, 1f, true);

		masterDataManager.Instance.CurrentBattleProcessType = masterDataManager.ProcessType.PvPNormalAttack;
		AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.BATTLE, 0);

		AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.BATTLE);

		while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.BATTLE))
		{
			yield return null;
		}
	}

	protected override void OnShown()
	{
		base.OnShown();

		// コロシアムのスキップ設定が有効は即時アニメーション終了
		if (RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isColosseum)
		{
			OnReceiveAnimationEnd();
		}
		else
		{
			AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.BATTLE, OnReceiveAnimationEnd);
		}
	}

	private void OnReceiveAnimationEnd()
	{
		LogHelper.Log("UIScreenLeagueMain.OnReceiveAnimationEnd()");

		if (m_LeagueMainSummary)
		{
			m_LeagueMainSummary.isResult = true;
		}

		RsUtil.StartCoroutineSafe(this, this.ShowResult());
	}

	private IEnumerator ShowResult()
	{
		AnimatorManager.ExitAllStage();

		// The dialog is requested before the fade so it is in place while the white fade-in plays;
		// its data is set only after the 0.4 s wait, or at once when skipping.
		UIDialogPVPResult dialog = RsGUIManager.ReqDialog<UIDialogPVPResult>("Colosseum/Pvp/UIDialogPVPResult");

		// コロシアムのスキップ設定が有効の場合
		if (RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isColosseum)
		{
		}
		else
		{
			RsGUIManager.CameraFadeWhiteIn(0.8f, null);
			yield return new WaitForSeconds(0.4f);
		}

		dialog.SetData(_battleResultData);
	}
}
