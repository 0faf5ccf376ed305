/*
 * Plays the job-acquired animation inside a dialog and closes the dialog when the animation
 * finishes. Boot must be called first: it stores the job and avatar ids, the flags and the
 * completion callback, then sets m_isBoot. Init, run by the UIDialog base, polls each frame until
 * that flag is set, then builds the animation object and hides the loading barrier. Once the
 * dialog is shown, co_WaitInitialized prepares the animation's data, starts the animation and
 * fades the black mask out. When the animation reports completion, the caller's callback runs and
 * the dialog closes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogJobGet : UIDialog
{
	/*============================================================================*/
	/*  public                                                                    */
	/*============================================================================*/
	public UIDialogJobGet(){}

	/// <summary>
	/// Every parameter has a default, so calling Boot() with no arguments opens job id 0 with no
	/// callback.
	/// </summary>
	public void Boot(int _job_id = 0, int _job_avatar_id = 0, bool _is_world_clear = false, bool _is_login_bonus = false, System.Action _callback = null, bool isIgnoreSubTutorial = false )
	{
		//--- アバターのアニメーション種別を判定 ---
		UIAnimationCommonJobGet.PiecesType nAvatarPiecesType = UIAnimationCommonJobGet.PiecesType.One;
		// Keeps master avatar entries whose JobId matches and whose InitialFlg is set. Two or more
		// matches select PiecesType.Two; zero or one keeps PiecesType.One.
		List<JobAvatarData> JobAvatarList = masterDataManager.Instance.MasterJobAvatarList.FindAll(
			delegate( JobAvatarData x )
			{
				return x.JobId == _job_id && x.InitialFlg;
			});
		if ( JobAvatarList != null && JobAvatarList.Count > 1 )
		{
			nAvatarPiecesType = UIAnimationCommonJobGet.PiecesType.Two;
		}

		m_openJobId			= _job_id;
		m_openJobAvatarId	= _job_avatar_id;
		m_avatarPiecesType	= nAvatarPiecesType;
		// Releases the wait loop in Init. Init only resumes on a later frame, so every field
		// written here is in place before Init reads it.
		m_isBoot			= true;
		m_isWorldClear		= _is_world_clear;
		m_isLoginBonus		= _is_login_bonus;
		m_callback			= _callback;
		this.isIgnoreSubTutorial	= isIgnoreSubTutorial;
	}

	/*============================================================================*/
	/*  protected                                                                 */
	/*============================================================================*/
	protected override IEnumerator Init()
	{
		while( m_isBoot == false ) yield return 0;

		// OnFinishAnimJob is passed in as the animation's finish callback, which ties closing the
		// dialog to the end of the animation.
		m_animJobGet = UISupporter.CreateUIJobGet( gameObject, m_openJobId, m_openJobAvatarId, OnFinishAnimJob );
		m_animJobGet.isIgnoreSubTutorial = isIgnoreSubTutorial;
		UIDialogLoadingBarrier.HideDialog( 0f, false );
	}

	/// <summary>
	/// The caller's callback runs before the dialog starts closing, so it still sees the dialog
	/// open.
	/// </summary>
	private void OnFinishAnimJob()
	{
		if ( m_callback != null )
		{
			m_callback();
		}

		OnClick_BackButton();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnShown()
	{
		base.OnShown();

		// If the dialog is shown before Init has created the animation, nothing is started here.
		if ( m_animJobGet != null )
		{
			// The coroutine is started by its name string, so renaming co_WaitInitialized means
			// updating this literal too.
			RsUtil.StartCoroutineSafe( this, "co_WaitInitialized", null );
		}
	}

	private IEnumerator co_WaitInitialized()
	{
		// The flag is cleared before InitializeData so the loop below waits for this call to
		// finish instead of passing on a leftover true.
		m_animJobGet.IsInitialized = false;
		m_animJobGet.InitializeData();
		while( m_animJobGet.IsInitialized == false ) yield return 0;
		LogHelper.Log( ">@>@>@>@> UIScreenJobGet - co_WaitInitialized A" );

		m_animJobGet.StartAnimation();
		yield return new WaitForSeconds( 0.1f );
		// The fade-out only starts 0.1 s after the animation, and this coroutine ends when the 0.5
		// s fade completes.
		yield return RsUtil.StartCoroutineSafe( this, blackMask.PlayFadeOut(0.5f) );

		LogHelper.Log( ">@>@>@>@> UIScreenJobGet - co_WaitInitialized B" );

		yield break;
	}

	protected override void OnHidden()
	{
		base.OnHidden();
	}

	/*============================================================================*/
	/*  private                                                                   */
	/*============================================================================*/
	[SerializeField] UIPlayBlackMask blackMask;

	private int 						m_openJobId;
	private int 						m_openJobAvatarId;
	private UIAnimationCommonJobGet.PiecesType m_avatarPiecesType;
	private UIAnimationCommonJobGet.PiecesType m_namePiecesType;
	private UIAnimationCommonJobGet   	m_animJobGet;
	private JobData						m_jobData;
	private bool						m_isBoot;
	private bool						m_isWorldClear	= false;
	private bool						m_isLoginBonus	= false;
	private System.Action				m_callback		= null;
	private bool						isIgnoreSubTutorial	= false;
	private bool						isEnableBlackMask;
	private bool						isHideBarrier;
	private float						barrierAlpha;
}
