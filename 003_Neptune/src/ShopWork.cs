/*
 * Holds shop working state on an RsSingleton subclass: an exchange id starting at zero and a
 * product list, both plain read-write properties.
 */
using UnityEngine;

/// <summary>
/// ショップ用作業バッファ
/// </summary>
public class ShopWork : RsSingleton<ShopWork>
{    	
	private	int _shopExchangeId = 0;
	private	uShopListProductList _productList;
	
	public	int ShopExchangeId
	{
		get { return _shopExchangeId; }
		set { _shopExchangeId = value; }
	}	
	
	public	uShopListProductList ProductList
	{
		get { return _productList; }
		set { _productList = value; }
	}	
}
