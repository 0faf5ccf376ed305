/*
 * Extends the item summary with use-confirmation labels. Setting UseItemNum writes the use count,
 * the remaining count and a confirmation message naming the item.
 */
using UnityEngine;

public class UIViewItemUseSummary : UIViewItemSummary
{
	[SerializeField]
	private UILabel LabelUseItemNum;
	[SerializeField]
	private UILabel LabelResultItemNum;
	[SerializeField]
	private UILabel LabelConfirm;
	public UILabel labelDecompoGetItemArea1;
	public UILabel labelDecompoGetItemArea2;
	public UILabel labelDecompoGetItemArea3;


	private int _useItemNum;
	public int UseItemNum
	{
		get {
			return _useItemNum;
		}
		set {
			_useItemNum = value;
			addApplyParam ();
		}
	}

	// 使用時に必要なラベルだけ表示
	private void addApplyParam()
	{
		if( LabelUseItemNum ){
			LabelUseItemNum.text = UseItemNum.ToString();
		}

		if( LabelResultItemNum ){
			// Remaining is _ownedNum from ApplyParam minus the use count, so 10 owned and 3 used
			// shows 7.
			LabelResultItemNum.text = ( _ownedNum - UseItemNum ).ToString();
		}

		if( LabelConfirm ){
			LabelConfirm.text = "[ffff00]" + labelName.text + "[-]を使用しますか？" ;
		}
	}

}
