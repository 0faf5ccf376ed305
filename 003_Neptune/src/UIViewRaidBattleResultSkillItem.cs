/*
 * Holds a raid attack record behind a property whose setter stores it and then calls ApplyParam.
 * It is wired to a total-damage label, a table and a single card item view.
 */
using UnityEngine;

public class UIViewRaidBattleResultSkillItem : MonoBehaviour
{
	[SerializeField]
	private UILabel labelSkillAllDamage;
	[SerializeField]
	private UITable uiTable;
	[SerializeField]
	private UIViewRaidBattleResultSkillActiveItem viewSkillActiveItem;
	public int AllSkillDamage;

	// ------------------------------------------------------------
	uRaidbossAttack m_RaidAttackData;
	public uRaidbossAttack RaidAttackData
	{
		get
		{
			return m_RaidAttackData;
		}
		
		set
		{
			m_RaidAttackData = value;
			
			ApplyParam();
		}
	}
	
	// ------------------------------------------------------------
	void ApplyParam()
	{
	}
}
