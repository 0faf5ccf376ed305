/*
 * Shows the details of one ability in a dialog: SetAbilityId builds a UIPartsMatList under
 * objPartsBasePoint and switches it to detail mode, Init brings the canvas in, and OnShown starts
 * its fade-in as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gsc.App.GUI;

public class UIDialogStatusAbilityDetail : UIDialog
{
	// ローカルクラス
	//--------------------------------------------------------------

	// typedef
	//--------------------------------------------------------------

	// 定数
	//--------------------------------------------------------------

	// インスペクタ参照
	//--------------------------------------------------------------
	[SerializeField] private GameObject objPartsBasePoint;

	[SerializeField] private UICanvasWidgetBase	canvas	= null;	

	// メンバ変数
	//--------------------------------------------------------------

	// オーバライド
	//--------------------------------------------------------------

	// publicメソッド
	//--------------------------------------------------------------
	// ダイアログを開く際に呼ばれる初期化関数
	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		yield break;
	}


	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe( this , canvas.FadeIn() );
	}

	// Private
	//--------------------------------------------------------
	/// <summary> 戻るボタン押下時の処理 </summary>
	private void OnClick_CloseButton()
	{
		OnClick_BackButton();
	}

	/// <summary>
	/// Both type branches create the same UIPartsMatList prefab, and each call adds another
	/// instance under objPartsBasePoint. The list is initialised with friend type 0, not visible
	/// and the VALID list type; IsAlwaysColorful is assigned before Initialize so it is already set
	/// when the list sets itself up.
	/// </summary>
	public void SetAbilityId( int Index, bool IsJob, AbilityData.eType AbilityType, int AbilityId, bool IsAlwaysColorful = false )
	{
		UIPartsMatList prm = null;
		UIPartsMatList.LIST_TYPE type = UIPartsMatList.LIST_TYPE.VALID;
		if (AbilityType == AbilityData.eType.Action)
		{
			prm = RsGUIManager.CreateUI<UIPartsMatList>( "UIPartsMatList" , objPartsBasePoint , true );
		}
		else
		{
			prm = RsGUIManager.CreateUI<UIPartsMatList>( "UIPartsMatList" , objPartsBasePoint , true );
		}
		prm.isAlwaysColorful = IsAlwaysColorful;
		int myFriendType = 0;
		bool isVisible = false;
		prm.Initialize(myFriendType, isVisible, type, AbilityType, AbilityId);
		prm.SetDetailMode( true );
	}

	// Coroutine
	//--------------------------------------------------------------

	// アニメーション
	//--------------------------------------------------------------

}
