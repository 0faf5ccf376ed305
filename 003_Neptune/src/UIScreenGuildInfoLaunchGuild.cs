/*
 * Collects a guild name and creates the guild. Edits go through a single-line correction that
 * turns the confirm toggle on only for a non-empty name, and the apply button opens a confirm
 * dialog with line breaks removed. Creation sends a team-create and a team-info request as one
 * batch, then on success asks for guild battle entry info. Success there either ends the tutorial
 * step with a fade or opens the guild top screen, and any failure removes all dialogs. The
 * tutorial flag read in Init decides the fades on show, on success and on back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using DeviceKit = RS.DeviceKit;

public class UIScreenGuildInfoLaunchGuild : UIScreen
{
	//==============================================================
	//@@@Unity上でアタッチされているStateVariable
	//それぞれのGameObject
	[SerializeField] private UIInput		inputUserName;		//	ギルド名
	[SerializeField] private UICompactToggle toggleEnable;		//	設置有効ボタン

	//==============================================================

	private bool	isTutorial		= false;

	/// <summary>初期化</summary>
	protected override IEnumerator Init()
	{
		//----------------
		//チュートリアルフラグ取得
		if(TutorialManager.GetIsTutorial())
		{
			// The flag is only ever set here and never cleared, so it keeps the value Init found
			// for the life of the screen.
			isTutorial = true;
		}
		yield break;
	}

	/// <summary>描画問い合わせ後に呼び出し</summary>
	protected override void OnShown()
	{
		//フラグとかをクリア
		base.OnShown();

		if (isTutorial)
		{
			RsSingleton<TutorialManager>.Instance.CameraFadeBlackIn(0.5f, () => {
			});
		}
	}

	/// <summary>決定ボタンを押した時</summary>
	public void OnClick_ApplyConfirm()
	{
		LogHelper.Log("==========aapply");
		UIDialogGuildInfoLaunchConfirm dialog = RsGUIManager.ReqDialog<UIDialogGuildInfoLaunchConfirm>("Guild/UIDialogGuildInfoLaunchConfirm", true);
		// Removes CR and LF so the name handed to the dialog is one line, e.g. "Ab\r\nCd" becomes
		// "AbCd".
		dialog.GuildName = inputUserName.value.Replace("\r", string.Empty).Replace("\n", string.Empty);
	}
	
	private void OnUpdateUserName( string _newName )
	{
	}

	/// <summary> 入力変更通知 </summary>
	private void OnValidate_InputName()
	{
		// Changed the value.
		inputUserName.value = InputMessageController.CorrectUserInputSingleLine( inputUserName.value );

		// Enable and disable "ApplyConfirmButton" depending on whether it has a string.
		if (string.IsNullOrEmpty(inputUserName.value))
		{
			toggleEnable.actived = false;
		}
		else
		{
			toggleEnable.actived = true;
		}
	}

	/// <summary> ギルドを作成する </summary>
	private void OnClick_CreateGuild()
	{
		string newTeamName = InputMessageController.CorrectUserInputSingleLine
			( inputUserName.value );

		List<APIRequestBase> apis = new List<APIRequestBase>();
		
		{
			// "api_team_create" アクセス
			APIRequestTeamCreate api = new APIRequestTeamCreate();
			api.teamName = newTeamName;
			// The team comment is the name plus a fixed suffix, e.g. "Alpha" gives "Alphaです。".
			api.teamComment = newTeamName + "です。";

			apis.Add(api);
		}

		// 一緒にチーム情報を取る
		{
			apis.Add(new APIRequestTeamInfo());
		}

		// Both requests go to Access as one list; success moves on to the entry-info request, and
		// an error removes all dialogs.
		APIAgent.Instance.Access<uTeamInfo>( apis, (uTeamInfo res) =>
		{
			cbSuccessForTeamCreate();
		},
		(APIError e) =>
		{
			cbErrorForTeamCreate();
		}
		);
	}

	/// <summary>チーム作成・参加した場合のコールバック </summary>
	private void cbSuccessForTeamCreate()
	{
		LogHelper.Log("=====createSuccess");
		//----------------
		{
			APIRequestGuildBattleEntryInfo api = new APIRequestGuildBattleEntryInfo();

			APIAgent.Instance.Access(api,
				(uGuildbattleEntryInfo res) =>
				{
					cbSuccessForEntryInfo();
				},
				(APIError e) =>
				{
					cbErrorForEntryInfo();
				}
			);
		}
	}

	/// <summary>チーム作成に失敗した場合のコールバック </summary>
	private void cbErrorForTeamCreate()
	{
		LogHelper.Log("=====createFailed");
		RsGUIManager.RemoveDialogAll(true);
	}

	/// <summary>エントリー情報取得 </summary>
	private void cbSuccessForEntryInfo()
	{
			LogHelper.Log("=====entrySuccess");
			if (isTutorial)
			{
				// A forefront barrier blocks input during the 0.5 s fade; the fade callback hides
				// it, removes all dialogs and the tutorial GUI, then moves the tutorial to its
				// next scene event.
				RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
				RsSingleton<TutorialManager>.Instance.CameraFadeBlackOut(0.5f, () => {
					RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
					RsGUIManager.RemoveDialogAll(true);
					TutorialManager.HideGUI();
					TutorialManager.NextSceneEvent();
				});
			}
			else
			{
				RsGUIManager.ReqScreen<UIScreenGuildTop>("Guild/UIScreenGuildTop", true);
			}
	}

	/// <summary>エントリー情報失敗</summary>
	private void cbErrorForEntryInfo()
	{
		LogHelper.Log("=====entryFailed");
		RsGUIManager.RemoveDialogAll(true);
	}

	public override void OnClick_BackButton()
	{
		if(isTutorial)
		{
			// In the tutorial, back navigation waits until the fade-out has finished.
			RsSingleton<TutorialManager>.Instance.CameraFadeBlackOut(0.5f, () => {
				base.OnClick_BackButton();
			});
		}
		else
		{
			base.OnClick_BackButton();
		}
	}
}
