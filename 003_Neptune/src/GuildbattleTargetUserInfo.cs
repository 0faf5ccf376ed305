using System;

/// <summary>
/// ギルバトの対象者ユーザー情報
/// </summary>
[Serializable]
public class GuildbattleTargetUserInfo : APIResponseBase
{
	/// <summary>
	/// level is a string unlike the other numeric fields.
	/// </summary>
	public string userName;	// ユーザー名
	public string guildName;	// ギルド名
	public string level;	// ジョブレベル
	public int medalNum;	// MVP総得点
	public int attack;	// 攻撃ダメージ
	public int oneAttackMedalNum;	// 一撃での貢献度（最大）
	public int actionNum;	// アクションボーナス
	public int supportNum;	// サポート
	public int attackedNum;	// 被ダメージ
	public int medalRank;	// MVP総得点のランク
	public int oneAttackMedalRank;	// 一撃での貢献度（最大）のランク
	public int actionRank;	// アクションボーナスのランク
	public int supportRank;	// サポートのランク
	/// <summary>
	/// Ranks for each stat as sent by the server; nothing is derived.
	/// </summary>
	public int lossRank;	// 被ダメージ順位
}
