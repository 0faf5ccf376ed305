/// <summary>
/// ギルドバトルユーザー現ステータスデータ
/// </summary>
public class uGuildbattleUserStatusData : APIResponseBase
{
	/// <summary>
	/// Current status of one user in a battle, stored as sent by the server.
	/// </summary>
	public int guildbattleUserStatusId;     // int ユーザー現在ステータスID
	public int guildbattleId;               // int ギルバト実行ID
	public int teamId;                      // int チームID
	public int userId;                      // int ユーザーID
	public int point;                       // int そのギルドバトルでのPT(ステータスポイント)
	public int maxPoint;                    // int そのギルドバトルでの最高PT(ステータスポイント)
	public int gauge;                       // int ゲージ量
	public int maxGauge;                    // int ゲージ最大量
	public int guildbattlePoint;            // int ギルドバトルPT（リワード）
	public int position;                    // int 敵味方表示位置
	public int hateValue;                   // int 憎悪値
	public int attribute;                   // int 事項属性
	/// <summary>
	/// Holds the current battle state as a plain int; its values are not decoded here.
	/// </summary>
	public int joinFlg;                     // int 現在の戦況
	public int actionCount;                 // int アクションボーナス
	public int attackCount;                 // int 攻撃回数
	public int defenseCount;                // int 防御回数
	public int backAttackCount;             // int 逆撃回数
	public int supportCount;                // int 応援回数
	public int totalUseBp;                  // int 全体使用BP
	public int totalUseGauge;               // int 全体使用ゲージ量
	public int totalAddPoint;               // int 全体増加ポイント
	public int totalSubPoint;               // int 全体減少ポイント
	public int revengeCount;                // int RevengeCount
	public int bbsWriteCount;               // int BBSで書き込んだ回数
	public string nickname;                 // string ユーザー名
	public int rank;                        // int ユーザーのランク
	public int jobAvatarId;                 // int アバターID
}
