/*
 * Shows the four items with ids 13 to 16, each with its icon, name, held count and description.
 * Init walks the ids in order; index i picks the texture slot, and each setter maps the id to the
 * label at the same index in its list. Init waits for each icon to load before the next, then
 * starts the canvas animation that OnShown fades in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フルムーン持っているリスト表示
/// </summary>
public class UIDialogHaveFullmoonList : UIDialog
{
    /// <summary>
    /// Widgetプロパティを使ったアニメーション遷移のキャンバス.
    /// </summary>
    [SerializeField]
    private UICanvasWidgetBase canvasAnim = null;

    [SerializeField]
    private List<UITexture> itemTexture = null;

    [SerializeField]
    private List<UILabel> itemName = null;

    [SerializeField]
    private List<UILabel> itemHaveNum = null;

    [SerializeField]
    private List<UILabel> itemText = null;

    protected override IEnumerator Init()
    {
        // フルムーンのアイテムを取得
        // フルムーンアイテムのIDが変わった場合はこの部分を修正しないといけない
        int[] fullmoonItemIdArray = { 13, 14, 15, 16 };
        // Index into all four lists; the id order 13–16 matches index order 0–3.
        int i = 0;
        ItemData itemData = null;
        foreach (int itemId in fullmoonItemIdArray)
        {
            // 所持数設定
            uUserItemListData userItemData = masterDataManager.Instance.GetUserItem(itemId);
            // With no user item record the count is 0; for example a missing id 14 writes
            // ConvNumItem(0, 14) into itemHaveNum[1].
            this.SetFullMoonCountLabel(itemId, ((null == userItemData) ? 0 : userItemData.itemLife));

            // 名称設定
            itemData = masterDataManager.Instance.GetItemData(itemId);
            this.SetFullMoonNameLabel(itemId, ((itemData == null) ? string.Empty : itemData.ItemTitle));

            // 説明文設定
            this.SetFullMoonDescriptioneLabel(itemId, ((itemData == null) ? string.Empty : itemData.ItemDescription));

            // The lambda captures i, which advances only after the wait below, so the callback
            // writes to the current item's slot.
            AssetSupport.LoadAsync(itemTexture[i], masterDataManager.eAssetCategory.ITEM, itemId, (Texture2D tex) =>
            {
                itemTexture[i].mainTexture = tex;
            }, null);

            // Init does not go on to the next item until this slot's texture is set.
            while (itemTexture[i].mainTexture == null)
            {
                yield return null;
            }

            i++;
        }
        
        yield return null;

        // フェードイン開始
        canvasAnim.CanvasIn();

        yield return null;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

	private IEnumerator StartInitAnim()
	{
        yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));

        // Waits 0.4 seconds after the fade; nothing follows in this coroutine.
        yield return new WaitForSeconds(0.4f);
	}

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    /// <summary>
    /// フルムーンの個数設定処理
    /// </summary>
    /// <param name="itemId">アイテムID</param>
    /// <param name="count">個数</param>
    private void SetFullMoonCountLabel(int itemId, int count)
    {
        // Maps each id to its label slot; ids outside 13–16 are ignored.
        Dictionary<int, UILabel> labelTable = new Dictionary<int, UILabel>()
        {
            { 13, itemHaveNum[0] },
            { 14, itemHaveNum[1] },
            { 15, itemHaveNum[2] },
            { 16, itemHaveNum[3] },
        };

        if (labelTable.ContainsKey(itemId))
        {
            labelTable[itemId].text = NumberDisp.Instance.ConvNumItem(count, itemId);
        }
    }

    /// <summary>
    /// フルムーンの名称設定処理
    /// </summary>
    /// <param name="itemId">アイテムID</param>
    /// <param name="name">名前</param>
    private void SetFullMoonNameLabel(int itemId, string name)
    {
        Dictionary<int, UILabel> labelTable = new Dictionary<int, UILabel>()
        {
            { 13, itemName[0] },
            { 14, itemName[1] },
            { 15, itemName[2] },
            { 16, itemName[3] },
        };

        // Same mapping as the count setter, on the name labels.
        if (labelTable.ContainsKey(itemId))
        {
            labelTable[itemId].text = name;
        }
    }

    /// <summary>
    /// フルムーンの説明文設定処理
    /// </summary>
    /// <param name="itemId">アイテムID</param>
    /// <param name="description">説明文</param>
    private void SetFullMoonDescriptioneLabel(int itemId, string description)
    {
        Dictionary<int, UILabel> labelTable = new Dictionary<int, UILabel>()
        {
            { 13, itemText[0] },
            { 14, itemText[1] },
            { 15, itemText[2] },
            { 16, itemText[3] },
        };

        // Same mapping, on the description labels.
        if (labelTable.ContainsKey(itemId))
        {
            labelTable[itemId].text = description;
        }
    }
}
