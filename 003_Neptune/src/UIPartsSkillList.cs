/*
 * Holds the Inspector-set labels, icon, colour, line sprite and sort id of one skill-list row; it
 * has no logic.
 */
using UnityEngine;

public class UIPartsSkillList : MonoBehaviour
{
	public UILabel m_LabelWeaponName;

	public UILabel m_LabelSkillName;

	public UILabel m_LabelSkillLv;

	public UILabel m_LabelSkillPower;

	public UITexture m_WeaponIcon;

	public Color m_SkillNameColor;

	public GameObject m_SimultaneouslyText;

	public UISprite spriteLine;

	public int m_SortSkillId;
}
