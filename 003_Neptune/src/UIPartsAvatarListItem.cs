/*
 * List row holding an avatar id and passing every assigned id on to its summary view.
 */
using UnityEngine;

/// <summary>
/// パーティリストアイテム.
/// </summary>
public class UIPartsAvatarListItem : MonoBehaviour
{
	// ==================
	// UIプレハブ内のオブジェクト
	
	/// <summary>味方サマリー.</summary>
	[SerializeField]
	private UIViewAvatarSummary viewAvatarSummary;

	/// <summary>ボタン.</summary>
	[SerializeField]
	public UIButtonTween			Button;

	/// <summary>メインの背景.</summary>
	[SerializeField]
	private UICompactToggle toggleMainBG;
	
	//===============================
	// 生成する際のメンバー.
	//-------------------------------

	/// <summary>アバターのID.</summary>
	[SerializeField]
	private int avatarId;

	/// <summary>アバターのID.</summary>
	public int AvatarId
	{
		get{ return avatarId; }
		set
		{
			// The summary view is updated on every set, even when the value is unchanged.
			avatarId = value;

			this.viewAvatarSummary.AvatarId = value;
		}
	}
}
