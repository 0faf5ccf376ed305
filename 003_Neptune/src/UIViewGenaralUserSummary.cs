/*
 * Holds inspector-assigned widgets for a general user's detail view (attack, comment, icon) on top
 * of the base user summary.
 */
using UnityEngine;

//----------------------------------------------------------------------
// 汎用ユーザー詳細
//----------------------------------------------------------------------
public class UIViewGenaralUserSummary : UIViewUserSummary
{
	[SerializeField]
	public UILabel m_Attack;
	[SerializeField]
	public UILabel m_Comment;
	[SerializeField]
	protected UITexture textureIcon;
}
