using UnityEngine;
using System;

/*--------------------------------
概要：
	アバターから得られるボーナス基礎値を設定する

使用時：
	ランクボーナス＝（最大値-最小値）*（現在習得数/目標習得数）　＋　最小値
	アバターボーナス＝ランクボーナス　+　ちりつもボーナス（仮）

仕様：
	・該当する職業グループの全アバターへ共通で適応される
	・特化アバター布などのボーナスは存在未定
--------------------------------*/
[Serializable]
public class JobTypeBonusData : response_BASE
{
	public int		JobTypeBonusId;			// ID
	public int		JobBonusRank;			// 職業ボーナス_ランク
	public int		Rare;					// Rare値
	/// <summary>
	/// Bonus per avatar acquired, in bonusRate units.
	/// </summary>
	public int		BonusValue;				// 1習得あたりのボーナス量
}
