/*
 * Dialog that, during Init, finds an AnimatorBaseControl among its children and sets its baseUI to
 * this dialog.
 */
using UnityEngine;
using System.Collections;


public class UIDialogLoginBonus_Avalon_01 : UIDialog
{
    AnimatorBaseControl	animatorControl = null;


    //-----------------------------------------------.
	//	初期化.
	//-----------------------------------------------.
	protected override IEnumerator Init()
	{
        // アニメーターコンポーネント取得.
        animatorControl = GetComponentInChildren<AnimatorBaseControl>();
        if( animatorControl ) {
            animatorControl.baseUI = this;
        }

		yield break;
	}

    protected override void OnShow()
    {
        if (animatorControl)
        {
        }
    }
}
