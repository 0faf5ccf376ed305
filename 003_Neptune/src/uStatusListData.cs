/// <summary>
/// ギルドバトル ステータスウラすとデーた
/// </summary>
public class uStatusListData : APIResponseBase
{
	/// <summary>
	/// Live state of one user in a running battle, mirrored from the server with no derived values.
	/// </summary>
	public int guildbattleUserStatusId;     // int ユーザー現在ステータスID
	public int guildbattleId;               // int ギルバト実行ID
	public int teamId;                      // int チームID
	public int userId;                      // int ユーザーID
	public int maxHp;                       // int 最大HP
	public int gauge;                       // int 所持GAUGE
	public int maxGauge;                    // int 最大GAUGE
	public int forceAttackRatio;            // int 武力攻撃倍率
	public int magicAttackRatio;            // int 魔力攻撃倍率
	public int forceDefenseRatio;           // int 武力防御倍率
	public int magicDefenseRatio;           // int 魔力防御倍率
	/// <summary>
	/// These two Down ratios are separate from the defense ratios above, whatever their comments
	/// say.
	/// </summary>
	public int forceDefenseDownRatio;       // int 武力防御倍率
	public int magicDefenseDownRatio;       // int 魔力防御倍率
	/// <summary>
	/// Flag fields hold 0 or a nonzero value; this file does not test them.
	/// </summary>
	public int nextAttackZeroFlg;           // int 次攻撃を無効にするかどうかのフラグ
	public int nextComboUp;                 // int 次コンボ数を変化のみ
	public int attackRatioSkillId;          // int 攻撃倍率変化スキルID
	public int defenseRatioSkillId;         // int 防御倍率変化スキルID
	public int defenseDownRatioSkillId;     // int 防御倍率変化スキルID
	public int nextAttackZeroSkillId;       // int 次攻撃無効フラグスキルID
	public int guildbattlePoint;            // int ギルバトポイント
	public int position;                    // int 敵味方表示位置
	public int hateValue;                   // int 憎悪値
	public int baitoreFlg;                  // int みがわりスキル実行設定フラグ
	public int helpWantFlg;                 // int 応援依頼設定フラグ
	public int autoRecoveryCount;           // int 自動回復回数
	public int attribute;                   // int 属性
	public int joinFlg;                     // int 参加フラグ
	public int flashViewFlg;                // int フラッシュでの表示許可フラグ
	public string nickname;                 // string ユーザー名
	public int rank;                        // int ユーザーランク
	/// <summary>
	/// Nested user record; may be null if the response omits it.
	/// </summary>
	public uUserData userData;              // uUserData ユーザーしょうさい
	public int point;                       // int そのギルドバトルでのPT(ステータスポイント)
	public int maxPoint;                    // int そのギルドバトルでの最高PT(ステータスポイント)
}
