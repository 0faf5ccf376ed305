using MasterDataTable;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// インフォメーション一覧情報クラス.
/// </summary>
public class uInfoListData : APIResponseBase
{
	/// <summary>
	/// インフォメーションID.
	/// </summary>
	public int informationId;  
	/// <summary>
	/// お知らせタイトル.
	/// </summary>
	public	string	title;  
	/// <summary>
	/// お知らせ本文.
	/// </summary>
	public	string	listBody;  
	/// <summary>
	/// お知らせ一覧用画像URL.
	/// </summary>
	public	string	listImagePath;  
	/// <summary>
	/// プライベートフラグ.
	/// </summary>
	public	int	privateFlg;  
	/// <summary>
	/// 重要フラグ.
	/// </summary>
	public	int	displayImportantFlg;  
	/// <summary>
	/// 過去インストールフラグ.
	/// </summary>
	public	int	displayPastInstallFlg;  
	/// <summary>
	/// OSタイプ.
	/// </summary>
	public	int	displayOsType;  
	/// <summary>
	/// 表示箇所ビットマップ.
	/// </summary>
	public	int	displayPlaceBit;  
	/// <summary>
	/// 表示優先度.
	/// </summary>
	public	int	displayPriority;  
	/// <summary>
	/// カテゴリタイプ.
	/// </summary>
	public	int	categoryType;  
	/// <summary>
	/// HTML使用フラグ.
	/// </summary>
	public	int	viewHtmlFlg;  
	/// <summary>
	/// 遷移先HTMLコード.
	/// </summary>
	public	string	viewHtmlCode;  
	/// <summary>
	/// HTMLファイルパス.
	/// </summary>
	public	string	viewHtmlPath;  
	/// <summary>
	/// バージョン.
	/// </summary>
	public	int	version;  
	/// <summary>
	/// 作成日時.
	/// </summary>
	public	string	createTime;  
	/// <summary>
	/// 作成者ID.
	/// </summary>
	public	int	createUserId;  
	/// <summary>
	/// 更新日時.
	/// </summary>
	public	string	updateTime;  
	/// <summary>
	/// 更新者ID.
	/// </summary>
	public	int	updateUserId;  
	/// <summary>
	/// 削除フラグ.
	/// </summary>
	public	int	deleteFlg;  
	/// <summary>
	/// 既読フラグ.
	/// </summary>
	public	int	watchedFlg;  
	/// <summary>
	/// 受け取り済みフラグ.
	/// </summary>
	public	int	receivedRewardFlg;  
	/// <summary>
	/// 強制非表示フラグ.
	/// </summary>
	public	int forceNotDisplayFlg;
	/// <summary>
	/// 強制非実行フラグ.
	/// </summary>
	public	int forceNotExecFlg;
	/// <summary>
	/// 表示開始時間.
	/// </summary>
	public string	displayStartTime;  
	/// <summary>
	/// 表示終了時間.
	/// </summary>
	public	string	displayEndTime;  
	/// <summary>
	/// 実行開始時間.
	/// </summary>
	public	string	execStartTime;  
	/// <summary>
	/// 実行終了時間.
	/// </summary>
	public	string	execEndTime;	
	/// <summary>
	/// 特典リスト.
	/// </summary>
	public	List<uInfoRewardList>	rewardList;  
}
