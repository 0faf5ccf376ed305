/*
 * A tap prompt in talk scenes. Initialize places the touch object and fades its canvas in. For
 * DEFAULT, setup first disables the main guard tap and each button's show/hide; the fade-in then
 * re-enables show/hide and hooks each CommonTouchObject's button to OnClick. A tap fades the
 * canvas out, removes the object from TalkManager's list and destroys it. It then runs the click
 * callback or, if none was given, the main guard's first click delegate. InitializeDefault stores
 * the delay and callbacks that the fade coroutines read before it calls Initialize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsTalkTouch : UIPartsTalkBase
{
    /// <summary>
    /// Declaration order gives CIRCLE 0 and DEFAULT 1; Initialize and FadeIn compare the int type
    /// against these values.
    /// </summary>
    public enum TYPE
    {
        CIRCLE,
        DEFAULT,
    }

    //------------------------------------
    /// <summary> タイプ </summary>
    [SerializeField]
    private UICompositeToggle m_ToggleType;
    /// <summary> タッチオブジェクト </summary>
    [SerializeField]
    private List<UIWidget> touchObjectList;

    [SerializeField]
    private UICanvasWidgetBase canvas;
    //------------------------------------

    /// <summary> 中心X </summary>
    private float m_CenterX;
    /// <summary> 中心Y </summary>
    private float m_CenterY;
    /// <summary> 幅 </summary>
    private float m_Width;
    /// <summary> 高さ </summary>
    private float m_Height;
    /// <summary> タイプ </summary>
    private int m_Type;
    /// <summary> 連続で動かないためのディレイ時間 </summary>
    private float m_Delay;
    /// <summary> 表示時のコールバック </summary>
    private System.Action m_Callback;
    /// <summary> クリック時のコールバック </summary>
    private System.Action m_CallbackOnClick;
    /// <summary> 次のDelegate </summary>
    private EventDelegate nowDelegate;
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="CenterX">座標X</param>
    /// <param name="CenterY">座標Y</param>
    /// <param name="Width">横幅</param>
    /// <param name="Height">縦幅</param>
    public void Initialize(float CenterX, float CenterY, float Width, float Height, int Type)
    {
        m_CenterX = CenterX;
        m_CenterY = CenterY;
        m_Width = Width;
        m_Height = Height;
        m_Type = Type;
        // The int type is used directly as the toggle index to pick the visual.
        m_ToggleType.indexValue = Type;

        // Type 1 is DEFAULT: taps on MainGuard and the button show/hide are turned off here, and
        // FadeIn later re-enables show/hide and adds OnClick.
        if (Type == 1)
        {
            foreach (var target in touchObjectList)
            {
                var commonTouchObject = target.transform.GetComponent<CommonTouchObject>();
                if (commonTouchObject != null)
                {
                    var buttonTweenBase = RsSingleton<TalkManager>.Instance.MainGuard;
                    if (buttonTweenBase != null)
                    {
                        //MainGuardのタップを消す
                        UISupporter.SetEnableButtonTween(buttonTweenBase, false);
                    }


                    var buttonTween = commonTouchObject.ButtonTween;
                    if (buttonTween != null)
                    {
                        //show / hideのタップを消す
                        UISupporter.SetEnableButtonTweenShowHide(buttonTween, false);
                    }

                    commonTouchObject.SetupAsTalk();
                }
            }
        }

        SetPosition(m_CenterX, m_CenterY);
        SetPercentScale(m_Width, m_Height);
        gameObject.SetActive(true);
        canvas.CanvasIn();

        // Started after SetActive(true), since Unity cannot start a coroutine on an inactive
        // object.
        RsUtil.StartCoroutineSafe(this, FadeIn());
    }

    private IEnumerator FadeIn()
    {
        // m_Delay stays zero unless InitializeDefault set it.
        if (m_Delay > 0f)
        {
            yield return new WaitForSeconds(m_Delay);
        }

        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));

        if (TYPE.DEFAULT == (TYPE)m_Type)
        {
            foreach (var target in touchObjectList)
            {
                var commonTouchObject = target.transform.GetComponent<CommonTouchObject>();
                if (commonTouchObject != null)
                {
                    // スキップボタン
                    var buttonTweenBase = RsSingleton<TalkManager>.Instance.MainGuard;
                    if (buttonTweenBase != null)
                    {
                        // Keeps MainGuard's first click delegate; FadeOut runs it after a tap when
                        // no click callback was given.
                        nowDelegate = buttonTweenBase.CallbackOnClick[0];
                    }

                    var buttonTween = commonTouchObject.ButtonTween;
                    UISupporter.SetEnableButtonTweenShowHide(buttonTween, true);
                    // Each run of FadeIn adds one more OnClick to the button's callback list.
                    buttonTween.CallbackOnClick.Add(new EventDelegate(this, "OnClick"));
                }
            }
        }


        // The show callback runs once, after the fade-in and the button hookup.
        if (m_Callback != null) m_Callback();
        m_Callback = null;
    }

    /// <summary>
    /// 位置やデプスをセットする
    /// </summary>
    /// <param name="PosPerX"></param>
    /// <param name="PosPerY"></param>
    public void SetPosition(float PosPerX, float PosPerY)
    {
        //  位置を決める
        gameObject.transform.localPosition = new Vector3(PosPerX, PosPerY, 0);
    }

    /// <summary>
    /// デフォルトの
    /// </summary>
    /// <param name="delay"></param>
    /// <param name="type"></param>
    public void InitializeDefault(float delay = 0, TYPE type = TYPE.DEFAULT, System.Action callback = null, System.Action callbackOnClick = null)
    {
        m_Delay = delay;
        m_Callback = callback;
        m_CallbackOnClick = callbackOnClick;

        // Fixed default spot and size. Delay and callbacks are stored first because Initialize
        // starts FadeIn, which reads them.
        Initialize(238, -486, 100, 100, (int)type);
        foreach (var target in touchObjectList)
        {
            // Depth is set after Initialize, on every touch object in the list.
            target.depth = 999;
        }
    }

    private IEnumerator FadeOut()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
        if (RsSingleton<TalkManager>.Instance != null && RsSingleton<TalkManager>.Instance.TalkTouchList != null)
        {
            RsSingleton<TalkManager>.Instance.TalkTouchList.Remove(this);
        }
        // Unity destroys the object at the end of the frame, so the lines after this still run.
        GameObject.Destroy(gameObject);
        // A given click callback replaces the main guard delegate; only one of the two is run.
        if (m_CallbackOnClick != null) { m_CallbackOnClick(); }
        else { nowDelegate.Execute(); }
    }

    private void OnClick()
    {
        // Called by the EventDelegate added in FadeIn, which finds it by method name.
        RsUtil.StartCoroutineSafe(this, FadeOut());
    }
}
