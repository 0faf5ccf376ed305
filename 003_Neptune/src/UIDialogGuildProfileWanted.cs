/*
 * Guild recruiting profile dialog whose Init ends at once, holding a summary view and recruit
 * data.
 */
using System.Collections;
using UnityEngine;
using husk.Assets_02.Scripts.ui;

public class UIDialogGuildProfileWanted : UIDialog
{

	
	public UIViewGuildCommonSummary viewGuildCommonSummary;
	
	uTeamRecruitData	teamRecruitData					= null;

	protected override IEnumerator Init()
	{
		yield break;
	}
}
