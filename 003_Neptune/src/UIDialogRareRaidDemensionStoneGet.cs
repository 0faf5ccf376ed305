/*
 * Shows a stone's owned total and the number just gained, both formatted with thousands
 * separators; the caller sets the public fields and then calls ApplyParam.
 */
using UnityEngine;

public class UIDialogRareRaidDemensionStoneGet : UIDialog {

#region define
	[SerializeField]
	public UILabel Label_DemensionStoneNum;		// 所持数:ラベル
	[SerializeField]
	public UILabel Label_DemensionStoneGetNum;	// 獲得数:ラベル
#endregion define

#region variable
	public uUserItemListData demensionStoneData;// 元々のアイテムデータを参照する為の仲介者(今までの仕様だとnullになるので注意)
	public int demensionStoneGetNum;			// 獲得した数
#endregion


#region method
	// 数値を反映
	public void ApplyParam()
	{
		// 所持数
		if (Label_DemensionStoneNum != null)
		{
			if (demensionStoneData != null)
			{
				// The owned count is shown after the gain, so an itemLife of 1200 and a gain of 5
				// show 1,205.
				Label_DemensionStoneNum.text = string.Format("{0:#,0}", demensionStoneData.itemLife + demensionStoneGetNum);
			}
			else
			{
				// Without item data, only the gain is shown as the owned count.
				Label_DemensionStoneNum.text = string.Format("{0:#,0}", demensionStoneGetNum);
			}
		}

		// 獲得数
		if (Label_DemensionStoneGetNum != null)
		{
			Label_DemensionStoneGetNum.text = string.Format("{0:#,0}", demensionStoneGetNum);
		}
	}


	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
#endregion method
}
