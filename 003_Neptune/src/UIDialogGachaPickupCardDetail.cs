/*
 * Fills a pickup card detail dialog: SetView passes the card id to the summary view, toggles the
 * limit-break marker and writes the obtained-user label from random integers, and shows the title
 * object only for TitleType.OMEGA72. The back button starts a coroutine whose first step runs the
 * base dialog's back handling.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIDialogGachaPickupCardDetail : UIDialog {

    [SerializeField]
    private GameObject goTitleText;
    
    [SerializeField]
    private UIViewCardSummary summaryCardDetails;

    [SerializeField]
    private GameObject goLimitBreakNum;

    [SerializeField]
    private UILabel labelGetUserNum;

    public Action Callback = null;

    public enum TitleType
    {
        NONE = 0,
        OMEGA72 = 1
    }

    private GameObject ListBox = null;

    protected override void OnShown()
    {
        base.OnShown();

    }

    /// <summary>
    /// 表示設定
    /// </summary>
    /// <param name="cardId">表示カードのマスタID</param>
    /// <param name="titleType">タイトルタイプ</param>
    public void SetView(int cardId , TitleType titleType = TitleType.NONE)
    {
        // カードの情報をセットする
        this.summaryCardDetails.CardId = cardId;

        // 限界突破
        int lb = UnityEngine.Random.Range(0,2);
        // Integer Random.Range excludes its upper bound, so lb is 0 or 1 and the marker is shown
        // only when it is 1.
        bool bLB = lb == 1 ? true : false ;
        this.goLimitBreakNum.SetActive( bLB );

        // 取得者
        int user = UnityEngine.Random.Range(0,100000);
        this.labelGetUserNum.text = user.ToString();

        // タイトルタイプ
        switch( titleType )
        {
            // NONE and any value outside the enum both hide the title.
            case TitleType.NONE:
            default:
                this.goTitleText.SetActive( false );
                break;

            case TitleType.OMEGA72:
                this.goTitleText.SetActive( true );
                break;
        }
    }

    // ダイアログを閉じる
    public override void OnClick_BackButton()
    {
        this.StartCoroutineSafe(this.FadeOut());
    }

    private IEnumerator FadeOut()
    {
        base.OnClick_BackButton();

        yield return null;
    }
}
