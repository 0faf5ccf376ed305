/*
 * Lists the player's gacha history in a table view with weapon and avatar tabs. Init registers as
 * the table listener, pools the row prefab, requests the history and selects the weapon tab. On
 * success SetView takes the history list from masterDataManager and rebuilds the table; an API
 * error closes the dialog. The table callbacks take each row from the pool or create it, set its
 * summary data and load its asset, starting an animation for avatar entries. CellRemove pools the
 * row and stops that animation, and OnDestroy releases the prefab pool set up in Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGachaHistory : UIDialog, UITableViewListener
{
	[SerializeField]
	private UITableViewWrapper TableView;
	List<uGachaHistoryCardData> ListForTableViewCard;
	
	#region Serialize To Edit
	[SerializeField]
	private UICompositeToggle m_tabToggle;
	[SerializeField]
	private UITable m_table = null;
	[SerializeField]
	private UIScrollView m_scrollView = null;
	[SerializeField]
	private List<UIViewGachaHistoryCommonSummary> m_uiPartsList = null;
	#endregion

	#region Variable
	[HideInInspector]
	private bool m_isAvatar = false;
	#endregion

	#region Mono
	private int customWrapIndex;
	private int lastRealIndex = -1;
	
	protected override IEnumerator Init()
	{
		TableView.Listener = this;
		RsGUIManager.PoolPrefabUI<UIPartsGachaHistoryList>("UIPartsGachaHistoryList");
		yield return ApiAccess();
		m_tabToggle.SetIndexValue(1); //0 is Avatar, 1 is Weapon
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		RsGUIManager.ReleasePrefabUI("UIPartsGachaHistoryList");
	}

	/// <summary>
	/// Returns the access coroutine so Init can wait for it. The success callback ignores res, and
	/// SetView reads the result from masterDataManager.
	/// </summary>
	private Coroutine ApiAccess()
	{
		var list	= new List<APIRequestBase>();
		var req		= new APIRequestGachaHistoryCard();
		list.Add(req);
		
		return APIAgent.Instance.Access<uGachaHistoryCard>
		(
			list,
			(res) => { 
				cbSuccessApi();
				return;
			},
			(e)=>{ cbErrorForApi(); return; }
		);
	}
	// ガチャ履歴取得成功コールバック
	void cbSuccessApi()
	{
		RsUtil.StartCoroutineSafe(this, SetView(false));
	}
	// API通信エラー
	void cbErrorForApi()
	{
		OnClick_BackButton();
	}

	protected override void	OnShown()
	{
		base.OnShown();
	}
	protected override void OnAwake()
	{
		base.OnAwake();
	}
	/// <summary>
	/// Sets view.
	/// </summary>
	/// <param name="_isAvatar">If set to <c>true</c> is avatar.</param>
	IEnumerator		SetView(bool _isAvatar)
	{
		LogHelper.Log("GachaHistory : _isAvatar : " + _isAvatar);
		
		// Both tabs load the same history list; the flag is only stored in m_isAvatar.
		m_isAvatar	= _isAvatar;
		
		// 検索条件に合う、レコード数を取得
		ListForTableViewCard = masterDataManager.Instance.GachaHistoryCard.history;
		
		yield return TableView.Rebuild(0, true);
		
		LogHelper.Log("GachaHistory : m_responseCardList.Count : " + ListForTableViewCard.Count);
		
		// ここでm_uiPartsListをNewしているのでなにもなければ長さ0のList<>が生成される
		m_uiPartsList = new List<UIViewGachaHistoryCommonSummary>();
	}
	#endregion
	
	#region EventListener
	/// <summary>
	/// 装備タブの切り替え
	/// </summary>
	private void OnClick_WeaponButton()
	{
		m_tabToggle.SetIndexValue(1);
		RsUtil.StartCoroutineSafe(this, SetView(false));
	}
	/// <summary>
	/// アバター画面の読み込み
	/// </summary>
	private void OnClick_AvatarButton()
	{
		m_tabToggle.SetIndexValue(0);
		RsUtil.StartCoroutineSafe(this, SetView(true));
	}
	/// <summary>
	/// 戻るボタン
	/// </summary>
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe( this, FadeOut() );
	}
	#endregion
	
	#region Method
	/// <summary>
	/// 閉じる演出
	/// </summary>
	/// <returns>The out.</returns>
	private IEnumerator FadeOut(  )
	{
		base.OnClick_BackButton();
		yield return null;
	}
	public int	NumberOfCell()
	{
		int count = 0;
		if( ListForTableViewCard != null )
		{
			count += ListForTableViewCard.Count;
		}
		return count;
	}
	
	public GameObject	CellForRowAtIndexPath( int index )
	{
		if( ListForTableViewCard == null )	return null;
		// Indexes outside the list get a null row.
		if( ListForTableViewCard.Count <= index )	return null;
		if( index < 0 ) return null;
		
		UIPartsGachaHistoryList		ui		= null;
		// プールがあれば
		if( TableView.HasPooledObj() )
		{
			var obj = TableView.GetPooledObj();
			obj.SetActive(true);
			ui	= obj.GetComponent<UIPartsGachaHistoryList>();
		}
		// プールが無ければ生成
		else
		{
			ui	= RsGUIManager.CreateUI<UIPartsGachaHistoryList>( "UIPartsGachaHistoryList", null );
		}
		
		ui.name = "UIPartsGachaHistoryList" + index;
		
		UIViewGachaHistoryCommonSummary uiSummary = ui.GetComponent<UIViewGachaHistoryCommonSummary>();
		uiSummary.HistoryCardData = ListForTableViewCard[index];

		var part = ui.GetComponent<UIPartsGachaAvatarItemBase>();
		uGachaHistoryCardData gachaHistoryCardData = ListForTableViewCard[index];
		
		int avatarId = 0;
		// Non-positive avatar ids are passed as 0, which SetAssetData treats as no avatar.
		if( 0 < gachaHistoryCardData.avatarId )
		{
			avatarId = gachaHistoryCardData.avatarId;
		}
		
		RsUtil.StartCoroutineSafe( this, SetAssetData(part, gachaHistoryCardData.assetCategoryId, gachaHistoryCardData.assetValue, avatarId) );
		return ui.gameObject;
	}

	private IEnumerator SetAssetData( UIPartsGachaAvatarItemBase part, int assetCategoryId, int assetValue, int avatarId )
	{
		// Waits until the asset has been applied before starting the animation, which only avatar
		// entries get.
		yield return RsUtil.StartCoroutineSafe(this, part.SetAssetData((masterDataManager.eAssetCategory)assetCategoryId, assetValue, avatarId));
		if (avatarId > 0)
		{
			part.StartAnim();
		}
	}

	public void		CellRemove( int index, GameObject obj )
	{
		TableView.AddObjToPool( obj );
		var part = obj.GetComponent<UIPartsGachaAvatarItemBase>();
		if (part != null)
		{
			// Stops the animation that SetAssetData started before the row waits in the pool.
			part.StopAnim();
		}
	}
	#endregion
}
