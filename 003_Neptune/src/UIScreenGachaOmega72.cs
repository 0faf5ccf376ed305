/*
 * Gacha screen for the Omega72 gacha, with two types chosen by categorySubId and step-up progress
 * read from the server. Init sets the theme id and type and runs ApiAccess with the requests from
 * CreateRequestList_Init. SetView then reads the GachaAvalon step status to choose the step master
 * data, the toggle and the button display. The ten-pull handlers set playGachaThemeId and
 * buttonBitIndex before calling OnClick, which hands both to the confirm dialog. That dialog's
 * DoGacha callback uses CreateRequestList_DoGacha, and AfterResult reruns Init to reload the
 * screen after a pull.
 */
using System.Collections.Generic;

using UnityEngine;

using NGUI.Meter;

using Master;

public class UIScreenGachaOmega72 : UIScreenGachaBase
{

	/// <summary>
	/// Values match categorySubId. Subtracting one gives the toggle index, so TYPE_1ST maps to 0
	/// and TYPE_2ND to 1.
	/// </summary>
	public enum Omega72GachaType
	{
		TYPE_1ST = 1,
		TYPE_2ND = 2
	}

	[SerializeField]
	private UICompositeToggle toggleMain;
    
	/// <summary>
	/// Sent to the confirm dialog for multi pulls. It defaults to 7, OnClick_DoTen sets 7 or 6, the
	/// red handler sets 6 and the blue handler sets 5.
	/// </summary>
	int buttonBitIndex = 7;

	private Omega72GachaType	omega72GachaType;
    private int				stepNum;
    private bool				isEndStep;

    /// <summary>
    /// Step master data for stepNum. When it is null, OnClick_DoTen uses 7 and OnClick shows the
    /// default dialog message.
    /// </summary>
    GachaLocalStepData gachaStepData;

    public UIPartsCommonGachaBtn commonGachaButton;

	protected override System.Collections.IEnumerator Init ()
	{
		LogHelper.Log ("Omega72 : Init");
		SetInitScreen (SoundManager.BGM_ID._BGM065);
		m_gachaThemeId = gachaTheme.gachaThemeId;
		sceneId = 7;
		// Cast with no range check. A categorySubId of 1 or 2 gives the toggle index 0 or 1 in
		// SetView.
		omega72GachaType = (Omega72GachaType)categorySubId;

		// SetView reads GachaAvalon status, so ApiAccess has to finish first.
		yield return ApiAccess ();
		yield return RsUtil.StartCoroutineSafe (this, SetView (true));
	}

    protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
	{
		List<APIRequestBase> _list = new List<APIRequestBase> ();

		// マーキーAPI
		var _marqueeRequest = new APIRequestUserMarquee();
		_marqueeRequest.SetCategory(APIRequestUserMarquee.CATEGORY.GACHA_OMEGA72);
		_list.Add(_marqueeRequest);

		// OMEGA72 ガチャリスト取得API
		APIRequestGachaAvalon _request = new APIRequestGachaAvalon ();
		_request.gachaThemeId = m_gachaThemeId;
		_list.Add (_request);

		// ステップアップガチャのロイヤルリスト表示
		var type = omega72GachaType;
		// The lineup constant is requested only for the second type.
		if (type == Omega72GachaType.TYPE_2ND) 
		{
			APIRequestDatabaseUnityConst _req = new APIRequestDatabaseUnityConst();
			_req.unityKey = "gachaOmega72LineUp";
			_list.Add(_req);

		}

		// Server time is requested only when the screen has a timer.
		if (stateTimer != null) {
			// ゲーム内時間を受け取る
			_list.Add(new APIRequestSystemGetTime());
		}

		return _list;
	}

    /// <summary>
    /// 画面表示
    /// </summary>
    protected override System.Collections.IEnumerator SetView (bool _anim = true)
	{  
		// タイトル
		TopObject.SetActive (true);

        // ステップのデータを取得
        stepNum = masterDataManager.Instance.GachaAvalon.status.stepNum + 1;
        // The server step number is zero-based, so 0 becomes step 1. Once loopNum is above zero
        // the steps count as finished and stepNum becomes -1.
        isEndStep = masterDataManager.Instance.GachaAvalon.status.loopNum > 0;

        if (isEndStep)
        {
            gachaStepData = null;
            stepNum = -1;
        }
        // Called with -1 after the loop ends. The click handlers accept a null result.
        gachaStepData = masterDataManager.Instance.GetGachaLocalStepData(gachaThemeId, stepNum, true);

        LogHelper.Log("Omega72 Gacha : stepNum : " + stepNum +  " , endStep : " + isEndStep);

		// クリスタルテキスト
		SetViewCristal ();
		isShowDialog = true;

		//ガチャタイマーの設定
		SetTimer ();
		SetToggleTimer (0,UIPartsGachaTimer.VIEW_TYPE.ENDTIME);

		// Example: TYPE_2ND (2) selects toggle index 1.
		int toggleIndex = (int)omega72GachaType - 1;
		toggleMain.SetIndexValue (toggleIndex); 

        commonGachaButton.SetCommonGachaBtn(this, multiCount,stepNum, true);

        // 表示アニメ
        if (_anim) {
			if( AnimController != null )
				AnimController.AnimationSequence ();
			if( canvas != null ) {
				canvas.CanvasIn ();
				RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
			}
		}

		// Started without waiting, so SetView returns before SetViewCoroutine finishes.
		RsUtil.StartCoroutineSafe (this, SetViewCoroutine (true));
		yield break;
	}

	protected override System.Collections.IEnumerator AfterResult()
	{
		// シーンのリロード
		panel.alpha = 1.0f;
		// Reruns the whole load: the API calls, then SetView with refreshed step status.
		RsUtil.StartCoroutineSafe(this, Init());
		yield break;
	}

	public override void OnClick_DoTen()
	{
		playGachaThemeId = gachaThemeId;

        // With no step data, or a multiButtonType of 0, the index is 7. Any other multiButtonType
        // gives 6.
        if (gachaStepData == null)
        {
            buttonBitIndex = 7;
        }
        else
        {
            buttonBitIndex = gachaStepData.multiButtonType == 0 ? 7 : 6;
        }

        OnClick (multiCount);
    }

    /// <summary>
    /// ボタンが赤い時の処理(stepup限定の暫定処理)
    /// </summary>
    public void OnClick_DoTen_Red()
    {
        // Pulls the special theme when one exists, otherwise the screen's own theme.
        playGachaThemeId = SpecialGachaTheme == null ? gachaThemeId : SpecialGachaTheme.gachaThemeId;
        buttonBitIndex = 6;
        OnClick(multiCount);
    }

    /// <summary>
    /// ボタンが青い時の処理(stepup限定の暫定処理)
    /// </summary>
    public void OnClick_DoTen_Blue()
    {
        playGachaThemeId = gachaThemeId;
        buttonBitIndex = 5;
        OnClick(multiCount);
    }

    protected override void OnClick(int count)
	{
		// Blocks repeat taps. button_called is reset when the dialog closes or fails to open.
		if (IsCalledButton()) {
			return;
		}

		var dialog = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, 
            (int x) => { button_called = false; SetViewCristal(); });
		if (dialog == null) {
			button_called = false;
            SetViewCristal();
		} else {
            if (count == 10) {
                // Step text is shown only for ten pulls with step data and index 6, for example
                // the red button, or OnClick_DoTen when multiButtonType is nonzero.
                if (gachaStepData != null && buttonBitIndex == 6)
                {
                    dialog.NoteText = gachaStepData.DialogText;
                }
                else
                {
                    dialog.NoteText = masterDataManager.Instance.MessageForKey("GACHA_OMEGA72_DIALOG_MESSAGE");
                }
            } else {
                dialog.NoteText = masterDataManager.Instance.MessageForKey("GACHA_OMEGA72_DIALOG_MESSAGE"); 
            }

		    dialog.gachaThemeId = playGachaThemeId;
		    // Any count of 2 or more is a multi pull.
		    dialog.m_IsMulti = (count < 2) ? false : true; //シングル or マルチの場合分け設定

		    dialog.callback = DoGacha;
		    dialog.closeCallback = CloseDialogGacha;

            // The bit index is passed only for multi pulls.
            if (dialog.m_IsMulti)
            {  // マルチ用(stepup限定的な処理)
                dialog.buttonBitIndex = buttonBitIndex;
            }
		}

        // Assigned even when the dialog request returned null.
        showDialog = dialog;
		isShowDialog = true;
	}

    protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		List<APIRequestBase> list = new List<APIRequestBase>();
		// ガチャ
		APIRequestGachaPlay reqestGachaPlay = new APIRequestGachaPlay ();
		reqestGachaPlay.gachaThemeId = playGachaThemeId;
		// The price type is fixed at 2 for every pull from this screen.
		reqestGachaPlay.priceType = 2;
		reqestGachaPlay.assetValue = _assetValue;
		reqestGachaPlay.playCount = _playCount;
		list.Add (reqestGachaPlay);
		
		// カード
		APIRequestCardList requestCardList = new APIRequestCardList ();
		list.Add (requestCardList);
		
		// アイテム
		APIRequestItemList requestItemList = new APIRequestItemList ();
		list.Add (requestItemList);
		
		// ユーザーステータス
		APIRequestUserStatus requestUserStatus = new APIRequestUserStatus ();
		list.Add (requestUserStatus);

		// エンドレスガチャのギミック(レビュー障害)
		if (!masterDataManager.Instance.IS_AU)
		{
			APIRequestDatabaseUnityConst req = new APIRequestDatabaseUnityConst();
			req.unityKey = "gachaSsrReviewBarrierAndroid";
			list.Add(req);
		}

		return list;
	}

	#region リニューアル

	// 料金表記
	private void OnClick_Lineup()
	{
		if (IsCalledButton()) {
			return;
		}
		// Closing the dialog resets button_called. If the request fails, it is reset immediately.
		UIDialogGachaOmega72Detail dialog = RsGUIManager.ReqDialog<UIDialogGachaOmega72Detail>("Gacha/UIDialogGachaOmega72Detail", true, 
			(int x) => { button_called = false;} );
		if (dialog == null) {
			button_called = false;
			return;
		}
	}

	// 詳細説明
	private void OnClick_News()
	{
		OpenDialogDetail("新規追加武具", "Omega72GachaDetail", gachaThemeId);
	}

	#endregion

}
