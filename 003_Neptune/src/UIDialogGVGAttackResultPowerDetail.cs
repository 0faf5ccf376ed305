/*
 * Builds the deck power breakdown dialog for a guild battle attack. After SetData stores the
 * attack, Init reads the deck values of the first battle result. It shows the total with digit
 * grouping and each bonus with a sign. It then lists power-related effects from the attacker's own
 * ability and material lists, and the cards whose skill activated. Last, it fits the scroll panel
 * to the content. Unlike the point and assist dialogs, Init here never reads the shared GvgStatus,
 * and it fails only when deck values are absent. OnShown fades in the canvas that Init entered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Network;

/// <summary>
/// Power 詳細ダイアログ.
/// </summary>
public class UIDialogGVGAttackResultPowerDetail : UIDialog
{

    public UIDialogGVGAttackResult.MODE Mode;

    private APISocketCallbackGvGAttack _attack;

    public uGuildbattleHistoryDetail TeamResult;

    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    private UIScrollView Scroll_All;

    [SerializeField]
    private UITable Table_All;


    [SerializeField]
    private TMPro.TextMeshPro TMPro_TotalPower;

    [SerializeField]
    private UILabel Label_PowerBase;

    [SerializeField]
    private UILabel Label_PowerTypePlus;

    [SerializeField]
    private UILabel Label_PowerOtherPlus;

    [SerializeField]
    private UILabel Label_PowerMaterialPlus;

    [SerializeField]
    private UILabel Label_PowerAbilityPlus;

    [SerializeField]
    private UILabel Label_PowerSkillPlus;

    [SerializeField]
    private UILabel Label_NoAbility;

    [SerializeField]
    private UITable Table_Ability;

    [SerializeField]
    private UISprite Sprite_AbilityBg;

    [SerializeField]
    private UILabel Label_NoSkill;

    [SerializeField]
    private UITable Table_CardSkill;

    [SerializeField]
    private UISprite Sprite_TableBg;


    /// <summary>
    /// データ設定.
    /// </summary>
    /// <param name="_attack">攻撃データ</param>
    public void SetData(APISocketCallbackGvGAttack _attack)
    {
        this._attack = _attack;
    }


    protected override IEnumerator Init()
    {
        // Put at the start so OnShown's FadeIn works on an entered canvas, even though Init may
        // stop with InitFailed below.
        canvas.CanvasIn();


        // Requires a non-empty battleResult. With no deck values, InitFailed runs before any label
        // is written.
        APISocketCallbackGvGBattleAttackResult _mainResult = _attack.result.battleResult[0];

        if (_mainResult.userDeckValues == null)
        {
            InitFailed();
            yield break;
        }

        // Groups digits, so 12345 shows as "12,345" under a comma-grouping culture.
        TMPro_TotalPower.text = _mainResult.userDeckValues.total.ToString("#,0");

        // Signed and grouped: 1500 → "+1,500", -20 → "-20", 0 → "0". The type row shows
        // jobLevelBonus and the material row shows passiveBonus.
        Label_PowerBase.text = _mainResult.userDeckValues.Base.ToString("+#,0;-#,0;0");
        Label_PowerTypePlus.text = _mainResult.userDeckValues.jobLevelBonus.ToString("+#,0;-#,0;0");
        Label_PowerOtherPlus.text = _mainResult.userDeckValues.otherBonus.ToString("+#,0;-#,0;0");
        Label_PowerMaterialPlus.text = _mainResult.userDeckValues.passiveBonus.ToString("+#,0;-#,0;0");
        Label_PowerAbilityPlus.text = _mainResult.userDeckValues.abilityBonus.ToString("+#,0;-#,0;0");
        Label_PowerSkillPlus.text = _mainResult.userDeckValues.skillBonus.ToString("+#,0;-#,0;0");


        // Only the attacker's own ability and material effects are used, with no opponent lists.
        // Each is kept when master data marks its type IsRelatedPower.
        List<APISocketCallbackGvGBattleAbilityEffect> _abilityList = new List<APISocketCallbackGvGBattleAbilityEffect>();

        if (_attack.result.abilityEffectList != null)
        {
            foreach (APISocketCallbackGvGBattleAbilityEffect _effect in _attack.result.abilityEffectList)
            {
                AbilityEffectData _effectData = masterDataManager.Instance.GetAbilityEffectData(_effect.effectType);
                if (_effectData != null && _effectData.IsRelatedPower)
                {
                    _abilityList.Add(_effect);
                }
            }
        }

        if (_attack.result.materialEffectList != null)
        {
            foreach (APISocketCallbackGvGBattleAbilityEffect _effect in _attack.result.materialEffectList)
            {
                AbilityEffectData _effectData = masterDataManager.Instance.GetAbilityEffectData(_effect.effectType);
                if (_effectData != null && _effectData.IsRelatedPower)
                {
                    _abilityList.Add(_effect);
                }
            }
        }

        if (_abilityList != null && _abilityList.Count > 0)
        {
            Label_NoAbility.gameObject.SetActive(false);

            foreach (APISocketCallbackGvGBattleAbilityEffect _effect in _abilityList)
            {
                // Both kinds of effect go into Table_Ability, using the power variant of the row
                // prefab.
                UIPartsGVGAttackResultAbilityEffect _parts = RsGUIManager.CreateUI<UIPartsGVGAttackResultAbilityEffect>(
                        "UIPartsGVGAttackResultAbilityEffectPower", Table_Ability.gameObject, true);

                _parts.SetData(_effect, false);
            }
            Table_Ability.Reposition();
            // 60 units per row, so 2 effects give 120.
            Sprite_AbilityBg.height = 60 * _abilityList.Count;
        }
        else
        {
            Label_NoAbility.gameObject.SetActive(true);
        }

        // The count only decides which section shows. The rows come from cards flagged
        // skillActivateFlg, so a positive count with no flagged cards leaves an empty, zero-height
        // table and NoSkill stays hidden.
        if (_mainResult.SkillExecCount > 0)
        {
            Label_NoSkill.gameObject.SetActive(false);
            List<uBattleDeckData> _cards = _mainResult.userDeck.FindAll(x => x.skillActivateFlg == true);

            foreach (uBattleDeckData _card in _cards)
            {
                UIPartsGVGAttackResultCardSkill _parts = RsGUIManager.CreateUI<UIPartsGVGAttackResultCardSkill>(
                        "UIPartsGVGAttackResultCardSkill", Table_CardSkill.gameObject, true);

                _parts.SetData(_card, false);
            }
            Table_CardSkill.Reposition();
            // 60 units per activated card.
            Sprite_TableBg.height = 60 * _cards.Count;
        }
        else
        {
            Label_NoSkill.gameObject.SetActive(true);
        }



        Table_All.Reposition();
		
		// When the content is shorter than the viewport, the clip rect shrinks to the content
		// height, keeping its offset and width.
		if( Scroll_All.bounds.size.y < Scroll_All.panel.GetViewSize().y )
		{
			Scroll_All.panel.SetRect( Scroll_All.panel.clipOffset.x, 
									Scroll_All.panel.clipOffset.y,
									Scroll_All.panel.GetViewSize().x,
									Scroll_All.bounds.size.y );
		}
		
        // Scrolls back to the start after the clip rect may have changed.
        Scroll_All.ResetPosition();
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }
}
