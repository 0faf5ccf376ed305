/*
 * Title screen. Init marks the title as booted, enables the touch button, cross-fades the BGM and
 * shows the app version; the branch label and debug button end up hidden. A tap on Start shows the
 * loading dialog and particle, then sets startWaitingStep to 1. The next OnUpdate requests the
 * my-page selection screen once. The Option button opens either the war top screen, when debug
 * force-war is set, or the options dialog.
 */
using System.Collections;
using System.Collections.Generic;
using Neptune.Common;
using UnityEngine;

public class UIScreenTop : UIScreen
{
	protected override global::System.Collections.IEnumerator Init()
	{
		masterDataManager.Instance.IsBootTitle = true;
		this.SetEnableTouch(true);
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM021, 1f, true, 1f);
		this.labelVersion.text = "Ver " + NpDeviceInfo.GetAppVersion();
		if (masterDataManager.Instance.UserLogin != null)
		{
			uAdminUser _admin = masterDataManager.Instance.UserLogin.adminUser;
			if (_admin != null)
			{
				this.labelBranch.text = masterDataManager.Instance.UserLogin.adminUser.appBranchName;
				LogHelper.Log("gameIds = " + masterDataManager.Instance.UserLogin.adminUser.gameIds);
			}
		}
		this.objectDebugTopButton.SetActive(false);
		this.labelBranch.gameObject.SetActive(false);
		this.labelTanmatu.text = string.Empty;
		yield break;
	}

	/// <summary>
	/// Keeps the button tween, the button's active state and isEnablePushButton in step with one
	/// another.
	/// </summary>
	private void SetEnableTouch(bool isEnable)
	{
		UISupporter.SetEnableButtonTween(this.touchButton, isEnable);
		this.touchButton.gameObject.SetActive(isEnable);
		this.isEnablePushButton = isEnable;
	}

	protected override void OnShown()
	{
		base.OnShown();
		UIDialogLoadingConnect.HideDialog(true, false);
		// The frame rate is capped at 30 each time the title is shown.
		Application.targetFrameRate = 30;
		masterDataManager.Instance.DumpTimer("UIScreenTop");
	}

	/// <summary>
	/// startWaitingStep 0 waits for a tap. At 1 the screen request is made and the step moves to 2.
	/// At 2 or more nothing happens, so the request is made only once.
	/// </summary>
	protected override void OnUpdate()
	{
		switch (this.startWaitingStep)
		{
		case 0:
			break;
		case 1:
			this.ReqScreenSelectionMypage(false);
			this.startWaitingStep++;
			break;
		default:
			return;
		}
	}

	private void OnClick_Start()
	{
		// Repeated taps are ignored after the first, since is_buttonPushed is never cleared here.
		if (this.is_buttonPushed)
		{
			return;
		}
		this.is_buttonPushed = true;
		UISupporter.SetEnableButtonTween(this.touchButton, false);
		// Only the first transition from step 0 shows the loading dialog and particle; the sound
		// plays on the accepted tap either way.
		if (this.startWaitingStep == 0)
		{
			UIDialogLoadingConnect.ShowDialog(true, 0f, 0.003921569f, false);
			this.particle.gameObject.SetActive(true);
			this.startWaitingStep = 1;
		}
		SoundManager.SePlay(SoundManager.SE_ID._top_in_mypage, 1f, false);
	}

	private void OnClick_Continue()
	{
	}

	private void OnClick_Option()
	{
		if (RsSingleton<UISupporter>.Instance.IsDebugForceWar)
		{
			RsGUIManager.ReqScreen<UIScreenAvalonWarTop>("AvalonWar/UIScreenAvalonWarTop", true, false, false, null);
			return;
		}
		RsGUIManager.ReqDialog<UIDialogOpningOption>("UIDialogOpningOptuion", true, null, null);
	}

	[SerializeField]
	private UILabel labelVersion;

	[SerializeField]
	private UILabel labelTanmatu;

	[SerializeField]
	private UILabel labelBranch;

	[SerializeField]
	private GameObject objectDebugTopButton;

	[SerializeField]
	private UICompactToggle toggleDebug;

	[SerializeField]
	private ParticleActivation particle;

	[SerializeField]
	private List<ShaderVariantCollection> svcList;

	[SerializeField]
	private UIButtonTween touchButton;

	private bool is_buttonPushed;

	private bool isEnablePushButton;

	private int startWaitingStep;
}
