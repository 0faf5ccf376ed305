/*
 * List item that passes a changed user card id on to its card summary view, skipping assignments
 * that change nothing.
 */
using UnityEngine;

public class UIPartsCardSkillListItem : MonoBehaviour
{
	[SerializeField]
	private UIViewCardSummary m_ViewCardSummary;

	[SerializeField]
	private int _userCardId = -1;

	public virtual int UserCardId
	{
		get
		{
			return _userCardId;
		}
		set
		{
			if (_userCardId != value)
			{
				_userCardId = value;
				m_ViewCardSummary.UserCardId = _userCardId;
			}
		}
	}
}
