/*
 * Shows an entry as either an item or a card. Setting itemId updates the item view, destroys the
 * card view and copies the owned count into the count selector; setting cardId updates the card
 * view and destroys the item view.
 */
using UnityEngine;

public class UIPartsSmithItemListParts : MonoBehaviour
{
    [SerializeField]
    private UIViewItemSummary		viewItemSummary;		// アイテム表示
    [SerializeField]
    private UIViewCardSummary		viewCardSummary;		// カード表示
    [SerializeField]
    private UIPartsUserCountSelector userCountSelector;     // 使用数
	
	public UIButtonTween selectButton;						// 使用ボタン

	public int SelectedUseNum;			// 選択されているアイテムの使用数

    public int IndexId;

    /// <summary>
    /// Both cached ids start at 0, so assigning 0 first is ignored and no view is destroyed.
    /// </summary>
    private int _itemId = 0;
    private int _cardId = 0;
    public int itemId
    {
        get { return viewItemSummary.ItemId; }
        set {
            // Only a changed id rewrites the view, so assigning the same id again repeats neither
            // the destroy nor the count update.
            if (_itemId != value)
            {
                viewItemSummary.ItemId = value;
                _itemId = value;
                if (viewCardSummary)
                {
                    LogHelper.Log("================Destroy");
                    Destroy(viewCardSummary.gameObject);
                }

                if (userCountSelector)
                {
                    userCountSelector.HasNum = viewItemSummary.OwnedNum;
                }
            }
        }
    }
    public int cardId
    {
        get { return viewCardSummary.CardId; }
        set
        {
            if (_cardId != value)
            {
                viewCardSummary.CardId = value;
                _cardId = value;
                if (viewItemSummary)
                {
                    Destroy(viewItemSummary.gameObject);
                }
            }
        }
    }
}
