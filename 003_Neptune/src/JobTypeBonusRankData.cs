using UnityEngine;
using System;

/*--------------------------------
概要：
	ボーナス適応UBボーナスの基礎値を設定する

使用時：
	ランクボーナス＝（最大値-最小値）*（現在習得数/目標習得数）　＋　最小値

仕様：
	・因子の数が増えた場合に、ランクの追加が必要
	・該当する職業グループの全アバターへ共通で適応される
--------------------------------*/
[Serializable]
public class JobTypeBonusRankData : response_BASE
{
	/// <summary>
	/// Rank thresholds per job; AvatarCnt is the upper count for each rank.
	/// </summary>
	public int		JobTypeBonusRankId;			// ID
	public int		JobId;						// 職業ID
	public int		AvatarCnt;					// 職業別AV数の最大値
	public int		JobBonusRank;				// 職業ボーナス_ランク
}
