/*
 * An options menu with buttons for data transfer, data re-get and an inquiry form. Init turns the
 * transfer toggle off when IS_CBT is set. The first two buttons open dialogs by resource path. The
 * form button asks the server for a URL and opens it in the system browser. Back fades the canvas
 * out and only then runs the base close.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogOpningOption : UIDialog
{
  [SerializeField]
  private UICompositeToggle toggleTransfoer;
  [SerializeField]
  private UICanvasWidgetBase canvas;

  protected override IEnumerator Init()
  {
    // Outside IS_CBT the toggle keeps whatever value it already had.
    if (masterDataManager.Instance.IS_CBT)
      this.toggleTransfoer.booleanValue = false;
    this.canvas.CanvasIn();
    yield return (object) null;
  }

  protected override void OnShown()
  {
    base.OnShown();
    RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.canvas.FadeIn(false));
  }

  private void OnClick_DataTransfer()
  {
    RsGUIManager.ReqDialog("Others/UIDialogDataTransPull", true, (Action<int>) null, (UIBase) null, false);
  }

  private void OnClick_DataReGet()
  {
    RsGUIManager.ReqDialog("Others/UIDialogReGetData", true, (Action<int>) null, (UIBase) null, false);
  }

  private void OnClick_AskForm()
  {
    APIRequestSystemGetCompassUrl url = new APIRequestSystemGetCompassUrl();
    APIAgent.Instance.Access<uCompassUrl>((APIRequestBase) url, (APIAccessBase.SuccessCallback<uCompassUrl>) (res =>
    {
      // A null URL opens nothing; errors are handled by an empty callback.
      if (res.compassUrl == null)
        return;
      Application.OpenURL(res.compassUrl);
    }), (APIAccessBase.ErrorCallback) (error =>
    {
    }), (System.Collections.Generic.List<APIAccessRequestUnit>) null, true, false, false, false, -1, -1, 0.0f, false);
  }

  public override void OnClick_BackButton()
  {
    RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.FadeOut());
  }

  /// <summary>
  /// The base close runs only after the fade-out coroutine finishes.
  /// </summary>
  private IEnumerator FadeOut()
  {
    yield return RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.canvas.FadeOut(false, false));
    base.OnClick_BackButton();
  }
}
