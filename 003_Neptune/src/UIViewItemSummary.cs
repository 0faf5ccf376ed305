/*
 * Displays an item's name, description, owned count, effect value and icons, resolved either from
 * a user item id or from a master item id. Setting ItemId or UserItemId to a new value, or setting
 * ItemNum, reruns ApplyParam, which looks up master and user data and refreshes each assigned
 * label and texture. OwnedNum updates only the owned-count label. Subclasses read _ownedNum, which
 * ApplyParam resets from the user's data.
 */
using UnityEngine;

public class UIViewItemSummary : MonoBehaviour
{
	public enum ItemIds {
		fullmoon = 5,
		orihalcon = 4,
		flekinium = 4
	}
	
	public UITexture textureIcon;
	public UITexture textureImage;
	public UILabel labelName;
	[SerializeField]
	private UILabel labelItemNameAndNum;
	[SerializeField]
	private UILabel labelDescription;
	[SerializeField]
	private UILabel labelOwnedNum;
	[SerializeField]
	private UILabel labelOwnedNumAddText;
	public UILabel labelItemValue;

	// 追加文面表示用
	private int effectValue;

	//ブロードキャストアイテム数
	private int m_itemNum;

	/// <summary>
	/// Prefers labelName's text, falls back to the name-and-count label, and returns an empty
	/// string when neither is assigned.
	/// </summary>
	public string BindItemName
	{
		get{
			if( labelName != null )
			{
				return labelName.text;
			}

			if( labelItemNameAndNum != null )
			{
				return labelItemNameAndNum.text;
			}
			return string.Empty;
		}
	}

	[SerializeField]
	private int _itemId = -1;
	public int ItemId
	{
		get
		{
			return _itemId;
		}
		set
		{
			if( _itemId != value )
			{
				_itemId = value;
				ApplyParam();
			}
		}
	}

	[SerializeField]
	private int _userItemId = -1;
	public int UserItemId
	{
		get
		{
			return _userItemId;
		}
		set
		{
			if( _userItemId != value )
			{
				_userItemId = value;
				ApplyParam();
			}
		}
	}

	protected int _ownedNum = -1;

	public int OwnedNum
	{
		get
		{
			return _ownedNum;
		}
		set
		{
			if( _ownedNum != value )
			{
				_ownedNum = value;
				LogHelper.Log( "[TEST:r]" + _ownedNum  );

				if( labelOwnedNum ){

					// ItemId stays -1 until it is set or resolved; while it is -1, the count is
					// shown without item-specific formatting.
					if( ItemId != -1 ){
						labelOwnedNum.text = NumberDisp.Instance.ConvNumItem (value, ItemId);
					}else{
						labelOwnedNum.text = value.ToString();
					}
				}
			}
		}
	}

	public int EffectValue
	{
		get {
			return effectValue;
		}
		set{
			effectValue = value;
		}
	}

	public int ItemNum
	{
		get {
			return m_itemNum;
		}
		set
		{
			m_itemNum = value;
            ApplyParam();
		}
	}

	public void ApplyParam()
	{
		ItemData itemData = null;
		uUserItemListData userItemData = null;
		
		// A positive UserItemId takes priority. Its record supplies the item id, which is written
		// straight to _itemId so the ItemId setter does not rerun this method.
		if (UserItemId > 0) {
			userItemData  = masterDataManager.Instance.GetUserItemByUserItemId (UserItemId);
			itemData = masterDataManager.Instance.GetItemData (userItemData.itemId);
			_itemId = userItemData.itemId;

		} else if( _itemId > 0 ) {
			userItemData = masterDataManager.Instance.GetUserItem (_itemId);
			itemData = masterDataManager.Instance.GetItemData (_itemId);
		} else {
			// Neither id is positive, so _itemId becomes 0, no data is found and the method
			// returns below.
			_itemId = 0;
		}

		if (itemData == null) {
			return;
		}


		// Overwrites any OwnedNum set earlier with the user's itemLife, or with 0 when the user
		// has none.
		_ownedNum = ( userItemData == null ) ? 0 : userItemData.itemLife;
		effectValue = itemData.EffectValue;
		// アイテム名
		if( labelName ){
			labelName.text = itemData.ItemTitle;
		}
		// アイテム名と個数(ブロードキャスト用)
		if(labelItemNameAndNum != null) {
			string name = itemData.ItemTitle;

		    // 2以上ならアイテム名にx個付与
			if(m_itemNum > 1)
			{
				// For example, a count of 3 turns "Name" into "Namex3".
				name += "x" + m_itemNum;
			}
			labelItemNameAndNum.text = name;
		}
		// アイテム説明
		if( labelDescription ){
			labelDescription.text = itemData.ItemDescription;
		}
		// 所持数
		if( labelOwnedNum ){
			if (_ownedNum == -1 && userItemData != null) {
				_ownedNum = userItemData.itemLife;
				labelOwnedNum.text = NumberDisp.Instance.ConvNumItem(userItemData.itemLife, userItemData.itemId);
			} else if (_itemId != 0) {
				labelOwnedNum.text = NumberDisp.Instance.ConvNumItem(_ownedNum, _itemId);
			} else {
				labelOwnedNum.text = string.Format ("{0}", _ownedNum);
			}
		}
		// 所持数追加文
		if( labelOwnedNumAddText ){
			if (_ownedNum == -1 && userItemData != null) {
				_ownedNum = userItemData.itemLife;
				labelOwnedNumAddText.text = "所持 " + NumberDisp.Instance.ConvNumItem(_ownedNum, userItemData.itemId);
			}
			if (userItemData != null) {
				labelOwnedNumAddText.text = "所持 " + NumberDisp.Instance.ConvNumItem(_ownedNum, userItemData.itemId);
			} else {
				labelOwnedNumAddText.text = "所持 " + string.Format ("{0}", _ownedNum);
			}
		}
		// アイテム価格
		if( labelItemValue ){
			// EffectValue is formatted with N0, which groups thousands and shows no decimals in
			// the current culture.
			labelItemValue.text = itemData.EffectValue.ToString( "N0" );
		}
		// アイコン
		if( textureIcon != null ){
			// Icons load asynchronously, and the texture is set when the callback fires.
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync( _itemId , delegate(Texture2D x){
				textureIcon.mainTexture = x;
			});
		}
		// 大きいアイコン
		if( textureImage != null ){
			RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync( _itemId , delegate(Material x){
				textureImage.material = x;
			});
		}
	}
}
