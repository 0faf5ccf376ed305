/*
 * Dialog that tells the player a job avatar needs a ticket item before it can be unlocked. Init
 * fills the view from masterDataManager.shopWork.ProductList before running the base
 * initialisation. The panel stays transparent until every lookup has succeeded, so any missing
 * data leaves the dialog invisible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UdpLib;

///<summary>ジョブアバターが開放されていないときに出すダイアログ</summary>
public class UIDialogJobAvatarOpenNeedTicket : UIDialog
{
	[SerializeField]
	UITexture	ticketTexture;	//チケットのテクスチャ
	[SerializeField]
	UILabel		jobNameLabel;	//開放したいジョブの名前
	[SerializeField]
	UILabel		needAssetNameLabel;//必要なアイテムの名前

	private bool isLoadTexture = false;//テクスチャが読み込まれたかどうか
	///<summary>ダイアログ表示時に参照するチケットのID</summary>
	public int TicketId = 0;

	///<summary>初期化(NGUI)</summary>
	protected override IEnumerator Init()
	{
		// SetView runs when Init is called, before the base enumerator is returned, so the labels
		// are filled before the base initialisation steps run.
		SetView();
		return base.Init();
	}

	///<summary>ビューをセット</summary>
	private void SetView()
	{
		// Starting at alpha 0 means each early return below leaves the dialog hidden instead of
		// half-filled.
		panel.alpha = 0;//透過度0で初期化

		//必要な情報をマスターデータから取得.
		uShopListProductList productList = masterDataManager.shopWork.ProductList;
		if(productList == null){return;}
		//必要
		uShopListAssetData needData = productList.needList[0];
		//開放できるジョブ
		uShopListAssetData assetData = productList.acquireList[0];
		if (needData == null || assetData == null){return;}
		//開放できるジョブのJobAvatarIdからJobIdを引き、ジョブ名に変換
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(assetData.assetValue);
		if(jobAvatarData == null){return;}
		JobData jobData = masterDataManager.Instance.GetJobData(jobAvatarData.JobId);
		if(jobData == null){return;}
		//必要アイテムの名前とその数
		string assetNameAndNum = AssetSupport.GetAssetNameAndNum((masterDataManager.eAssetCategory)needData.assetCategoryId, needData.assetValue, needData.assetNum);
		// A missing item record also stops the panel from being shown.
		ItemData itemdata = masterDataManager.Instance.GetItemData(needData.assetValue);
		if(itemdata == null){return;}
		//チケットアイテム
		if (ticketTexture != null)
		{
			// The texture arrives asynchronously and is assigned in the callback, so the panel can
			// become visible before the icon appears.
			AssetSupport.LoadAsync(
				ticketTexture,
				(masterDataManager.eAssetCategory)needData.assetCategoryId,
				needData.assetValue,
				(x)=>{ticketTexture.mainTexture = x;}, null);
		}
		//開放できるアバター名
		jobNameLabel.text = jobData.JobName + "のアバターを解放するには\n[ff9900]" + assetNameAndNum + "[-]が必要です";
		panel.alpha = 1;//透過度１で表示
	}

	///<summary>
	///閉じるボタンを押したときの処理
	///</summary>
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
