using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ガチャ説明ダイアログ
/// </summary>
public class UIDialogGachaDreamWinnerList : UIDialog
{
	[SerializeField]
	private UICompositeToggle	TabToggle;
	
	[SerializeField]
	private GameObject			ListOriginal;
	[SerializeField]
	private	GameObject			ListBoxOriginal;
	
	private GameObject			ListBox;

	protected override void OnShown()
	{
		base.OnShown();

		SetView( false );
	}

	/// <summary>
	/// 当選者情報を更新
	/// </summary>
	/// <param name="_isAvatar">武器のつもりで引いてるならfalse. アバターのつもりで引いてるならtrue</param>
	private void	SetView( bool _isAvatar )
	{
	}

	/// <summary>
	/// 武器ボタン
	/// </summary>
	private void	OnClick_WeaponButton()
	{
		// Toggle index 1 is the weapon tab and 0 is the avatar tab, the same as in the history
		// dialog.
		TabToggle.SetIndexValue( 1 );
		SetView( false );
	}
	/// <summary>
	/// アバターボタン
	/// </summary>
	private void	OnClick_AvatarButton()
	{
		TabToggle.SetIndexValue( 0 );
		SetView( true );
	}


	/// <summary>
	/// 戻る
	/// </summary>
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe( this, FadeOut() );
	}

	/// <summary>
	/// 閉じる演出
	/// </summary>
	/// <returns>The out.</returns>
	private IEnumerator FadeOut(  )
	{
		base.OnClick_BackButton();
		yield return null;
	}
}
