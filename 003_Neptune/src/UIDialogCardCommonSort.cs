/*
 * Sort dialog for the card inventory, working on the attack or the defense card settings according
 * to masterDataManager.Instance.CurrentCardInventoryKind. Init keeps the stored filter bit mask,
 * sort target and order, shows them, and hooks each sub-toggle's button to flip that toggle. The
 * sort target is picked in the UIDialogCommonSort sub-dialog, which reports back through
 * SelectType. OK closes at once when nothing differs from the stored values; otherwise it stores
 * the new sort, closes and calls Callback with 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
public class UIDialogCardCommonSort : UIDialog {
    [SerializeField]
    UICompositeToggle toggleSortBitMask;
    [SerializeField]
    UILabel labelTargetSort;
    /// <summary>
    /// Current order and sort target, written only by SelectType.
    /// </summary>
    bool m_OrderBy;
    int m_TargetSort;
    /// <summary>
    /// Values read in Init; OnClick_Ok compares against them to skip an unchanged save.
    /// </summary>
    int m_befBitMaskValue;
    bool m_befOrderBy;
    int m_befTargetSort;

    [SerializeField]
    UICanvasWidgetBase canvasAnim;



    /// <summary>
    /// Invoked with 0 only when something changed, then cleared.
    /// </summary>
    public  System.Action<int> Callback;//処理が終了後に親にコールする。

    protected override IEnumerator Init() {
        canvasAnim.CanvasIn();

        // Each toggle gets its own EventDelegate with itself as parameter, so a click flips only
        // that toggle. The handler is bound by its name string, so renaming OnClick_BooleanChange
        // breaks the binding.
        foreach (var m in toggleSortBitMask.toggleList) {
            UICompositeToggle toggle = m.toggle;
            UIButtonTween button = toggle.GetComponent<UIButtonTween>();

            //コールバックの追加
            EventDelegate.Add(button.CallbackOnClick, new EventDelegate(this, "OnClick_BooleanChange", toggle));
        }

        //前回まで設定していた値をそれぞれ取得する
        if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK) {
            m_befBitMaskValue = masterDataManager.attackCardSortBitDisplay;
            m_befOrderBy = masterDataManager.attackCardSortOrderBy;
            m_befTargetSort = masterDataManager.attackCardSortTargetSort;

            toggleSortBitMask.bitMaskValue = masterDataManager.attackCardSortBitDisplay;
            // SelectType sets both m_TargetSort and m_OrderBy and writes the label, so the stored
            // and current values start out equal.
            SelectType(masterDataManager.attackCardSortTargetSort, masterDataManager.attackCardSortOrderBy);
        }
        else {
            m_befBitMaskValue = masterDataManager.defenseCardSortBitDisplay;
            m_befOrderBy = masterDataManager.defenseCardSortOrderBy;
            m_befTargetSort = masterDataManager.defenseCardSortTargetSort;

            toggleSortBitMask.bitMaskValue = masterDataManager.defenseCardSortBitDisplay;
            SelectType(masterDataManager.defenseCardSortTargetSort, masterDataManager.defenseCardSortOrderBy);
        }
        yield return null;
    }
	
	/// <summary>表示開始</summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe( this, StartInitAnim() );
	}

	/// <summary>初期化アニメーション</summary>
	private IEnumerator StartInitAnim()
	{
		checkSubTutorial();
		
		yield return RsUtil.StartCoroutineSafe( this, canvasAnim.FadeIn(false) );
		yield return new WaitForSeconds(0.4f);//読み込み感を防ぐビジュアルツール
	}

	private void checkSubTutorial()
	{
	}

	/// <summary>汎用ソートボタン</summary>
	void OnClick_BooleanChange( UICompositeToggle Toggle ) {
		Toggle.booleanValue = !Toggle.booleanValue;
	}

	void OnClick_Ok() {
		//前回と変わらない場合
		if (m_befBitMaskValue == toggleSortBitMask.bitMaskValue && m_befOrderBy == m_OrderBy && m_befTargetSort == m_TargetSort) {
			base.OnClick_BackButton();
			return;
		}
	
		// The indicator is shown with no delay around the save and hidden only after Callback
		// returns.
		APIAgent.Instance.ShowConnectingIndicator(0.0f);
		masterDataManager.SetUserCardListSort(masterDataManager.Instance.CurrentCardInventoryKind, false, toggleSortBitMask.bitMaskValue, m_TargetSort, m_OrderBy);
		base.OnClick_BackButton();

		if (Callback != null)
		{
			// Callback runs after the close request and is nulled so it is called only once.
			Callback(0);
			Callback = null;
		}

		APIAgent.Instance.HideConnectingIndicator();
	}

	/// <summary>詳細ソートボタン</summary>
	void OnClick_SortDetail() {
		//詳細ソートダイアログ開く
		var detailSort = RsGUIManager.ReqDialog<UIDialogCommonSort>("UIDialogCommonSort", false);
		// SelectType is passed as the result handler, so a choice in the sub-dialog updates this
		// dialog's target, order and label.
		detailSort.Initialize( m_TargetSort, m_OrderBy, SelectType);
	}

	/// <summary>詳細ソート：項目選択時</summary>
	void SelectType(int SortType, bool OrderBy) {
		m_TargetSort = SortType;
		m_OrderBy = OrderBy;
		string Text = string.Empty;
        // Used only in the physical and magic labels, with attack for attack cards and defense for
        // every other kind.
        string Type = masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK ? "攻" : "防";

		// m_OrderBy true picks the higher, later or larger label; a SortType not listed here
		// leaves Text empty and blanks the label.
		switch( SortType ){
		case (int)CardSortType.TYPE_CLASS_NUM_DESC: 
			if (m_OrderBy) {
				Text = "レベル 高い順";
			} else {
				Text = "レベル 低い順";
			}
			break;
		case (int)CardSortType.TYPE_GET_DATE_DESC: 
			if (m_OrderBy) {
				Text = "入手 遅い順";
			} else {
				Text = "入手 早い順";
			}
			break;
		case (int)CardSortType.TYPE_COST_DESC:
			if (m_OrderBy) {
				Text = "コスト 高い順";
			} else {
				Text = "コスト 低い順";
			}
			break;
		case (int)CardSortType.TYPE_PROMOTION_DESC: 
			if (m_OrderBy) {
				Text = "スキルレベル 高い順";
			} else {
				Text = "スキルレベル 低い順";
			}
			break;
		case (int)CardSortType.TYPE_GROW_STEP_DESC:
			if (m_OrderBy) {
				Text = "限界突破 多い順";
			} else {
				Text = "限界突破 少ない順";
			}
			break;
        case (int)CardSortType.TYPE_SELL_RESALE_DESC:
            if (m_OrderBy) {
                Text = "分解時マナ量 多い順";
            }
            else {
                Text = "分解時マナ量 少ない順";
            }
            break;
        case (int)CardSortType.TYPE_FIGHTING_POWER_DESC:
            if (m_OrderBy) {
                Text = "戦闘力 高い順";
            }
            else {
                Text = "戦闘力 低い順";
            }
            break;
		// Example: TYPE_PAD with m_OrderBy true on attack cards gives "物攻 高い順".
		case (int)CardSortType.TYPE_PAD		: 
			if (m_OrderBy) {
				Text = "物" + Type + " 高い順";
			} else {
				Text = "物" + Type + " 低い順";
			}
			break;
		case (int)CardSortType.TYPE_MAT		: 
			if (m_OrderBy) {
				Text = "魔" + Type + " 高い順";
			} else {
				Text = "魔" + Type + " 低い順";
			}
			break;
		case (int)CardSortType.TYPE_RARITY_DESC: 
			if (m_OrderBy) {
				Text = "レア度 高い順";
			} else {
				Text = "レア度 低い順";
			}
			break;
		}
		labelTargetSort.text = Text;
	}
}
