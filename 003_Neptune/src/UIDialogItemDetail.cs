/*
 * Shows the item whose ID is in ItemId through an asset summary, then lays out the table again one
 * frame later, once the summary has updated.
 */
using System.Collections;

/// <summary>
/// アイテム詳細ダイアログ
/// </summary>
public class UIDialogItemDetail : UIDialog
{
	/// <summary>
	/// Must be set before Init runs.
	/// </summary>
	public int ItemId = 0;
	
	[UnityEngine.SerializeField] private UIViewAssetSummary summary;
	[UnityEngine.SerializeField] private UITable	Table_Main;
	
	protected override IEnumerator Init()
	{
		ReloadView();
		
		yield return null;
		
		Table_Main.Reposition();
	}

	private void ReloadView()
	{
		summary.AssetCategoryId = (int)masterDataManager.eAssetCategory.ITEM;
		summary.AssetValue = ItemId;
	}
	
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
