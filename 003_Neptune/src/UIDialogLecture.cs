/*
 * Shows a text dialog over a background texture. Init plays the canvas-in animation and waits
 * until the hint material is loaded into bg. OnShown fades the canvas in, and the back button
 * fades it out before the base close runs. Initialize sets the body text and stores typeId.
 */
using System.Collections;
using UnityEngine;

public class UIDialogLecture : UIDialog
{
    #region MEMBER

    [SerializeField]
    private UILabel body;

    [SerializeField]
    private UITexture bg;

    /// <summary>
    /// CanvasのWidget
    /// </summary>
    [SerializeField]
    private UICanvasWidgetBase canvas;

    /// <summary>
    /// 遷移時指定する
    /// </summary>
    private int typeId; // 1:チュートリアルからの遷移 2:クエスト中からの遷移

    #endregion // MEMBER

    /// <summary>
    /// 初期化
    /// </summary>
    protected override IEnumerator Init()
    {
        bool isPrepare = false;

        // Animation
        this.canvas.CanvasIn();

        RsSingleton<RsAssetManager>.Instance.LoadNoahHintAsync(1,
            delegate (Material x)
            {
                this.bg.material = x;
                isPrepare = true;
            });

        // Polls each frame until the load callback sets isPrepare; Init does not finish until that
        // callback runs.
        while (!isPrepare)
        {
            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// 開いた
    /// </summary>
    protected override void OnShown()
    {
        base.OnShown();

        RsUtil.StartCoroutineSafe(this,
            this.canvas.FadeIn());
    }

    /// <summary>
    /// ボタン押した。
    /// </summary>
    public override void OnClick_BackButton()
    {
        RsUtil.StartCoroutineSafe(this, this.FadeOut());
    }

    /// <summary>
    /// Fade out.
    /// </summary>
    /// <returns></returns>
    private IEnumerator FadeOut()
    {
        // The base close runs only after the fade-out coroutine completes, so the dialog stays on
        // screen during the fade.
        yield return RsUtil.StartCoroutineSafe(this,
            this.canvas.FadeOut());

        base.OnClick_BackButton();
    }

    public void Initialize(string Title, string Body, int typeId = 1)
    {
        this.typeId = typeId;
        body.text = Body;
    }
}
