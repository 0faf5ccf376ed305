/*
 * Row linking a RaidbossId to a QuestAreaId, with a Sort order and a Lot value.
 */
using UnityEngine;
using System;

[Serializable]
public class MirageRaidbossData : response_BASE
{
	public int		MirageRaidbossId;
	public int		RaidbossId;
	public int		QuestAreaId;
	public int		Sort;
	public int		Lot;
}
