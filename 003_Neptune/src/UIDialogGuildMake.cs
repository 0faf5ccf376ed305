/*
 * Guild creation dialog with three canvases shown one at a time: a setting page used only in the
 * tutorial, a guild page where the name and flags are entered, and a confirm page. Boot sets the
 * tutorial flag, which decides the starting page, and stores a callback that runs on success.
 * Confirming sends a team create request. If the reply carries team data, it then sends a recruit
 * registration with the chosen flags plus team info requests; on success the callback runs and all
 * dialogs are removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildMake : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvasSetting;

	[SerializeField]
	private UICanvasGuildMakeGuild canvasGuild;

	[SerializeField]
	private UICanvasGuildMakeGuildConfirm canvasConfirm;

	[SerializeField]
	private GameObject makeGuildObject;

	[SerializeField]
	private List<UIButtonTween> buttonTweenList;

	private Action finishCallback;

	private bool isTutorial;

	private bool _isClicked;

	/// <summary>
	/// Setting this also disables or re-enables every button tween in buttonTweenList, so buttons
	/// stay blocked while the create requests are running.
	/// </summary>
	private bool isClicked
	{
		get
		{
			return this._isClicked;
		}
		set
		{
			this._isClicked = value;
			foreach (UIButtonTween current in this.buttonTweenList)
			{
				UISupporter.SetEnableButtonTween(current, !this._isClicked);
			}
		}
	}

	protected override IEnumerator Init()
	{
		this.makeGuildObject.SetActive(true);
		if (this.isTutorial)
		{
			this.canvasSetting.CanvasIn();
			this.canvasGuild.CanvasOut();
			this.canvasConfirm.CanvasOut();
		}
		else
		{
			this.canvasGuild.CanvasIn();
			this.canvasSetting.CanvasOut();
			this.canvasConfirm.CanvasOut();
		}
		yield break;
	}

	/// <summary>
	/// Init and OnShown read isTutorial, so these values only take effect if Boot runs before them.
	/// </summary>
	public void Boot(bool isTutorial, Action finishCallback)
	{
		this.isTutorial = isTutorial;
		this.finishCallback = finishCallback;
	}

	protected override void OnShown()
	{
		base.OnShown();
		if (this.isTutorial)
		{
			this.StartCoroutineSafe(this.canvasSetting.FadeIn(false));
		}
		else
		{
			this.StartCoroutineSafe(this.canvasGuild.FadeIn(false));
		}
	}

	private void OnClick_Setting()
	{
		this.StartCoroutineSafe(this.FadeToGuild());
	}

	private IEnumerator FadeToGuild()
	{
		yield return this.StartCoroutineSafe(this.canvasSetting.FadeOut(false, false));
		this.canvasSetting.CanvasOut();
		this.canvasGuild.CanvasIn();
		yield return this.StartCoroutineSafe(this.canvasGuild.FadeIn(false));
		yield break;
	}

	/// <summary>
	/// Cancel on the guild page closes the whole dialog after the fade instead of returning to the
	/// setting page.
	/// </summary>
	private void OnClick_GuildCancel()
	{
		this.StartCoroutineSafe(this.FadeBackSetting());
	}

	private IEnumerator FadeBackSetting()
	{
		yield return this.StartCoroutineSafe(this.canvasGuild.FadeOut(false, false));
		base.OnClick_BackButton();
		yield break;
	}

	private void OnClick_GuildOk()
	{
		// A null or empty name shows a message and keeps the guild page open.
		if (string.IsNullOrEmpty(this.canvasGuild.GuildName))
		{
			UIDialogMsg.ShowDialog(string.Empty, "ギルド名が入力されていません", UIDialog.CommandType.OK, delegate(int x)
			{
			});
		}
		else
		{
			this.StartCoroutineSafe(this.FadeToConfirm());
		}
	}

	private IEnumerator FadeToConfirm()
	{
		yield return this.StartCoroutineSafe(this.canvasGuild.FadeOut(false, false));
		this.canvasGuild.CanvasOut();
		// The name and both flags are read after the guild canvas fades out and are passed to the
		// confirm page through Boot.
		string guildName = this.canvasGuild.GuildName;
		bool isRookie = this.canvasGuild.IsRookie;
		bool isAuto = this.canvasGuild.IsAuto;
		this.canvasConfirm.Boot(guildName, isRookie, isAuto);
		this.canvasConfirm.CanvasIn();
		yield return this.StartCoroutineSafe(this.canvasConfirm.FadeIn(false));
		yield break;
	}

	private void OnClick_ConfirmCancel()
	{
		if (this.isClicked)
		{
			return;
		}
		this.StartCoroutineSafe(this.FadeBackGuild());
	}

	private IEnumerator FadeBackGuild()
	{
		yield return this.StartCoroutineSafe(this.canvasConfirm.FadeOut(false, false));
		this.canvasConfirm.CanvasOut();
		this.canvasGuild.CanvasIn();
		yield return this.StartCoroutineSafe(this.canvasGuild.FadeIn(false));
		yield break;
	}

	private void OnClick_ConfirmOk()
	{
		if (this.isClicked)
		{
			return;
		}
		this.isClicked = true;
		List<APIRequestBase> list = new List<APIRequestBase>();
		list.Add(new APIRequestTeamCreate
		{
			teamName = this.canvasGuild.GuildName,
			teamComment = "よろしくお願いします！"
		});
		// The second request runs only when the create reply has teamData. Every failure path
		// clears isClicked so that the buttons work again.
		APIAgent.Instance.Access<uTeamInfo>(list, delegate(uTeamInfo res)
		{
			if (res.teamData != null)
			{
				list = new List<APIRequestBase>();
				// Each bool is sent as 1 or 0: auto accept on gives autoAcceptFlg 1, and rookie on
				// gives searchField_4 1.
				list.Add(new APIRequestRecruitRegister
				{
					openFlg = 1,
					autoAcceptFlg = (this.canvasGuild.IsAuto ? 1 : 0),
					searchField_4 = (this.canvasGuild.IsRookie ? 1 : 0),
					recruitComment = "よろしくお願いします！"
				});
				list.Add(new APIRequestTeamInfo());
				list.Add(new APIRequestTeamInfoSimple
				{
					targetId = masterDataManager.Instance.UserStatus.playerInfo.userId
				});
				APIAgent.Instance.AccessHidden<APIResponseRecruitRegister>(list, delegate(APIResponseRecruitRegister res2)
				{
					this.isClicked = false;
					this.StartCoroutineSafe(this.FadeFinish());
				}, delegate(APIError e)
				{
					this.isClicked = false;
				});
			}
			else
			{
				this.isClicked = false;
			}
		}, delegate(APIError e)
		{
			this.isClicked = false;
		}, false, false, false, false, -1, -1, 0f, false);
	}

	/// <summary>
	/// The finish callback runs before RemoveDialogAll closes every dialog.
	/// </summary>
	private IEnumerator FadeFinish()
	{
		yield return this.StartCoroutineSafe(this.canvasConfirm.FadeOut(false, false));
		if (this.finishCallback != null)
		{
			this.finishCallback();
		}
		RsGUIManager.RemoveDialogAll(true, null, false);
		yield break;
	}
}
