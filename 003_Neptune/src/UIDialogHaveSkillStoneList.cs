/*
 * Shows, for each of the three skill stone item IDs, the owned count, the name, the description
 * and the icon. Init walks the IDs in a fixed order, and each ID goes to slot 0, 1 or 2 of the
 * widget lists. The three label helpers map an ID to its slot, while the texture slot comes from a
 * running index. Each icon load is awaited before the next ID is handled, and only then does the
 * canvas enter. OnShown plays the fade-in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 所持スキル石一覧
/// </summary>
public class UIDialogHaveSkillStoneList : UIDialog 
{
	//-----------------------------------------------------
	// Properties.
	//-----------------------------------------------------
	[SerializeField] private UICanvasWidgetBase canvasAnim;
	/// <summary>
	/// Each list needs at least three entries, with slots 0, 1 and 2 matching the RR, SR and SSR
	/// IDs.
	/// </summary>
	[SerializeField] private List<UITexture>	itemTexture;		//!< アイテム画像
	[SerializeField] private List<UILabel>	    itemName;		    //!< アイテム名
	[SerializeField] private List<UILabel>		itemHaveNum;		//!< 所持数
	[SerializeField] private List<UILabel>		itemText;		    //!< スキル石効果テキスト
	//-----------------------------------------------------
	// Functions.
	//-----------------------------------------------------
	
    /// <summary>
    /// ステータス初期化.
    /// </summary>
	protected override IEnumerator Init()
	{
		// 所持数更新.
        int[] skillstoneItemIdArray = {
            ItemData.ID_SKILLSTONE_RR,
            ItemData.ID_SKILLSTONE_SR,
            ItemData.ID_SKILLSTONE_SSR
        };
        // Slot into itemTexture for the current ID; it advances in step with the foreach.
        int _idx = 0;
        ItemData __itemData = null;
        foreach( int itemId in skillstoneItemIdArray )
        {
		    uUserItemListData data = masterDataManager.Instance.GetUserItem(itemId);
            // An ID with no user item record shows a count of zero.
            SetSkillStoneCountLabel( itemId, data == null ? 0 : data.itemLife );
            // 名称更新.
            __itemData = masterDataManager.Instance.GetItemData( itemId );
            SetSkillStoneNameLabel( itemId, __itemData == null ? string.Empty : __itemData.ItemTitle );
            // 説明文更新.
            SetSkillStoneDescriptioneLabel( itemId, __itemData == null ? string.Empty : __itemData.ItemDescription );
            // テクスチャ更新.
            AssetSupport.LoadAsync(
                itemTexture[_idx], 
                masterDataManager.eAssetCategory.ITEM, 
                itemId, 
                (Texture2D x) => { itemTexture[_idx].mainTexture = x; }, null
            );
            while( itemTexture[_idx].mainTexture == null ) yield return null;
            // The load callback captures _idx itself, not a copy of its value. Incrementing it
            // only after the wait above makes the callback write into the slot for this ID and not
            // a later one.
            _idx++;
        }
		yield return null;
		canvasAnim.CanvasIn();
		// イン演出.
		yield return null;
	}
	
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe( this, StartInitAnim() );
	}

	/// <summary>
	/// 初期アニメ.
	/// </summary>
	/// <returns></returns>
	IEnumerator StartInitAnim()
	{
        yield return RsUtil.StartCoroutineSafe( this, canvasAnim.FadeIn( false ) );
		yield return new WaitForSeconds(0.4f);
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

    private void SetSkillStoneCountLabel( int itemId, int count )
    {
        // The ID-to-label map is built again on every call. An ID outside the three keys leaves
        // every label unchanged.
        Dictionary<int, UILabel> __labels = new Dictionary<int, UILabel>()
        {
            { ItemData.ID_SKILLSTONE_RR, itemHaveNum[0] },
            { ItemData.ID_SKILLSTONE_SR, itemHaveNum[1] },
            { ItemData.ID_SKILLSTONE_SSR, itemHaveNum[2] },
        };
        if( __labels.ContainsKey( itemId ) )
            __labels[ itemId ].text = NumberDisp.Instance.ConvNumItem( count, itemId );
    }

    /// <summary>
    /// Same mapping as the count helper, but into the name labels; an ID that isn't mapped is
    /// ignored.
    /// </summary>
    private void SetSkillStoneNameLabel( int itemId, string name )
    {
        Dictionary<int, UILabel> __labels = new Dictionary<int, UILabel>()
        {
            { ItemData.ID_SKILLSTONE_RR, itemName[0] },
            { ItemData.ID_SKILLSTONE_SR, itemName[1] },
            { ItemData.ID_SKILLSTONE_SSR, itemName[2] },
        };

        if( __labels.ContainsKey( itemId ) )
            __labels[ itemId ].text = name;
    }

    /// <summary>
    /// Same mapping again, into the description labels.
    /// </summary>
    private void SetSkillStoneDescriptioneLabel( int itemId, string description )
    {
        Dictionary<int, UILabel> __labels = new Dictionary<int, UILabel>()
        {
            { ItemData.ID_SKILLSTONE_RR, itemText[0] },
            { ItemData.ID_SKILLSTONE_SR, itemText[1] },
            { ItemData.ID_SKILLSTONE_SSR, itemText[2] },
        };

        if( __labels.ContainsKey( itemId ) )
            __labels[ itemId ].text = description;
    }

}
