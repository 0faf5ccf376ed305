/*
 * Holds labels and an icon for one decomposition result row; only the item name is driven by code,
 * through its property.
 */
using UnityEngine;

public class UIPartsDecompoGenItemList : MonoBehaviour
{
	public UILabel labelItemNameValue;

	public UILabel labelBeforeValue;

	public UILabel labelAfterValue;

	public UILabel labelAfterValueDiff;

	public UITexture textureIcon;

	private string _itemNameValue;
	public string ItemNameValue
	{
		get
		{
			return _itemNameValue;
		}
		set
		{
			// The value is kept even without a label, so the getter still returns it.
			_itemNameValue = value;
			if (labelItemNameValue)
			{
				labelItemNameValue.text = _itemNameValue;
			}
		}
	}
}
