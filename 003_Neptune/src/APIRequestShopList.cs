using System;
using System.Collections.Generic;
using Shop;

///////////////////////////////////////
/// <summary>
/// ショップ一覧取得API
/// </summary>
///<param name="placeId" usage="optional" type="string">場所ID（バザール、氷河の館）</param>
///<param name="updTime" usage="optional" type="string">更新日時</param>
///<param name="shop" usage="optional" type="string">商品情報</param>
	///<param name="id" usage="optional" type="number">商品ID</param>
    ///<param name="updTime" usage="optional" type="string">商品更新日時</param>
	///<param name="shopTabId" usage="optional" type="number">タブID</param>
	///<param name="itemKindId" usage="optional" type="number">アイテム種類ID</param>
///<param name="result" status="number>0:表示中" usage="optional">商品表示1</param>
///<param name="result" status="number>1:表示中" usage="optional">商品表示2</param>
///<param name="result" status="number>2:表示中" usage="optional">商品表示3</param>
///<param name="result" status="number>3:表示中" usage="optional">商品表示4</param>
public class APIRequestShopList : APIRequestBase
{
	/// <summary>
	/// ショップ種別
	/// <para>1:パック販売</para>
	/// <para>2:アイテム販売</para>
	/// </summary>
	public int shopType;	
	
	/// <summary>
	/// ショップID配列
	/// <para>氷河：1</para>
	/// <para>シグニイッシュ：2</para>
	/// <para>おまけ：3</para>
	/// <para>ACH：4</para>
	/// <para>ドラゴン：5</para>
	/// <para>バザール：6</para>
	/// </summary>
	public List<System.Object> shopIdList;
	
	/// <summary>
	/// リクエスト先URI
	/// </summary>
	public override string activityId {
		get {
			return "SH0001";
		}
	}

	/// <summary>
	/// レスポンスデータ型
	/// </summary>
	public override Type responseType {
		get {
			return typeof( uShopList );
		}
	}

	/// <summary>
	/// ショップ種類を指定
	/// </summary>
	public void SetShopType( uShopList.SHOP_TYPE type ) {
		// The enum value is cast to an int for sending.
		shopType = (int)type;
	}
	
	/// <summary>
	/// リクエストを指定IDに限定
	/// </summary>
	public void SetShopId( uShopList.SHOP_ID id ) {
		// Replaces any earlier list. Only this one id is sent.
		shopIdList = new List<System.Object>();
		shopIdList.Add( (int)id );
	}
	
	/// <summary>
	/// リクエストを指定IDに限定
	/// </summary>
	public void SetShopIdList( List<uShopList.SHOP_ID> list ) {
		// Replaces, not appends. An empty input gives an empty list.
		shopIdList = new List<System.Object>();
		for( int i = 0  ;  i < list.Count  ;i++  ) {
			shopIdList.Add( (int)list[i] );
		}
	}
}
