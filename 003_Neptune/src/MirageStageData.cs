/*
 * Stage row under a MirageAreaId with a display priority, a name, a description, a type and a
 * PrerequisiteStageId.
 */
using UnityEngine;
using System;

[Serializable]
public class MirageStageData : response_BASE
{
	public int				MirageStageId;
	public int				MirageAreaId;
	public int				Priority;			// 表示順
	public string			Name;				// エリア名
	public string			Description;		// 説明文
	public int				Type;				// ステージタイプ
	public int				PrerequisiteStageId;
}
