/*
 * Row pairing OpenJobId with MasterJobId under a JobRelationId; DumpLog simply defers to
 * response_BASE.
 */
using UnityEngine;
using System;

[Serializable]
public class JobRelationData : response_BASE
{
	public int	JobRelationId;
	public int	OpenJobId;		// 解放ジョブID
	public int	MasterJobId;	// マスター条件ジョブID
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
