/*
 * Confirms collecting the held temporary points: SetPointLabel shows them, OnShown fades the
 * canvas in, and the decide and cancel buttons run their optional callbacks before closing the
 * dialog.
 */
using System;
using UnityEngine;


public class UIDialogDoorChallengeConfirm :  UIDialog
{
	//-----------------------------------
    //Unityの画面IF
    //-----------------------------------

    /// <summary>　潜入するごとに増える pt  </summary>
    [SerializeField] UILabel tmpOrpsPointLabel;

    /// <summary>
    /// Runs before the dialog closes; UIDialogDoorChallenge points it at OnClick_ReturnPt.
    /// </summary>
    public Action callback = null;
    public Action callback_cancel = null;
    
    // アニメ用のUI.
    [SerializeField] private UICanvasWidgetBase  canvasWidgetBase;


    /// <summary>
    /// 現在の回収reward
    /// </summary>
    public void SetPointLabel()
    {
        tmpOrpsPointLabel.text = string.Format("{0:#,0}", masterDataManager.questWork.DoorPointTmpUIPoint);
    }

    /// <summary> 表示中処理 </summary>
    protected override void OnShown()
    {
        base.OnShown();
        canvasWidgetBase.CanvasIn();
        StartCoroutine(canvasWidgetBase.FadeIn()); 
    }
    
    
    /// <summary>
    /// 決定ボタン.
    /// </summary>
    public void OnClick_Decide()
    {
        if(callback != null)
        {
            callback();
        }

        // ダイアログをOFFにしてコールバックに戻す
        OnClick_BackButton();
    }

    /// <summary>
    /// キャンセルボタン
    /// </summary>
    public void OnClick_Cancel()
    {
        if(callback_cancel != null)
        {
            callback_cancel();
        }

        // The fade-out is started, but the close is requested at once without waiting for it.
        StartCoroutine(canvasWidgetBase.FadeOut());
    
        OnClick_BackButton();
    }
}
