using System.Collections.Generic;
using UnityEngine;


///////////////////////////////////////
/// <summary>
/// レイドボスのパラメーター一覧データ
/// </summary>
public class uRaidbossDetailList : APIResponseBase {
	public List<uRaidbossDetail> raidbossList;
	
	public  override void PostProc( string activityId )
	{		
		// Replaces any earlier detail list. Readers get the latest call only.
		masterDataManager.Instance.RaidbossDetail = this;
	 }
};

/// <summary>
/// レイドボスのパラメーターデータ
/// </summary>
public class uRaidbossDetail : APIResponseBase {
	public int raidbossId;						// レイドボスId
	/// <summary>
	/// A list of area codes held in one string, as the example shows.
	/// </summary>
	public string appearsCode;					// エリア出現コード ["AQ1001-3001z","EH1001-1001"]
	public uRaidbossAreaDetail area;			// エリア詳細データ
};

/// <summary>
/// レイドボスに対して設定されている、エリアの詳細データ
/// </summary>
public class uRaidbossAreaDetail : APIResponseBase {
    /// <summary>
	/// 名称
	/// </summary>
	public string name;
};
