/*
 * Lets the player change two guild battle settings: auto battle, and front or back line position.
 * Init loads both values from masterDataManager into the current and old fields. The toggle
 * handlers change only the current fields, and UpdateChangeButton enables the change button while
 * either value differs from its old one. Pressing the button sends an option update and a position
 * edit request; each success sets its own end flag, and the dialog closes when the second of the
 * two succeeds.
 */
using UnityEngine;

public class UIDialogGuildBattleSetting : UIDialog
{
	[SerializeField] private UICompositeToggle toggleAutoBattleSettings;
	[SerializeField] private UICompositeToggle toggleLinePosition;
	[SerializeField] private UICompositeToggle toggleChangeButton;

	private bool currentAutoSetting;
	private bool oldAutoSetting;
	private int currentLinePosition;
	private int oldLinePosition;

	private bool is_auto_end=false;
	private bool is_line_end=false;
	[SerializeField] private UICanvasWidgetBase canvasAnim;

	// 共通


	// Base
	protected override System.Collections.IEnumerator Init()
	{
		canvasAnim.CanvasIn();

		uOptionData option = masterDataManager.Instance.UserLogin.optionList;
		// autoBattle 1 means on; any other value reads as off.
		currentAutoSetting = option.autoBattle == 1 ? true:false;
		oldAutoSetting = option.autoBattle == 1 ? true:false;

		uTeamMemberList teammemberlist = masterDataManager.Instance.GetUserTeamInfo(masterDataManager.Instance.UserStatus.playerInfo.userId);
		oldLinePosition = teammemberlist.battlePosition;
		currentLinePosition = teammemberlist.battlePosition;


		UpdateAutoToggle();
		UpdateLineToggle();

		yield break;
	}

	// 初期アニメ表示
	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private System.Collections.IEnumerator StartInitAnim()
	{
		// 各ノードを、アニメしながら出す
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));

	}

	private void OnClick_AutoTogglePos()
	{
		currentAutoSetting = !currentAutoSetting;
		UpdateAutoToggle();
	}

	// オート
	private void UpdateAutoToggle()
	{
		if( currentAutoSetting )
			{
				// Index 0 shows auto on and index 1 shows it off.
				toggleAutoBattleSettings.indexValue = 0;
			}
			else
			{
				toggleAutoBattleSettings.indexValue = 1;
			}

		UpdateChangeButton();
	}

	// ライン
	private void UpdateLineToggle()
	{
		// Position 1 selects index 0; any other position, including 2, selects index 1.
		if( currentLinePosition == 1 )
		{
			toggleLinePosition.indexValue = 0;
		}
		else
		{
			toggleLinePosition.indexValue = 1;
		}

		UpdateChangeButton();
	}

	private void UpdateChangeButton()
	{
		// Index 1 marks an unsaved change. It returns to 0 once both values match what Init
		// loaded, for example after toggling auto twice.
		if( oldLinePosition == currentLinePosition && oldAutoSetting == currentAutoSetting){
			toggleChangeButton.indexValue = 0;
		}else{
			toggleChangeButton.indexValue = 1;
		}
	}


	// //////////////////
	private void OnClick_AutoChange()
	{
		// ////////////////////////////////////////////////////////////
		//
		// オート設定変更
		//
		// ////////////////////////////////////////////////////////////
		uOptionData optionData = (uOptionData)masterDataManager.Instance.UserLogin.optionList.Clone();
		// The request carries the object Clone returned. The stored optionList is written only in
		// cbSuccessForAutoBattle, after the request succeeds.
		optionData.autoBattle = currentAutoSetting? 1 : 0;
		APIAccessParameter param = new APIAccessParameter();
		param.m_OptionSetting = optionData;
		APIAgent.Instance.AccessUserOptionList( param, 
			(res) =>
			{
				cbSuccessForAutoBattle();
			},
			(error) =>
			{
				cbErrorForAutoBattle();
			},
			false
			);

	}

	private void cbSuccessForAutoBattle(){

		masterDataManager.Instance.UserLogin.optionList.autoBattle = currentAutoSetting? 1 : 0;
	 	// Broadcasts OnUpdateAutoBattle to the objects under the panel root; having a receiver is
	 	// not required.
	 	panel.root.BroadcastMessage("OnUpdateAutoBattle", SendMessageOptions.DontRequireReceiver );

	 	is_auto_end = true;

		// The two requests can finish in either order, so whichever success arrives second closes
		// the dialog.
		if(is_line_end){
			OnClick_BackButton();
		}
	}

	private void cbErrorForAutoBattle(){

	}





	// ライン変更
	private void OnClick_ToggleLinePos()
	{
		if( currentLinePosition == 1 )
		{
			currentLinePosition = 2;
		}
		else
		{
			currentLinePosition = 1;
		}

		UpdateLineToggle();
	}

	private void OnUpdateNextLine()
	{
		// Receives the OnUpdateNextLine broadcast and reloads the position from team data, which
		// also refreshes the line toggle and the change button.
		uTeamMemberList teammemberlist = masterDataManager.Instance.GetUserTeamInfo(masterDataManager.Instance.UserStatus.playerInfo.userId);
		currentLinePosition = teammemberlist.battlePosition;
		
		UpdateLineToggle();

	}

	// /////////////////
	private void OnClick_LineChange()
	{
		// ////////////////////////////////////////////////////////////
		//
		// ライン配置変更
		//
		// ////////////////////////////////////////////////////////////

		// Apiパラメータ
		// ユーザーID 0:自分
		// 配置場所	 1:前衛 2:後衛
		APIRequestTeamPositionEdit request = new APIRequestTeamPositionEdit();
		request.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		request.position = currentLinePosition;

		APIAgent.Instance.Access<APIResponseTeamPositionEdit>( 
			request, 
			(res) =>
			{
				cbSuccessForTeamPositionEdit();
			}
			,
			(error) =>
			{
				cbErrorForTeamPositionEdit();
			},
			null, false, false, true
		);
	}

	private void cbSuccessForTeamPositionEdit()
	{
		panel.root.BroadcastMessage("OnUpdateNextLine", SendMessageOptions.DontRequireReceiver );

		is_line_end = true;

		if(is_auto_end){
			OnClick_BackButton();
		}
	}

	private void cbErrorForTeamPositionEdit()
	{

	}


	//////////////
	private void OnClick_ChangeButton()
	{
		// Both requests are sent whenever anything has changed, even if only one setting differs.
		if( toggleChangeButton.indexValue == 1 )
		{
			OnClick_AutoChange();
			OnClick_LineChange();
		}
	}


	// /////////////////
	private void OnClick_NextFormationDisp()
	{
		RsGUIManager.ReqScreen("Guild/UIScreenGuildNextFormation", true,false, false);
	}
	
	public override void OnClick_BackButton() 
	{
		base.OnClick_BackButton();
	}

}
