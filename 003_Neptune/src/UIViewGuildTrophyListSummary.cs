/*
 * Holds references to four trophy-count labels and a public teamTrophyCount field that other code
 * can set before calling ApplyParam.
 */
using UnityEngine;

///----------------------------------------------------------------------------
/// <summary>
/// ギルドトロフィー一覧ビュー
/// </summary>
///----------------------------------------------------------------------------
public class UIViewGuildTrophyListSummary : MonoBehaviour
{
	[SerializeField]
	protected UILabel			labelCopperNum;
	[SerializeField]
	protected UILabel			labelSilverNum;
	[SerializeField]
	protected UILabel			labelGoldNum;
	[SerializeField]
	protected UILabel			labelPlatinumNum;

	public int teamTrophyCount = 0;


	public void ApplyParam()
	{
		
	}

}
