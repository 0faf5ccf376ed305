using UnityEngine;
using JsonFx.Json;

#region 実際にDLするデータ構造
public class uUserFirstAction : APIResponseBase
{
	/// <summary>
	/// Values after NONE are implicit, running from 1 for SUBJUGATION_JOIN to 7 for BIRTHDAY_INPUT.
	/// </summary>
	public enum eFirstTimeActionType{
		NONE = 0,
		SUBJUGATION_JOIN, // 討伐クエストの自薦
		EXCALIBUR_GET,     // エクスカリバー獲得
		DAMOCLES_GET, // ダモクレスを獲得
		MEDALPARK_VISIT, // メダパニグランドパーク女王の初回訪問
		GUILDBATTLE_JOIN, // ギルド戦参加
		CRYSTAL_BUY, // クリスタル購入
		BIRTHDAY_INPUT, // 誕生日を入力
	}

	public int result{ get; set;}

	/// <summary>
	/// Stores the response in masterDataManager.
	/// </summary>
	public override void PostProc (string activityId)
	{
        masterDataManager.Instance.UserFirstAction = this;	
	}
}
#endregion
