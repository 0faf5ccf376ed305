/*
 * Per-egg points row keyed to EggId, carrying a Point value, a Win condition number and a Rate.
 */
using UnityEngine;
using System;

[Serializable]
public class MetalRushEggPointData : response_BASE
{
	public int				EggPointId;				//! 卵毎のポイント固有ID
	public int				EggId;				//! 卵固有ID
	public int				Point;				//! 獲得ポイント
	public int				Win;				//! 特定条件
	public int				Rate;				//! 確率
}
