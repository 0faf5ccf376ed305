/*
 * Holds the icon, name label and count label for one gained item.
 */
using UnityEngine;

public class UIPartsMineGetItem : MonoBehaviour
{
	public int tgtAssetValue;
	public int rewardNum;


	public UILabel labelIconName;

	public UITexture texIcon;

	public UILabel labelItemNum;
}
