/// <summary>
/// ゲーム共通の定数
/// </summary>
public static class GameGlobalConstant
{
	/// <summary>
	/// クリスタルで回復するステータス, numbered as the recovery dialogs number AP and BP.
	/// </summary>
	public enum STAR_PIECE_CATEGORY
	{
		RECOVERY_AP = (int)UIDialogPurchaseBulkItems.RECOVERY_STATUS_TYPE.AP,
		RECOVERY_BP = (int)UIDialogPurchaseBulkItems.RECOVERY_STATUS_TYPE.BP,
	}

	public enum SHOP_ID
	{
		SHOP_ID_RECOVERY = (int)uShopList.SHOP_ID.ITEM_SHOP,	// クリスタルショップ
	}
}
