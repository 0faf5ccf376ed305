/*
 * Sort and filter dialog for the orb or ticket exchange card list. Init binds each filter toggle's
 * click to flip its boolean, then loads the saved bitmask, sort type and order from
 * masterDataManager. OnClick_SortDetail opens UIDialogOrbExchangeSort with the current sort, and
 * that dialog's OK calls SelectType back here. OK saves the bitmask, sort and order through
 * SetOrbExchangeCardListSort, with the last argument set for tickets. It then closes the dialog
 * and fires Callback once.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogOrbExchangeCardSort : UIDialog
{
  [SerializeField]
  private UICompositeToggle toggleSortBitMask;
  [SerializeField]
  private UILabel labelTargetSort;
  /// <summary>
  /// True selects the first label of each pair in SelectType; stored as-is for saving.
  /// </summary>
  private bool m_OrderBy;
  private int m_TargetSort;
  [SerializeField]
  private UICanvasWidgetBase canvasAnim;
  public UIDialogOrbExchangeCardSort.EXCHANGE_TYPE ExchangeType;
  public Action<int> Callback;

  protected override IEnumerator Init()
  {
    this.canvasAnim.CanvasIn();
    foreach (UICompositeToggle.ToggleData data in this.toggleSortBitMask.toggleList)
    {
      UICompositeToggle toggle = data.toggle;
      // The binding uses the method name as a string with the toggle as argument, so renaming
      // OnClick_BooleanChange breaks it without a compile error.
      EventDelegate.Add(toggle.GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate((MonoBehaviour) this, "OnClick_BooleanChange", toggle));
    }
    this.toggleSortBitMask.bitMaskValue = masterDataManager.orbCardSortBitDisplay;
    // Restores the saved sort and fills the label before the dialog is shown.
    this.SelectType(masterDataManager.orbCardSortTargetSort, masterDataManager.orbCardSortOrderBy);
    yield return (object) null;
  }

  protected override void OnShown()
  {
    base.OnShown();
    RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.StartInitAnim());
  }

  private IEnumerator StartInitAnim()
  {
    this.checkSubTutorial();
    yield return RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.canvasAnim.FadeIn(false));
    yield return (object) new WaitForSeconds(0.4f);
  }

  private void checkSubTutorial()
  {
  }

  private void OnClick_BooleanChange(UICompositeToggle Toggle)
  {
    Toggle.booleanValue = !Toggle.booleanValue;
  }

  private void OnClick_Ok()
  {
    APIAgent.Instance.ShowConnectingIndicator(0.0f);
    // An ExchangeType other than ORB or TICKET saves nothing, but the dialog still closes and the
    // callback still fires.
    if (this.ExchangeType == UIDialogOrbExchangeCardSort.EXCHANGE_TYPE.ORB)
      masterDataManager.SetOrbExchangeCardListSort(false, this.toggleSortBitMask.bitMaskValue, this.m_TargetSort, this.m_OrderBy, false);
    else if (this.ExchangeType == UIDialogOrbExchangeCardSort.EXCHANGE_TYPE.TICKET)
      masterDataManager.SetOrbExchangeCardListSort(false, this.toggleSortBitMask.bitMaskValue, this.m_TargetSort, this.m_OrderBy, true);
    this.OnClick_BackButton();
    // The dialog closes before the callback runs; clearing Callback afterwards keeps it from
    // firing twice.
    if (this.Callback != null)
    {
      this.Callback(0);
      this.Callback = (Action<int>) null;
    }
    APIAgent.Instance.HideConnectingIndicator();
  }

  private void OnClick_SortDetail()
  {
    RsGUIManager.ReqDialog<UIDialogOrbExchangeSort>("UIDialogOrbExchangeSort", false, (Action<int>) null, (UIBase) null).Initialize(this.m_TargetSort, this.m_OrderBy, new Action<int, bool>(this.SelectType));
  }

  /// <summary>
  /// Stores both values for OK and picks a label. Sort types 0 to 6 each have two labels chosen by
  /// m_OrderBy; any other value leaves the label empty. Example: SelectType(1, true) keeps 1 and
  /// true and shows the cost label for true.
  /// </summary>
  private void SelectType(int SortType, bool OrderBy)
  {
    this.m_TargetSort = SortType;
    this.m_OrderBy = OrderBy;
    string sortLabel = string.Empty;
    switch (SortType)
    {
      case 0:
        if (this.m_OrderBy)
        {
          sortLabel = "追加 遅い順";
          break;
        }
        sortLabel = "追加 早い順";
        break;
      case 1:
        if (this.m_OrderBy)
        {
          sortLabel = "コスト 高い順";
          break;
        }
        sortLabel = "コスト 低い順";
        break;
      case 2:
        if (this.m_OrderBy)
        {
          sortLabel = "物攻 高い順";
          break;
        }
        sortLabel = "物攻 低い順";
        break;
      case 3:
        if (this.m_OrderBy)
        {
          sortLabel = "魔攻 高い順";
          break;
        }
        sortLabel = "魔攻 低い順";
        break;
      case 4:
        if (this.m_OrderBy)
        {
          sortLabel = "物防 高い順";
          break;
        }
        sortLabel = "物防 低い順";
        break;
      case 5:
        if (this.m_OrderBy)
        {
          sortLabel = "魔防 高い順";
          break;
        }
        sortLabel = "魔防 低い順";
        break;
      case 6:
        if (this.m_OrderBy)
        {
          sortLabel = "戦闘力 高い順";
          break;
        }
        sortLabel = "戦闘力 低い順";
        break;
    }
    this.labelTargetSort.text = sortLabel;
  }

  public enum EXCHANGE_TYPE
  {
    ORB,
    TICKET,
  }
}
