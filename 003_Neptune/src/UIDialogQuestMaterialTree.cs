/*
 * Shows the materials you can get in the selected quest world as a list of ability rows. Boot
 * stores the close callback and raises IsBoot. The Init coroutine waits for that flag, then walks
 * the world's areas and adds one row per area whose clear reward is an ability with ability data.
 * Input stays blocked from Init until the show animation reports its end, and the back button runs
 * the callback before closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SGNetwork;
using CountersReset;
using Chopin;

/// <summary>
/// マテリアル一覧ダイアログ.
/// </summary>
public class UIDialogQuestMaterialTree : UIDialog
{
	[SerializeField]
	private AnimationTransformController	animTrans;		// アニメーション.
	[SerializeField]
	private UILabel							labelTitle;		// タイトル.
	[SerializeField]
	private UIGrid							listGrid;			// リスト.

	private int								m_materialId;	// ユーザーマテリアルID.

	private System.Action					m_callback;		// ダイアログを閉じたときのリターン.

	private bool							m_isInput;		// 触っていい状態にあるかどうか

	/// <summary>
	/// Init waits until this is true, so Boot must be called before the list is ever built.
	/// </summary>
	public bool IsBoot;
	//摘要物.
	private UIPartsPocoSystem				poco;

	/// <summary>
	/// Holds the ability id of every ability-type clear reward, including ones whose ability data
	/// lookup returned null and so got no row.
	/// </summary>
	private System.Collections.Generic.List<int> m_matList;	// マテリアルリスト.

	/// <summary>
	/// 開く.
	/// </summary>
	/// <param name="_callback">コールバック.</param>
	public void Boot( System.Action _callback = null )
	{
		m_callback = _callback;
		IsBoot = true;
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override IEnumerator Init()
	{
		m_isInput = true;

		while(!IsBoot) { yield return null;	}
		QuestWorldData questWorldData = masterDataManager.Instance.GetQuestWorldData( masterDataManager.questWork.SelectWorldId );
		
		labelTitle.text = questWorldData.Name + " マテリアル";
		
		// マテリアルリストの作成
		m_matList = new System.Collections.Generic.List<int>();

		System.Collections.Generic.List<QuestAreaData> _area_list = masterDataManager.Instance.GetQuestAreaList( masterDataManager.questWork.SelectWorldId );

		// Counts only rows actually created, so row indexes stay contiguous: with three areas
		// where the second has no ability reward, the rows get 0 and 1.
		int indexCount = 0;
		foreach( var data in _area_list )
		{
			QuestAreaClearRewardData questAreaClearRewardData = masterDataManager.Instance.GetQuestAreaClearRewardData( data.QuestAreaId );
			if( questAreaClearRewardData != null && questAreaClearRewardData.AssetCategoryId == global::masterDataManager.eAssetCategory.ABILITY )
			{
				m_matList.Add( questAreaClearRewardData.AssetValue );

				// 能力取得.
				AbilityData _ability = masterDataManager.Instance.GetAbilityData( questAreaClearRewardData.AssetValue );

				if( _ability != null )
				{
					UIPartsMatList.LIST_TYPE _list_type = UIPartsMatList.LIST_TYPE.INVALID;
					UIPartsMatList _parts = RsGUIManager.CreateUI<UIPartsMatList>( "UIPartsMatList", listGrid, true );
					_parts.isAlwaysColorful = true;

					int _ability_id = questAreaClearRewardData.AssetValue;
					bool _is_job = false;
					
					_parts.Initialize( indexCount, _is_job, _list_type, _ability.AbilityType, _ability.AbilityId, null, null, false );
					_parts.SetDetailMode(true);
					indexCount++;
				}
			}
		}

		yield return null;

		// リポジション.
		listGrid.Reposition();
	}

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    override protected void OnEnable()
    {
        base.OnEnable();
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    override protected void OnDisable()
    {
        base.OnDisable();
    }

    /// <summary>
    /// Raises the shown event.
    /// </summary>
    override protected void OnShown()
    {
		base.OnShown();
		animTrans.AnimationSequence();

		// The end-of-animation callback is what opens input; until it fires, m_isInput stays true
		// and the back button does nothing.
		animTrans.Callback = cb_EndAnim;
    }

	private void cb_EndAnim()
	{
		m_isInput = false;
	}

	/// <summary>
	/// Raises the hidden event.
	/// </summary>
	override protected void OnHidden()
    {
		base.OnHidden();
    }

    /// <summary>
    /// Raises the click back button event.
    /// </summary>
    override public void OnClick_BackButton()
    {
		// Also blocks a second press: the flag is set again below, so the callback runs at most
		// once.
		if( m_isInput == true )
		{
			return;
		}
		m_isInput = true;

		if( m_callback != null )
		{
			m_callback();
		}

        base.OnClick_BackButton();
    }
}
