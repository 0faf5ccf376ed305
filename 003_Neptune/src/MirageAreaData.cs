using UnityEngine;
using System;

/// <summary>
/// An area opens under the stated job, avatar and boss conditions, within its time window.
/// </summary>
[Serializable]
public class MirageAreaData : response_BASE
{
	public int				MirageAreaId;
	public int				MirageWorldId;
	public int				Priority;			// 表示順
	public string			Name;				// エリア名
	public string			Description;		// 説明文
	public int				Type;				// エリアタイプ
	public int				OpenJobId;			// 解放条件_ジョブID
	public int				OpenJobAvatarId;	// 解放条件_アバターID
	public int				RaidbossId;			// 解放条件_レイドボスID
	public string			OpenTime;			// 開始時刻
	public string 			CloseTime;			// 終了時刻
	public int				Version;			// バージョン
}
