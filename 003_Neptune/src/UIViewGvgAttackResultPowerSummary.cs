/*
 * Fills a GvG attack result panel with a power breakdown. SetData writes the total and each bonus
 * into labels, then builds one ability-effect row per ability entry and one card-skill row per
 * deck entry under two tables. SetLayout stretches the two background sprites to fit the row
 * counts, and SetWin toggles the per-line win markers. The methods share only the serialized
 * references, so the caller passes matching counts to SetLayout. Its heights add to the current
 * size, so each extra call grows them again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// GvG戦闘結果パワー内訳表示
/// </summary>
public class UIViewGvgAttackResultPowerSummary : MonoBehaviour
{
	[SerializeField, Header("Power Values")]
	private UILabel Label_TotalPower;
	[SerializeField]
	private UILabel Label_BasePower;
	[SerializeField]
	private UILabel Label_TypeBonus;
	[SerializeField]
	private UILabel Label_OtherBonus;
	[SerializeField]
	private UILabel Label_MaterialBonus;
	[SerializeField]
	private UILabel Label_AbilityBonus;
	[SerializeField]
	private UILabel Label_SkillBonus;

	[SerializeField, Header("Win Object")]
	private GameObject Obj_TotalWin;
	[SerializeField]
	private GameObject Obj_BaseWin;
	[SerializeField]
	private GameObject Obj_TypeWin;
	[SerializeField]
	private GameObject Obj_OtherWin;
	[SerializeField]
	private GameObject Obj_MaterialWin;
	[SerializeField]
	private GameObject Obj_AbilityWin;
	[SerializeField]
	private GameObject Obj_SkillWin;

	[SerializeField, Header("Ability")]
	UITable Table_Abilitys;
	[SerializeField]
	UILabel Label_AbilityEmpty;
	[SerializeField]
	UISprite Sprite_AbilitysBg;

	[SerializeField, Header("Card Skill")]
	UITable Table_Skills;
	[SerializeField]
	UILabel Label_SkillEmpty;
	[SerializeField]
	UISprite Sprite_SkillsBg;

	/// <summary>
	/// パワー内訳セット
	/// </summary>
	/// <param name="_values">攻撃結果</param>
	/// <param name="_deck">攻撃デッキデータ</param>
	public void SetData( uRaidbossAttackResultValues _values , List<uBattleDeckData> _deck , List<APISocketCallbackGvGBattleAbilityEffect> _abilities )
	{
		// A null result skips every power label and leaves its previous text, but the ability and
		// skill sections below still run.
		if( _values != null )
		{
			if( Label_TotalPower )
			{
				// The total uses the plain "#,0" group format, so 1234567 becomes "1,234,567"; the
				// bonus lines below add a plus sign, e.g. "+12,345".
				Label_TotalPower.text = _values.total.ToString( "#,0" );
			}

			if( Label_BasePower )
			{
				Label_BasePower.text = string.Format( "+{0:#,0}" , _values.Base );
			}

			if( Label_TypeBonus )
			{
				Label_TypeBonus.text = string.Format( "+{0:#,0}" , _values.jobLevelBonus );
			}
		
			if( Label_OtherBonus )
			{
				Label_OtherBonus.text = string.Format( "+{0:#,0}" , _values.otherBonus );
			}

			if( Label_MaterialBonus )
			{
				Label_MaterialBonus.text = string.Format( "+{0:#,0}" , _values.passiveBonus );
			}

			if( Label_AbilityBonus )
			{
				Label_AbilityBonus.text = string.Format( "+{0:#,0}" , _values.abilityBonus );
			}

			if( Label_SkillBonus )
			{
				Label_SkillBonus.text = string.Format( "+{0:#,0}" , _values.skillBonus );
			}
		}

		// A null ability list leaves the table and the empty label untouched; an empty list adds
		// no rows but shows the empty label.
		if( _abilities != null )
		{
			int cnt = 0;
			foreach( APISocketCallbackGvGBattleAbilityEffect abilityData in _abilities )
			{
				UIPartsGVGAttackResultAbilityEffect obj = RsGUIManager.CreateUI<UIPartsGVGAttackResultAbilityEffect>( "UIPartsGVGAttackResultAbilityEffect2" , Table_Abilitys.gameObject , true );
				// The second argument is false only for the first row (cnt is 0) and true for
				// every later row.
				obj.SetData( abilityData , cnt > 0 );
				cnt++;
			}
			
			if( Label_AbilityEmpty )
			{
				Label_AbilityEmpty.gameObject.SetActive( _abilities.Count == 0 );
			}

			Table_Abilitys.Reposition();
		}

		if( _deck != null )
		{
			int cnt = 0;
			foreach( uBattleDeckData deckData in _deck )
			{
				UIPartsGVGAttackResultCardSkill obj = RsGUIManager.CreateUI<UIPartsGVGAttackResultCardSkill>( "UIPartsGVGAttackResultCardSkill2" , Table_Skills.gameObject , true );
				obj.SetData( deckData , cnt > 0 );
				cnt++;
			}

			if( Label_SkillEmpty )
			{
				Label_SkillEmpty.gameObject.SetActive( _deck.Count == 0 );
			}

			Table_Skills.Reposition();
		}
	}

	public void SetLayout( int _abilityCnt , int _skillCnt )
	{
		if( _abilityCnt > 1 )
		{
			// Each row past the first adds 56 units, so 3 abilities add 112 to the height; a count
			// of 0 or 1 leaves it unchanged.
			Sprite_AbilitysBg.height += 56 * ( _abilityCnt - 1 );
		}

		if( _skillCnt > 1 )
		{
			Sprite_SkillsBg.height += 56 * ( _skillCnt - 1 );
		}

		// 表示を新しい子要素サイズに反映
		UILayoutOrder.AdjustLayout( gameObject );
	}

	public void SetWin( bool _totalWin , bool _baseWin , bool _typeWin , bool _otherWin , bool _materialWin , bool _abilityWin , bool _skillWin )
	{
		// These markers are used without null checks, so each of the seven objects must be
		// assigned.
		Obj_TotalWin.SetActive( _totalWin );
		Obj_BaseWin.SetActive( _baseWin );
		Obj_TypeWin.SetActive( _typeWin );
		Obj_OtherWin.SetActive( _otherWin );
		Obj_MaterialWin.SetActive( _materialWin );
		Obj_AbilityWin.SetActive( _abilityWin );
		Obj_SkillWin.SetActive( _skillWin );
	}
}
