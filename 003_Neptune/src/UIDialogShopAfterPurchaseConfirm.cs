/*
 * Confirms a finished crystal purchase by showing the balance before and after it.
 * IsRetryTransaction picks a headline for a purchase that was left unfinished earlier and has now
 * been credited. Init does nothing, so the caller must set the public fields and then call SetView
 * itself. A click closes the dialog and then runs the optional callback.
 */
using System;
using System.Collections;
using UnityEngine;
using Rs;
using System.Collections.Generic;

public class UIDialogShopAfterPurchaseConfirm : UIDialog
{
    [SerializeField] private UICanvasWidgetBase canvas;

    [SerializeField] private UILabel Label_BuyNum;
    [SerializeField] private UILabel Label_ItemName;
    [SerializeField] private UILabel Label_BeforeNum;
    [SerializeField] private UILabel Label_AfterNum;

    [HideInInspector] public string  itemTitle;
    [HideInInspector] public int beforeNum;
    [HideInInspector] public int afterNum;
    [HideInInspector] public Action callback;

    public bool IsRetryTransaction;

    protected override IEnumerator Init()
    {
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
    }
    
    public void SetView()
    {
        if(IsRetryTransaction)
        {
            Label_BuyNum.text = "未完了のレッドクリスタル購入情報が\n所持数に反映されました";
        }
        else
        {
            // The [ff7f00]…[-] markup colors itemTitle orange; itemTitle is ignored when
            // IsRetryTransaction is true.
            Label_BuyNum.text = "[ff7f00]" + itemTitle + "[-]を購入しました";
        }
        Label_ItemName.text = "[ff7f00]レッドクリスタル[-]";
        Label_BeforeNum.text = beforeNum.ToString();
        Label_AfterNum.text = afterNum.ToString();
    }
    
    private void OnClick()
    {
        RsUtil.StartCoroutineSafe(this, FadeOut());
        // The callback is optional, and a null callback is skipped; it is invoked after the close
        // coroutine has been started.
        if(callback != null)
            callback();
    }

    /// <summary>
    /// Unlike the other shop dialogs, this closes immediately, without fading the canvas.
    /// </summary>
    private IEnumerator FadeOut()
    {
        OnClick_BackButton();
        yield break;
    }
}
