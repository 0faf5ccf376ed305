/*
 * A sub-dialog that picks a sort type and order for UIDialogOrbExchangeCardSort. Initialize must
 * run before the dialog is shown, because OnShown copies the stored type and order into the
 * toggles. Type toggle clicks reach OnClick_SortType through a name-based binding. The upper and
 * lower buttons set the order toggle. OK passes the selected index and order to the callback, then
 * closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogOrbExchangeSort : UIDialog
{
  [SerializeField]
  private UICompositeToggle toggleOrderBy;
  [SerializeField]
  private UICompositeToggle toggleSortType;
  [SerializeField]
  private UICanvasWidgetBase canvasAnim;
  private int m_SortType;
  private bool m_OrderBy;
  private Action<int, bool> m_SelectCallback;
  private int selectIndex;

  protected override IEnumerator Init()
  {
    this.canvasAnim.CanvasIn();
    foreach (UICompositeToggle.ToggleData data in this.toggleSortType.toggleList)
    {
      UICompositeToggle toggle = data.toggle;
      // Bound by method name with the toggle as argument, as in the card sort dialog.
      EventDelegate.Add(toggle.GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate((MonoBehaviour) this, "OnClick_SortType", toggle));
    }
    yield return (object) null;
  }

  protected override void OnShown()
  {
    base.OnShown();
    this.toggleSortType.indexValue = this.m_SortType;
    this.toggleOrderBy.booleanValue = this.m_OrderBy;
    RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.StartInitAnim());
  }

  private IEnumerator StartInitAnim()
  {
    yield return RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.canvasAnim.FadeIn(false));
  }

  public void Initialize(int SortType, bool OrderBy, Action<int, bool> SelectCallback)
  {
    this.m_SortType = SortType;
    this.m_OrderBy = OrderBy;
    this.m_SelectCallback = SelectCallback;
    // Starting from the current type means pressing OK without a click returns the type unchanged.
    this.selectIndex = this.m_SortType;
  }

  private void OnClick_SortUpper()
  {
    // Upper stores false and lower stores true; OK sends this value as SelectType's OrderBy.
    this.toggleOrderBy.booleanValue = false;
  }

  private void OnClick_SortLower()
  {
    this.toggleOrderBy.booleanValue = true;
  }

  private void OnClick_SortType(UICompositeToggle Toggle)
  {
    LogHelper.Log((object) (">>>>>> sort index = " + (object) Toggle.indexInParent));
    // The toggle's position among its siblings is used as the sort type, so the order of the
    // toggles must match SelectType's 0 to 6 numbering.
    this.selectIndex = Toggle.indexInParent;
    this.toggleSortType.indexValue = this.selectIndex;
  }

  public void OnClick_ButtonOk()
  {
    // With no callback set, OK just closes without reporting a choice.
    if (this.m_SelectCallback != null)
      this.m_SelectCallback(this.selectIndex, this.toggleOrderBy.booleanValue);
    this.OnClick_BackButton();
  }
}
