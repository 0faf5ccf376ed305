/*
 * Shows one leaderboard row's placement: SetRankingNo records the number, exposed through ranking,
 * and activates exactly one of five badge objects.
 */
using UnityEngine;

public class UIPartsPVPPointRanking : MonoBehaviour
{
	public GameObject m_Obj_RankDetail_1;

	public GameObject m_Obj_RankDetail_2;

	public GameObject m_Obj_RankDetail_3;

	public GameObject m_Obj_RankDetail_etc;

	public GameObject m_Obj_RankDetail_etc_10000;

	public UILabel m_Label_RankEtc;

	public UILabel m_Label_RankEtc_10000;

	public UILabel m_Label_UserName;

	public UILabel m_Label_RankName;

	public UILabel m_Label_WinCnt;

	public UILabel m_Label_Point;

	public UITexture m_Texture_Avatar;

	private int m_Ranking;

	public int ranking => m_Ranking;

	public void SetRankingNo(int no)
	{
		m_Ranking = no;
		// All five badges are hidden first so that only the one chosen below is visible.
		m_Obj_RankDetail_1.SetActive(false);
		m_Obj_RankDetail_2.SetActive(false);
		m_Obj_RankDetail_3.SetActive(false);
		m_Obj_RankDetail_etc.SetActive(false);
		m_Obj_RankDetail_etc_10000.SetActive(false);
		switch (no)
		{
		case 1:
			m_Obj_RankDetail_1.SetActive(true);
			break;
		case 2:
			m_Obj_RankDetail_2.SetActive(true);
			break;
		case 3:
			m_Obj_RankDetail_3.SetActive(true);
			break;
		default:
			// Places 10 and above use the wide badge with a suffix, so 12 becomes "12位"; places 4
			// to 9, and also 0 or negatives, use the plain badge with the bare number.
			if (no >= 10)
			{
				m_Obj_RankDetail_etc_10000.SetActive(true);
				m_Label_RankEtc_10000.text = no + "位";
			}
			else
			{
				m_Obj_RankDetail_etc.SetActive(true);
				m_Label_RankEtc.text = no.ToString();
			}
			break;
		}
	}
}
