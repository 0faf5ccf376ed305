/*
 * Shows one day's entry in a points breakdown by writing the given day, rank and point strings
 * straight into their labels.
 */
using UnityEngine;

public class UIPartsPVPPtDetails : MonoBehaviour
{
	public enum eDayType
	{
		NOW,
		PREV,
		EMPTY
	}

	public UILabel m_Day;

	public UILabel m_Rank;

	public UILabel m_Point;

	public UILabel m_Pt;

	public GameObject m_BGNowDay;

	public GameObject m_BGPrevDay;

	public GameObject m_BGEmptyDay;

	public void SetData(string day, string rank, string point, eDayType dayType)
	{
		m_Day.text = day;
		m_Rank.text = rank;
		m_Point.text = point;
	}
}
