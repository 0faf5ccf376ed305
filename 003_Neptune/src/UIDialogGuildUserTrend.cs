/*
 * Lists a guild's member action history. Init starts the history request without awaiting it and
 * polls m_isCompInit, which either callback sets. It then builds one row part per history entry
 * with co_CreateList and registers the row widgets on the second canvas. OnShown fades the first
 * canvas, then starts the second canvas's fade.
 */
using System.Collections;
using System.Collections.Generic;

public class UIDialogGuildUserTrend : UIDialog
{
    [UnityEngine.SerializeField]
    private UICanvasWidgetBase canvas = null;

    [UnityEngine.SerializeField]
    private UICanvasWidgetBase canvas2 = null;

    [UnityEngine.SerializeField]
    private UITable table = null;

    [UnityEngine.SerializeField]
    private UILabel Label_NoData = null;

    /// <summary>
    /// Created in Init before the request, so co_CreateList can add to it.
    /// </summary>
    private List<UIWidget> m_targetList = null;

    /// <summary>
    /// コンポーネント初期化完了フラグ
    /// 初期化済みフラグ
    /// </summary>
    private bool m_isCompInit = false;

    /// <summary>
    /// ギルド設立ヒストリー
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator Init()
    {
        // Reset so the loop below waits for this request's callback, not a previous one.
        m_isCompInit = false;

        canvas.CanvasIn();

        m_targetList = new List<UIWidget>();

        APIRequestTeamUserActionHistory request = new APIRequestTeamUserActionHistory();
        // Not yielded. The loop below polls the flag that the success and error callbacks set.
        APIAgent.Instance.Access<uTeamUserActionHistory>(request, (uTeamUserActionHistory res) =>
        {
            cbSuccessForTeamUserActionHistory();
        }, (e) =>
        {
            m_isCompInit = true;
        });

        // Error also ends the wait, so co_CreateList then runs on whatever TeamUserActionHistory
        // holds, and a null history yields no rows.
        while (!m_isCompInit)
        {
            yield return null;
        }

        yield return RsUtil.StartCoroutineSafe(this, co_CreateList());

        // One frame after the list is built, before the row widgets are handed to canvas2.
        yield return null;
        canvas2.AddTargetList(0, m_targetList);
        canvas2.CanvasIn();

        yield break;
    }

    private void cbSuccessForTeamUserActionHistory()
    {
        m_isCompInit = true;
    }

    /// <summary>
    /// One row per entry of the history the request above stored (TeamUserActionHistory); each row
    /// shows its own entry.
    /// </summary>
    private IEnumerator co_CreateList()
    {
        uTeamUserActionHistory history = masterDataManager.Instance.TeamUserActionHistory;
        List<uTeamUserActionHistoryData> list = (history != null && history.actionHistory != null) ? history.actionHistory : new List<uTeamUserActionHistoryData>();
        foreach (var tuah in list)
        {
            UIPartsGuildUserTrend trend = RsGUIManager.CreateUI<UIPartsGuildUserTrend>("UIPartsGuildUserTrend", table.gameObject);
            trend.ActionData = tuah;
            // Each row's SetData finishes before the next row is created.
            yield return RsUtil.StartCoroutineSafe(this, trend.SetData());

            m_targetList.Add(trend.GetComponent<UIWidget>());
        }
        // One reposition after all rows; NGUI's UITable applies it on its next update.
        table.repositionNow = true;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    private IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
        // Not awaited: canvas2's fade starts after canvas's fade ends, and this coroutine returns.
        RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
    }
}
