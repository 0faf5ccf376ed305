/*
 * Unity asset that stores the store purchase price rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[System.Serializable]
public class ShopPurchaseMasterData : ScriptableObject
{
	[SerializeField]
	public List<ShopPurchaseData> list = new List<ShopPurchaseData>();
}
