/*
 * Rename dialog that shows the current nickname and lays itself out for one of three cases: a free
 * change, enough crystals for a paid change, or too few. Apply first checks for an open guild
 * battle. It then opens the shop, rejects an unchanged name, or opens the confirm dialog and hands
 * it this dialog's fade-out and the caller's Callback. Input edits are normalized into the field
 * and drive the enable toggle.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogProfileChangeUserName : UIDialog
{
	/// <summary>
	/// Crystal cost of a paid rename, also shown in the shortfall case.
	/// </summary>
	public const int CONSUME_CRYSTAL_NUM = 10;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UILabel labelBeforeUserName;

	[SerializeField]
	private UIViewUserSimple viewUserSimple_Master;

	[SerializeField]
	private UICompositeToggle toggleCrystalDisp;

	[SerializeField]
	private UIInput inputUserName;

	[SerializeField]
	private UICompositeToggle toggleEnable;

	[SerializeField]
	private UISprite Sprite_Window;

	[SerializeField]
	private GameObject Go_Layout;

	[SerializeField]
	private UILabel labelNoCrystalNeedNum;

	[SerializeField]
	private UIViewUserSimple viewUserSimple_NoCrystal;

	public Action Callback;

	/// <summary>
	/// Set by Refresh in the shortfall case, it makes Apply open the shop and keeps the enable
	/// toggle at index 2.
	/// </summary>
	private bool isCrystalInsufficiency;

	public UIDialogProfileChangeUserName()
	{
	}

	protected override IEnumerator Init()
	{
		this.canvas.CanvasIn();
		this.Refresh();
		yield break;
	}

	private void Refresh()
	{
		// Each refresh starts disabled, and only the paid branch re-enables it from the current
		// input.
		this.toggleEnable.indexValue = 0;
		this.labelBeforeUserName.text = string.Format("{0}", masterDataManager.Instance.UserStatus.playerInfo.nickname);
		// This is Unity's object test, so the whole layout step is skipped when the toggle is not
		// assigned.
		if (this.toggleCrystalDisp)
		{
			bool flag = masterDataManager.Instance.UserStatus.playerInfo.nicknameFreeChangeFlg > 0;
			int crystal = masterDataManager.Instance.UserStatus.playerInfo.crystal;
			this.isCrystalInsufficiency = false;
			if (flag)
			{
				this.toggleCrystalDisp.indexValue = 0;
				this.Sprite_Window.height = 624;
				Vector3 localPosition = this.Go_Layout.transform.localPosition;
				localPosition.y = 40f;
				this.Go_Layout.transform.localPosition = localPosition;
			}
			else if (UIDialogProfileChangeUserName.CONSUME_CRYSTAL_NUM <= crystal)
			{
				this.toggleCrystalDisp.indexValue = 1;
				// The paid button is enabled only when the input is non-empty and differs from the
				// current nickname.
				if (string.IsNullOrEmpty(this.inputUserName.value) || this.inputUserName.value == masterDataManager.Instance.UserStatus.playerInfo.nickname)
				{
					this.toggleEnable.indexValue = 0;
				}
				else
				{
					this.toggleEnable.indexValue = 1;
				}
				this.Sprite_Window.height = 624;
				Vector3 localPosition2 = this.Go_Layout.transform.localPosition;
				localPosition2.y = 40f;
				this.Go_Layout.transform.localPosition = localPosition2;
			}
			else
			{
				this.toggleCrystalDisp.indexValue = 2;
				this.toggleEnable.indexValue = 2;
				this.isCrystalInsufficiency = true;
				this.labelNoCrystalNeedNum.text = UIDialogProfileChangeUserName.CONSUME_CRYSTAL_NUM.ToString();
				this.Sprite_Window.height = 750;
				Vector3 localPosition3 = this.Go_Layout.transform.localPosition;
				localPosition3.y = 100f;
				this.Go_Layout.transform.localPosition = localPosition3;
			}
		}
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
	}

	public void OnClick_ApplyConfirm()
	{
		if (masterDataManager.Instance.UserGuildbattleEntryInfo != null && masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData != null && masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.IsOpen)
		{
			UIDialogMsg.ShowDialog(string.Empty, "ギルドバトル中は\nユーザー名を変更できません", UIDialog.CommandType.OK, delegate(int x)
			{
			});
			return;
		}
		if (this.isCrystalInsufficiency)
		{
			// After the shop closes, input and layout are re-evaluated because the crystal count
			// may have changed.
			RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false, delegate(int x)
			{
				this.OnValidate_InputName();
				this.Refresh();
				this.viewUserSimple_Master.isChanged = true;
			}, null);
		}
		else if (this.inputUserName.value == masterDataManager.Instance.UserStatus.playerInfo.nickname)
		{
			UIDialogMsg.ShowDialog(string.Empty, "同じユーザー名に\n変更することはできません", UIDialog.CommandType.OK, delegate(int x)
			{
			});
		}
		else
		{
			// Callback is set to FadeOut so the confirm dialog can fade and close this one, and
			// nameUpdateCallback forwards this dialog's own Callback.
			UIDialogProfileChangeUserNameConfirm uIDialogProfileChangeUserNameConfirm = RsGUIManager.ReqDialog<UIDialogProfileChangeUserNameConfirm>("Profile/UIDialogProfileChangeUserNameConfirm", true, null, null);
			uIDialogProfileChangeUserNameConfirm.labelUserName.text = this.inputUserName.value;
			uIDialogProfileChangeUserNameConfirm.Callback = new Action(this.FadeOut);
			uIDialogProfileChangeUserNameConfirm.nameUpdateCallback = this.Callback;
		}
	}

	private void FadeOut()
	{
		RsUtil.StartCoroutineSafe(this, this.co_FadeOut());
	}

	private IEnumerator co_FadeOut()
	{
		// Waits one frame before the fade, then closes through the base back handler.
		yield return null;
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		base.OnClick_BackButton();
		yield break;
	}

	private void OnUpdateUserName(string _newName)
	{
		base.OnClick_BackButton();
	}

	private void OnValidate_InputName()
	{
		string userName = this.inputUserName.value;
		// The corrected text is written back to the field at the end, so the field holds the
		// normalized text.
		userName = InputMessageController.CorrectUserInputSingleLine(userName);
		if (this.isCrystalInsufficiency)
		{
			this.toggleEnable.indexValue = 2;
		}
		else if (string.IsNullOrEmpty(userName))
		{
			this.toggleEnable.indexValue = 0;
		}
		else
		{
			this.toggleEnable.indexValue = 1;
		}
		this.inputUserName.value = userName;
	}
}
