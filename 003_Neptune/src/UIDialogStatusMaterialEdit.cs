/*
 * Lets the player pick which ability fills one slot of the current action or support deck. Init
 * reads the edited type and slot from shared edit data, records the slot's current ability and the
 * deck's ID list, adds a remove button, starts CreateList and waits for isInitFin. Clicking an
 * icon stages a choice, while OK or a confirmed remove rebuilds both action and support ID lists
 * with that slot replaced and saves them through UIScreenStatusAbility.SaveAbility. The filter
 * dialog's callback restarts CreateList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gsc.App.GUI;

public partial class UIDialogStatusMaterialEdit : UIDialog
{
	// ローカルクラス
	//--------------------------------------------------------------

	// typedef
	//--------------------------------------------------------------

	// 定数
	//--------------------------------------------------------------

	// インスペクタ参照
	//--------------------------------------------------------------
	[SerializeField] private UIGrid gridIcon;
	[SerializeField] private UIViewMaterialSummary matSummaryBefore;
	[SerializeField] private UIViewMaterialSummary matSummaryAfter;

	[SerializeField] private UIWidget widgetBeforeMatNormal;
	[SerializeField] private UIWidget widgetAfterMatNormal;

	[SerializeField] private UICompositeToggle cToggleIsCanChange;

	[SerializeField] private UICompositeToggle cToggleOkButton;
	[SerializeField] private UICompositeToggle cToggleIsActionEmpty;

	public UIPartsDeckRemove deckRemoveIcon = null;

	// メンバ変数
	//--------------------------------------------------------------
	private AbilityData.eType m_AbilityType;
	private List<int> m_AbilityIdList;
	/// <summary>
	/// Position in m_AbilityIdList of an already equipped ability the player picked, or -1 when the
	/// pick is not a swap; OnClick_OK gives that slot the old ability.
	/// </summary>
	int changeIndex = -1;

	private int m_EditAbilityIndex;		// 操作しているマテリアルのスロット値
	private int m_SetAbilityId;			// 操作されているアビリティID
	/// <summary>
	/// Captured once in Init; OnClick_OK declares a local of the same name, so this field keeps
	/// Init's list.
	/// </summary>
	private List<CollectionUserAbilityData> ability_data_list;
	/// <summary>
	/// The ability in the edited slot when the dialog opened; 0 or less is treated as an empty
	/// slot.
	/// </summary>
	private int before_ability_id;
	private bool isInitFin;
	[SerializeField] private UILabel		labelSelectText;
	// 表示物
	private List<UIPartsMatIcon> matIconList = new List<UIPartsMatIcon>();



	// オーバライド
	//--------------------------------------------------------------

	// publicメソッド
	//--------------------------------------------------------------
	// ダイアログを開く際に呼ばれる初期化関数
	protected override IEnumerator Init()
	{
		m_AbilityType = masterDataManager.statusWork.abilityEditData.editAbilityType;
		m_EditAbilityIndex = masterDataManager.statusWork.abilityEditData.editAbilityIndex;
		ability_data_list = masterDataManager.statusWork.abilityEditData.UserAbility.GetAbilityListMySet(m_AbilityType);
		// m_EditAbilityIndex has to be a valid position in this list, or the indexer throws before
		// the dialog finishes opening.
		before_ability_id = ability_data_list[m_EditAbilityIndex].Data.AbilityId;

		m_AbilityIdList = new List<int>();
		foreach (CollectionUserAbilityData ability_data in ability_data_list)
		{
			m_AbilityIdList.Add (ability_data.Data.AbilityId);
		}

		deckRemoveIcon = RsGUIManager.CreateUI<UIPartsDeckRemove>( "UIPartsDeckRemove" , gridIcon.gameObject , true );
		deckRemoveIcon.gameObject.transform.localScale = new Vector3(0.9f , 0.9f , 0.9f);
		deckRemoveIcon.name = "removeIcon";

		EventDelegate.Add( deckRemoveIcon.buttonRemove.CallbackOnClick , new EventDelegate( this , "OnClick_CardRemoveButton" ) );

		RsUtil.SetLocalPosY( deckRemoveIcon.gameObject.transform , -12f );

		// CreateList runs as its own coroutine, and Init yields each frame until isInitFin is
		// true, so Init never completes if the flag stays false.
		RsUtil.StartCoroutineSafe( this , CreateList() );
		while (!isInitFin)
		{
			yield return null;
		}

		if (before_ability_id > 0)
		{
			widgetBeforeMatNormal.gameObject.SetActive (true);
			matSummaryBefore.MaterialId = before_ability_id;
			deckRemoveIcon.toggleRemoveButton.booleanValue = true;
			labelSelectText.gameObject.SetActive (false);
		}
		else
		{
			deckRemoveIcon.toggleRemoveButton.booleanValue = false;
			labelSelectText.gameObject.SetActive (true);
		}

		if ( m_AbilityType == AbilityData.eType.Action )
		{
			cToggleIsActionEmpty.booleanValue = true;
		}
		else
		{
			cToggleIsActionEmpty.booleanValue = false;
		}
	}

	// Callback
	//--------------------------------------------------------------
	protected override void OnShown()
	{
		base.OnShown();
	}

	/// <summary> マテリアルのアイコン押下時の処理 </summary>
	private void OnClick_Icon( UIPartsMatIcon _v )
	{
		// 装備中のマテリアルなら何もしない
		if ( _v.iconSelected == true )
		{
			return;
		}

		// Grayed icons cannot be chosen and only show a notice; the staged selection is left as it
		// was.
		if ( _v.isGrayScale == true )
		{
			UIDialogMsg.ShowDialog( string.Empty , "このマテリアルは闘技場で使用できません" , UIDialog.CommandType.OK , ( int x ) =>
			{
			} );
			return;
		}

		cToggleIsCanChange.booleanValue = false;

		foreach ( UIPartsMatIcon icon in matIconList )
		{
			icon.cToggleFlame.booleanValue  = false;
		}
		_v.cToggleFlame.booleanValue = true;

		// 装備中のマテリアルが押された場合はチェンジ状態とする
		if ( _v.iconEquipped == true )
		{
			// Picking an ability equipped in another slot makes this a swap, with changeIndex set
			// to its position in the list taken at Init. For example, slots [10, 20, 30] with 30
			// picked give 2; IndexOf returns -1 if the ID is not in that list.
			changeIndex = m_AbilityIdList.IndexOf(_v.abilityId);
			LogHelper.Log("========deck index: "+changeIndex);
		}
		else
		{
			changeIndex = -1;
		}

		widgetAfterMatNormal.gameObject.SetActive(true);
		matSummaryAfter.MaterialId = _v.abilityId;
		// The choice is stored both in shared edit data and locally; OnClick_OK reads only the
		// local m_SetAbilityId.
		masterDataManager.statusWork.abilityEditData.SetAbilityId = _v.abilityId;
		m_SetAbilityId = masterDataManager.statusWork.abilityEditData.SetAbilityId;
		cToggleOkButton.booleanValue = true;
		cToggleIsCanChange.booleanValue = true;
	}

	private void OnClick_CardRemoveButton()
	{
		UIDialogMsg.ShowDialog( string.Empty , "マテリアルを装備から外しますか？" , UIDialog.CommandType.YesNo , ( int x ) =>
		{
			// Only answer 1 proceeds. The slot is saved as ID 0 with no swap, going through the
			// same OK path and its checks.
			if ( x == 1 )
			{
				masterDataManager.statusWork.abilityEditData.SetAbilityId = 0;
				changeIndex = -1;
				m_SetAbilityId = masterDataManager.statusWork.abilityEditData.SetAbilityId;
				OnClick_OK();
			}
		} );
	}

	/// <summary> 決定ボタン押下時の処理 </summary>
	private void OnClick_OK()
	{
		// Changes to a Regular deck are blocked while OpenGvG is true; other deck categories skip
		// this check.
		if ( masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Regular )
		{
			if ( masterDataManager.Instance.OpenGvG == true )
			{
				UIDialogMsg.ShowDialog( string.Empty , "ギルドバトル中は\nマテリアルの変更はできません" , UIDialog.CommandType.OK , ( int x ) =>
				{
				} );
				return;
			}
		}

		List<CollectionUserAbilityData> ability_data_list;
		List<int> actionIds = new List<int>();
		List<int> supportIds = new List<int>();

		int deckNum;
		int abilityId;

		// メインメニューで開いたマテリアルのデッキに入れ替えを行う
		if (m_AbilityType == AbilityData.eType.Action)
		{
			deckNum = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction;
		}
		else
		{
			deckNum = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport;
		}

		
		LogHelper.Log(">>>>> Action");
		int i = 0;
		
		ability_data_list = masterDataManager.statusWork.abilityEditData.UserAbility.GetAbilityListMySet(AbilityData.eType.Action);
		// Both lists are rebuilt in full because SaveAbility takes the action and support IDs
		// together. For example, editing action slot 0 of [10, 20, 30] and picking 30 (changeIndex
		// 2) gives [30, 20, 10]. In this loop the edited slot is checked first, so it wins if both
		// indices match.
		foreach (var data in ability_data_list)
		{
			if (m_AbilityType == AbilityData.eType.Action && i == m_EditAbilityIndex)
			{
				// スロットの値が編集中のマテリアルと合わせていれば、新しくマテリアルを登録する
				abilityId = m_SetAbilityId;
				LogHelper.Log(">>>>> deckNum : " + deckNum + " / abilityId : " + data.Data.AbilityId + " -> " + m_SetAbilityId);
			}
			else if (m_AbilityType == AbilityData.eType.Action && changeIndex == i)
			{
				abilityId = before_ability_id;
			}
			else
			{
				abilityId = data.Data.AbilityId;
				LogHelper.Log(">>>>> deckNum : " + deckNum + " / abilityId : " + data.Data.AbilityId);
			}
			actionIds.Add( abilityId );
			i++;

		}

		LogHelper.Log(">>>>> Support");
		i = 0;
		
		ability_data_list = masterDataManager.statusWork.abilityEditData.UserAbility.GetAbilityListMySet(AbilityData.eType.Support);
		foreach (var data in ability_data_list)
		{
			if (m_AbilityType == AbilityData.eType.Support && i == m_EditAbilityIndex)
			{
				// スロットの値が編集中のマテリアルと合わせていれば、新しくマテリアルを登録する
				abilityId = m_SetAbilityId;
				LogHelper.Log(">>>>> deckNum : " + deckNum + " / abilityId : " + data.Data.AbilityId + " -> " + m_SetAbilityId);
			}
			else
			{
				abilityId = data.Data.AbilityId;
				LogHelper.Log(">>>>> deckNum : " + deckNum + " / abilityId : " + data.Data.AbilityId);
			}

			// Here the swap check comes after the edited-slot choice, so when changeIndex equals
			// m_EditAbilityIndex the old ability is written.
			if (m_AbilityType == AbilityData.eType.Support && changeIndex == i)
			{
				abilityId = before_ability_id;
			}

			supportIds.Add ( abilityId );
			i++;
		}
		// Its DeckName is passed to SaveAbility along with the deck number used for both ID lists.
		uAbilityTypeList userAbilityTypeList = masterDataManager.Instance.GetUserAbilityTypeList( deckNum , m_AbilityType );

		// On success a confirmation appears, and the dialog closes only after it is dismissed; the
		// failure callback does nothing, so the dialog stays open.
		UIScreenStatusAbility.SaveAbility( this , (uAbilityDeck.DECK_NUM)deckNum , m_AbilityType , userAbilityTypeList.DeckName, actionIds , supportIds ,
			() =>
			{
				UIDialogMsg.ShowDialog(string.Empty, "装備を変更しました", UIDialog.CommandType.OK, (int x) =>
				{
					OnClick_BackButton();
				});
			},
				() =>
				{
				}, false);
	}

		// 絞込みボタン押下時の処理
	private void OnClick_Filter()
	{
		// SetFiltering is the filter dialog's close callback, so the list is rebuilt once the new
		// filters are in shared data.
		UIDialogStatusAbilityFilter Dialog = RsGUIManager.ReqDialog<UIDialogStatusAbilityFilter>( "Ability/UIDialogStatusAbilityFilter" , true , null , null );
		Dialog.Initialize( m_AbilityType, SetFiltering );
	}

	private void SetFiltering()
	{
		LogHelper.Log( "====filter" );
		RsUtil.StartCoroutineSafe( this , CreateList() );
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
    
	private void OnClick_Help()
	{

	}

	// アニメーション
	//--------------------------------------------------------------

}
