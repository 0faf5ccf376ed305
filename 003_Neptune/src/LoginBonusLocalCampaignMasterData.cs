/*
 * Unity asset keeping login bonus campaign rows in a list that is created empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LoginBonusLocalCampaignMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<LoginBonusLocalCampaignData>	list = new List<LoginBonusLocalCampaignData>();
}
