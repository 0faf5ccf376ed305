/*
 * Lets the player rename the current action or support ability deck. The caller must run
 * Initialize, which reads the current deck number for the given type, prefills the label and input
 * with that deck's name and sets m_isInitialized. Init waits for that flag before bringing the
 * canvas in. Apply sends a deck-name edit request and, if it reports no error, requests the
 * ability and deck lists again before running the caller's callback and closing. Any failure just
 * closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gsc.App.GUI;

public class UIDialogStatusAbilityDeckNameEdit : UIDialog
{
	// ローカルクラス
	//--------------------------------------------------------------

	// typedef
	//--------------------------------------------------------------

	// 定数
	//--------------------------------------------------------------

	// インスペクタ参照
	//--------------------------------------------------------------
	[SerializeField] private UILabel	labelInputName;
	[SerializeField] private UIInput	inputNewName;
	[SerializeField] private UILabel	labelTitle;

	[SerializeField] private UICanvasWidgetBase	canvas	= null;	

	// メンバ変数
	//--------------------------------------------------------------
	private int m_DeckNum;
	private AbilityData.eType m_AbilityType;
	private System.Action m_Callback;
	/// <summary>
	/// Set at the end of Initialize and polled by Init; if Initialize is never called, Init keeps
	/// yielding and the canvas never comes in.
	/// </summary>
	private bool m_isInitialized;

	// オーバライド
	//--------------------------------------------------------------

	// publicメソッド
	//--------------------------------------------------------------
	private string GetTypeName()
	{
		// Gives the prefix for the title label; any type other than Action or Support yields an
		// empty prefix, so the title is just the suffix.
		switch( m_AbilityType )
		{
			case AbilityData.eType.Action:
				return "アクション";

			case AbilityData.eType.Support:
				return "サポート";
			default:
				return string.Empty;
		}
	}

	public void Initialize( AbilityData.eType AbilityType , System.Action _callback = null )
	{
		m_isInitialized = false;
		m_AbilityType = AbilityType;
		m_Callback = _callback;
		int DeckIndex;
		// Only Action reads the action deck number; every other type falls back to the support
		// deck number.
		if( m_AbilityType == AbilityData.eType.Action )
		{
			DeckIndex = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction;
		}
		else
		{
			DeckIndex = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport;
		}

		uAbilityTypeList userAbilityTypeList = masterDataManager.Instance.GetUserAbilityTypeList( DeckIndex , m_AbilityType );

		// When no deck list is found, the label and input keep whatever text they already had.
		if (userAbilityTypeList != null)
		{
			labelInputName.text = userAbilityTypeList.DeckName;
			inputNewName.value = userAbilityTypeList.DeckName;
		}
		labelTitle.text = GetTypeName() + "デッキ名変更";
		m_isInitialized = true;
	}
    

	// ダイアログを開く際に呼ばれる初期化関数
	protected override IEnumerator Init()
	{
		while( !m_isInitialized ){ yield return null; }
		canvas.CanvasIn();
		yield break;
	}


	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe( this , canvas.FadeIn() );
	}

	public void CommentChanged()
	{
		LogHelper.Log( "UserComment=" + inputNewName.value );
		string NewString = inputNewName.value;
		// Each change is passed through the single-line correction and written back, so the input
		// only ever holds the corrected text.
		NewString = InputMessageController.CorrectUserInputSingleLine( NewString );
		inputNewName.value = NewString;
	}

	// Private
	//--------------------------------------------------------
	/// <summary> 
	/// 決定ボタン押下時の処理
	/// </summary>
	private void OnClick_ApplyButton()
	{
		int deckNum;
		
		// The deck number is the current one for the type, the same deck Initialize read the name
		// from.
		if (m_AbilityType == AbilityData.eType.Action)
		{
			deckNum = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction;
		}
		else
		{
			deckNum = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport;
		}

		List<APIRequestBase> requestList = new List<APIRequestBase>();
		var request = new APIRequestAbilityDeckNameEdit();

		if ( m_AbilityType == AbilityData.eType.Action )
		{
			request.deckType = (int)m_AbilityType;
			request.deckNum = deckNum;
			request.deckName = labelInputName.text;
		}
		else if( m_AbilityType == AbilityData.eType.Support )
		{
			request.deckType = (int)m_AbilityType;
			request.deckNum = deckNum;
			request.deckName = labelInputName.text;
		}
		// アビリティデッキ変更
		requestList.Add( request );
		APIAgent.Instance.Access<APIResponseBase>( requestList,
			( res ) =>
			{
				// A null errorListKey counts as success, and the ability and deck lists are then
				// requested again before the success path runs; a failure of that second call
				// still goes to the error path even though the rename itself reported no error.
				if( res.errorListKey == null )
				{
					List<APIRequestBase> requestList2 = new List<APIRequestBase>();
					requestList2.Add( new APIRequestAbilityList() );
					requestList2.Add( new APIRequestAbilityDeckList() );
					// 現在のアビリティスロットのデッキを更新
					APIAgent.Instance.Access<uAbilityList>( requestList2,
						( res2 ) =>
						{
							OnSuccessCallback();

						},
						( e2 ) =>
						{
							OnErrorCallback();
						}
					);
				}
				else
				{
					OnErrorCallback();
				}
			},
			( e ) =>
			{
				OnErrorCallback();
			}
		);

	}

	/// <summary> 
	/// 戻るボタン押下時の処理
	/// </summary>
	private void OnClick_CloseButton()
	{
		OnClick_BackButton();
	}

	/// <summary>
	/// Runs the caller's callback first, then closes this dialog and shows a confirmation;
	/// AbilityChangeFlag is only set once that message is dismissed.
	/// </summary>
	private void OnSuccessCallback()
	{
		if (m_Callback != null)
		{
			m_Callback();
		}
		
		
		OnClick_BackButton();
		UIDialogMsg.ShowDialog( string.Empty ,"デッキ名が変更されました" ,UIDialog.CommandType.OK , ( x ) =>
		{
			masterDataManager.statusWork.abilityEditData.AbilityChangeFlag = true;
		} );
	}

	private void OnErrorCallback()
	{
		OnClick_BackButton();
	}
	// Coroutine
	//--------------------------------------------------------------

	// アニメーション
	//--------------------------------------------------------------

}
