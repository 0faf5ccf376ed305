using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// ギルド設定取得
/// </summary>
public class uTeamStore : APIResponseBase
{
	/// <summary>
	/// Categories of purchasable store items.
	/// </summary>
	public enum ePurchasableType
	{
		None = 0,
		Role = 1,
		Member = 2,
		Special = 3,
	}
	
	/// <summary> ショップ表示（購入済みアイテムリスト）：false, エラー表示や作成初画面：true </summary>
	public int isShowOnly = 0;
	
	/// <summary>
	/// Each list may be null when the response omits it.
	/// </summary>
	public List<uTeamStorePurchasableMemberData> purchasableMemberList = null;
	
	public List<uTeamStorePurchasableRoleData> purchasableRoleList = null;
	
	public List<uTeamStorePurchasableEffectData> purchasableEffectList = null;
	
	/// <summary>
	///  アプリ内データを更新（上書き）
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Replaces the cached store data.
		masterDataManager.Instance.UserTeamStore = this;
	}
}

/// <summary>
/// ギルドメンバー店舗用情報
/// </summary>
public class uTeamStorePurchasableMemberData : APIResponseBase
{
	/// <summary>id	ギルドメンバーマスター</summary>
	public int id = 0;

	/// <summary> グレードによって値段が異なる, 購入済み時は0 </summary>
	public int price = 0;

	/// <summary> 購入済みならtrue </summary>
	public bool isHaveFlg = false;

	/// <summary> true:ロック中 </summary>
	public bool lockFlg = false;
}

/// <summary> ギルド役職用情報 </summary>
public class uTeamStorePurchasableRoleData : APIResponseBase
{
	/// <summary> id	役職マスターID </summary>
	public int id = 0;
	/// <summary> グレードによって値段が異なる, 購入済み時は0 </summary>
	public int price = 0;
	/// <summary> 購入済みならtrue </summary>
	public bool isHaveFlg = false;
}


/// <summary> ギルド効果用情報 </summary>
public class uTeamStorePurchasableEffectData : APIResponseBase
{
	/// <summary> id	ギルド効果ID </summary>
	public int id = 0;
	/// <summary> グレードによって値段が異なる, 購入済み時は0 </summary>
	public int price = 0;
	/// <summary> true:ロック中 </summary>
	public bool lockFlg = false;
}
