/*
 * Holds inspector-assigned references for one league row variant; UIPartsPVPLeagueListItem reads
 * them from whichever variant it activates.
 */
using UnityEngine;

public class UIPartsPVPLeagueListItemComponent : MonoBehaviour
{
	public UILabel Label_FixedNumber;

	public UILabel Label_LeagueName;

	public UILabel Label_LeagueNameRookie;

	public UILabel Label_PointNumber;

	public GameObject Obj_LeagueNameEntaku;

	public UICompositeToggle Toggle_Rookie;
}
