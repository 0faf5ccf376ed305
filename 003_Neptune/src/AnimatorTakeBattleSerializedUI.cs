/*
 * Drives the battle animation overlay from inspector-assigned references: the card icons, a
 * footer, three count-up power labels, a chain counter, a raid damage text, a skill name, PVP
 * labels and a white sprite. Callers fill the icons from a deck and flash them. Each number is
 * counted up by setting numBefore, numAfter and CountTime on an AMUIManager, then calling
 * Reset(true) and StartUICount; Reset(false) hides it again. Motion uses iTween, and AMTween
 * driven by reflected PropertyInfo. InitializeUI brings the object back to a known state before a
 * take.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class AnimatorTakeBattleSerializedUI : MonoBehaviour
{
    [Header("Card")]
    [SerializeField] private UIPartsBattleCardIcon[] m_uIPartsBattleCardIcons;

    #region Footer
    [Header("Footer")]
    [SerializeField] public GameObject Anim_Footer;
    [SerializeField] public Vector3 Anim_Footer_ShowPosition;
    [SerializeField] public Vector3 Anim_Footer_HidePosition;
    #endregion

    #region Label
    [SerializeField] [Header("Labels")] private AMUIManager CountUpLabel_Power;
    [SerializeField] private AMUIManager CountUpLabel_Skill;
    [SerializeField] private AMUIManager CountUpLabel_Weak;
    [SerializeField] private TMPro.TextMeshPro TM_RaidDamage;
    #endregion

    #region SkillName
    [SerializeField] public UISprite Sprite_SkillName;
    [SerializeField] public UILabel Label_SkillName;
    #endregion

    #region Chain
    [SerializeField] private GameObject AMUI_Chain;
    [SerializeField] private GameObject Label_ChainExt;
    #endregion

    #region PVP
    [Header("PVP")]
    [SerializeField] public UILabel Label_PvpPlayerName;
    [SerializeField] public UILabel Label_PvpEnemyName;
    [SerializeField] public GameObject Obj_PvpPromo;
    #endregion

    #region Support
    [Header("Sprite")]
    [SerializeField] private UISprite SpriteWhite;
    #endregion

    #region Cards
    /// <summary>
    /// Icon k shows _deck[k] while the deck has entries, and every icon past the deck's end is
    /// reset and hidden; for example, 5 icons and 3 entries show icons 0 to 2 and hide 3 and 4. A
    /// null deck hides every icon.
    /// </summary>
    public void SetCard(List<uBattleDeckData> _deck)
    {
        int i = 0;
        foreach (UIPartsBattleCardIcon icon in m_uIPartsBattleCardIcons)
        {
            // i only grows on a shown icon, so once it reaches _deck.Count each later icon also
            // falls into this branch.
            if (_deck == null || _deck.Count <= i)
            {
                icon.Reset();
                icon.gameObject.SetActive(false);
                continue;
            }
            icon.gameObject.SetActive(true);
            icon.SetData(_deck[i]);
            i++;
        }
    }
    
    /// <summary>
    /// Does the same as SetCard(null): every icon is reset and deactivated.
    /// </summary>
    public void ResetCard()
    {
        foreach (UIPartsBattleCardIcon icon in m_uIPartsBattleCardIcons)
        {
            icon.Reset();
            icon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Flashes every icon in the array, including icons SetCard has deactivated; the skill and weak
    /// variants below loop the same way.
    /// </summary>
    public void SetCardFlashAll()
    {
        foreach (UIPartsBattleCardIcon icon in m_uIPartsBattleCardIcons)
        {
            icon.BaseFlash();
        }
    }

    public void SetCardFlashSkill()
    {
        foreach (UIPartsBattleCardIcon icon in m_uIPartsBattleCardIcons)
        {
            icon.SkillFlash();
        }
    }

    public void SetCardFlashWeak()
    {
        foreach (UIPartsBattleCardIcon icon in m_uIPartsBattleCardIcons)
        {
            icon.WeakFlash();
        }
    }
    #endregion

    /// <summary>
    /// With time at or below zero the footer snaps to the hide position and delay is ignored.
    /// Otherwise it slides there while its UIWidget colour fades out, both sharing the same delay
    /// and duration.
    /// </summary>
    public void HideAnim_Footer(float delay = 0f, float time = 0f)
    {
        if (Anim_Footer == null)
        {
            return;
        }

        if (time <= 0f)
        {
            Anim_Footer.transform.localPosition = Anim_Footer_HidePosition;
        }
        else
        {
            // Only the local y is tweened, so x and z keep their current values rather than taking
            // those of Anim_Footer_HidePosition.
            Hashtable ht = iTween.Hash("y", Anim_Footer_HidePosition.y, "easeType", "easeInExpo", "delay", delay, "time", time, "islocal", true);
            iTween.MoveTo(Anim_Footer, ht);
            Component c = Anim_Footer.GetComponent("UIWidget");
            PropertyInfo oPropInfo = c.GetType().GetProperty("color");
            // The fade always starts from opaque white, whatever the current alpha is;
            // InitializeUI puts the colour back to white afterwards.
            AMTween.PropertyTo(c, AMTween.Hash("delay", delay, "time", time, "propertyinfo", oPropInfo, "from", new Color(1f, 1f, 1f, 1f), "to", new Color(1f, 1f, 1f, 0f), "easetype", "linear"));
        }
    }

    #region CountUp
    /// <summary>
    /// Negative values are clamped to zero, and a value equal to the current target number returns
    /// early without restarting the count.
    /// </summary>
    public void CountUpChain(int _toChainVal)
    {
        if (!AMUI_Chain)
        {
            return;
        }

        // The chain object must carry an AMUIManager, because the result is used without a null
        // check.
        AMUIManager chainMgr = AMUI_Chain.GetComponent<AMUIManager>();
        if (_toChainVal < 0) _toChainVal = 0;
        if (chainMgr.numAfter == _toChainVal)
            return;

        // The count always takes 0.2 seconds and starts from the previous target. For example, a
        // target of 3 followed by a call with 5 counts from 3 to 5.
        chainMgr.CountTime = 0.2f;
        chainMgr.numBefore = chainMgr.numAfter;
        chainMgr.numAfter = _toChainVal;
        chainMgr.Reset(true);
        chainMgr.StartUICount(0.0f);

        // The extension label is shown only after a count has actually started; HideRaidChain
        // deactivates it again.
        if (Label_ChainExt)
        {
            Label_ChainExt.SetActive(true);
        }
    }

    /// <summary>
    /// _initial starts the count at 0; otherwise it starts at the last target. For example, a
    /// previous target of 120 followed by (300, 0.5f, false) counts from 120 to 300 over half a
    /// second. _question switches the label's type to Skill, and HidePower sets it back to Power.
    /// </summary>
    public void CountUpPower(int _value, float _time, bool _initial, bool _question = false)
    {
        AMUIManager label = CountUpLabel_Power;
        if (label)
        {
            label.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            label.Type = _question ? AMUIManager.TYPE.Skill : AMUIManager.TYPE.Power;
            label.numBefore = _initial ? 0 : label.numAfter;
            label.numAfter = _value;
            label.CountTime = _time;
            label.Reset(true);
            label.StartUICount(0.0f);
        }
    }

    /// <summary>
    /// Always counts from 0 with the Power type, so earlier values on this label never carry over.
    /// </summary>
    public void CountUpSkillPower(int _value, float _time)
    {
        AMUIManager label = CountUpLabel_Skill;
        if (label)
        {
            label.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            label.Type = AMUIManager.TYPE.Power;
            label.numBefore = 0;
            label.numAfter = _value;
            label.CountTime = _time;
            label.Reset(true);
            label.StartUICount(0.0f);
        }
    }

    /// <summary>
    /// Same as CountUpSkillPower, but on the weak label.
    /// </summary>
    public void CountUpWeakPower(int _value, float _time)
    {
        AMUIManager label = CountUpLabel_Weak;
        if (label)
        {
            label.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            label.Type = AMUIManager.TYPE.Power;
            label.numBefore = 0;
            label.numAfter = _value;
            label.CountTime = _time;
            label.Reset(true);
            label.StartUICount(0.0f);
        }
    }
    #endregion

    #region Damage
    /// <summary>
    /// CountTime 0 makes the number land on _damage at once. The scale then pops in three chained
    /// tweens: 2.5 down to 0.9 over 0.2s, 0.9 up to 1.1 starting at 0.2s, and 1.1 to 1.0 starting
    /// at 0.3s, ending at normal size after 0.4s. Meanwhile the face fades in from transparent over
    /// 0.2s.
    /// </summary>
    public void ShowRaidDamage(int _damage)
    {
        GameObject label = TM_RaidDamage.gameObject;
        if (label)
        {
            label.GetComponent<AMUIManager>().numAfter = _damage;
            label.GetComponent<AMUIManager>().CountTime = 0f;
            label.GetComponent<AMUIManager>().StartUICount(0.0f);
            Component c = label.GetComponent("Transform");
            PropertyInfo oPropInfoScale = c.GetType().GetProperty("localScale");
            oPropInfoScale.SetValue(c, new Vector3(1.5f, 1.5f, 1.0f), null);
            AMTween.PropertyTo(c, AMTween.Hash("delay", 0.0f, "time", 0.2f, "propertyinfo", oPropInfoScale, "from", new Vector3(2.5f, 2.5f, 1.0f), "to", new Vector3(0.9f, 0.9f, 1.0f), "easetype", "easeInExpo"));
            AMTween.PropertyTo(c, AMTween.Hash("delay", 0.2f, "time", 0.1f, "propertyinfo", oPropInfoScale, "from", new Vector3(0.9f, 0.9f, 1.0f), "to", new Vector3(1.1f, 1.1f, 1.0f), "easetype", "linear"));
            AMTween.PropertyTo(c, AMTween.Hash("delay", 0.3f, "time", 0.1f, "propertyinfo", oPropInfoScale, "from", new Vector3(1.1f, 1.1f, 1.0f), "to", new Vector3(1.0f, 1.0f, 1.0f), "easetype", "linear"));

            // FaceColor is set to transparent first, so the text is not seen at full alpha before
            // the fade-in tween begins.
            Component c2 = label.GetComponent("TextMeshPro");
            PropertyInfo oPropInfoPos = c2.GetType().GetProperty("FaceColor");
            oPropInfoPos.SetValue(c2, new Color(1f, 1f, 1f, 0f), null);
            AMTween.PropertyTo(c2, AMTween.Hash("delay", 0.0f, "time", 0.2f, "propertyinfo", oPropInfoPos, "from", new Color(1f, 1f, 1f, 0f), "to", new Color(1f, 1f, 1f, 1f), "easetype", "easeOutExpo"));
        }
    }
    #endregion

    /// <summary>
    /// Anim_Footer must be assigned here, because its UIWidget is read directly. Only the colour is
    /// restored; the footer's position is left where HideAnim_Footer put it.
    /// </summary>
    public void InitializeUI()
    {
        this.gameObject.SetActive(true);

        if(SpriteWhite != null)
        {
            // 1/255 is the lowest non-zero step of an 8-bit alpha, so the sprite stays active yet
            // almost invisible.
            SpriteWhite.alpha = 1f / 255f;
        }

        UIWidget watingHideUI = Anim_Footer.GetComponent<UIWidget>();
        watingHideUI.color = Color.white;

        HideLabels();
    }

    /// <summary>
    /// Hides the damage, chain and power labels only; the skill and weak labels are cleared by
    /// their own methods.
    /// </summary>
    public void HideLabels()
    {
        HideRaidDamage();
        HideRaidChain();
        HidePower();
    }

    public void HideRaidDamage()
    {
        GameObject label = TM_RaidDamage.gameObject;
        if (label)
        {
            label.GetComponent<AMUIManager>().Reset(false);
        }
    }
    
    public void HideRaidChain()
    {
        if (AMUI_Chain)
        {
            AMUI_Chain.GetComponent<AMUIManager>().Reset(false);
        }

        if (Label_ChainExt)
        {
            Label_ChainExt.SetActive(false);
        }
    }

    public void HidePower()
    {
        if (CountUpLabel_Power)
        {
            // Type goes back to Power because CountUpPower with _question may have left it at
            // Skill.
            CountUpLabel_Power.Type = AMUIManager.TYPE.Power;
            CountUpLabel_Power.Reset(false);
        }
    }

    public void HideSkillPower()
    {
        if (CountUpLabel_Skill)
        {
            CountUpLabel_Skill.Reset(false);
        }
    }

    public void HideWeakPower()
    {
        if (CountUpLabel_Weak)
        {
            CountUpLabel_Weak.Reset(false);
        }
    }

    /// <summary>
    /// Collapses the skill sprite to zero height and makes the label fully opaque. It then has
    /// AMTween call EndAnimGradually1Characters on the label's AnimGradually1Characters with no
    /// delay. Nothing in this method restores the sprite's height.
    /// </summary>
    public void ShowSkillName()
    {
        Component cScaleX = Sprite_SkillName.transform;
        PropertyInfo oPropInfoScaleX = cScaleX.GetType().GetProperty("localScale");
        oPropInfoScaleX.SetValue(cScaleX, new Vector3(1f, 0f, 1f), null);

        Component cFade = Label_SkillName;
        PropertyInfo oPropInfoFade = cFade.GetType().GetProperty("alpha");
        oPropInfoFade.SetValue(cFade, 1f, null);

        GameObject label = Label_SkillName.gameObject;
        Component c = label.GetComponent("AnimGradually1Characters");
        MethodInfo method = c.GetType().GetMethod("EndAnimGradually1Characters");
        AMTween.InvokeMethod(c, AMTween.Hash("delay", 0.0f, "methodinfo", method));
    }
}
