/*
 * Unity asset holding the guild-event resource rows in a list that starts empty rather than null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GvgLocalEventResourcesMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<GvgLocalEventResourcesData>	list = new List<GvgLocalEventResourcesData>();
}
