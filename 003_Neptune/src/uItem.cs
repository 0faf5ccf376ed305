/*
 * Item API requests for listing, dividing, recovering and orb exchange. Item recovery passes its
 * item id and count through the shared masterDataManager.Parameter: the request's PreProc sets
 * them and the response's PostProc reads them back. PostProc then updates the local item count and
 * the recovered stat.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// アイテムリスト
/// API : 040001
/// </summary>
public class APIRequestItemList : APIRequestBase
{
	public override string activityId { get { return "040001"; } }
	public override System.Type responseType { get { return typeof( uUserItemList ); } }
}

/// <summary>
/// アイテム分解
/// API : 040101
/// </summary>
public class APIRequestItemDivide : APIRequestBase
{
	public override string activityId { get { return ActivityId; } }
	/// <summary>
	/// Static, so the id can be read from the type without an instance; the override returns the
	/// same value.
	/// </summary>
	public static string ActivityId { get { return "040101"; } }
	public override System.Type responseType { get { return typeof( uRewardList ); } }

	public List<object> useItemList;
}




/// <summary>
/// 限界まで回復
/// API : 040201
/// </summary>
public class APIRequestItemRecovery : APIRequestBase
{
	public override string activityId { get { return "040201"; } }
	public override System.Type responseType { get { return typeof( APIResponseItemRecovery ); } }
	public int itemId;  // 使用するアイテムId
	public int itemNum; // 使用するアイテムの数

	// リクエスト
	public override void PreProc()
	{
		masterDataManager.Parameter = new APIAccessParameter();
		masterDataManager.Parameter.m_nItemId = this.itemId;
		masterDataManager.Parameter.m_nItemNum = this.itemNum;
	}
}
/// <summary>
/// 限界まで回復結果
/// API : 040201
/// </summary>
public class APIResponseItemRecovery : APIResponseBase
{
	public bool staminaFull;									// 限界まで回復判定

	// レスポンス
	public override void PostProc( string activityId )
	{
		APIAccessParameter parameter = masterDataManager.Parameter;
		uUserItemListData userItem = masterDataManager.Instance.GetUserItem( parameter.m_nItemId );			// 使用したアイテム
		ItemData itemData = masterDataManager.Instance.GetItemData( userItem.itemId );						// 使用したアイテムデータ
		// Only recovery items are applied locally. itemLife drops by the used count, so 5 minus 2
		// leaves 3. An AP item then sets stamina to staminaMax, and a BP item sets BpRecoveryTime
		// to now.
		if ( itemData.ItemCategory == ItemData.eItemCategory.RECOVERY )
		{
			userItem.itemLife -= parameter.m_nItemNum;	// アイテムの数を再更新
			if ( itemData.EffectTarget == (int)UIDialogPurchaseBulkItems.RECOVERY_STATUS_TYPE.AP )
			{
				masterDataManager.Instance.UserStatus.playerInfo.stamina = masterDataManager.Instance.UserStatus.playerInfo.staminaMax;	// スタミナを最大値に設定
			}
			else if ( itemData.EffectTarget == (int)UIDialogPurchaseBulkItems.RECOVERY_STATUS_TYPE.BP )
			{
				masterDataManager.Instance.UserStatus.playerInfo.BpRecoveryTime = System.DateTime.Now;	// BP回復完了時間を変更
			}
		}
	}
}

/// <summary>
/// オーブ交換情報取得
/// API : 040301
/// </summary>
public class APIRequestItemOrbExchangeInfo : APIRequestBase
{
	public override string activityId { get { return "040301"; } }
	public override System.Type responseType { get { return typeof( uOrbExchangeInfo ); } }
}

/// <summary>
/// オーブ交換
/// API : 040302
/// </summary>
public class APIRequestItemOrbExchange : APIRequestBase
{
	public int saveNum;
	public override string activityId { get { return "040302"; } }
	public override System.Type responseType { get { return typeof( uOrbExchange ); } }
}
