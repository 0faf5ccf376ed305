/*
 * Screen that starts the GACHA take on AnimatorManager when it initializes. It removes swfBattle
 * after a one-second delay when disabled, or immediately when returning from a battle result,
 * before going back through the base back-button handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Master;
using RS.UI;
using RS.Extension;
public class UIScreenGachaPlay : UIScreen
{

	[SerializeField]
	public
	GameObject	__DummyBattle;

	// swf
	GameObject swfBattle;
	//----------------------------------------------------------------------------	
	// 初期化処理
	protected override IEnumerator Init ()
	{
		// デフォルトアニメーションの呼び出し
		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.GACHA);
		yield return null;
	}
	//----------------------------------------------------------------------------	
	// 破棄時処理
	protected override void OnDisable() 
	{
		base.OnDisable();
		if (swfBattle != null) {
			Destroy (swfBattle,1f);
		}	
	}
	//----------------------------------------------------------------------------	
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
	//----------------------------------------------------------------------------	
	// バトル結果復帰
	private void OnButtonBattleResult()
	{
		if (swfBattle != null) {
			// Destroyed with no delay here, unlike the one-second delay in OnDisable.
			Destroy (swfBattle, 0.0f);
		}
		OnClick_BackButton ();
	}
} 
