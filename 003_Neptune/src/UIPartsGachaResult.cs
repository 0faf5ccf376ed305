/*
 * Displays one gacha result entry as a card, a decomposed card or an item by switching which child
 * object is active. Awake starts it in the normal card view. SetCard stores the id that the detail
 * dialog uses when the entry is clicked or long-pressed. The decompose button forwards to the
 * callback registered with SetDecompCallback.
 */
#region Namespaces

using UnityEngine;

#endregion // Namespaces

public class UIPartsGachaResult : MonoBehaviour {

	#region Member

	[SerializeField]
	private GameObject	ObjNew;

	[SerializeField]
	private GameObject	ObjNormal;

	[SerializeField]
	private GameObject	ObjDecomp;
	
	[SerializeField]
	private GameObject	ObjItem;

	[SerializeField]
	private UIViewCardSummary viewCardSummaryNormal;
	[SerializeField]
	private UIViewCardSummary viewCardSummaryDecomp;
	
	[SerializeField]
	private UIViewItemSummary viewItemSummary;

	private int m_CardId;

	// 分解ボタンコールバック
	private System.Action m_DecompCallback;

	#endregion // Member

	#region UnityMethod

	private void Awake()
	{
		// 初期表示（必要に応じて主処理から随時変更）
		ObjNew.SetActive(false);
		ObjNormal.SetActive(true);
		ObjDecomp.SetActive(false);
		ObjItem.SetActive(false);
	}

	#endregion // UnityMethod

	#region Method

	public void SetCard(int cardId)
	{
		m_CardId = cardId;
		viewCardSummaryNormal.CardId = cardId;
		viewCardSummaryDecomp.CardId = cardId;
	}
	
	public void SetEvolution(int value)
	{
		ObjNormal.SetActive(true);
		ObjDecomp.SetActive(false);
	}
	
	public void SetDivide(int value)
	{
		ObjNormal.SetActive(false);
		ObjDecomp.SetActive(true);
	}
	
	/// <summary>
	/// The value is used as the item id. The card summaries keep whatever SetCard gave them.
	/// </summary>
	public void SetItem(int value)
	{
		ObjNormal.SetActive(false);
		ObjDecomp.SetActive(false);
		ObjItem.SetActive(true);
		
		viewItemSummary.ItemId = value;
	}

	public void SetNew()
	{
		ObjNew.SetActive(true);
	}
	
	#endregion // Method
	
	#region Callback

	private void OnClick_Parts()
	{
		OnLongPress_Parts();
	}

	private void OnLongPress_Parts()
	{
		// Clears the shared current user card id before the detail dialog is requested, then
		// passes the stored card id to the dialog.
		masterDataManager.smithWork.CurrentUserCardId = 0;

		var dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", true, null);
		dialog.CardId = m_CardId;
		dialog.isLockIcon = false;
	}
	
	public void SetDecompCallback(System.Action Callback)
	{
		m_DecompCallback = Callback;
	}

	/// <summary>
	/// Nothing happens when no callback has been registered.
	/// </summary>
	private void OnClick_Decomp()
	{
		if (m_DecompCallback != null)
		{
			m_DecompCallback();
		}
	}

	#endregion // Callback

}
