/*
 * Shows a daily battle history as a row of result toggles plus a wins/losses label. Init hides the
 * touch area and puts the canvas in. Boot fills the toggles from the history data. OnShown plays a
 * sound, fades the canvas in, waits 1.5 seconds and then enables touch. Closing runs a fade-out
 * first and only then the base close. BootDummy feeds Boot a fixed win, lose, win history.
 */
using System.Collections;
using UnityEngine;

public class UIDialogPVPDailyRewardReset : UIDialog
{
    /// <summary>
    /// Each value is cast to int and used as a toggle's indexValue, so the order fixes the mapping:
    /// WIN is 0, LOSE is 1, NONE is 2.
    /// </summary>
    private enum RESULT
    {
        WIN,
        LOSE,
        NONE,
    }

    #region SERIALIZE

    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    private UILabel labelWinLose;

    [SerializeField]
    private GameObject touchObject;

    [SerializeField]
    private System.Collections.Generic.List<UICompositeToggle> toggleResult;
    #endregion

    #region FUNCTION
    protected override IEnumerator Init()
    {
        touchObject.SetActive(false);
        canvas.CanvasIn();
        yield break;
    }

    public void BootDummy()
    {
        APIResponseBattleTowerDailyHistoryData dummyData = new APIResponseBattleTowerDailyHistoryData();
        dummyData.result = new System.Collections.Generic.List<APIResponseBattleTowerDailyHistoryItem>();
        APIResponseBattleTowerDailyHistoryItem resultWin1 = new APIResponseBattleTowerDailyHistoryItem();
        resultWin1.battleResult = APIResponseBattleTowerDailyHistoryItem.Result.Win;
        dummyData.result.Add(resultWin1);

        APIResponseBattleTowerDailyHistoryItem resultLose1 = new APIResponseBattleTowerDailyHistoryItem();
        resultLose1.battleResult = APIResponseBattleTowerDailyHistoryItem.Result.Lose;
        dummyData.result.Add(resultLose1);

        APIResponseBattleTowerDailyHistoryItem resultWin2 = new APIResponseBattleTowerDailyHistoryItem();
        resultWin2.battleResult = APIResponseBattleTowerDailyHistoryItem.Result.Win;
        dummyData.result.Add(resultWin2);
        
        Boot(dummyData);
    }

    public void Boot(APIResponseBattleTowerDailyHistoryData data)
    {
        int winCount = 0;
        int loseCount = 0;
        // The loop runs over the toggles, not the results. Results past the toggle count are
        // neither shown nor counted. Toggles with no result, or whose result is neither Win nor
        // Lose, get NONE. Example: the dummy data with five toggles gives WIN, LOSE, WIN, NONE,
        // NONE and the label "2勝1敗".
        for (int i = 0; i < toggleResult.Count; i++)
        {
            RESULT res = RESULT.NONE;
            if(data.result.Count > i)
            {
                switch(data.result[i].battleResult)
                {
                    case APIResponseBattleTowerDailyHistoryItem.Result.Win:
                        winCount++;
                        res = RESULT.WIN;
                        break;
                    case APIResponseBattleTowerDailyHistoryItem.Result.Lose:
                        loseCount++;
                        res = RESULT.LOSE;
                        break;
                }
            }

            toggleResult[i].indexValue = (int)res;
        }

        labelWinLose.text = winCount + "勝" + loseCount + "敗";
    }

    protected override void OnShown() {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, Play());
    }

    private IEnumerator Play()
    {
        // 演出
        SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click);
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
        yield return new WaitForSeconds(1.5f);
        // Touch is enabled only after the fade-in and the pause, so the dialog cannot be dismissed
        // mid-animation.
        touchObject.SetActive(true);
    }

    public override void OnClick_BackButton()
    {
        // Closing is routed through the fade-out coroutine instead of closing at once.
        RsUtil.StartCoroutineSafe(this, FadeOut());
    }

    private IEnumerator FadeOut()
    {
        // Hides the touch area first, so it cannot be tapped again while the fade runs.
        touchObject.SetActive(false);
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
        // Calls the base close only after the fade-out coroutine has finished.
        base.OnClick_BackButton();
    }
    #endregion
}
