/*
 * Scrolls text through a label as a marquee. A Create overload instantiates the prefab under a UI
 * or panel, sets its panel one depth above the parent and fills in the parameters. PlayMaquee then
 * starts a coroutine that, for each text, tweens the label in to the display position with iTween,
 * waits, tweens it out to the left and waits again. iTween's completion callback sets isComplete,
 * which the scroll coroutines poll every frame. A stop request takes effect only after the current
 * text's full cycle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// マーキーパーツ
/// </summary>
public class UIPartsMarquee : MonoBehaviour
{
    protected const string PARTS_PATH = "Others/UIPartsMarquee";

    //テキストラベル
    [SerializeField]
    protected UILabel textLabel;

    //開始地点
    [SerializeField]
    protected float startPositionX;
    //表示位置
    [SerializeField]
    protected float displayPosiitonX;
    //終了地点
    [SerializeField]
    protected float endPosiitonOffsetX;

    //パラメータ
    [SerializeField]
    protected MarqueeParameter param;

    /// <summary>
    /// tweenアニメーション用のデータ
    /// </summary>
    protected Hashtable tweenData;

    //完了フラグ
    protected bool isComplete;

    //いま動いてるか
    protected bool isScroll;
    //リクエストいじり
    protected bool isStopRequest;

    /// <summary>
    /// With isLoop, the text list repeats after the first pass until a stop request arrives or the
    /// list is empty.
    /// </summary>
    protected bool isLoop;

    public MarqueeParameter Param
    {
        set { param = value; }
        get { return param; }
    }

    public bool IsScroll
    {
        get { return isScroll; }
    }

    public bool IsLoop
    {
        get { return isLoop; }
        set { isLoop = value; }
    }

    /// <summary>
    /// 指定した親にマーキーを生成します
    /// </summary>
    /// <param name="ui"></param>
    public static UIPartsMarquee Create(UIBase ui, string text, bool isOnAwake = false, bool isLoop = false)
    {
        UIPartsMarquee marquee = RsGUIManager.CreateUI<UIPartsMarquee>(PARTS_PATH, ui, true);
        marquee.IsLoop = isLoop;
        // The UIBase overloads place the marquee above the parent's maxDepth and then call
        // culculateMaxDepth on the parent.
        marquee.GetComponent<UIPanel>().depth = ui.maxDepth + 1;
        marquee.gameObject.transform.parent = ui.transform;
        ui.culculateMaxDepth();
        // The string overloads wrap the single text in a fresh parameter set with default speeds
        // and zero delays.
        marquee.Param = new MarqueeParameter();
        marquee.Param.TextList.Add(text);
        if (isOnAwake)
        {
            // Playing here starts before the caller can change Param; pass a parameter set instead
            // to control timing.
            marquee.PlayMaquee();
        }
        return marquee;
    }
    /// <summary>
    /// 指定した親にマーキーを生成します
    /// </summary>
    /// <param name="ui"></param>
    public static UIPartsMarquee Create(UIBase ui, MarqueeParameter parameter, bool isOnAwake = false, bool isLoop = false)
    {
        UIPartsMarquee marquee = RsGUIManager.CreateUI<UIPartsMarquee>(PARTS_PATH, ui, true);
        marquee.IsLoop = isLoop;
        marquee.GetComponent<UIPanel>().depth = ui.maxDepth + 1;
        marquee.gameObject.transform.parent = ui.transform;
        ui.culculateMaxDepth();
        marquee.Param = parameter;

        if (isOnAwake)
        {
            marquee.PlayMaquee();
        }
        return marquee;
    }

    /// <summary>
    /// 指定した親にマーキーを生成します
    /// </summary>
    /// <param name="panel"></param>
    public static UIPartsMarquee Create(UIPanel panel, string text, bool isOnAwake = false, bool isLoop = false)
    {
        UIPartsMarquee marquee = RsGUIManager.CreateUI<UIPartsMarquee>(PARTS_PATH, panel, true);
        marquee.IsLoop = isLoop;
        // The panel overloads place the marquee one above the panel's own depth and recalculate
        // nothing.
        marquee.GetComponent<UIPanel>().depth = panel.depth + 1;
        marquee.gameObject.transform.parent = panel.transform;
        marquee.Param = new MarqueeParameter();
        marquee.Param.TextList.Add(text);
        if (isOnAwake)
        {
            marquee.PlayMaquee();
        }
        return marquee;
    }

    /// <summary>
    /// 指定した親にマーキーを生成します
    /// </summary>
    /// <param name="panel"></param>
    public static UIPartsMarquee Create(UIPanel panel, MarqueeParameter parameter, bool isOnAwake = false, bool isLoop = false)
    {
        UIPartsMarquee marquee = RsGUIManager.CreateUI<UIPartsMarquee>(PARTS_PATH, panel, true);
        marquee.IsLoop = isLoop;
        marquee.GetComponent<UIPanel>().depth = panel.depth + 1;
        marquee.gameObject.transform.parent = panel.transform;
        marquee.Param = parameter;

        if (isOnAwake)
        {
            marquee.PlayMaquee();
        }
        return marquee;
    }


    /// <summary>
    /// スクロールインのアニメーションを作成します
    /// </summary>
    protected virtual void CreateScrollInTweenData()
    {
        tweenData = new Hashtable();

        // once and pingPong are replaced with linear, and the replacement is written back into
        // param, so the caller's parameter object changes too.
        if (param.ScrollInEaseType == iTween.EaseType.once ||
            param.ScrollInEaseType == iTween.EaseType.pingPong)
        {
            param.ScrollInEaseType = iTween.EaseType.linear;
        }


        tweenData.Add("x", displayPosiitonX);
        tweenData.Add("islocal", true);
        tweenData.Add("speed", param.InSpeed);
        tweenData.Add("easeType", param.ScrollInEaseType);
        // iTween calls OnComplete on this object when the move ends; that sets isComplete and ends
        // the scroll coroutine's wait.
        tweenData.Add("oncomplete", "OnComplete");
        tweenData.Add("oncompletetarget", this.gameObject);
    }

    /// <summary>
    /// スクロールアウトのアニメーションを作成します
    /// </summary>
    protected virtual void CreateScrollOutTweenData()
    {
        tweenData = new Hashtable();

        if (param.ScrollOutEaseType == iTween.EaseType.once ||
            param.ScrollOutEaseType == iTween.EaseType.pingPong)
        {
            param.ScrollOutEaseType = iTween.EaseType.linear;
        }

        // Moves the label left of the display point by its own width plus the offset: display 0,
        // width 400 and offset 50 give -450.
        float posX = displayPosiitonX - textLabel.localSize.x - endPosiitonOffsetX;

        tweenData.Add("x", posX);
        tweenData.Add("islocal", true);
        tweenData.Add("speed", param.OutSpeed);
        tweenData.Add("easeType", param.ScrollOutEaseType);
        tweenData.Add("oncomplete", "OnComplete");
        tweenData.Add("oncompletetarget", this.gameObject);
    }

    /// <summary>
    /// マーキーパラメーターを設定
    /// </summary>
    /// <param name="param"></param>
    public void SetParam(MarqueeParameter param)
    {
        this.param = param;
    }

    /// <summary>
    /// アニメーション開始
    /// </summary>
    public void PlayMaquee()
    {
        // isScroll prevents a second coroutine from starting while one runs; it is cleared when
        // the coroutine finishes or stops.
        if (!isScroll)
        {
            isScroll = true;
            RsUtil.StartCoroutineSafe(this, TextAllAnimation());
        }
    }

    /// <summary>
    /// スクロールストップリクエストを出します。
    /// 現在のスクロールアニメーション終了後に止まり
    /// 今のアニメーション置き換えることは出来ません
    /// </summary>
    public void StopReqest()
    {
        // Takes effect only after the current text has scrolled out and its end delay has passed.
        isStopRequest = true;
    }

    /// <summary>
    /// すべてのアニメーションを実行します。
    /// </summary>
    protected virtual IEnumerator TextAllAnimation()
    {
        // Each text goes through scroll-in, the DisplayDelayTime wait, scroll-out and the
        // EndDelayTime wait before the stop flag is checked.
        foreach (string text in param.TextList)
        {
            textLabel.text = text;
            yield return StartCoroutine(ScrollIn());
            yield return new WaitForSeconds(param.DisplayDelayTime);
            yield return StartCoroutine(ScrollOut());
            yield return new WaitForSeconds(param.EndDelayTime);

            if (isStopRequest)
            {
                isScroll = false;
                yield break;
            }
        }

        // The first pass runs once even without looping; with isLoop it repeats until a stop
        // request, while there is a text to show.
        if (isLoop)
        {
            // An empty list skips this loop, so looping ends instead of spinning.
            while (param.TextList.Count > 0)
            {
                foreach (string text in param.TextList)
                {
                    textLabel.text = text;
                    yield return StartCoroutine(ScrollIn());
                    yield return new WaitForSeconds(param.DisplayDelayTime);
                    yield return StartCoroutine(ScrollOut());
                    yield return new WaitForSeconds(param.EndDelayTime);

                if (isStopRequest)
                {
                    isScroll = false;
                    yield break;
                }
            }
            }
        }
        isScroll = false;
    }

    /// <summary>
    /// スクロールイン
    /// isCompleteフラグが取れるまでスクロールを続けます
    /// </summary>
    protected virtual IEnumerator ScrollIn()
    {
        CreateScrollInTweenData();
        // isComplete is cleared before the tween starts so that the wait cannot end on a flag left
        // by an earlier tween.
        isComplete = false;
        iTween.MoveTo(textLabel.gameObject, tweenData);
        while (!isComplete)
        {
            yield return null;
        }
    }
    /// <summary>
    /// スクロールアウト
    /// </summary>
    protected virtual IEnumerator ScrollOut()
    {
        CreateScrollOutTweenData();
        isComplete = false;
        iTween.MoveTo(textLabel.gameObject, tweenData);
        while (!isComplete)
        {
            yield return null;
        }
    }

    /// <summary>
    /// コンプリート
    /// </summary>
    protected virtual void OnComplete()
    {
        // iTween calls this by name through the oncomplete entry; it is the only place that sets
        // isComplete.
        isComplete = true;
    }

}
