/*
 * Lets the player pick a sort criterion and ascending or descending order. Initialize must be
 * called before the dialog is shown: it stores the starting sort type, the order and the callback.
 * Init wires every sort-type toggle button to OnClick_SortType. OnShown applies the stored values
 * and renames the two stat labels by card kind. OK hands the chosen index and order flag to the
 * callback, then closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogCommonSort : UIDialog
{
	[SerializeField]
	private UICompositeToggle toggleOrderBy;
	[SerializeField]
	private UICompositeToggle toggleSortType;
	[SerializeField]
	private UICompositeToggle toggleLabelPhisical;
	[SerializeField]
	private UICompositeToggle toggleLabelMagic;
	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	private int m_SortType;
	private bool m_OrderBy;
	private Action<int, bool> m_SelectCallback;

	private int selectIndex;

	protected override IEnumerator Init()
	{
		canvasAnim.CanvasIn();

		foreach (var data in toggleSortType.toggleList)
		{
			var toggle = data.toggle;
			var button = toggle.GetComponent<UIButtonTween>();

			// ボタンが押された時に選択されるトグルをパラメータに設定
			EventDelegate.Add(button.CallbackOnClick, new EventDelegate(this, "OnClick_SortType", toggle));
		}

		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();

		// ダイアログへ渡されたデータから初期表示を設定
		toggleSortType.indexValue = m_SortType;
		toggleOrderBy.booleanValue = m_OrderBy;

		// ATTACK inventories get attack-stat labels. Every other card kind gets defence-stat
		// labels.
		if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
		{
			toggleLabelPhisical.SetLabelText("物攻順");
			toggleLabelMagic.SetLabelText("魔攻順");
		}
		else
		{
			toggleLabelPhisical.SetLabelText("物防順");
			toggleLabelMagic.SetLabelText("魔防順");
		}

		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvasAnim.FadeIn(false));
	}

	// SortType ソート基準の初期表示位置
	// OrderBy  昇順降順の初期表示位置
	// SelectCallback OKボタンタップ時のコールバック
	public void Initialize(int SortType, bool OrderBy, Action<int, bool> SelectCallback)
	{
		m_SortType = SortType;
		m_OrderBy = OrderBy;
		m_SelectCallback = SelectCallback;
		// selectIndex starts at the initial sort type, so pressing OK without tapping returns it
		// unchanged.
		selectIndex = m_SortType;
	}

	// 昇順ボタンタップ
	private void OnClick_SortUpper()
	{
		// false means ascending and true means descending. This is the flag passed to the
		// callback.
		this.toggleOrderBy.booleanValue = false;
	}

	// 降順ボタンタップ
	private void OnClick_SortLower()
	{
		this.toggleOrderBy.booleanValue = true;
	}

	// ソートタイプボタンタップ
	private void OnClick_SortType(UICompositeToggle Toggle)
	{
		LogHelper.Log(">>>>>> sort index = " + Toggle.indexInParent);

		// The toggle's position among its siblings is used as the sort type, so the child order in
		// the hierarchy defines the mapping.
		selectIndex = Toggle.indexInParent;
		this.toggleSortType.indexValue = selectIndex;
	}

	// OKボタンタップ
	public void OnClick_ButtonOk()
	{
		if (m_SelectCallback != null)
		{
			// Without a callback, OK just closes.
			m_SelectCallback(selectIndex, this.toggleOrderBy.booleanValue);
		}

		base.OnClick_BackButton();
	}
	
}
