/// <summary>
/// Holds one row of the constants table. unityValue is the column that uDataBaseUnityConst.PostProc
/// parses; the other columns describe, key and version the row.
/// </summary>
public class uDataBaseUnityConstData : APIResponseBase
{
	public int unityConstId = 0;
	public string unityKey = null;						 // キー
	public string unityValue = null;					 // 値
	public string primaryKey = null;					 // キー名
	public string description = null;					 // 説明
	public int version = 0;								 // マスターバージョン
	public string createTime = null;					 // 生成時間
	public int createUserId = 0;						 // 生成ユーザ
	public string updateTime = null;					 // 更新時間
	public int updateUserId = 0;						 // 更新ユーザ
	public bool deleteFlg = false;						 // 削除フラグ
	public string beforeManifest = null;
}
