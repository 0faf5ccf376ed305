/*
 * Runs a push-notification dialog that waits for its main texture, fades its canvas in and then
 * shows a touch prompt. The back button fades the canvas out and only then closes the dialog
 * through the base class. UISupporter auto-play is started before each fade and finished after it.
 */
using UnityEngine;
using System.Collections;

public class UIDialogPushNotification : UIDialog
{
    [SerializeField]
    UICanvasWidgetBase canvas;

    [SerializeField]
    UITexture Tex_Main;

	[SerializeField]
	GameObject Go_Touch;
    
    private bool m_isClick = false;

	protected override IEnumerator Init()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        
        if (Tex_Main != null)
        {
            // Polls once per frame until a texture is assigned; if none ever arrives, Init does
            // not finish.
            while (Tex_Main.mainTexture == null)
        	{
    		    yield return null;
    	    }
        }
        
        m_isClick = false;
        
        if( Go_Touch != null ){
			Go_Touch.SetActive( false );
        }
        
        canvas.CanvasIn();
        
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        
        // The fade-in starts only once the dialog is shown, and Go_Touch stays hidden until that
        // fade completes.
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }
    
    private IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
        
        if( Go_Touch != null ){
			Go_Touch.SetActive( true );
        }
        
        yield break;
    }
    
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnClick_BackButton()
    {
        RsUtil.StartCoroutineSafe(this, FadeOut());
    }

    private IEnumerator FadeOut()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false,false));
        
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();        
        
        // The base close runs only after the fade-out coroutine has finished.
        base.OnClick_BackButton();
    }
}
