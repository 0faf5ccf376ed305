/*
 * Wraps an item summary view with a "new" marker and a count label; ItemId reads and writes
 * straight through to the summary view.
 */
using UnityEngine;

public class UIPartsDecompoItem : MonoBehaviour
{
	[SerializeField]
	private UIViewItemSummary viewItemSummary;
	
	[SerializeField]
	private UILabel labelNew;
	
	[SerializeField]
	private UILabel labelNum;
	
	public int ItemId
	{
		get
		{
			return viewItemSummary.ItemId;
		}
		set
		{
			viewItemSummary.ItemId = value;
		}
	}
	
	public void SetNewActive(bool newFlg)
	{
		if(labelNew)
		{
			// The marker is shown or hidden by activating its object rather than by changing its
			// text.
			labelNew.gameObject.SetActive(newFlg);
		}
	}
	
	public void SetItemNum(int num)
	{
		if(labelNum)
		{
			// The "D" format gives plain digits without separators, e.g. 1500 shows as "1500".
			labelNum.text = num.ToString("D");
		}
	}
}
