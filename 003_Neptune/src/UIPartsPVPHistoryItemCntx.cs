/*
 * Picks which of three history row layouts to show for one battle: the league row when
 * isRankUpBattle is 0, otherwise the offence or defence rank-up row depending on isAttackHistory.
 * It switches the composite toggle to the matching index and copies isAttackHistory into the
 * chosen child before booting it, so the flag must be set on this object first.
 */
using UnityEngine;

public class UIPartsPVPHistoryItemCntx : MonoBehaviour
{
	/// <summary>
	/// Member order is the toggle index: LEAGUE is 0, RAISE_OFFENCE is 1 and RAISE_DEFENCE is 2.
	/// </summary>
	private enum TOGGLE_TYPE
	{
		LEAGUE,
		RAISE_OFFENCE,
		RAISE_DEFENCE
	}

	[SerializeField]
	private UICompositeToggle toggleParts;

	[SerializeField]
	private UIPartsPVPHistoryItemLeague partsLeague;

	[SerializeField]
	private UIPartsPVPHistoryItemRaiseOffence partsRaiseOffence;

	[SerializeField]
	private UIPartsPVPHistoryItemRaiseDefence partsRaiseDefence;

	[HideInInspector]
	public bool isAttackHistory = true;

	private void SetToggle(TOGGLE_TYPE type)
	{
		if ((bool)toggleParts)
		{
			toggleParts.indexValue = (int)type;
		}
	}

	public void Boot(uBattleTowerBattle data)
	{
		// A null battle leaves the toggle and all children untouched.
		if (data != null)
		{
			if (data.isRankUpBattle == 0)
			{
				BootAsLeague(data);
			}
			else if (isAttackHistory)
			{
				BootAsRaiseOffence(data);
			}
			else
			{
				BootAsRaiseDefence(data);
			}
		}
	}

	private void BootAsLeague(uBattleTowerBattle data)
	{
		SetToggle(TOGGLE_TYPE.LEAGUE);
		if ((bool)partsLeague)
		{
			partsLeague.isAttackHistory = isAttackHistory;
			partsLeague.Boot(data);
		}
	}

	private void BootAsRaiseOffence(uBattleTowerBattle data)
	{
		SetToggle(TOGGLE_TYPE.RAISE_OFFENCE);
		if ((bool)partsRaiseOffence)
		{
			partsRaiseOffence.isAttackHistory = isAttackHistory;
			partsRaiseOffence.Boot(data);
		}
	}

	private void BootAsRaiseDefence(uBattleTowerBattle data)
	{
		SetToggle(TOGGLE_TYPE.RAISE_DEFENCE);
		if ((bool)partsRaiseDefence)
		{
			partsRaiseDefence.isAttackHistory = isAttackHistory;
			partsRaiseDefence.Boot(data);
		}
	}
}
