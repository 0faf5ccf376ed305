/*
 * Lets the player split unassigned points (reminderPoint) between attack and defence deck max
 * cost, over three panels: top, confirm and end. SetView shows whichever panel windowType names,
 * fills it and fades it in. On the top panel, button handlers move points between the pool mp and
 * the two sides, attackSet and defenceSet. The recommend button computes a split and goes straight
 * to confirm. Confirming sends both amounts to the server and then reloads user status, and the
 * end panel, shown only after both calls succeed, reads the new values back from
 * masterDataManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// UIDialogDeckConstAllocationTop.
/// </summary>
public class UIDialogDeckConstAllocationTop : UIDialog
{
    /// <summary>
    /// Points still unassigned in this session, starting at the player's reminderPoint; every
    /// handler moves points between this and attackSet or defenceSet, so mp + attackSet +
    /// defenceSet stays equal to that starting value.
    /// </summary>
    private int mp;
    /// <summary>
    /// Attack max cost as stored when the top panel was filled; the confirm panel shows this plus
    /// attackSet as the new total.
    /// </summary>
    private int attackCost;
    private int attackSet;
    private int defenceCost;
    private int defenceSet;

    /// <summary>
    /// Selects the panel SetView shows; the field's default value TOP makes the first display the
    /// top panel.
    /// </summary>
    private enum WindowType
    {
        TOP,
        CONFIRM,
        END
    }

    [SerializeField]
    private GameObject ObjTop;
    [SerializeField]
    private UILabel LabelMp;
    [SerializeField]
    private UILabel LabelAttackCost;
    [SerializeField]
    private UILabel LabelDefenceCost;
    [SerializeField]
    private UILabel LabelAttackCostSet;
    [SerializeField]
    private UILabel LabelDefenceCostSet;
    [SerializeField]
    private UICompositeToggle ButtonOk;
    [SerializeField]
    private UICompositeToggle ButtonOsusume;

    [SerializeField]
    private GameObject ObjConfirm;
    [SerializeField]
    private UILabel LabelAttackCostBefore;
    [SerializeField]
    private UILabel LabelAttackCostAfter;
    [SerializeField]
    private UILabel LabelDefenceCostBefore;
    [SerializeField]
    private UILabel LabelDefenceCostAfter;

    [SerializeField]
    private GameObject ObjEnd;
    [SerializeField]
    private UILabel LabelAttackCostResult;
    [SerializeField]
    private UILabel LabelDefenceCostResult;
    [SerializeField]
    private UILabel LabelMpEnd;

    [SerializeField]
    private UICanvasWidgetBase canvasAnimTop;
    [SerializeField]
    private UICanvasWidgetBase canvasAnimConfirm;
    [SerializeField]
    private UICanvasWidgetBase canvasAnimEnd;
    /// <summary>
    /// Decides what OnClick_ButtonEquip does after allocation: run _CallbackQuest when true,
    /// otherwise open equipment on the status screen.
    /// </summary>
    private bool m_isQuestRankUp;
    public bool IsQuestRankUp
    {
        get { return m_isQuestRankUp; }
        set
        {
            m_isQuestRankUp = value;
        }
    }
    public System.Action _CallbackQuest;
    /// <summary>
    /// Blocks repeated Yes/No taps on the confirm panel; cleared each time the confirm panel is
    /// shown and whenever an API call fails.
    /// </summary>
    private bool m_isConfirmBtn;

    private WindowType windowType;

    protected override IEnumerator Init()
    {
        SetView(true);
        yield break;
    }

    /// <summary>
    /// Hides all three panels before activating the chosen one. _isInit is true only when called
    /// from Init, so the top panel skips its fade-in there; OnShown starts that fade through
    /// StartInitAnim instead.
    /// </summary>
    private void SetView(bool _isInit = false)
    {
        ObjTop.SetActive(false);
        ObjConfirm.SetActive(false);
        ObjEnd.SetActive(false);

        switch (windowType)
        {
            case WindowType.TOP:
                ObjTop.SetActive(true);
                SetViewTop();

                canvasAnimTop.CanvasIn();
                if (!_isInit) // 初回は作成時にOnShownが入るので分けた
                {
                    RsUtil.StartCoroutineSafe(this, canvasAnimTop.FadeIn());
                }
                break;
            case WindowType.CONFIRM:
                ObjConfirm.SetActive(true);
                SetViewConfirm();

                canvasAnimConfirm.CanvasIn();
                RsUtil.StartCoroutineSafe(this, canvasAnimConfirm.FadeIn());
                break;
            case WindowType.END:
                ObjEnd.SetActive(true);
                SetViewEnd();

                canvasAnimEnd.CanvasIn();
                RsUtil.StartCoroutineSafe(this, canvasAnimEnd.FadeIn());
                break;
        }
    }


    /// <summary>
    /// backbutton
    /// </summary>
    public override void OnClick_BackButton()
    {
        RsGUIManager.BackDialog();
    }

    //----------------------------------------------------
    // 画面が表示された時
    //----------------------------------------------------
    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    private IEnumerator StartInitAnim()
    {
        // The cost-allocation sub tutorial talk, if due, is started before the top panel fades in.
        checkSubTutorial();

        yield return RsUtil.StartCoroutineSafe(this, canvasAnimTop.FadeIn());
    }

    private void checkSubTutorial()
    {
        if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.STATUS_COST))
        {
            SubTutorialTalk();
        }
    }

    /// <summary>
    /// トップ画面の内容
    /// </summary>
    private void SetViewTop()
    {
        // Reloads from stored player info and zeroes both allocations, discarding any pending
        // edits; OnClick_ButtonReset and OnClick_ButtonOsusume rely on this.
        mp = masterDataManager.Instance.UserStatus.playerInfo.reminderPoint;
        attackCost = masterDataManager.Instance.UserStatus.playerInfo.attackDeckMaxCost;
        defenceCost = masterDataManager.Instance.UserStatus.playerInfo.defenseDeckMaxCost;

        attackSet = 0;
        defenceSet = 0;
        RefleshViewTop();
    }

    private void RefleshViewTop()
    {
        LabelMp.text = mp.ToString();
        LabelAttackCost.text = attackCost.ToString();
        LabelDefenceCost.text = defenceCost.ToString();
        LabelAttackCostSet.text = attackSet.ToString();
        LabelDefenceCostSet.text = defenceSet.ToString();

        // Because the total is conserved, mp differs from the stored reminderPoint only after at
        // least one point has been assigned, and only then is OK enabled.
        if (mp != masterDataManager.Instance.UserStatus.playerInfo.reminderPoint)
        {
            ButtonOk.booleanValue = true;
        }
        else
        {
            ButtonOk.booleanValue = false;
        }

        // Recommend is enabled whenever the player has any points, whatever the current edits are.
        if (masterDataManager.Instance.UserStatus.playerInfo.reminderPoint > 0)
        {
            ButtonOsusume.booleanValue = true;
        }
        else
        {
            ButtonOsusume.booleanValue = false;
        }
    }

    /// <summary>
    /// 攻撃側に全部
    /// </summary>
    private void OnClick_ButtonAttackCostAll()
    {
        // Moves the whole remaining pool at once; with mp at 0 nothing changes.
        attackSet += mp;
        mp = 0;
        RefleshViewTop();
    }
    /// <summary>
    /// 攻撃側に一つプラス
    /// </summary>
    private void OnClick_ButtonAttackCostPlus()
    {
        // Adds nothing when the pool is empty, so mp never goes negative.
        if (mp > 0)
        {
            attackSet++;
            mp--;
            RefleshViewTop();
        }
    }
    /// <summary>
    /// 攻撃側から一つマイナス
    /// </summary>
    private void OnClick_ButtonAttackCostMinus()
    {
        // Stops at zero so a side can't give back more than was assigned to it in this session.
        if (attackSet > 0)
        {
            attackSet--;
            mp++;
            RefleshViewTop();
        }
    }
    /// <summary>
    /// 防御側に全部
    /// </summary>
    private void OnClick_ButtonDefenceCostAll()
    {
        defenceSet += mp;
        mp = 0;
        RefleshViewTop();
    }
    /// <summary>
    /// 防御側に一つプラス
    /// </summary>
    private void OnClick_ButtonDefenceCostPlus()
    {
        if (mp > 0)
        {
            defenceSet++;
            mp--;
            RefleshViewTop();
        }
    }
    /// <summary>
    /// 防御側から一つマイナス
    /// </summary>
    private void OnClick_ButtonDefenceCostMinus()
    {
        if (defenceSet > 0)
        {
            defenceSet--;
            mp++;
            RefleshViewTop();
        }
    }
    /// <summary>
    /// 初期化
    /// </summary>
    private void OnClick_ButtonReset()
    {
        SetViewTop();
    }
    /// <summary>
    /// 変更確認へ
    /// </summary>
    private void OnClick_ButtonTopOk()
    {
        windowType = WindowType.CONFIRM;
        SetView(false);
    }
    /// <summary>
    /// オススメ
    /// </summary>
    private void OnClick_ButtonOsusume()
    {
        // Resets first, then uses points to close the gap between the two costs before splitting
        // the rest. Example: attack 30, defence 25, mp 8 gives defenceSet 5 and mp 3; then tempMp
        // is 1, so attackSet is 1 and defenceSet is 6; the odd point makes attackSet 2, for final
        // costs of 32 and 31.
        OnClick_ButtonReset();
        if (attackCost > defenceCost)
        {
            defenceSet = (mp > (attackCost - defenceCost) ? (attackCost - defenceCost) : mp);
            mp -= defenceSet;
        }
        else if (defenceCost > attackCost)
        {
            attackSet = (mp > (defenceCost - attackCost) ? (defenceCost - attackCost) : mp);
            mp -= attackSet;
        }

        // If closing the gap used up every point, there is nothing left to split.
        if (mp <= 0)
        {
            windowType = WindowType.CONFIRM;
            SetView(false);
            return;
        }

        int tempMp = Mathf.FloorToInt(mp / 2f);
        attackSet += tempMp;
        defenceSet += tempMp;
        // An odd leftover point goes to attack.
        if (mp % 2 != 0)
        {
            attackSet += 1;
        }
        mp = 0;
        windowType = WindowType.CONFIRM;
        SetView(false);
    }

    /// <summary>
    /// 確認の内容
    /// </summary>
    private void SetViewConfirm()
    {
        // "Before" reads the stored values, and "after" adds this session's allocation to the
        // costs captured when the top panel was filled.
        LabelAttackCostBefore.text = masterDataManager.Instance.UserStatus.playerInfo.attackDeckMaxCost.ToString();
        LabelAttackCostAfter.text = (attackCost + attackSet).ToString();

        LabelDefenceCostBefore.text = masterDataManager.Instance.UserStatus.playerInfo.defenseDeckMaxCost.ToString();
        LabelDefenceCostAfter.text = (defenceCost + defenceSet).ToString();

        m_isConfirmBtn = false;
    }
    /// <summary>
    /// はい
    /// </summary>
    private void OnClick_ButtonConfirmYes()
    {
        // Ignores further taps while the request chain is in progress.
        if (m_isConfirmBtn) return;
        m_isConfirmBtn = true;

        // Sends only the points added to each side, not the resulting totals.
        var requestData = new APIRequestUserSetMp();
        requestData.attack = attackSet;
        requestData.defense = defenceSet;

        // On success, chains to a status reload; on failure, clears the guard so the player can
        // tap Yes again.
        APIAgent.Instance.Access<APIResponseBase>(requestData, 
            (res) => { cbSuccessSet(); },
            (e) => { m_isConfirmBtn = false; });
    }

    private void cbSuccessSet()
    {
        // Reloads user status so the end panel, and any later top panel, read the updated costs
        // and reminderPoint.
        APIAgent.Instance.AccessUserStatusOnly(
            (res) => { cbSuccessStatus(); },
            (e) => { m_isConfirmBtn = false; }
            );
    }

    private void cbSuccessStatus()
    {
        windowType = WindowType.END;
        SetView(false);
    }

    /// <summary>
    /// いいえ
    /// </summary>
    private void OnClick_ButtonConfirmNo()
    {
        // The shared guard also blocks No while a Yes request is pending. Returning to TOP calls
        // SetViewTop, which rebuilds the allocation from stored data.
        if (m_isConfirmBtn) return;
        m_isConfirmBtn = true;

        windowType = WindowType.TOP;
        SetView(false);
    }

    /// <summary>
    /// 終わりの内容
    /// </summary>
    private void SetViewEnd()
    {
        SoundManager.SePlay(SoundManager.SE_ID._ui_add);
        // The bracketed code and [-] wrap the number in the label's colour markup to highlight it.
        LabelAttackCostResult.text = "攻撃コストが[ffd800]" + masterDataManager.Instance.UserStatus.playerInfo.attackDeckMaxCost + "[-]になりました";
        LabelDefenceCostResult.text = "防御コストが[ffd800]" + masterDataManager.Instance.UserStatus.playerInfo.defenseDeckMaxCost + "[-]になりました";

        // The remaining-points line is shown only when points are left after the update; otherwise
        // it is cleared.
        if (0 < masterDataManager.Instance.UserStatus.playerInfo.reminderPoint)
        {
            LabelMpEnd.text = "コストをあと[ffd800]" + masterDataManager.Instance.UserStatus.playerInfo.reminderPoint + "[-]割り振ることができます";
        }
        else
        {
			LabelMpEnd.text = string.Empty;
        }
    }

    /// <summary>
    /// デッキ装備
    /// </summary>
    private void OnClick_ButtonEquip()
    {
        // Closes this dialog first, then either runs the quest callback or opens equipment on the
        // current status screen.
        OnClick_BackButton();
        if (IsQuestRankUp)
        {
            if (null != _CallbackQuest)
                _CallbackQuest();
        }
        else
            RsGUIManager.currentScreen2.GetComponent<UIScreenMyStatus>().OnClick_Equipment();
    }

    /// <summary>
    /// コスト割り振りに戻る
    /// </summary>
    private void OnClick_ButtonWarihuri()
    {
        // Goes back for another round of allocation; SetViewTop reloads from the status fetched
        // after the last update.
        windowType = WindowType.TOP;
        SetView(false);
    }
    /// <summary>
    /// サブチュートリアルのトークの呼び出し
    /// </summary>
   private void SubTutorialTalk()
    {
        // Resets and closes any open talk, then starts the cost tutorial talk. When that talk
        // ends, it reports the STATUS_COST sub tutorial as finished, with an empty completion
        // callback.
        RsSingleton<TalkManager>.Instance.SetRemainType( TalkManager.REMAIN_TYPE.RESET);
        RsSingleton<TalkManager>.Instance.CloseTalk( false, false);

        RsSingleton<TalkManager>.Instance.SetEventData( base.gameObject.transform, "evt_talk_tutorial_001");
        RsSingleton<TalkManager>.Instance.StartTalk( "TALK_SUB_STATUS_COST_001", 
            (int result) =>
            {
                TutorialManager.SUB_TUTORIAL_ID sub_id = TutorialManager.SUB_TUTORIAL_ID.STATUS_COST;
                RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd( sub_id,
                    () =>
                    {
                    },
                    false
                    );
            }, TalkCommand.POSITION.BOTTOM,
            TalkManager.REMAIN_TYPE.RESET, true, false, 0f);
    }
}
