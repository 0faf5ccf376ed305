/*
 * Base class for canvases that slide in and out and fade groups of widgets. CanvasIn and CanvasOut
 * only activate the object, set its local position and update the IsCanvasIn and IsIn flags. In
 * this class FadeIn and FadeOut only set IsIn and end; they are virtual. FadeList is a protected
 * coroutine that either punches each widget's scale before hiding it or tweens each widget from
 * alpha 0 to 1.
 */
using System.Collections.Generic;

using System;
using UnityEngine;
using System.Collections;

public class UICanvasBase : UIMotionSupport
{
    [NonSerialized]
    public bool IsCanvasIn = false;

    [NonSerialized]
    public bool IsIn = true;

    private static readonly float FADE_TIME_BASE = 0.5f;

    private static readonly float FADE_TIME_WAIT = 0.2f;

    protected float FadeTimeBase
    {
        get { return FADE_TIME_BASE; }
    }

    protected float FadeTimeWait
    {
        get { return FADE_TIME_WAIT; }
    }

	/// <summary>
	/// CanvasIN処理
	/// </summary>
	public virtual void CanvasIn() {
        IsCanvasIn = true;
		// IsIn stays false here because CanvasIn only places the canvas; in this class it is
		// FadeIn that sets IsIn to true.
		IsIn = false;
		if(!gameObject.activeSelf) {
			gameObject.SetActive(true);
		}
        Vector2 offset = new Vector2(0, 0);
            gameObject.transform.localPosition = offset;
	}

    /// <summary>
	/// CanvasOUT処理
	/// </summary>
	public virtual void CanvasOut() {
        IsIn = false;
        Vector2 offset = new Vector2(1920, 0);
        gameObject.transform.localPosition = offset;
	}

	/// <summary>
	/// 色変化させるリスト
	/// </summary>
	/// <param name="listWidgetList">色変化させるウィジットのリストのリスト</param>
	/// <param name="from">色変化値</param>
	/// <param name="to">色変化値</param>
    protected IEnumerator FadeList(List<List<UIWidget>> listWidgetList, float from, float to) {
        List<List<UIWidget>> tmpList = listWidgetList;
        // Only two cases act: a from of 0 hides and a to of 1 shows; any other pair skips both
        // branches and only yields once.
        if (from == 0f) {
            // tmpList is the same reference, so the caller's outer list is reversed in place; the
            // last group is handled first and the caller keeps the reversed order.
            tmpList.Reverse();
            foreach (List<UIWidget> list in tmpList) {
                foreach (UIWidget widget in list) {

                    // Widgets that are already at the target alpha are not punched again.
                    if (widget.alpha == from) {
                        continue;
                    }
                    Hashtable ht_VAL_HIDE = new Hashtable();
                    ht_VAL_HIDE.Add("name", "uiPanelController");
                    ht_VAL_HIDE.Add("scale", new Vector3(0.4f, 0.4f, 0.4f));
                    ht_VAL_HIDE.Add("delay", 0.0f);
                    ht_VAL_HIDE.Add("time", FadeTimeBase);
                    ht_VAL_HIDE.Add("oncomplete", "OnFadeCompleteCoroutine");

                    ht_VAL_HIDE.Add("oncompletetarget", widget.gameObject);
                    ht_VAL_HIDE.Add("onstarttarget", widget.gameObject);
                    ht_VAL_HIDE.Add("onstart", "OnShakeStartCoroutine");

                    ht_VAL_HIDE.Add("easetype", iTween.EaseType.linear);

                    iTween.PunchScale(widget.gameObject, ht_VAL_HIDE);
                }
            }

            // The alpha is set only after this wait, so the punch plays while the widget is still
            // visible.
            yield return new WaitForSeconds(FadeTimeBase + FadeTimeWait);
            foreach (List<UIWidget> list in tmpList)
            {
                foreach (UIWidget widget in list)
                {
                    // A widget destroyed during the wait compares equal to null and is skipped.
                    if (widget == null) {
                        continue;
                    }
                    widget.alpha = from;
                }
            }
        } else if (to == 1f) {
			foreach (List<UIWidget> list in tmpList)
            {
                foreach (UIWidget widget in list)
                {
                    if (widget == null) { continue; }
                    widget.alpha = 0;

                    Hashtable tweenHtAlpha = new Hashtable();
                    tweenHtAlpha.Add(iTween.HashName.from, 0);
                    tweenHtAlpha.Add(iTween.HashName.to, 1);
                    tweenHtAlpha.Add(iTween.HashName.time, FadeTimeBase);
                    tweenHtAlpha.Add(iTween.HashName.delay, 0);
                    tweenHtAlpha.Add(iTween.HashName.oncompletetarget, widget.gameObject);
                    tweenHtAlpha.Add(iTween.HashName.oncomplete, "OnFadeCompleteCoroutine");
                    tweenHtAlpha.Add(iTween.HashName.onstarttarget, widget.gameObject);
                    tweenHtAlpha.Add(iTween.HashName.onstart, "OnShakeStartCoroutine");
                    tweenHtAlpha.Add(iTween.HashName.onupdatetarget, widget.gameObject);
                    tweenHtAlpha.Add(iTween.HashName.onupdate, "OnUpdateCoroutine");
                    tweenHtAlpha.Add(iTween.HashName.easetype, iTween.EaseType.linear);
                    widget.gameObject.SetActive(true);
                    // Sending 0 before the tween makes the receiver show the starting value at
                    // once, matching the alpha set above.
                    widget.gameObject.SendMessage ("OnUpdateCoroutine", 0f, SendMessageOptions.DontRequireReceiver);
                    iTween.ValueTo(widget.gameObject, tweenHtAlpha);
                }
            }
            // The wait is FadeTimeBase plus FadeTimeWait, 0.5 plus 0.2 seconds, so a caller that
            // yields on this coroutine resumes after the 0.5-second tweens have ended.
            yield return new WaitForSeconds(FadeTimeBase + FadeTimeWait);
        }
        yield return 0;
    }

	/// <summary>
	/// GameObjectが無い状態を考慮している版のオブジェクトfadeoutメソッド
	/// </summary>
	/// <param name="toRight">画面の右に飛ばして消す？</param>
    public virtual IEnumerator FadeOut(bool toRight = false, bool isLastWait = false) {
		this.IsIn = false;

        yield break;
    }

	/// <summary>
	/// GameObjectが無い状態を考慮している版のオブジェクトfadein
	/// </summary>
	/// <param name="toRight">画面の右から現れる？</param>
	public virtual IEnumerator FadeIn(bool toRight = false) {
		this.IsIn = true;
        

        yield break;
    }

}
