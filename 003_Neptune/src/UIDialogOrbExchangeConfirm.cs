/*
 * Confirms exchanging an owned orb item for a card from a shop product. Init waits until the
 * caller has assigned ExchangeProduct. It then shows the current item count, the count after
 * paying the first need entry, and the name of the first acquire entry's card. Confirming sends
 * one exchange request, then refreshes status, cards and items. Only after that does it close, run
 * Callback once and show a completion message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogOrbExchangeConfirm : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UILabel Label_Detail;

	[SerializeField]
	private UILabel Label_beforeOrb;

	[SerializeField]
	private UILabel Label_afterOrb;

	public uShopListProductList ExchangeProduct;

	public Action Callback;

	/// <summary>
	/// Never assigned or read here.
	/// </summary>
	private bool m_Inited;

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		// The dialog is requested before ExchangeProduct is assigned, so Init polls every frame
		// until the caller sets it.
		while (ExchangeProduct == null)
		{
			yield return null;
		}
		uUserItemListData uItemData = masterDataManager.Instance.GetUserItem(30);
		// If the item record is missing, the labels are left as authored and no card name is
		// shown.
		if (uItemData != null)
		{
			int _have = uItemData.itemLife;
			int _need = ExchangeProduct.needList[0].assetNum;
			if (Label_beforeOrb != null)
			{
				Label_beforeOrb.text = string.Format("{0:#,0}", uItemData.itemLife);
			}
			if (Label_afterOrb != null)
			{
				// The after-count is have minus need, computed here and not clamped. Having 5 and
				// needing 3 shows 2.
				Label_afterOrb.text = string.Format("{0:#,0}", _have - _need);
			}
			CardData _cardData = masterDataManager.Instance.GetCardData(ExchangeProduct.acquireList[0].assetValue);
			if (Label_Detail != null)
			{
				Label_Detail.text = string.Format("虹のオーブを消費して\n{0}と交換しますか？", _cardData.Name);
			}
		}
		yield break;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
	}

	private IEnumerator co_ShownCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_OrbExchange()
	{
		// The connecting indicator is forced on and the loading dialog suppressed for the whole
		// request chain. HideAPILoad undoes both on every exit path.
		APIAgent.Instance.ForceShowConnectingIndicator(0f, 0f);
		APIAgent.Instance.ShowLoadingDialog = false;
		APIRequestShopExchange api2 = new APIRequestShopExchange();
		api2.shopExchangeId = ExchangeProduct.acquireList[0].shopExchangeId;
		api2.pattern = ExchangeProduct.needList[0].pattern;
		api2.exchangeCnt = 1;
		APIAgent.Instance.Access<uRewardList>(api2, delegate(uRewardList res)
		{
			List<APIRequestBase> request = new List<APIRequestBase>();
			request.Add(new APIRequestUserStatus());
			request.Add(new APIRequestCardList());
			request.Add(new APIRequestItemList());
			// The three refresh requests are sent together, and the success handler runs once for
			// the batch.
			APIAgent.Instance.Access<uUserStatus>(request, delegate(uUserStatus res2)
			{
				base.OnClick_BackButton();
				if (Callback != null)
				{
					Callback();
					// Clearing Callback after invoking it makes sure it runs at most once.
					Callback = null;
				}
				UIDialogMsg.ShowDialog(string.Empty, "交換が完了しました",
				"※直接付与されました",
					UIDialog.CommandType.OK, delegate(int x)
					{
					});
				HideAPILoad();
			}, delegate(APIError e2)
			{
				// A failed refresh only removes the loading state, so the dialog stays open. A
				// failed exchange also closes it.
				HideAPILoad();
			});
		}, delegate(APIError e)
		{
			HideAPILoad();
			base.OnClick_BackButton();
		});
	}

	private void HideAPILoad()
	{
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();
	}
}
