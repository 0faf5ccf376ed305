/*
 * Fills eight battle record labels with fixed literal strings when the component starts.
 * ApplyParam is private and is called only from Start, so the text is set once and never changes
 * afterwards. Each label is written only when it is assigned.
 */
using UnityEngine;

public class UIViewGuildBattleRecordSummary : MonoBehaviour
{
	[SerializeField]
	protected	UILabel		labelOwnedGP;
	[SerializeField]
	protected	UILabel		labelTotalResult;
	[SerializeField]
	protected	UILabel		labelRanking;
	[SerializeField]
	protected	UILabel		labelRankingPt;
	[SerializeField]
	protected	UILabel		labelRagnarok;
	[SerializeField]
	protected	UILabel		labelMedalNum;
	[SerializeField]
	protected	UILabel		labelSelection;
	[SerializeField]
	protected	UILabel		labelTeam;


	void ApplyParam()
	{
		LogHelper.Log("UIViewGuildBattleRecordSummary ApplyParam");

		// The values are string literals, e.g. the ranking label always reads "120位", and they are
		// not taken from any record.
		if( labelOwnedGP )     labelOwnedGP.text     = "98000";
		if( labelTotalResult ) labelTotalResult.text = "9999勝120敗20分";
		if( labelRanking )     labelRanking.text     = "120位";
		if( labelRankingPt )   labelRankingPt.text   = "127";
		if( labelRagnarok )    labelRagnarok.text    = "5840位";
		if( labelMedalNum )    labelMedalNum.text    = "120";
		if( labelSelection )   labelSelection.text   = "7915位";
		if( labelTeam )        labelTeam.text        = "第４部隊";
	}

	// Use this for initialization
	void	Start()
	{
		ApplyParam();
	}
	
	// Update is called once per frame
	void	Update()
	{
	}
}
