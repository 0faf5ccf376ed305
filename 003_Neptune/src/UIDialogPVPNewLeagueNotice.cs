/*
 * Announces new leagues. Boot stores the rank list, which must happen before Init reads it. Init
 * creates one league item per rank under tableLeague, one per frame, and then lays them out. Play
 * fades in, waits, enables the touch button and polls isOnClick, which OnClick sets. It then fades
 * out and closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPNewLeagueNotice : UIDialog
{
    // Boot
    List<int> rankList;
    public void Boot(List<int> rankList)
    {
        this.rankList = rankList;
    }

    // 初期化
    protected override IEnumerator Init()
    {
        canvas.CanvasIn();
        UISupporter.SetEnableButtonTweenShowHide(buttonTouch, false);

        for (int i = 0; i < rankList.Count; i++)
        {
            UIPartsPVPLeagueInfoItem builder = RsGUIManager.CreateUI<UIPartsPVPLeagueInfoItem>(
                "UIPartsPVPLeagueInfoItem",
                tableLeague.gameObject,
                true);

            builder.Boot(rankList[i]);

            // Spreads item creation over frames, one item each.
            yield return null;
        }
        UILayoutOrder.AdjustLayout(gameObject);
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, Play());
    }

    private IEnumerator Play()
    {
        SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click);
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false)); // 画面をフェードイン
        yield return new WaitForSeconds(UISupporter.CLICK_WAIT_TIME);

        UISupporter.SetEnableButtonTweenShowHide(buttonTouch, true);

        // Ends only after OnClick has run; OnClick also disables the button, so a second tap
        // cannot repeat the fade-out.
        while (! isOnClick)
        {
            yield return null;
        }

        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false)); // 画面をフェードアウト

        OnClick_BackButton();
    }

    bool isOnClick = false;
    private void OnClick()
    {
        isOnClick = true;
        UISupporter.SetEnableButtonTweenShowHide(buttonTouch, false);
    }

    [SerializeField]
    UICanvasWidgetBase canvas;

    [SerializeField]UITable tableLeague;

    [SerializeField] UIButtonTween buttonTouch;
}
