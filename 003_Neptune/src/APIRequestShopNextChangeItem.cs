using System;
using UnityEngine;
using Shop;

///////////////////////////////////////
/// <summary>
/// 次回更新取得API
/// </summary>
public class APIRequestShopNextChangeItem : APIRequestBase
{
	/// <summary>
	/// ショップID
	/// <para>　ハートショップ：G1001</para>
	/// <para>　シグニイッシュ：G2001</para>
	/// <para>　おまけ一般：1001</para>
	/// <para>　おまけACH：2001</para>
	/// <para>　おまけドラゴン：3001</para>
	/// <para>　バザール（さかな：BZ1001</para>
	/// <para>　バザール（食べ物）：BZ2001</para>
	/// <para>　バザール（道具）：BZ3001</para>
	/// <para>　バザール（服）：BZ4001</para>
	/// <para>　バザール（その他）：BZ5001</para>
	/// <para>　パックショップ：RM1001</para>
	/// </summary>
	public int shopId;

	/// <summary>
	/// リクエスト先URI
	/// </summary>
	public override string activityId {
		get {
			return "SH0501";
		}
	}
	
	/// <summary>
	/// レスポンスデータ型
	/// </summary>
	public override Type responseType {
		get {
			return typeof( uNextChangeItem );
		}
	}
}
