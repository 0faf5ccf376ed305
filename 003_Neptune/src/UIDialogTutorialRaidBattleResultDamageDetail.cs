/*
 * Fills the raid damage breakdown from the user's merged deck values and lists one skill row per
 * card whose skill activated. It then fits the scroll view to its content.
 */
using System.Collections.Generic;
using System.Collections;
using TMPro;
using UnityEngine;

public class UIDialogTutorialRaidBattleResultDamageDetail : UIDialog
{
	[SerializeField]
	private TextMeshPro TMPro_TotalPower;

	[SerializeField]
	private UILabel Label_PowerBase;

	[SerializeField]
	private UILabel Label_PowerTypePlus;

	[SerializeField]
	private UILabel Label_WeakPlus;

	[SerializeField]
	private UILabel Label_PowerOtherPlus;

	[SerializeField]
	private UILabel Label_ChainPlus;

	[SerializeField]
	private UILabel Label_PowerSkillPlus;

	[SerializeField]
	private UILabel Label_NoSkill;

	[SerializeField]
	private UIScrollView Scroll_All;

	[SerializeField]
	private UITable Table_All;

	[SerializeField]
	private UITable Table_CardSkill;

	[SerializeField]
	private UISprite Sprite_TableBg;

	public UIDialogTutorialRaidBattleResultDamageDetail()
	{
	}

	protected override IEnumerator Init()
	{
		uRaidbossAttackResultDamageData _resultDeck = masterDataManager.Instance.UserRaidbossAttack.battleResult.userDeck;
		uRaidbossAttackResultValues _mergeValues = _resultDeck.mergeValues;
		this.TMPro_TotalPower.text = _mergeValues.total.ToString("#,0");
		// The format has positive, negative and zero sections, so 1234 shows "+1,234", -50 shows
		// "-50" and 0 shows "0".
		this.Label_PowerBase.text = _mergeValues.Base.ToString("+#,0;-#,0;0");
		this.Label_PowerTypePlus.text = _mergeValues.jobLevelBonus.ToString("+#,0;-#,0;0");
		this.Label_WeakPlus.text = _mergeValues.weakBonus.ToString("+#,0;-#,0;0");
		this.Label_PowerOtherPlus.text = _mergeValues.otherBonus.ToString("+#,0;-#,0;0");
		this.Label_ChainPlus.text = _mergeValues.chainBonus.ToString("+#,0;-#,0;0");
		this.Label_PowerSkillPlus.text = _mergeValues.skillBonus.ToString("+#,0;-#,0;0");
		// With no skill executions only the no-skill label shows and no rows are created.
		if (_resultDeck.SkillExecCount > 0)
		{
			this.Label_NoSkill.gameObject.SetActive(false);
			// FindAll keeps deck order, so rows follow the order of cards in mergeDeck.
			List<uBattleDeckData> _cards = _resultDeck.mergeDeck.FindAll((uBattleDeckData x) => x.skillActivateFlg);
			foreach (uBattleDeckData _card in _cards)
			{
				UIPartsGVGAttackResultCardSkill _parts = RsGUIManager.CreateUI<UIPartsGVGAttackResultCardSkill>("UIPartsGVGAttackResultCardSkill", this.Table_CardSkill.gameObject, true);
				_parts.SetData(_card, false);
			}
			this.Table_CardSkill.Reposition();
			// The background grows by 60 units per listed card, so 3 cards give a height of 180.
			this.Sprite_TableBg.height = 60 * _cards.Count;
		}
		else
		{
			this.Label_NoSkill.gameObject.SetActive(true);
		}
		this.Table_All.Reposition();
		// When the content is shorter than the view, the clip rect is shrunk to the content
		// height, keeping its offset and width.
		if (this.Scroll_All.bounds.size.y < this.Scroll_All.panel.GetViewSize().y)
		{
			this.Scroll_All.panel.SetRect(this.Scroll_All.panel.clipOffset.x, this.Scroll_All.panel.clipOffset.y, this.Scroll_All.panel.GetViewSize().x, this.Scroll_All.bounds.size.y);
		}
		// The scroll position is reset only after any resize, so it is measured against the final
		// rect.
		this.Scroll_All.ResetPosition();
		yield break;
	}
}
