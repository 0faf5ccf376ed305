/*
 * Shows a mana before/after notice, or a limit variant through BootAsLimit. toggleLimit picks
 * which of two canvases the canvas property returns, so one of the Boot methods must run before
 * Init. Init raises this dialog's panel depths above the enclosing UI, starts UISupporter
 * auto-play and hides the touch object. FadeIn plays a sound, waits for the canvas fade, then ends
 * auto-play and shows the touch object so the player can close. Closing runs the callback before
 * the base close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogNoticeDivide : UIDialog
{
  [SerializeField]
  private UICompositeToggle toggleLimit;
  [SerializeField]
  private UICanvasWidgetBase canvasNormal;
  [SerializeField]
  private UICanvasWidgetBase canvasLimit;
  [SerializeField]
  private UILabel beforeManaLabel;
  [SerializeField]
  private UILabel afterManaLabel;
  [SerializeField]
  private UILabel afterManaLabelGlow;
  [SerializeField]
  private GameObject touchObject;
  private Action callback;

  /// <summary>
  /// Read by Init and FadeIn, so it follows whichever toggle value Boot or BootAsLimit set.
  /// </summary>
  private UICanvasWidgetBase canvas
  {
    get
    {
      if (this.toggleLimit.booleanValue)
        return this.canvasLimit;
      return this.canvasNormal;
    }
  }

  protected override IEnumerator Init()
  {
    // Renormalizes depths only when a parent UIBase exists. It passes the parent's sorting order
    // and the parent's maxDepth plus 600, after marking the parent's max depth as locked.
    UIBase componentInParent = this.gameObject.transform.GetComponentInParent<UIBase>();
    if ((UnityEngine.Object) componentInParent != (UnityEngine.Object) null)
    {
      componentInParent.isLockedMaxDepth = true;
      UIBase.NormalizePanelDepth(this.gameObject, componentInParent.sortingOrder, componentInParent.maxDepth + 600);
    }
    RsSingleton<UISupporter>.Instance.StartAutoPlay();
    this.touchObject.gameObject.SetActive(false);
    this.canvas.CanvasIn();
    yield break;
  }

  /// <summary>
  /// Groups thousands with the current culture's separator. For example, 1234567 gives "1,234,567"
  /// and 0 gives "0".
  /// </summary>
  private string FormatValue(int value)
  {
    return string.Format("{0:#,0}", (object) value);
  }

  public void Boot(Action callback, int manaBefore, int manaAfter)
  {
    this.toggleLimit.booleanValue = false;
    this.callback = callback;
    this.beforeManaLabel.text = this.FormatValue(manaBefore);
    this.afterManaLabel.text = this.FormatValue(manaAfter);
    this.afterManaLabelGlow.text = this.FormatValue(manaAfter);
  }

  public void BootAsLimit(Action callback)
  {
    // In limit mode the mana labels are not written.
    this.toggleLimit.booleanValue = true;
    this.callback = callback;
  }

  protected override void OnShown()
  {
    base.OnShown();
    RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.FadeIn());
  }

  private IEnumerator FadeIn()
  {
    SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click, 1f, false);
    // The touch object stays hidden until the fade finishes, so a tap cannot close the dialog
    // mid-animation.
    yield return RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.canvas.FadeIn(false));
    RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    this.touchObject.gameObject.SetActive(true);
  }

  public override void OnClick_BackButton()
  {
    if (this.callback != null)
      this.callback();
    base.OnClick_BackButton();
  }
}
