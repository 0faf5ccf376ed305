/*
 * Shows a rookie clear reward with the rank name and win count passed to SetData. The canvas snaps
 * in on Init and fades in once shown. OnClick_CardDetail opens a card detail dialog for one fixed
 * card, with its animation, background and icons turned off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPRookieClearReward : UIDialog
{
    public UILabel m_Label_WinCnt;
    public UILabel m_Label_Rank;

    public void SetData(string rankName, string winCnt)
    {
        m_Label_WinCnt.text = winCnt;
        m_Label_Rank.text = rankName;
    }

    protected override IEnumerator Init()
    {
        canvasAnim.CanvasIn();
        yield break;
    }

    [SerializeField]
    UICanvasWidgetBase canvasAnim;

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
    }

    public void OnClick_CardDetail()
    {
        var dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", true);
        dialog.IsNoUseAnim = true;
        dialog.IsUseBg = false;
        dialog.IsUseIcons = false;
        dialog.CardId = 2149;
    }
}
