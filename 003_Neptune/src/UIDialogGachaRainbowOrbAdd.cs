/*
 * Confirmation popup: the OK button starts the fade-out coroutine, whose first step runs the base
 * back handling, and then invokes Callback if one is set. The back button only fades out and
 * leaves Callback uncalled.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

// ------------------------------------------------------------
/// <summary>
/// ガチャの結果が確定するポップアップ.
/// </summary>
public class UIDialogGachaRainbowOrbAdd : UIDialog
{
	// //////////////////////////////////////////////////////////
	#region メンバ変数

	/// <summary>
	/// 確定した時のコールバック.
	/// </summary>
	public System.Action Callback = null;

	#endregion

	// //////////////////////////////////////////////////////////
	#region ボタンのコールバック

	/// <summary>
	/// ガチャ実行ボタンが押された時.
	/// </summary>
	private void OnClick_OkButton()
	{
		this.StartCoroutineSafe(this.FadeOut());

		if ( this.Callback != null )
		{
			this.Callback.Invoke();
		}
	}

    // ダイアログを閉じる
    public override void OnClick_BackButton()
    {
        this.StartCoroutineSafe(this.FadeOut());
    }

    private IEnumerator FadeOut()
    {
        base.OnClick_BackButton();

        yield return null;
    }

    #endregion
}
