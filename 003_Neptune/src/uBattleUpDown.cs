/// <summary>
/// Holds attack and defense raise and lower values, each split into attribute data and card type
/// data, and looks one value up for an animation skill index. GetAnimSkillValue first picks the up
/// or down group, then the attack or defense pair, then maps the index: 0 to 3 read the attribute
/// object and 4 to 7 read the card type object. Any other direction, kind or index, or a pair with
/// either side null, yields 0.
/// </summary>
public class uBattleUpDown : APIResponseBase
{
	public enum eKind
	{
		None,
		Attack,
		Defense
	}

	public enum eUpDown
	{
		None,
		Up,
		Down
	}

	/// <summary>
	/// The order matters: the int passed to GetAnimSkillValue is cast straight to this enum, so
	/// Fire is 0 and Mechanic is 7.
	/// </summary>
	public enum eAnimSkillNum
	{
		Fire,
		Ice,
		Thunder,
		Shine,
		Soldier,
		Gale,
		Wizard,
		Mechanic
	}

	public uBattleUpDownAttributeData attributeAttackUp;
	public uBattleUpDownAttributeData attributeDefenseUp;
	public uBattleUpDownCardTypeData cardTypeAttackUp;
	public uBattleUpDownCardTypeData cardTypeDefenseUp;
	public uBattleUpDownAttributeData attributeAttackDown;
	public uBattleUpDownAttributeData attributeDefenseDown;
	public uBattleUpDownCardTypeData cardTypeAttackDown;
	public uBattleUpDownCardTypeData cardTypeDefenseDown;

	/// <summary>
	/// Example: Up, Attack and 5 cast to Gale and return cardTypeAttackUp.gale, while Down, Defense
	/// and 1 return attributeDefenseDown.ice.
	/// </summary>
	public int GetAnimSkillValue(uBattleUpDown.eUpDown upDown, uBattleUpDown.eKind kind, int animSkillNumInt)
	{
		// The cast does no range check; an int such as 8 or -1 matches no case and falls through
		// to the final 0.
		uBattleUpDown.eAnimSkillNum eAnimSkillNum = (uBattleUpDown.eAnimSkillNum)animSkillNumInt;
		if (upDown == uBattleUpDown.eUpDown.Up)
		{
			if (kind == uBattleUpDown.eKind.Attack)
			{
				// Both objects of the pair must be present even though each index reads only one
				// of them; if either is null, the lookup returns 0.
				if (this.attributeAttackUp != null && this.cardTypeAttackUp != null)
				{
					switch (eAnimSkillNum)
					{
					case uBattleUpDown.eAnimSkillNum.Fire:
						return this.attributeAttackUp.fire;
					case uBattleUpDown.eAnimSkillNum.Ice:
						return this.attributeAttackUp.ice;
					case uBattleUpDown.eAnimSkillNum.Thunder:
						return this.attributeAttackUp.thunder;
					case uBattleUpDown.eAnimSkillNum.Shine:
						return this.attributeAttackUp.shine;
					case uBattleUpDown.eAnimSkillNum.Soldier:
						return this.cardTypeAttackUp.soldier;
					case uBattleUpDown.eAnimSkillNum.Gale:
						return this.cardTypeAttackUp.gale;
					case uBattleUpDown.eAnimSkillNum.Wizard:
						return this.cardTypeAttackUp.wizard;
					case uBattleUpDown.eAnimSkillNum.Mechanic:
						return this.cardTypeAttackUp.mechanic;
					}
				}
			}
			else if (kind == uBattleUpDown.eKind.Defense && this.attributeDefenseUp != null && this.cardTypeDefenseUp != null)
			{
				// The defense branch repeats the attack mapping with the defense-up pair, under
				// the same rule that both objects must be non-null.
				switch (eAnimSkillNum)
				{
				case uBattleUpDown.eAnimSkillNum.Fire:
					return this.attributeDefenseUp.fire;
				case uBattleUpDown.eAnimSkillNum.Ice:
					return this.attributeDefenseUp.ice;
				case uBattleUpDown.eAnimSkillNum.Thunder:
					return this.attributeDefenseUp.thunder;
				case uBattleUpDown.eAnimSkillNum.Shine:
					return this.attributeDefenseUp.shine;
				case uBattleUpDown.eAnimSkillNum.Soldier:
					return this.cardTypeDefenseUp.soldier;
				case uBattleUpDown.eAnimSkillNum.Gale:
					return this.cardTypeDefenseUp.gale;
				case uBattleUpDown.eAnimSkillNum.Wizard:
					return this.cardTypeDefenseUp.wizard;
				case uBattleUpDown.eAnimSkillNum.Mechanic:
					return this.cardTypeDefenseUp.mechanic;
				}
			}
		}
		else if (upDown == uBattleUpDown.eUpDown.Down)
		{
			// The Down branches repeat the Up mapping using the attack-down and defense-down
			// pairs.
			if (kind == uBattleUpDown.eKind.Attack)
			{
				if (this.attributeAttackDown != null && this.cardTypeAttackDown != null)
				{
					switch (eAnimSkillNum)
					{
					case uBattleUpDown.eAnimSkillNum.Fire:
						return this.attributeAttackDown.fire;
					case uBattleUpDown.eAnimSkillNum.Ice:
						return this.attributeAttackDown.ice;
					case uBattleUpDown.eAnimSkillNum.Thunder:
						return this.attributeAttackDown.thunder;
					case uBattleUpDown.eAnimSkillNum.Shine:
						return this.attributeAttackDown.shine;
					case uBattleUpDown.eAnimSkillNum.Soldier:
						return this.cardTypeAttackDown.soldier;
					case uBattleUpDown.eAnimSkillNum.Gale:
						return this.cardTypeAttackDown.gale;
					case uBattleUpDown.eAnimSkillNum.Wizard:
						return this.cardTypeAttackDown.wizard;
					case uBattleUpDown.eAnimSkillNum.Mechanic:
						return this.cardTypeAttackDown.mechanic;
					}
				}
			}
			else if (kind == uBattleUpDown.eKind.Defense && this.attributeDefenseDown != null && this.cardTypeDefenseDown != null)
			{
				switch (eAnimSkillNum)
				{
				case uBattleUpDown.eAnimSkillNum.Fire:
					return this.attributeDefenseDown.fire;
				case uBattleUpDown.eAnimSkillNum.Ice:
					return this.attributeDefenseDown.ice;
				case uBattleUpDown.eAnimSkillNum.Thunder:
					return this.attributeDefenseDown.thunder;
				case uBattleUpDown.eAnimSkillNum.Shine:
					return this.attributeDefenseDown.shine;
				case uBattleUpDown.eAnimSkillNum.Soldier:
					return this.cardTypeDefenseDown.soldier;
				case uBattleUpDown.eAnimSkillNum.Gale:
					return this.cardTypeDefenseDown.gale;
				case uBattleUpDown.eAnimSkillNum.Wizard:
					return this.cardTypeDefenseDown.wizard;
				case uBattleUpDown.eAnimSkillNum.Mechanic:
					return this.cardTypeDefenseDown.mechanic;
				}
			}
		}
		// Reached for eUpDown.None, eKind.None, a missing pair or an out-of-range index, so a real
		// zero value and a miss look the same to callers.
		return 0;
	}
}
