/*
 * Builds the medal-point breakdown dialog for a guild battle attack. After SetData stores the
 * attack, Init shows the total gain and before/after totals, with a warning when points were
 * capped. It shows each point component colored by sign through ColorForValue. It then lists
 * badge-related ability effects and material effects, taken from both the attacker's and the
 * opponent's lists. Last, it recomputes the layout and shrinks the scroll panel when the content
 * is shorter than the view. Init calls CanvasIn first, and OnShown later fades the same canvas in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Network;

/// <summary>
/// Point 詳細ダイアログ.
/// </summary>
public class UIDialogGVGAttackResultPointDetail : UIDialog
{

    /// <summary>
    /// In any mode other than GuildList, Init calls InitFailed and stops when
    /// UIScreenGuildBattle.GvgStatus is null.
    /// </summary>
    public UIDialogGVGAttackResult.MODE Mode;

    private APISocketCallbackGvGAttack _attack;

    public uGuildbattleHistoryDetail TeamResult;

    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    private UIScrollView Scroll_All;

    [SerializeField]
    private UITable Table_All;

    [Header("Point Total")]
    [SerializeField]
    private UILabel Label_PointTotal;

    [SerializeField]
    private UILabel Label_PointBefore;

    [SerializeField]
    private UILabel Label_PointAfter;

    [SerializeField]
    private GameObject Obj_PointBeforeAfter;

    [SerializeField]
    private UILabel Label_Warning;

    [Header("Point Detail")]
    [SerializeField]
    private GameObject Obj_OverKill;

    [SerializeField]
    private UILabel Label_WinTitle;

    [SerializeField]
    private UILabel Label_PointBase;

    [SerializeField]
    private UILabel Label_PointCriticalPlus;

    [SerializeField]
    private UILabel Label_PointChainPlus;

    [SerializeField]
    private UILabel Label_PointOverdivePlus;

    [SerializeField]
    private UILabel Label_PointAbilityPlus;

    [SerializeField]
    private UILabel Label_PointMaterialPlus;

    [Header("Abilitys")]
    [SerializeField]
    private UITable Table_Ability;

    [SerializeField]
    private UILabel Label_NoAbility;

    [SerializeField]
    private UISprite Sprite_AbilityBg;

    [SerializeField]
    private UISprite Sprite_AbilityParent;

    [Header("Materials")]
    [SerializeField]
    private UITable Table_Material;

    [SerializeField]
    private UILabel Label_NoMaterial;

    [SerializeField]
    private UISprite Sprite_MaterialBg;

    [SerializeField]
    private UISprite Sprite_MaterialParent;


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
        // Called before anything else, so that OnShown's FadeIn starts from this canvas state.
        canvas.CanvasIn();

        GVGStatus _gvgStatus = UIScreenGuildBattle.GvgStatus;
        // Requires a non-empty battleResult; this entry's userId picks whose point diff is read
        // for revenge or cannon attacks.
        APISocketCallbackGvGBattleAttackResult _mainResult = _attack.result.battleResult[0];
        // Expects abilityId to resolve to ability data, because IsCannon is read from it below
        // without a check.
        AbilityData _abilityData = masterDataManager.Instance.GetAbilityData(_attack.abilityId);

        if (Mode != UIDialogGVGAttackResult.MODE.GuildList)
        {
            if ( _gvgStatus == null )
            {
                LogHelper.Log("UIDialogGVGAttackResultPointDetail.InitFailed() _gvgStatus is null");
                base.InitFailed();
                yield break;
            }
        }


        // The total uses white for zero, while each component row uses ColorForValue, whose zero
        // color is amber; negative and positive colors match.
        Color _plusPointColor = Color.white;
        if (_attack.result.TotalTeamPointPlus < 0)
        {
            _plusPointColor = new Color(1.0f, 0f, 0.4f);
        }
        else if (_attack.result.TotalTeamPointPlus == 0)
        {
            _plusPointColor = Color.white;
        }
        else
        {
            _plusPointColor = new Color(0f, 1f, 1f);
        }

        // Stays 0 when no diff exists, and in that case the before/after row is hidden.
        int _beforePoint = 0;
        // For revenge or cannon attacks, the diff is taken for the first battle result's user;
        // otherwise it is taken for the attack owner.
        if (_attack.IsRevenge || _abilityData.IsCannon)
        {
            APISocketCallbackGvGUserDiffData _diff = _attack.UserDataDiff(_mainResult.userId);
            if (_diff != null)
            {
                _beforePoint = _diff.point;
            }
            else
            {
                Obj_PointBeforeAfter.SetActive(false);
            }
        }
        else
        {
            APISocketCallbackGvGUserDiffData _diff = _attack.UserDataDiff(_attack.ownerUserId);
            if (_diff != null)
            {
                _beforePoint = _diff.point;
            }
            else
            {
                Obj_PointBeforeAfter.SetActive(false);
            }
        }

        // Example: diff point 120 and gain +20 give 100. The diff point is treated as the
        // post-attack total, and the derived value as the pre-attack total.
        int _afterPoint = _beforePoint - _attack.result.TotalTeamPointPlus;

        // The format prints a sign on nonzero values: 20 → "+20", -7 → "-7", 0 → "0".
        Label_PointTotal.text = _attack.result.TotalTeamPointPlus.ToString("+#;-#;0");
        Label_PointTotal.color = _plusPointColor;

        // The derived value goes in the "before" label and the diff point in the "after" label, so
        // with the numbers above this reads 100 → 120.
        Label_PointBefore.text = _afterPoint.ToString();
        Label_PointAfter.text = _beforePoint.ToString();
        Label_PointAfter.color = _plusPointColor;

        // Only these two cap reasons show a warning; every other reason hides the label.
        if (_attack.result.subPtReason == APISocketCallbackGvGBattleResult.eSubPtReason.MyPointMax)
        {
            Label_Warning.gameObject.SetActive(true);
            Label_Warning.text = "勲章数が所持上限に達したため\n一部の勲章が奪えませんでした";
        }
        else if (_attack.result.subPtReason == APISocketCallbackGvGBattleResult.eSubPtReason.EnemyPointZero)
        {
            Label_Warning.gameObject.SetActive(true);
            Label_Warning.text = "相手の勲章数が0になったため\n一部の勲章が奪えませんでした";
        }
        else
        {
            Label_Warning.gameObject.SetActive(false);
        }

        Obj_OverKill.SetActive(_attack.IsOverKill);
        // The win title comes from the alias of the attack's overall result.
        Label_WinTitle.text = _attack.TotalResult.GetAlias();

        // Each component uses the same signed format as the total, colored by ColorForValue.
        string _plusFormat = "+#;-#;0";
        Label_PointBase.text = _attack.result.pointBase.ToString(_plusFormat);
        Label_PointBase.color = ColorForValue(_attack.result.pointBase);

        Label_PointCriticalPlus.text = _attack.result.pointCriticalPlus.ToString(_plusFormat);
        Label_PointCriticalPlus.color = ColorForValue(_attack.result.pointCriticalPlus);

        Label_PointChainPlus.text = _attack.result.pointChain.ToString(_plusFormat);
        Label_PointChainPlus.color = ColorForValue(_attack.result.pointChain);

        Label_PointOverdivePlus.text = _attack.result.pointOverDrive.ToString(_plusFormat);
        Label_PointOverdivePlus.color = ColorForValue(_attack.result.pointOverDrive);

        Label_PointAbilityPlus.text = _attack.result.pointAbilityPlus.ToString(_plusFormat);
        Label_PointAbilityPlus.color = ColorForValue(_attack.result.pointAbilityPlus);

        Label_PointMaterialPlus.text = _attack.result.pointMaterialPlus.ToString(_plusFormat);
        Label_PointMaterialPlus.color = ColorForValue(_attack.result.pointMaterialPlus);


        // Own and opponent effect lists are merged. An effect is kept only when master data knows
        // its type and marks it IsRelatedBadge, and null lists are skipped.
        List<APISocketCallbackGvGBattleAbilityEffect> _abilityList = new List<APISocketCallbackGvGBattleAbilityEffect>();

        if (_attack.result.abilityEffectList != null)
        {
            foreach (APISocketCallbackGvGBattleAbilityEffect _effect in _attack.result.abilityEffectList)
            {
                AbilityEffectData _effectData = masterDataManager.Instance.GetAbilityEffectData(_effect.effectType);
                if (_effectData != null && _effectData.IsRelatedBadge)
                {
                    _abilityList.Add(_effect);
                }
            }
        }


        if (_attack.result.vsAbilityEffectList != null)
        {
            foreach (APISocketCallbackGvGBattleAbilityEffect _effect in _attack.result.vsAbilityEffectList)
            {
                AbilityEffectData _effectData = masterDataManager.Instance.GetAbilityEffectData(_effect.effectType);
                if (_effectData != null && _effectData.IsRelatedBadge)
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
                // Creates one row per kept effect under Table_Ability; the material section below
                // uses the same prefab.
                UIPartsGVGAttackResultAbilityEffect _parts = RsGUIManager.CreateUI<UIPartsGVGAttackResultAbilityEffect>(
                        "UIPartsGVGAttackResultAbilityEffect", Table_Ability.gameObject, true);

                _parts.SetData(_effect, false);
            }
            Table_Ability.Reposition();
            // Background height is 55 units per row, so 3 effects give 165. The parent's anchors
            // are refreshed after the height changes.
            Sprite_AbilityBg.height = 55 * _abilityList.Count;

            Sprite_AbilityParent.UpdateAnchors();

        }
        else
        {
            Label_NoAbility.gameObject.SetActive(true);
        }

        // Same filtering as the ability section, applied to the own and opponent material effect
        // lists.
        List<APISocketCallbackGvGBattleAbilityEffect> _materialList = new List<APISocketCallbackGvGBattleAbilityEffect>();

        if (_attack.result.materialEffectList != null)
        {
            foreach (APISocketCallbackGvGBattleAbilityEffect _effect in _attack.result.materialEffectList)
            {
                AbilityEffectData _effectData = masterDataManager.Instance.GetAbilityEffectData(_effect.effectType);
                if (_effectData != null && _effectData.IsRelatedBadge)
                {
                    _materialList.Add(_effect);
                }
            }
        }


        if (_attack.result.vsMaterialEffectList != null)
        {
            foreach (APISocketCallbackGvGBattleAbilityEffect _effect in _attack.result.vsMaterialEffectList)
            {
                AbilityEffectData _effectData = masterDataManager.Instance.GetAbilityEffectData(_effect.effectType);
                if (_effectData != null && _effectData.IsRelatedBadge)
                {
                    _materialList.Add(_effect);
                }
            }
        }

        if (_materialList != null && _materialList.Count > 0)
        {
            Label_NoMaterial.gameObject.SetActive(false);

            foreach (APISocketCallbackGvGBattleAbilityEffect _effect in _materialList)
            {
                UIPartsGVGAttackResultAbilityEffect _parts = RsGUIManager.CreateUI<UIPartsGVGAttackResultAbilityEffect>(
                        "UIPartsGVGAttackResultAbilityEffect", Table_Material.gameObject, true);

                _parts.SetData(_effect, false);
            }
            Table_Material.Reposition();
            // 55 units per row, the same as the ability background.
            Sprite_MaterialBg.height = 55 * _materialList.Count;

            Sprite_MaterialParent.UpdateAnchors();

        }
        else
        {
            Label_NoMaterial.gameObject.SetActive(true);
        }

        // Layout order and table positions must be final before the scroll bounds are measured
        // below.
        UILayoutOrder.AdjustLayout(this.gameObject);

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
		
        // Scrolls back to the start after the bounds and clip rect changes.
        Scroll_All.ResetPosition();

        yield break;
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }

    /// <summary>
    /// Returns pinkish red for negative values, amber for zero and cyan for positive values.
    /// </summary>
    public static Color ColorForValue(int _val)
    {
        if (_val < 0)
        {
            return new Color(1f, 0f, 0.4f);
        }
        else if (_val == 0)
        {
            return new Color(1f, 0.8f, 0f);
        }
        else
        {
            return new Color(0f, 1f, 1f);
        }
    }

}
