/*
 * Card summary whose CardId setter shows a no-skill message and a zero max level when SkillLv is
 * -1.
 */
using UnityEngine;

public class UIViewCardGetSummary : UIViewCardSummary
{
	public override int CardId
	{
		get
		{
			return base.CardId;
		}
		set
		{
			// Reassigning the same id re-applies the parameters before the base setter runs.
			if( CardId == value ) ApplyParam();

			base.CardId = value;

			if( SkillLv == -1 )
			{
				if ( labelName != null ) labelName.text = "スキルがありません";
				if ( textMeshProName != null ) textMeshProName.text = "スキルがありません";
				this.labelSkillLvMax.text = 0.ToString();
			}
		}
	}


	public UIViewCardGetSummary()
	{
	}
}
