using UI;
using UnityEngine;

/// <summary>
/// さくら
/// </summary>
public class UIDialogSubTutorialSakura : UIDialog
{
	// アニメータ
	private AnimatorBaseControl m_anim;

	/// <summary>
	/// ダイアログの基本処理
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();

		// アニメーション
		m_anim = GetComponentInChildren<AnimatorBaseControl>();
		if (m_anim)
		{
			// The animator gets this dialog as its baseUI.
			m_anim.baseUI = this;
		}
	}
}
