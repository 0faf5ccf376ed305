/*
 * Shows the orb count, a held item count and a rare-monster toggle, all refreshed only when
 * ApplyParam is called.
 */
using UnityEngine;

public class UIViewMonsterSubjugationSummary : MonoBehaviour {

	[SerializeField] protected UICompactToggle	toggleOrb = null;
	[SerializeField] protected UILabel			labelOrbNum = null;
	[SerializeField] protected UILabel			labelHaveItemNum = null;
	[SerializeField] protected UICompactToggle	toggleRareMonster = null;
	[SerializeField] protected UILabel			labelRareMonsterOpenTime = null;

	/// <summary>
	/// The user item id looked up for the orb display.
	/// </summary>
	private int orbId = 10;

	public void ApplyParam()
	{
		if( toggleOrb )
		{
			uUserItemListData item = masterDataManager.Instance.GetUserItem(orbId);
			// The toggle is active only when the item exists with a positive count. Otherwise the
			// count label is cleared.
			toggleOrb.actived = ((item != null) && (0 < item.itemLife));
			labelOrbNum.text = toggleOrb.actived ? item.itemLife.ToString() : string.Empty;
		}
		if( labelHaveItemNum )
		{
			uUserItemListData item = masterDataManager.Instance.GetUserItem(33);
			// "#,0" groups thousands, so 12345 shows as "12,345". A missing item shows 0.
			labelHaveItemNum.text = string.Format( "{0:#,0}", (item != null) ? item.itemLife : 0 );
		}
		if( toggleRareMonster )
		{
			// Random.Range with int bounds excludes the upper bound, so this is active with a 50%
			// chance, rerolled on each call.
			toggleRareMonster.actived = (Random.Range(0,2) == 0) ? true : false;
			labelRareMonsterOpenTime.text = "12/24 00:00〜";
		}
	}
}
