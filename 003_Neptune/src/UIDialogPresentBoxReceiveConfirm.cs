/*
 * Builds the result message after presents are received, reading counts and flags from the shared
 * PrizeReceive data, then fades the canvas in once the dialog is shown. Back closes the dialog and
 * broadcasts ReloadPresentBox through the panel root, with no receiver required.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPresentBoxReceiveConfirm : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UILabel LabelMessage;

	[SerializeField]
	private UILabel LabelErrorMessage;

	public UIDialogPresentBox.SelectType selectType;

	public List<uPrizeListData> ListForTableView;

	public UIDialogPresentBoxReceiveConfirm()
	{
	}

	protected override IEnumerator Init()
	{
		int cnt = masterDataManager.Instance.PrizeReceive.prizeReceiveIds.Count;
		int divideNum = (masterDataManager.Instance.PrizeReceive.divideRewardList == null) ? 0 : masterDataManager.Instance.PrizeReceive.divideRewardList.Count;
		// Looks up the table entry for the first received id, which names the reward when just one
		// present came in.
		uPrizeListData _data = this.ListForTableView.Find(
			(uPrizeListData x) => x.receiveId == masterDataManager.Instance.PrizeReceive.prizeReceiveIds[0].userPrizeReceiveId);
		bool isManaOver = masterDataManager.Instance.PrizeReceive.moneyOverFlg;
		// For one present the checks run in this order: mana overflow, then an ATTACK selection,
		// then a found entry, then the generic text. A count of zero sets no message at all.
		if (cnt == 1)
		{
			if (isManaOver)
			{
				string _tmp = masterDataManager.Instance.MessageForKey("RECEIVE_DIALOG_INFO_OK_CARD_MANA_FULL");
				LabelMessage.text = _tmp;
			}
			else if (this.selectType == UIDialogPresentBox.SelectType.ATTACK)
			{
				LabelMessage.text = "武具を受け取りました";
			}
			else if (_data != null)
			{
				LabelMessage.text = string.Concat(new object[]
				{
					_data.GetRewardName(),
					" x",
					_data.AssetNum.ToString(),
					"を\n受け取りました"
				});
			}
			else
			{
				LabelMessage.text = "アイテムを受け取りました";
			}
		}
		else if (cnt > 1)
		{
			// divideNum counts the entries in divideRewardList, and a null list counts as zero.
			if (divideNum > 0)
			{
				// Example: 3 received with 2 divided gives a two-line text with 3 on the first
				// line and 2 on the second.
				LabelMessage.text = string.Concat(new object[]
				{
					cnt,
					"件のプレゼントを受け取りました\n",
					divideNum,
					"個の武具を自動分解しました"
				});
			}
			else
			{
				LabelMessage.text = cnt + "件のプレゼントを受け取りました";
			}
		}
		this.canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		SoundManager.SePlay(SoundManager.SE_ID._joker_saikoro, 1f, false);
		RsUtil.StartCoroutineSafe(this, this.StartCanvasAnim());
	}

	public IEnumerator StartCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
		yield break;
	}

	public override void OnClick_BackButton()
	{
		RsGUIManager.BackDialog(true, false);
		this.panel.root.BroadcastMessage("ReloadPresentBox", SendMessageOptions.DontRequireReceiver);
	}
}
