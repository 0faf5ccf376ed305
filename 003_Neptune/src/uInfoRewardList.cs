using MasterDataTable;
using UnityEngine;

/// <summary>
/// お知らせ参照用特典一覧用リストクラス.
/// </summary>
public class uInfoRewardList : APIResponseBase
{
	/// <summary>
	/// 付与報酬ID
	/// </summary>
	public	int	extendRewardId;  
	/// <summary>
	/// 紐付けテーブル
	/// </summary>
	public	string	tableName;  
	/// <summary>
	/// 紐付けテーブルPKカラム
	/// </summary>
	public	string	primaryKey;  
	/// <summary>
	/// 紐付けテーブルPKカラムの値
	/// </summary>
	public	int	primaryId;  
	/// <summary>
	/// 任意他報酬メッセージ
	/// </summary>
	public	string	prizeMessage;  
	/// <summary>
	/// 報酬　アセットカテゴリID
	/// </summary>
	public	int	assetCategoryId;  
	/// <summary>
	/// 報酬　アセットカテゴリID側の値
	/// </summary>
	public	int	assetValue;  
	/// <summary>
	/// 報酬　付与数
	/// </summary>
	public	int	assetNum;  
	/// <summary>
	/// バージョン
	/// </summary>
	public	int	version;  
	/// <summary>
	/// 作成日時
	/// </summary>
	public	string	createTime;  
	/// <summary>
	/// 作成者ID
	/// </summary>
	public	int	createUserId;  
	/// <summary>
	/// 更新日時
	/// </summary>
	public	string	updateTime;  
	/// <summary>
	/// 更新者Id
	/// </summary>
	public	int	updateUserId;  
	/// <summary>
	/// 削除フラグ
	/// </summary>
	public	int	deleteFlg;  

}
