/*
 * Fills a gacha probability table from a list of entries. The title label is set, and hidden when
 * the title is empty. Each entry's name, rate and rarity go into the row slots of the same index,
 * and that row's bit is switched on in the table toggle, so rows past the list count stay off.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion // Namespaces

/// <summary>
/// ガチャ確率表パーツ.
/// </summary>
public class UIPartsGachaProbability : UIParts
{
	#region Member
	
	private List<GachaLocalDischargeCntx> list;
	
	[SerializeField]
	private UILabel labelTitle;
	
	[SerializeField]
	private UICompositeToggle toggleTable;
	
	[SerializeField]
	private UITable table;
	
	[SerializeField]
	private UILabel[] labelNames;
	
	[SerializeField]
	private UILabel[] labelRates;
	
	[SerializeField]
	private UICompositeToggle[] toggleRarities;
	
	#endregion // Member
	
	#region Constructor
	
	#endregion // Constructor
	
	#region Method
	
	public void SetView(string title, List<GachaLocalDischargeCntx> list)
	{
	    // リストを保存
		this.list = list;
		
		labelTitle.text = title;
		if (title.Equals(string.Empty))
		{
		    // 空文字の場合はタイトル非表示
			labelTitle.enabled = false;
		}
		
		toggleTable.SetBitMaskValue(0);
		for (int i = 0; i < list.Count; ++i)
		{
			labelNames[i].text = list[i].name;
			labelRates[i].text = list[i].rate;
			// Rarity is one-based in the data but the toggle index is zero-based, so rare 1
			// selects index 0.
			toggleRarities[i].SetIndexValue(list[i].rare - 1);
			toggleTable.AddBitMaskValue(i);
		}
	}

	#endregion // Method

}
