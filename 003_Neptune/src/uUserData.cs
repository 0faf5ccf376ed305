using System;

/// <summary>
/// GVGユーザー関係基礎データ
/// </summary>
public class uUserData : APIResponseBase
{
	/// <summary>
	/// General account data sent with battle status; this class only holds values.
	/// </summary>
	public int userId;              // int ユーザーID
	public string uuid;             // string UUID
	public string guid;             // string GUID
	public int userCode;            // int ユーザコード
	public string nickname;         // string ユーザ名
	public int countryCode;         // int 国コード
	public int registerStatus;      // int 登録状態
	/// <summary>
	/// Times are strings and are not parsed here.
	/// </summary>
	public string createTime;       // DateTime 登録時間
	public int createUserId;        // int 登録作成したUserID
	public int createActivityId;    // int 登録作成した時のアクティビティID
	public string updateTime;       // DateTime 更新時間
	public int updateUserId;        // int 変更したUserID
	public int updateActivityId;    // int 変更したAcivtyID
	public int deleteFlg;           // int 削除フラグ
	public int userStatusId;        // int ユーザーステータスID
	public int level;               // int Level
	public int exp;                 // int Exp
	public int money;               // int money
	public int friendPoint;         // int フレンドポイント
	public int staminaMax;          // int 最大スタミナ
	public int cardMaxCount;        // int 最大カード数
	public int attackDeckMaxCost;   // int 攻撃最大コスト
	public int defenseDeckMaxCost;  // int 防衛最大コスト
	public int selectDeckNum;       // int 選択中のデッキ番号
	public int friendMaxCount;      // int 機能最大フレンド数
	public int gamePlayTime;        // int 累計プレイ時間
	public int commandAbilityNum;   // int 現在のコマンドアビリティ数
	public int supportAbilityNum;   // int 現在のサポート能力値
}
