using UnityEngine;

public class UIViewItemBuySummary : UIViewItemSummary
{
	[SerializeField]
	private UILabel LabelBuyItemNum;
	[SerializeField]
	private UILabel LabelResultItemNum;
	[SerializeField]
	private UILabel LabelConfirm;


	private int _buyItemNum;
	/// <summary>
	/// Setting the count refreshes the buy labels each time, even when the value is unchanged.
	/// </summary>
	public int BuyItemNum
	{
		get {
			return _buyItemNum;
		}
		set {
			_buyItemNum = value;
			addApplyParam ();
		}
	}

	public string ResultText
	{
		get {
			// The [ffff00]...[-] markup colours the item name yellow in the NGUI label.
			return "[ffff00]" + labelName.text + "[-]を" + BuyItemNum.ToString () + "個購入しました"; 
		}
	}

	// 購入時に必要なラベルだけ表示
	private void addApplyParam()
	{
		if( LabelBuyItemNum ){
			LabelBuyItemNum.text = BuyItemNum.ToString();
		}

		if( LabelResultItemNum ){
			// The result count is the owned count plus the buy count, so it is only meaningful
			// after the owned count is set.
			LabelResultItemNum.text = ( _ownedNum + BuyItemNum ).ToString();
		}

		if( LabelConfirm ){
			LabelConfirm.text = "[ffff00]" + labelName.text + "[-]を購入しますか？" ;
		}
	}

}
