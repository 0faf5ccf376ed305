/*
 * Shows a sequence of help images one at a time and advances on each tap. Boot must run before
 * Init, because Init reads the asset name list that Boot stores. Init loads every texture into
 * helpList and shows the first one. OnShown fades in and places a touch area whose tap calls
 * OnClick. FadeOut then moves index to the next image and fades in again, or runs the callback and
 * closes after the last image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogHelpImage : UIDialog
{
    /// <summary>
    /// タッチ時の演出（フェードインの形状）
    /// </summary>
    public enum TOUCH_TYPE
    {
        NORMAL,
        CIRCLE,
    }
	[SerializeField] private UICanvasWidgetBase canvas;
	[SerializeField] private UITexture texure;
	
	private List<string> assetBundleNameList = null;
	private System.Action callback = null;

	private List<Texture2D> helpList = null;
	private int index;
	private TOUCH_TYPE touchType = TOUCH_TYPE.NORMAL;

	protected override IEnumerator Init()
	{
		// 親UIのdepth値を取得して自身を最大値にする
        UIBase _ui = GetComponentInParent<UIBase>();
        // Locks the parent's maximum depth and renumbers this dialog's panels to start 600 above
        // it, so the images draw over the parent.
        if(_ui != null)
        {
            _ui.isLockedMaxDepth = true;
            NormalizePanelDepth(this.gameObject, _ui.sortingOrder, _ui.maxDepth+600);
        }

		canvas.CanvasIn();

		helpList = new List<Texture2D>();
		// With no name list, helpList stays empty and no texture is shown.
		if(assetBundleNameList != null)
		{
			for(int i = 0; i< assetBundleNameList.Count; i++)
			{
				// Names are requested one after another, and each loaded texture is appended
				// through the callback.
				yield return RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Texture2D>(assetBundleNameList[i], delegate(Texture2D x) 
				{ 
					helpList.Add(x); 
				});
			}
		}
		

		if(helpList == null)
		{
			InitFailed();
			yield break;
		}

		// On an empty list, index keeps its default of 0 and the texture is left unset.
		if(helpList.Count > 0)
		{
			texure.mainTexture = helpList[0];
			texure.MakePixelPerfect();
			index = 0;
		}
	}

	/// <summary>
	/// 起動パラメータ設定
	/// </summary>
	/// <param name="callback">Callback.</param>
	/// <param name="assetBundleNameList">Asset bundle name list.</param>
	public void Boot(System.Action callback, List<string> assetBundleNameList, TOUCH_TYPE touchType = TOUCH_TYPE.NORMAL)
	{
		// Only stores values; they take effect when Init and FadeIn run later.
		this.touchType = touchType;
		this.callback = callback;
		this.assetBundleNameList = assetBundleNameList;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe( this, FadeIn() );
		SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click);
	}

	private IEnumerator FadeIn()
	{
		yield return RsUtil.StartCoroutineSafe( this, canvas.FadeIn( false ) );
		UIPartsTalkTouch parts = RsGUIManager.CreateUI<UIPartsTalkTouch>( "Talk/UIPartsTalkTouch", RsSingleton<TalkManager>.Instance.TalkParentObject, true );
        // NORMAL maps to the DEFAULT touch effect, and any other value maps to CIRCLE.
        UIPartsTalkTouch.TYPE type = (touchType == TOUCH_TYPE.NORMAL) ? UIPartsTalkTouch.TYPE.DEFAULT : UIPartsTalkTouch.TYPE.CIRCLE;
		// A new touch part is created on every FadeIn, so each image gets its own tap handler.
		parts.InitializeDefault( UITalkMain.WAIT_TIME_TOUCH_THUM_LOAD, type, null, OnClick );
	}

    /// <summary>
    /// クリック時.
    /// </summary>
    private void OnClick()
    {
        RsUtil.StartCoroutineSafe( this, FadeOut() );
	}

    /// <summary>
    /// フェードアウト処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator FadeOut()
    {
        yield return RsUtil.StartCoroutineSafe( this, canvas.FadeOut( false ) );

		// With 3 images, the first two taps move index to 1 and then 2. The third tap makes index
		// 3, which is at least Count, so the callback runs and the dialog closes.
		index++;

        // 終了
        if(index >= helpList.Count)
        {
            //親画面を閉じる（UIDialogHelpのバグ）
            if(callback != null)
                callback();
            // 自分を閉じる
            OnClick_BackButton();
        }
        else
        {
            // 画像切り替え
            texure.mainTexture = helpList[index];
            texure.MakePixelPerfect();


            // 画像の変更の途中が絶対見えるので一定時間待ちます
            yield return new WaitForSeconds( 0.3f );

            //リスタート
            RsUtil.StartCoroutineSafe( this, FadeIn() );
        }

    }
}
