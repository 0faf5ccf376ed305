/*
 * Shows the detail of a shop exchange whose reward is a job, paid with one of several owned items
 * or with crystals, and performs the exchange. The caller sets Product and NeedType and then calls
 * SetView. SetView resolves the job and its avatar, stores the balance left after paying in
 * resultNum and sets m_isInitialized at its end. Init waits frame by frame for that flag before
 * bringing the canvas in. The exec button sends the exchange, and a success shows the job-get
 * dialog and a reward message, then refreshes user status and the job list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogExchangeDetailJob : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UIViewMyJobSummary viewMyJobSummary;
	[SerializeField]
	private UILabel LabelNeedNum;
	[SerializeField]
	private UICompositeToggle toggleLabelNeedNum;
	[SerializeField]
	private UILabel LabelNeedName;
	[SerializeField]
	private UILabel LabelOwnNum;
	[SerializeField]
	private UILabel LabelOwnResultabel;
	[SerializeField]
	private UILabel LabelSurplusNum;
	[SerializeField]
	private UICompositeToggle ToggleBtnYes;
	[SerializeField]
	private UICompositeToggle[] ToggleNeedArray;
	/// <summary>
	/// Balance after paying, computed as owned minus needed and set by SetView. OnClick_ExecButton
	/// sends the exchange only when this is 0 or more.
	/// </summary>
	private int resultNum;
	private int shopExchangeId = -1;

	private JobData job_data;
	private UIPartsExchangeItem.ExchangeNeedType needType;
	public UIPartsExchangeItem.ExchangeNeedType NeedType{
		set{
			needType = value;
		}
	}
	private uShopListProductList m_Product;
	public uShopListProductList Product {
		set {
			m_Product = value;
		}
	}

	/// <summary>
	/// Avatar id of the job's first avatar entry, or 0 when there is none; used in the detail web
	/// page query.
	/// </summary>
	private int m_jobAvatarId = 0;

	private bool m_isInitialized = false;

	/// <summary>
	/// Clears the initialized flag first, so Init keeps waiting until this run reaches its end; an
	/// early return leaves the flag false. Only acquireList[0] is read, and its assetValue is used
	/// as the job id.
	/// </summary>
	public void SetView()
	{
		m_isInitialized = false;

		uShopListProductList product = m_Product;
		if(product == null) {
			return;
		}
		uShopListAssetData assets = product.acquireList[0];
		if(assets == null) {
			return;
		}

		job_data = masterDataManager.Instance.GetJobData (assets.assetValue);
		if(job_data == null) {
			UIDialogMsg.ShowDialog("error", "ジョブデータが見つかりませんでした", UIDialog.CommandType.OK, x =>
			                       {
				OnClick_BackButton();
			});
			return;
		}

		shopExchangeId = product.shopExchangeId;

		// ジョブ画像はアバターIDで取る
		int jobAvatarId = -1;
		m_jobAvatarId = 0;
		// The same first avatar id goes both to the summary view, which gets -1 when there is
		// none, and to m_jobAvatarId, which gets 0.
		List<JobAvatarData> job_avatar_list_data = masterDataManager.Instance.GetJobAvatarListData (assets.assetValue);
		if(job_avatar_list_data.Count > 0) {
			jobAvatarId = job_avatar_list_data [0].JobAvatarId;
			m_jobAvatarId = job_avatar_list_data[0].JobAvatarId;
		}
		if(viewMyJobSummary != null) {
			viewMyJobSummary.SetJobAndAvatarId(job_data.JobId, jobAvatarId);
		}

		int ownCnt = 0;
		int needNum = 0;
		uUserItemListData userItemData;
		string needItemName = string.Empty;
		// Each case sets one toggle index, from 0 to 3, on every need toggle and picks an owned
		// count: the itemLife of user item 67, 69 or 72 (0 when the item is missing), or
		// playerInfo.crystal. The need is the sum over every needList entry; for example, entries
		// of 30 and 20 against 60 owned give resultNum 10. A needType outside these cases leaves
		// resultNum at its previous value.
		switch (needType)
		{
		case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
			foreach(UICompositeToggle need in ToggleNeedArray) {
				need.indexValue = 0;
			}
			userItemData = masterDataManager.Instance.GetUserItem(67);
			if(userItemData != null) 
				ownCnt = userItemData.itemLife;
			else
				ownCnt = 0;
			foreach(uShopListAssetData shopassets in product.needList) {
				needNum += shopassets.assetNum;
			}
			resultNum = ownCnt - needNum;
			LabelNeedNum.text = "[ffffff]" + needNum.ToString("N0") + "[-]";

			UISupporter.SetToggleLabel(toggleLabelNeedNum, needNum.ToString("N0"));
			LabelOwnNum.text = "[ffffff]" + ownCnt.ToString("N0") + "[-]";
			if(LabelOwnResultabel != null) {
				LabelOwnResultabel.text  = "[ffd400]" + resultNum.ToString("N0") + "[-]";
			}
			needItemName = "ゴールドメダルで";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
			foreach(UICompositeToggle need in ToggleNeedArray) {
				need.indexValue = 1;
			}
			userItemData = masterDataManager.Instance.GetUserItem(69);
			if(userItemData != null) 
				ownCnt = userItemData.itemLife;
			else
				ownCnt = 0;
			foreach(uShopListAssetData shopassets in product.needList) {
				needNum += shopassets.assetNum;
			}
			resultNum = ownCnt - needNum;
			LabelNeedNum.text = "[ffffff]" + needNum.ToString("N0") + "[-]";

			UISupporter.SetToggleLabel(toggleLabelNeedNum, needNum.ToString("N0"));
			LabelOwnNum.text = "[ffffff]" + ownCnt.ToString("N0") + "[-]";
			if(LabelOwnResultabel != null) {
				LabelOwnResultabel.text  = "[ffd400]" + resultNum.ToString("N0") + "[-]";
			}
			needItemName = "プラチナメダルで";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
			foreach(UICompositeToggle need in ToggleNeedArray) {
				need.indexValue = 2;
			}
			userItemData = masterDataManager.Instance.GetUserItem(72);
			if(userItemData != null) 
				ownCnt = userItemData.itemLife;
			else
				ownCnt = 0;
			foreach(uShopListAssetData shopassets in product.needList) {
				needNum += shopassets.assetNum;
			}
			resultNum = ownCnt - needNum;
			LabelNeedNum.text = "[ffffff]" + needNum.ToString("N0") + "[-]";

			UISupporter.SetToggleLabel(toggleLabelNeedNum, needNum.ToString("N0"));
			LabelOwnNum.text = "[ffffff]" + ownCnt.ToString("N0") + "[-]";
			if(LabelOwnResultabel != null) {
				LabelOwnResultabel.text  = "[ffd400]" + resultNum.ToString("N0") + "[-]";
			}
			needItemName = "ブラックメダルで";
			break;
		case UIPartsExchangeItem.ExchangeNeedType.CRYSTAL:
			foreach(UICompositeToggle need in ToggleNeedArray) {
				need.indexValue = 3;
			}
			ownCnt = masterDataManager.Instance.UserStatus.playerInfo.crystal;
			foreach(uShopListAssetData shopassets in product.needList) {
				needNum += shopassets.assetNum;
			}
			resultNum = ownCnt - needNum;
			LabelNeedNum.text = "[ffffff]" + needNum.ToString("N0") + "[-]";

			UISupporter.SetToggleLabel(toggleLabelNeedNum, needNum.ToString("N0"));
			LabelOwnNum.text = "[ffffff]" + ownCnt.ToString("N0") + "[-]";
			if(LabelOwnResultabel != null) {
				// In the crystal case the remaining balance is drawn white instead of yellow.
				LabelOwnResultabel.text  = "[ffffff]" + resultNum.ToString("N0") + "[-]";
			}
			needItemName = "クリスタルで";
			break;
		}
		// With limit 5 and count 5 the left count is 0, so the button state is not touched. A
		// limit of 0 means unlimited and skips that check.
		int leftExchangeCount = product.exchangeLimit - product.exchangeCnt;

		if(LabelSurplusNum != null) {
			if(product.exchangeLimit > 0) {
				LabelSurplusNum.text         = "交換回数 " + "[ff0066]" + product.exchangeCnt.ToString( ) + "[-]" + "/" + product.exchangeLimit.ToString( );
			} else {
				LabelSurplusNum.text         = "制限なし";
			}
		}

		if(product.exchangeLimit > 0 && leftExchangeCount <= 0) {
			
		} else {
			// A negative balance shows the owned count in red and turns the button off, except for
			// crystals, where the button keeps its state.
			if(resultNum < 0) {
				if(needType == UIPartsExchangeItem.ExchangeNeedType.CRYSTAL) {

				} else {
					ToggleBtnYes.booleanValue = false;
				}

				LabelOwnNum.text = "[ff005a]" + ownCnt.ToString( ) + "[-]";
			} else {
				ToggleBtnYes.booleanValue = true;
			}
		}

		if( LabelNeedName != null )
			LabelNeedName.text = needItemName;

		m_isInitialized = true;
	}

	protected override IEnumerator Init ()
	{
		while(m_isInitialized == false) {
			yield return null;
		}

		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown ()
	{
		RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
	}

	private IEnumerator co_ShownCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();

	}

	private void OnClick_CrystalBuyButton()
	{
		RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false, x=>{SetView();});
	}

	/// <summary>
	/// Opens the job detail page in a web view, passing the avatar id found by SetView.
	/// </summary>
	private void OnClock_MaterialDetailButton()
	{
		UIDialogWebView.ShowDialog(string.Empty, "simpleView/Index?page=CampaignJobDetail&avatarId=" + m_jobAvatarId + "&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	/// <summary>
	/// Sends one exchange with pattern 1, batched with user status and item list refreshes. With a
	/// negative balance it shows the shortage message for needType instead.
	/// </summary>
	private void OnClick_ExecButton()
	{
		if(resultNum >= 0)
		{
			List<APIRequestBase> requests = new List<APIRequestBase> ();
			APIRequestShopExchange request = new APIRequestShopExchange ();
			request.shopExchangeId = shopExchangeId;
			request.pattern = 1;
			request.exchangeCnt = 1;
			requests.Add (request);
			requests.Add (new APIRequestUserStatus ());
			requests.Add (new APIRequestItemList ());
			APIAgent.Instance.Access<uRewardList> (
				requests,
				new APIAccessBase.SuccessCallback<uRewardList> (
					(res) => {
				cbSuccessForShopExchange ();
			}),
			new APIAccessBase.ErrorCallback (
				(e) => {
				cbErrorForShopExchange ();
			}));
		}else 
		{
			UIDialogMsg.ShowDialog( string.Empty, masterDataManager.GetShortageMessage(needType) , CommandType.OK, x => { });
		}
	}

	/// <summary>
	/// The reward message is built only when job data exists. After the job-get dialog, closing the
	/// message starts two separate requests: a user status refresh, and a job list fetch that backs
	/// out of the dialog whether it succeeds or fails.
	/// </summary>
	private void cbSuccessForShopExchange ()
	{
		LogHelper.Log ("Success Exchange");
		string rewardMessage = string.Empty;
		if( job_data != null )
		{
			rewardMessage = masterDataManager.GetRewardMessage( 5, job_data.JobName ) + "\n";
		}

		var dialog = RsGUIManager.ReqDialog<UIDialogJobGet>( "UIDialogJobGet", true );
		dialog.Boot(job_data.JobId, 0, false, false, delegate
			{

				UIDialogMsg.ShowDialog(string.Empty, rewardMessage, CommandType.OK, x =>{
					//ここでBPなりAPなりを設定するために、ユーザー情報をとってあげる必要がある。
					APIAgent.Instance.AccessUserStatusOnly(
						new APIAccessBase.SuccessCallback<uUserStatus>(
							(res) => {
								cbSuccessForItemList ();
							}),
						new APIAccessBase.ErrorCallback(
							(e) => {
								cbErrorForItemList ();
							}));

					// イベント情報が返ってこないので、ジョブリストを強制リフレッシュ
					APIRequestJobList apiReq = new APIRequestJobList();
					APIAgent.Instance.Access<uJobList>(apiReq, new APIAccessBase.SuccessCallback<uJobList>(
						(res) =>
						{
							RsGUIManager.BackDialog(true);
						}),
					                                   new APIAccessBase.ErrorCallback(
						(error) =>
						{
							RsGUIManager.BackDialog(true);
						}));
				});
			}, true);
	}

	private void cbErrorForShopExchange ()
	{
		LogHelper.Log ("Error Exchange");

	}

	private void cbSuccessForItemList ()
	{
	}

	private void cbErrorForItemList ()
	{
	}
}
