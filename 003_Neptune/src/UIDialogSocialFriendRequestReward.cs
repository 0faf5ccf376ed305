/*
 * Reward dialog that brings its canvas in, waits one frame, then loads the item thumbnail and
 * hides the dark overlay. When shown, the canvas fades in. The back button runs the optional
 * callback before the base back handling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogSocialFriendRequestReward : UIDialog 
{
	[SerializeField] AnimationTransformController animTrans;
	[SerializeField] TMPro.TextMeshPro labelStageName;
	[SerializeField] UILabel labelGetManaNum;
	[SerializeField] UITexture thumbItem;
	[SerializeField] UILabel labelOwnManaNum;
	[SerializeField] UISprite spriteOverBlack = null;
	[SerializeField]
	UICanvasWidgetBase Canvas;

	/// <summary>
	/// Invoked by OnClick_BackButton only when it is non-null.
	/// </summary>
	System.Action m_callback;
	List<uQuestRewardData> m_reward;
	List<uQuestRewardListData> m_rewardData;
	int m_clearType;
	bool m_isInput = false;

	public bool IsInput {
		get {
			return m_isInput;
		}
		set {
			m_isInput = value;
		}
	}

	override protected void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe( this, Canvas.FadeIn(false) );
	}

	override protected IEnumerator Init()
	{
		Canvas.CanvasIn();
		yield return null;
		// SetView runs one frame after CanvasIn.
		SetView();
	}

	void SetView()
	{
		// The thumbnail is loaded for the STAR_PIECE asset category with item id 2.
		SetTexUseItem( masterDataManager.eAssetCategory.STAR_PIECE, 2 );

		if( spriteOverBlack != null )
		{
			spriteOverBlack.gameObject.SetActive( false );
		}
	}

	private void SetTexUseItem(masterDataManager.eAssetCategory assetCategory , int useItemId )
	{
		//使用アイテムのテクスチャをセット
		AssetSupport.LoadAsync( thumbItem, assetCategory, useItemId,  null,
			( x ) => 
			{
				// The texture is applied only if both it and the target widget still exist when
				// loading finishes.
				if( x != null && thumbItem != null )
				{
					thumbItem.mainTexture = x;
				}
			},
			( x ) =>
			{
				// The second callback receives a material for the same widget.
				thumbItem.material = x;
			} );
	}
		


	override protected void OnEnable()
	{
		base.OnEnable();
	}

	override protected void OnDisable()
	{
		base.OnDisable();
	}

	override protected void OnHidden()
	{
		base.OnHidden();
	}

	public override void OnClick_BackButton()
	{
		// The callback runs before the dialog's own back behaviour.
		if( m_callback != null )
		{
			m_callback();
		}
		base.OnClick_BackButton();
	}
}
