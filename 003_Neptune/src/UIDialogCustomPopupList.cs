/*
 * Shows the items of a UICustomPopupList as a dialog list. ShowDialog requests the dialog and
 * copies the title and centering flag from the list. Init clones one row per item from a template,
 * using the short template in two columns when there are more than maxListSize items. It
 * highlights the row whose text equals the list's valueString and records that position in
 * currentIndex. Tapping a row writes its position to orderIndex and closes. OK writes currentIndex
 * to valueIndex only when a row matched, then closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogCustomPopupList : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase	canvas;
	[SerializeField]
	private GameObject			partsCustomItem;
	[SerializeField]
	private GameObject			partsCustomItemShort;
	[SerializeField]
	private UITable				table;
	[SerializeField]
	private UITable				tablePartsPos;
	[SerializeField]
	private UILabel				Label_Title;

	private List<Transform>		tableList;
	private List<UICompositeToggle> toggleList;
	[SerializeField]
	private UIScrollView		ScrollView_List;
	public UICustomPopupList	customPopupList;
	public bool					isCenter;
	[SerializeField]
	private int					currentIndex = -1;
	public string				current = string.Empty;
	private int maxListSize = 10;//max listsize over 1 please
	public string Title { get; set; }

	protected override void OnAwake()
	{
		base.OnAwake();
		// Falls back to the first child UITable when none is assigned in the inspector.
		this.table = this.table ?? base.GetComponentInChildren<UITable>();
	}

	public static UIDialogCustomPopupList ShowDialog(UICustomPopupList _customPopupList, Action<int> _act)
	{
		// Uses Unity's object truth test, so a destroyed list counts as missing. No dialog is
		// requested in that case.
		if (!_customPopupList)
		{
			return null;
		}
		var d = RsGUIManager.ReqDialogWithTag<UIDialogCustomPopupList>("UIDialogCustomPopupList", false, _act, UIScreen.Tag.Impotant);
		d.customPopupList = _customPopupList;
		d.Title = _customPopupList.dialogTitle;
		d.isCenter = _customPopupList.isCenter;
		return d;
	}

	protected override IEnumerator Init()
	{
		if (customPopupList)
		{
			// Centered lists sit at y 25 with a centre pivot. Otherwise the table is
			// bottom-pivoted at y -400.
			if (isCenter)
			{
				table.pivot = UIWidget.Pivot.Center;
				RsUtil.SetLocalPosY(table.gameObject.transform, 25f);
			}
			else
			{
				table.pivot = UIWidget.Pivot.Bottom;
				RsUtil.SetLocalPosY(table.gameObject.transform, -400f);
			}

			GameObject _check = null;
			// For example, 11 items use the short template in two columns, while 10 items use the
			// normal template in one column.
			if (customPopupList.items.Count > maxListSize)
			{
				this.tablePartsPos.columns = 2;
				_check = this.partsCustomItemShort;
			}
			else
			{
				this.tablePartsPos.columns = 1;
				_check = this.partsCustomItem;
			}

			if (this.Label_Title != null && !string.IsNullOrEmpty(this.Title))
			{
				Label_Title.text = this.Title;
			}
			GameObject toggleItem = null;
			foreach (string itemText in customPopupList.items)
			{
				var itemObject = GameObject.Instantiate(_check);
				RsUtil.Attach(itemObject, tablePartsPos);
				itemObject.SetActive(true);	//複製元は非表示のためここで表示する
				UILabel label = itemObject.GetComponentInChildren<UILabel>();
				var StateQuestListTweener = itemObject.GetComponentInChildren<UIButtonTween>();
				var toggle = itemObject.GetComponentInChildren<UICompositeToggle>();

				if (label)
				{
					label.text = itemText;
				}
				if (StateQuestListTweener)
				{
					// IndexOf returns the first match, so rows with duplicate text all carry the
					// index of the first one.
					StateQuestListTweener.commandValue = customPopupList.items.IndexOf(itemText);
				}
				if (toggle)
				{
					toggle.booleanValue = itemText == customPopupList.valueString;
				}
				if (itemText == customPopupList.valueString)
				{
					toggleItem = itemObject;
					// currentIndex keeps -1 when no item equals valueString.
					currentIndex = customPopupList.items.IndexOf(itemText);
				}
			}
			// The templates are hidden only after cloning. Each clone was activated individually
			// above.
			partsCustomItem.SetActive(false);           //既存prefabは隠す
			partsCustomItemShort.SetActive(false);           //既存prefabは隠す
			tablePartsPos.Reposition();
			//ScrollViewを更新させる意味もかねる
			yield return null;
		}

		table.Reposition();
		// Caches the rows in their order after repositioning.
		this.tableList = this.tablePartsPos.GetChildList();
		yield return base.Init();
		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	/// <summary>
	/// 項目タップ
	/// </summary>
	private void OnClick_Item(Transform _t)
	{
		// The index is the row's position among tablePartsPos children, which follows the item
		// order.
		customPopupList.orderIndex = tablePartsPos.GetChildList().IndexOf(_t);
		OnClick_BackButton();
	}

	/// <summary>
	/// OKボタン
	/// </summary>
	private void OnClick_OK()
	{
		// Leaves valueIndex unchanged when no row matched the current value.
		if( 0 <= currentIndex )
		{
			customPopupList.valueIndex = currentIndex;
		}
		OnClick_BackButton();
	}
}
