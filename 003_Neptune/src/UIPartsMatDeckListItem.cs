/*
 * Holds inspector-assigned references for one mat deck list entry: background, current marker,
 * select button, title and set-count labels, and equip toggles, with no logic of its own.
 */
using UnityEngine;

public class UIPartsMatDeckListItem : MonoBehaviour {

    public UICompositeToggle toggleBg;
    public UISprite spriteCurrent;
    public UIButtonTween buttonSelect;
    public UILabel labelMatDeckTitle;
    public UILabel labelMatDeckCurrentSet;
    public UILabel labelMatDeckCurrentMaxSet;
    public UICompositeToggle toggleEquipUpper;
    public UICompositeToggle toggleEquipLabel;
    public UICompositeToggle toggleEquipLower;
}
