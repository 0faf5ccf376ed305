/*
 * Shows the tutorial opening screen with a version label and BGM, and decides from the
 * terms-of-use flag and saved tutorial progress how to leave it. Every exit path ends in
 * NextScene: agreeing to the terms, choosing start-over or continue in the skip dialog, or going
 * on directly. NextScene only sets m_IsNext and shows the loading dialog. The actual screen change
 * happens in OnUpdate on a later frame, which requests the tutorial screen once, guarded by
 * m_IsSkip, and destroys this one.
 */
using UnityEngine;
using System.Collections;
using Message;

/// <summary>
/// Class: Tutorial OpScene表示用スクリーン.
/// </summary>
public class UIScreenTutorialOp : UIScreen
{
	#region SerializeField

	/// <summary>配置元.</summary>
	[SerializeField]
	private Transform m_BasePoint = null;

	/// <summary>バージョン情報.</summary>
	[SerializeField]
	private UILabel m_LabelVersion = null;
	
	/// <summary>データ引継ぎボタン.</summary>
	[SerializeField]
	private GameObject m_DataTransfer=null;

	/// <summary>
	/// Kept inactive during Init and turned on only in OnShown.
	/// </summary>
	[SerializeField]
	private GameObject particleParent;

	/// <summary>
	/// Destroyed in OnDestroy together with this screen.
	/// </summary>
	[SerializeField]
	private NGUIForSpine m_Spine = null;

	#endregion

	/// <summary>スキップ用.</summary>
	private bool m_IsSkip = false;

	/// <summary>進む用.</summary>
	private bool m_IsNext = false;

	/// <summary> データダウンロード開始.</summary>
	private bool m_IsStartDownload = false;

	#region 初期化
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <returns>The invoke.</returns>
	protected override IEnumerator Init()
	{
		//２重初期化チェック用
		masterDataManager.Instance.IsBootTitle = true;

		this.particleParent.SetActive(false);

		// バージョン更新
		this.m_LabelVersion.text = "Ver " + Neptune.Common.NpDeviceInfo.GetAppVersion();

		//サウンド
		if( SoundManager.IsBgmPlay() == false )
		{
			// With no BGM playing the track starts directly; otherwise it crossfades from the
			// current one.
			SoundManager.BgmPlay(SoundManager.BGM_ID._BGM021, 0.75f, 0, true);
		}
		else
		{
			SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM021, 1.0f, true, 1.0f);
		}

		if (masterDataManager.Instance.IS_CBT == true) {
			m_DataTransfer.SetActive (false);
		}

		// 初期化
		this.m_IsSkip = false;
		// Reset on every Init, so the screen leaves only after a fresh choice reaches NextScene.
		this.m_IsNext= false;
		this.m_IsStartDownload = false;

		yield return null;
	}
	#endregion

	protected override void OnShown()
	{
		base.OnShown();
		// Caps the frame rate at 30 while this screen shows; nothing here restores it.
		Application.targetFrameRate = 30;
		this.particleParent.SetActive(true);
		UIDialogLoadingConnect.HideDialog();
	}

	/// <summary>
	/// 破棄.
	/// </summary>
	private void OnDestroy()
	{
		if( this.m_Spine != null )
		{
			// 自分が壊れた時に管理側の情報も消しておく
			Destroy(this.m_Spine);
			this.m_Spine = null;
		}
	}

	#region ボタン

	/// <summary>
	/// 次のページへ.
	/// </summary>
	private void OnClick_Next()
	{
		// Terms come first: until they are agreed the skip dialog is never offered, and agreeing
		// leads to GotoTutorial.
		if (RsSingleton<SaveDataManager>.Instance.localSaveData.agreeTermsOfUse == false) {
			string strPath = "Tutorial/UIDialogTutorialTermsOfUse_OBT";

			UIDialogTutorialTermsOfUse dialog = RsGUIManager.ReqDialog<UIDialogTutorialTermsOfUse> (strPath);
			dialog.Initialize (delegate () {
				this.GotoTutorial ();
			});
		} else if (RsSingleton<TutorialManager>.Instance.IsSaveProgress
				&& RsSingleton<SaveDataManager>.Instance.GetTutorialProgress() > 3 ) {

			//スキップするか確認
			UIDialogTutorialSkip dialog = RsGUIManager.ReqDialog<UIDialogTutorialSkip> ("Tutorial/UIDialogTutorialSkip");
			// Offered only when progress is saved and above 3. For example, progress 4 asks, while
			// progress 3 goes straight to NextScene. Start-over and continue map to the two
			// callbacks.
			dialog.BootAsConitnue(this.OnCallbackFirst, this.OnCallbackContinue);
		} else {

			this.NextScene();
		}
	}

	/// <summary>
	/// チュートリアルへ進む.
	/// </summary>
	private void GotoTutorial()
	{
		// The flag is saved before moving on, so the terms dialog is skipped on later taps of
		// next.
		RsSingleton<SaveDataManager>.Instance.localSaveData.agreeTermsOfUse = true;
		RsSingleton<SaveDataManager>.Instance.Save ();
		NextScene ();
	}

	/// <summary>
	/// 最初からコールバック処理.
	/// </summary>
	private void OnCallbackFirst()
	{
		//最初からに必要な引数はスキップ解除の実施なので、とりあえずレセットだけ掛けます
		var requestTutorialReset = new APIRequestTutorialReset();

		//APIの送信
		APIAgent.Instance.Access<APIResponseTutorialReset>(requestTutorialReset
		                                                   ,delegate (APIResponseTutorialReset res)
		                                                   {
			// Progress is zeroed and saved only on a successful reset; on error neither happens
			// and NextScene is not called, so the screen stays.
			RsSingleton<SaveDataManager>.Instance.SetTutorialProgress(0);
			RsSingleton<SaveDataManager>.Instance.Save();
			NextScene();
		}
		                                                   ,delegate(APIError error)
		                                                   {
			//ここでエラーが出ても、何も出来ないので無視
		}
		                                                   , null, false
		);
	}

	/// <summary>
	/// 続きからコールバック処理.
	/// </summary>
	private void OnCallbackContinue()
	{
		// Continue keeps the saved progress and only resets the step state held for the API.
		RsSingleton<TutorialManager>.Instance.ResetStepForAPI();
		NextScene();
	}

	/// <summary>
	/// 次へ行く.
	/// </summary>
	private void NextScene()
	{
		// Signals OnUpdate, which performs the screen switch on a later frame.
		this.m_IsNext = true;

		//暗転を作ります
		UIDialogLoadingConnect.ShowDialog();
	}

	/// <summary>
	/// 引継ぎ画面.
	/// </summary>
	private void OnClick_Transfer()
	{
	}

	/// <summary>
	/// オプション画面.
	/// </summary>
	private void OnClick_Option()
	{
		RsGUIManager.ReqDialog("UIDialogOpningOptuion");
	}
	#endregion

	/// <summary>一つ前の画面が表示する前.</summary>
	protected override void OnHideNextShownBefore()
	{
		base.OnHideNextShownBefore();
		//トーストを止める
		UIDialogLoadingConnect.HideDialog();
	}
	
	/// <summary>
	/// 更新.
	/// </summary>
	protected override void OnUpdate()
	{
		base.OnUpdate();

		if( !this.m_IsStartDownload )
		{
			this.m_IsStartDownload = true;
		}

		if( this.m_IsNext && !this.m_IsSkip )
		{
			// Set first so the request and destroy run once even though m_IsNext stays true on
			// later frames.
			this.m_IsSkip = true;
			//ダウンロード無視を指定しておきます
			RsSingleton<TutorialManager>.Instance.isDownLoadStart = true;
			RsGUIManager.ReqScreen("UIScreenTutorial");
			this.ReqDestroy();
		}
	}
}
