/*
 * Shows a rare raid points dialog, filling three optional labels once at init from the rare raid
 * data in masterDataManager.Instance.UserRaidbossAttack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogRareRaidPtRanking : UIDialog
{
	[SerializeField]
	public UILabel Label_PlusRaidPoint;
	[SerializeField]
	public UILabel Label_RaidPointRanking;
	[SerializeField]
	public UILabel Label_RaidPoint;

	protected override IEnumerator Init()
	{
		uRaidbossAttackResultRareRaidData rareRaidData = masterDataManager.Instance.UserRaidbossAttack.rareRaidData;

		// A label left unassigned is skipped, so any subset can be wired.
		if (Label_PlusRaidPoint != null)
		{
			// 獲得レイドポイント
			int plusRaidPoint = rareRaidData.raidPointAttack + rareRaidData.raidPointDefeat;
			// The format groups thousands with no decimals, e.g. 1234567 shows as 1,234,567 under
			// a comma-grouping culture.
			Label_PlusRaidPoint.text = string.Format("{0:#,0}", plusRaidPoint);
		}
		
		if (Label_RaidPointRanking != null)
		{
			Label_RaidPointRanking.text = string.Format("{0:#,0}", rareRaidData.raidPointRanking);
		}
		
		if (Label_RaidPoint != null)
		{
			Label_RaidPoint.text = string.Format("{0:#,0}", rareRaidData.raidPointTotal);
		}
		
		// Nothing is awaited, so the coroutine ends right after setting the labels.
		yield break;
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
