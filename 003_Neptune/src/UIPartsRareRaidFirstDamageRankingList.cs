/*
 * Shows caller-supplied aggregation text on the ranking list label.
 */
using UnityEngine;

public class UIPartsRareRaidFirstDamageRankingList : MonoBehaviour {
	public UILabel m_Label_Aggregate;

	public void SetAggregateLabel( string _str ) {
		m_Label_Aggregate.text = _str;
	}
}
