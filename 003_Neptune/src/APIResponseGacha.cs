/*
 * Holds the list of gacha themes on sale, and PostProc stores the whole response on
 * masterDataManager.Instance.GachaThemeList. Each theme carries schedule strings, display and
 * execution flags, and a list of price conditions; the first condition is exposed as Condition.
 * Clone copies a theme field by field and clones each condition, so the copy's condition list and
 * its entries can be changed without touching the original.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGacha : APIResponseBase 
{
	// レスポンスから参照
    /// <summary>販売期間中のガチャテーマIDと開催情報リスト</summary>
	public List<APIResponseGachaTheme> themeList = new List<APIResponseGachaTheme>();
	
	// 共通
	/// <summary>
	/// レスポンスを受け取った後の処理
	/// </summary>
	/// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.GachaThemeList = this;
	}
}

public class APIResponseGachaTheme : APIResponseBase 
{
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
	/// <summary>ガチャテーマ名</summary>
	public string	name;
	/// <summary>延長可能な開始終了日時ID</summary>
	public int extendStartEndTimeId;
	/// <summary>見せかけの仕様原本の管理テーブル名</summary>
	public string tableName;
	public string primaryKey;	
	public int primaryId;
	/// <summary>開催開始日時</summary>
	public string	displayStartTime;
	/// <summary>開催終了時に</summary>
	public string	displayEndTime;
	/// <summary>ガチャ実行開始日時</summary>
	public string	execStartTime;
	/// <summary>ガチャ実行終了日時</summary>
	public string	execEndTime;
	/// <summary>必ず表示しない</summary>
	public int		forceNotDisplayFlg;
	/// <summary>必ず実行しない</summary>
	public int		forceNotExecFlg;
	/// <summary>表示優先度</summary>
	public int		displayPriority;
    /// <summary>実行条件リスト</summary>
	public List<APIResponseGachaCondition> condition;
	/// <summary>
	/// Returns the first condition, or null when the list is null or empty, so callers must check
	/// for null.
	/// </summary>
	public APIResponseGachaCondition Condition
	{
		get
		{
			if(this.condition == null || this.condition.Count == 0)return null;
			return this.condition[0];
		}
	}
	
	/// <summary>
	/// The copy always gets a condition list, which is empty when this theme's list is null; each
	/// entry is a new object made by APIResponseGachaCondition.Clone.
	/// </summary>
	public APIResponseGachaTheme Clone()
	{
		APIResponseGachaTheme v = new APIResponseGachaTheme();
		v.gachaThemeId = this.gachaThemeId;
		v.name = this.name;
		v.extendStartEndTimeId = this.extendStartEndTimeId;
		v.tableName = this.tableName;
		v.primaryKey = this.primaryKey;
		v.primaryId = this.primaryId;
		v.displayStartTime = this.displayStartTime;
		v.displayEndTime = this.displayEndTime;
		v.execStartTime = this.execStartTime;
		v.execEndTime = this.execEndTime;
		v.forceNotDisplayFlg = this.forceNotDisplayFlg;
		v.forceNotExecFlg = this.forceNotExecFlg;
		v.displayPriority = this.displayPriority;
		if (v.condition == null) v.condition = new List<APIResponseGachaCondition>();
		if (this.condition != null)
		{
			foreach(APIResponseGachaCondition c in this.condition)
			{
				v.condition.Add(c.Clone());
			}
		}
		return v;
	}

	/// <summary>このテーマのマスターデータ (null when the master has no such theme)</summary>
	public GachaThemeData GachaThemeData
	{
		// The master data is looked up again on every read and is not cached.
		get { return masterDataManager.Instance.GetGachaThemeData(gachaThemeId); }
	}
}

public class APIResponseGachaCondition : APIResponseBase 
{
	// 通貨種別
	public int priceType;
	// 価格
	public int assetValue;
	public int playCount;
	public int upperNum;
	
	/// <summary>
	/// Copies all four fields into a new condition object.
	/// </summary>
	public APIResponseGachaCondition Clone()
	{
		return new APIResponseGachaCondition()
		{
			priceType = this.priceType,
			assetValue = this.assetValue,
			playCount = this.playCount,
			upperNum = this.upperNum
		};
	}
}
