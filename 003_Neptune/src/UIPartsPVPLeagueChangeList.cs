/*
 * Holds the labels and texture of one league change row; it has no logic.
 */
using UnityEngine;

public class UIPartsPVPLeagueChangeList : MonoBehaviour
{
	public UILabel m_Label_RankName;
	public UILabel m_Label_RankBefore;
	public UILabel m_Label_RankAfter;
	public UITexture m_Texture_Rank;
}
