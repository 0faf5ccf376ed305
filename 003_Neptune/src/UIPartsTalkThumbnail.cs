/*
 * Thumbnail variant of the texture part, with a window background, an animation object and a
 * canvas fade. SetTexture hides the animation object while the image loads, then reactivates it,
 * fades the canvas in and adds a circle touch prompt. EndEaseEffect tweens the widget alpha and
 * reports completion through a single stored callback.
 */
using UnityEngine;

/// <summary>
/// サムネ版
/// </summary>
public class UIPartsTalkThumbnail : UIPartsTalkTexture
{
    #region バインド変数

    /// <summary>ウィンドウ 全体BG </summary>
    [SerializeField]
    private UISprite m_SpriteWindowBG;
    [SerializeField]
    private GameObject m_AnimationObj;
    [SerializeField]
    private UICanvasWidgetBase m_Canvas;
    #endregion

    /// <summary>
    /// Unity3D Awake MonoBehavior
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // m_Canvas must be assigned in the inspector; CanvasIn runs right after the base has found
        // or added the UITexture.
        m_Canvas.CanvasIn();
    }

    /// <summary>
    /// ウィンドウBGのアクティブを操作する
    /// </summary>
    /// <param name="Active"></param>
    public void SetActiveWindow(bool Active)
    {
        m_SpriteWindowBG.gameObject.SetActive(Active);
    }

    public override void SetTexture(string Path, float PosPerX, float PosPerY, float ScaleX, float ScaleY, int Depth, int IsFull = 0, System.Action EndCallback = null)
    {
        // 「カードの紹介」など、複数回同じテキストにテクスチャを貼るときにアニメーションが再生中だとアニメーションが2重に再生されてしまうので一端OFFにして、貼り終わってからONにします
        m_AnimationObj.SetActive(false);

        // SetTextureの処理が終わった後のコールバックをセット(テクスチャの参照変えると二重に始まるのでいったん抑制してます
        base.SetTexture(Path, PosPerX, PosPerY, ScaleX, ScaleY, Depth, IsFull, delegate() {
            // Runs when the base load completes, including a failed load.
            if (m_AnimationObj != null)
            {
                m_AnimationObj.SetActive(true);
            }

            RsUtil.StartCoroutineSafe(this, FadeIn());
        });
    }

    private System.Collections.IEnumerator FadeIn()
    {
        if (m_Canvas != null)
        {
            yield return RsUtil.StartCoroutineSafe(this, m_Canvas.FadeIn(false));
        }

        // The circle touch is added only after the canvas fade-in coroutine has finished.
        UITalkMain.AddTalkTouch(UIPartsTalkTouch.TYPE.CIRCLE);
    }

    /// <summary>
    /// Holds one pending callback; a second EndEaseEffect before completion replaces it.
    /// </summary>
    System.Action m_CompleteCallback;
    public void EndEaseEffect(TalkCommand.TWEEN TweenType, float Time, float ToAlpha, System.Action completeCallback = null)
    {
        iTween.EaseType Ease = GetTweenEaseType(TweenType);
        m_CompleteCallback = completeCallback;

        // Zero or negative time sets the alpha at once, without a tween. Otherwise iTween tweens
        // from the current BaseWidget alpha (for example 1 to 0 over 0.5 seconds), calling
        // SetWidgetAlpha on each update and OnCompleteCall at the end by method name.
        if (Time <= 0)
        {
            SetWidgetAlpha(ToAlpha);
        }
        else
        {
            float FromAlpha = BaseWidget.alpha;

            iTween.ValueTo(this.gameObject, iTween.Hash("from", FromAlpha, "to", ToAlpha, "time", Time, "easetype", Ease, "onUpdate", "SetWidgetAlpha", "onComplete", "OnCompleteCall"));
        }
    }
    public void OnCompleteCall()
    {
        if (m_CompleteCallback != null)
        {
            m_CompleteCallback();
        }
        // Cleared after the call so it runs at most once.
        m_CompleteCallback = null;
    }
}
