// @file UIDialogRaidInfo.cs
// @brief レイドボス情報

using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// レイドボス情報ダイアログ
/// </summary>
public class UIDialogRaidInfo : UIDialog {

	[SerializeField]
	private UITexture TextureRaid;

	[SerializeField]
	public UILabel EnemyNameLabel;
	[SerializeField]
	public UILabel EnemyDetail;
	[SerializeField]
	public UICompositeToggle toggleBossWeakAttribute;
	[SerializeField]
	public UICompositeToggle toggleBossWeakType;

	/// <summary>
	/// Id of the raid boss to show; Init waits while it is 0, so the opener must set a nonzero id
	/// before the dialog can finish loading.
	/// </summary>
	public int RaidbossId = 0;
	
	public bool IsRaidTop = false;

	[SerializeField] private UICanvasWidgetBase		canvas			= null;							//!< キャンバスウィジットベース

	[SerializeField] private UILabel				areaLabel		= null;							//!< 生息エリア情報テキストオブジェクト
	[SerializeField] private UILabel				descriptionLabel= null;							//!< 説明文情報テキストオブジェクト

	protected override IEnumerator Init ()
	{
		// Polls once per frame until RaidbossId is assigned, so both requests below carry the real
		// id.
		while( RaidbossId == 0 )
		{
			yield return null;
		}

		List<APIRequestBase> requestList= new List<APIRequestBase>();
		{
			//	レイドボス図鑑情報を取得
			APIRequestRaidbossDictionaryInfo request	= new APIRequestRaidbossDictionaryInfo();
			request.raidbossId = RaidbossId;
			requestList.Add( request );
		}
		{
			//	レイドボス詳細情報を取得
			APIRequestRaidBossDetail request	= new APIRequestRaidBossDetail();
			request.raidbossIds = new int[] { RaidbossId };
			requestList.Add( request );
		}
		
		// Sends the dictionary and detail requests together in one access; on success the labels
		// are filled from master data, and on error the dialog's init is marked failed.
		yield return APIAgent.Instance.Access<uRaidbossDictionaryInfo>(
			requestList,
			(uRaidbossDictionaryInfo res ) => { cbSuccessForRaidboss( res ); },
			(APIError e)					   => { cbErrorForRaidboss(); }
		);

		// Runs only after the access coroutine has finished and its callback has run.
		canvas.CanvasIn();

		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		
		// The fade is started when the dialog is shown, not during Init.
		RsUtil.StartCoroutineSafe( this, canvas.FadeIn() );
	}

	/// <summary>レイドボス図鑑、詳細情報の正常に情報を取得したときのコールバック</summary>
	private void cbSuccessForRaidboss(uRaidbossDictionaryInfo ResData)
	{
		RaidbossData data = masterDataManager.Instance.GetRaidbossData(RaidbossId);
		if( TextureRaid != null ) {
			RsSingleton<RsAssetManager>.Instance.LoadRaidbossImageIconAsync(RaidbossId, (Texture2D x) =>
			{
				TextureRaid.mainTexture=x;
			});
		}

		if( EnemyNameLabel != null ) {
			EnemyNameLabel.text = data.RaidbossName;
		}
		if( EnemyDetail != null ) {
			EnemyDetail.text = data.RaidbossDetail;
		}

		if (toggleBossWeakAttribute)
		{
			int weakAttributeBit = 0;
			// Weak attributes are added into one mask, e.g. a list {1, 4} gives 5, which
			// SetBitMaskValue treats as bits 0 and 2.
			data.WeakAttributeList.ForEach((x) => { weakAttributeBit += x; });
			toggleBossWeakAttribute.SetBitMaskValue(weakAttributeBit);
		}

		if (toggleBossWeakType)
		{
			// WeakType is one-based while the toggle index is zero-based, so type 1 selects index
			// 0.
			toggleBossWeakType.SetIndexValue(data.WeakType - 1);
		}
		
		string area = string.Empty;

		if(masterDataManager.Instance.RaidbossDetail != null)
		{
			// Reads the first entry of raidbossList, without matching it against RaidbossId.
			string areaName = masterDataManager.Instance.RaidbossDetail.raidbossList[0].area.name;

			area = "生息エリア：" + areaName + "エリア";
		}
		else
		{
			// Shown when the master detail data is absent.
			area = "生息エリア：謎に包まれている";
		}

		areaLabel.text = area;

		RaidbossData raidBoss = masterDataManager.Instance.GetRaidbossData(RaidbossId);

		descriptionLabel.text = raidBoss.RaidbossDetail2;
	}

	/// <summary>レイドボス図鑑、詳細情報の取得通信のエラー処理</summary>
	private void cbErrorForRaidboss()
	{
		InitFailed();
	}

	private void OnClick_Weak() {
		// 弱点画像ダイアログ取得処理
		RsGUIManager.ReqDialog<UIDialogRaidWeakPointImage>( "QuestUI/UIDialogRaidWeakPointImage", true );
	}
}
