/*
 * Ticket entry in a list. Setting TicketId pushes categoryId and the id into the summary view. A
 * click passes JobAvatorId, shopExchngeId and the need and acquire lists to callbackClick.
 * DisableButton makes later clicks do nothing and shows the disabled overlay. DisableEffect hides
 * the effect and crystal objects and shows the texture object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIPartsAvatarTicket : MonoBehaviour
{
	[SerializeField]
	private UIViewJobAvatarTicketSummary viewItemSummary;
	[SerializeField]
	private UIButtonTween 			_button;
	[SerializeField]
	private UICompactToggle selected;
	[SerializeField]
	private UISprite sprite;

	//使用禁止風にするため
	[SerializeField]
	private GameObject objDisable;
	[SerializeField]
	public GameObject effect;

	[SerializeField]
	public TweenUI tween;

	[SerializeField]
	public GameObject objCrystal;
	[SerializeField]
	public GameObject objTexture;

	[HideInInspector]
	public int categoryId;
	[HideInInspector]
	public int JobAvatorId;
	[HideInInspector]
	public int shopExchngeId;
	[HideInInspector]
	public List< uShopListAssetData > needList;
	[HideInInspector]
	public List< uShopListAssetData > acquireList;

	public Action< int, int, List<uShopListAssetData>, List<uShopListAssetData> > callbackClick = null;

	private bool is_disabled = false;

	public void DisableButton()
	{
		is_disabled = true;
		if( objDisable )
		{
			objDisable.SetActive( true );
		}		
	}

	public bool Selected
	{
		get{ return selected.actived; }
		set
		{
		}
	}
	public UIButtonTween Button { get { return _button; } }

	private UIDragScrollView _dragScrollView = null;
	public UIDragScrollView DragScrollView
	{
		get
		{
			// GetComponent is repeated until a UIDragScrollView is found; after that the cached
			// one is returned.
			this._dragScrollView = this._dragScrollView ?? base.GetComponent<UIDragScrollView>();
			return this._dragScrollView;
		}
	}

	/// <summary>リスト表示時の表示順番</summary>
	public int	Index{ get;set; }

	// アイテムのID
	public int TicketId
	{
		get { return this.viewItemSummary.TicketId; }
		set
		{
			// categoryId is copied first, so assign it before TicketId for the view to receive the
			// right category.
			this.viewItemSummary.CategoryId = this.categoryId;
			this.viewItemSummary.TicketId = value;
		}
	}

	// ================================================================================

	private void OnClick_Cicket()
	{
		// Disabled tickets ignore clicks even when a callback is set.
		if( is_disabled )
		{	return;	}
		if( callbackClick == null ){	return;	}
		callbackClick( JobAvatorId, shopExchngeId, needList, acquireList );
	}

	public void DisableEffect()
	{
		effect.SetActive( false );
		objCrystal.SetActive( false );
		objTexture.SetActive( true );
	}
}
