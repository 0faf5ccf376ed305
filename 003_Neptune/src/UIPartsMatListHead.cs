/*
 * Builds one ability slot header for the ability deck screens. Initialize records the slot (index,
 * job flag, list type, ability type, ability id, click callback, collection data) in fields, picks
 * a layout by list type, then by ability type, then creates an ability icon under
 * abilityIconBasePoint. The click handlers and SetDetailMode read those stored fields later, so
 * Initialize must run before any of them. A LOCK slot ignores both clicks and, through
 * SetAbilityId, shows the name of a mission picked by its slot position. SetUnSetLayout and
 * SetDefaultLayout hide the main widget and show the unselected toggle instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartsMatListHead : MonoBehaviour
{
	public enum LIST_TYPE
	{
		EMPTY,
		NO_MASTER,
		LOCK,

		//ここから下の２つはデッキ編成のパーツ
		VALID,
		INVALID,
	}
	public enum LIST_TITLE
	{
		JOB,
		INDEX,
	}

	UIPartsStatusAbilityIcon	abilityIcon;
	[SerializeField] Transform	abilityIconBasePoint = null;

	[SerializeField]	UIViewMaterialSummary			viewMaterialSummary = null;
	[SerializeField]	UIButtonTween					buttonSetAbility = null;
	[SerializeField]	Color							colorMaterialValid;
	[SerializeField]	Color							colorMaterialInvalid;
	[SerializeField]	UILabel							labelButtonText = null;

	LIST_TYPE					m_SelectType	= LIST_TYPE.EMPTY;
	AbilityData.eType			m_AbilityType;
	int							m_AbilityId		= 0;
	int							m_Index;
	bool						m_IsJob			= false;
	CollectionUserAbilityData	m_CollectionData	= null;

	System.Action<int>	m_ButtonCallback	= null;

	[SerializeField]	UISprite	spriteTenshionIcon;
	[SerializeField]	UILabel		labelPlayString;
	[SerializeField]	UILabel		labelOpen;
	[SerializeField]	UILabel		labelCondition;
	public int			Index = 0;

	[SerializeField] UICompositeToggle		toggleHeaderSimpleTitle = null;
	[SerializeField] UILabel				labelSimpleTitle = null;
	[SerializeField] GameObject				objActionOnly = null;
	[SerializeField] GameObject				objSupportOnly = null;
	[SerializeField] UICompositeToggle		toggleActionType = null;
	[SerializeField] GameObject				objNormal = null;
	[SerializeField] UIWidget				widgetLock = null;
	[SerializeField] UISprite				spriteHeadEmpty = null;

	[SerializeField] UICompositeToggle		cToggleMatUnSelect = null;
	[SerializeField] UIWidget				widgetMain = null;

	public void	Initialize(
		int Index,
		bool IsJob,
		UIPartsMatDeckIcon.LIST_TYPE ListType,
		AbilityData.eType AbilityType,
		int AbilityId, 
		System.Action<int> ButtonCallback = null,
		CollectionUserAbilityData collectionuserData = null,
		bool NumIndexFlag = true)
	{
		cToggleMatUnSelect.gameObject.SetActive(false);
		widgetMain.gameObject.SetActive(true);

		AbilityData	data = null;
		if( AbilityId > 0 )
		{
			data = masterDataManager.Instance.GetAbilityData( AbilityId );
		}

		this.m_Index			= Index;
		this.m_AbilityId		= AbilityId;
		// The conversion goes by numeric value, so this enum and UIPartsMatDeckIcon.LIST_TYPE must
		// declare their members in the same order.
		this.m_SelectType		= (LIST_TYPE)ListType;
		this.m_AbilityType		= AbilityType;
		this.m_ButtonCallback	= ButtonCallback;
		this.m_IsJob			= IsJob;
		this.m_CollectionData	= collectionuserData;

		if( this.viewMaterialSummary != null )
		{
			this.viewMaterialSummary.MaterialId	= this.m_AbilityId;
		}
		labelPlayString.gameObject.SetActive(false);

		// The first switch sets up layout by list type; the ability-type switch below runs
		// afterwards and can override labelPlayString, so a VALID Support slot still ends with the
		// label hidden.
		switch( this.m_SelectType )
		{
		case LIST_TYPE.EMPTY:
			SetDefaultLayout();
			break;

		case LIST_TYPE.NO_MASTER:

			break;

		case LIST_TYPE.LOCK:
			// Locked slots fill labelOpen through SetAbilityId and then show the lock overlay on
			// top of the normal content.
			SetAbilityId( this.m_Index, this.m_IsJob, this.m_AbilityType, this.m_AbilityId );
			if( widgetLock )
			{
				widgetLock.gameObject.SetActive( true );
			}
			break;

		case LIST_TYPE.VALID:
			{
				objNormal.gameObject.SetActive( true );
				labelPlayString.gameObject.SetActive(true);
			}
			break;

		case LIST_TYPE.INVALID:
			break;
		}

		switch( m_AbilityType )
		{
		case AbilityData.eType.Support :
			toggleHeaderSimpleTitle.booleanValue	= false;
			labelPlayString.gameObject.SetActive(false);
			labelSimpleTitle.text = "サポート";
			break;
		case AbilityData.eType.Action	:
			toggleHeaderSimpleTitle.booleanValue	= true;
			labelPlayString.gameObject.SetActive(true);
			labelSimpleTitle.text = "アクション";
			break;
		}
		// The parameter Index shadows the public field Index, so the 1-based number comes from the
		// argument; Index 0 appends "1" and Index 2 appends "3".
		if( NumIndexFlag == true )
		{
			labelSimpleTitle.text += string.Format("{0}",Index+1);
		}
		// A new icon instance is created under abilityIconBasePoint on each Initialize call.
		abilityIcon = RsGUIManager.CreateUI<UIPartsStatusAbilityIcon>(
			"UIPartsStatusAbilityIcon",
			abilityIconBasePoint.gameObject,
			true
			);
		// Collection data takes precedence; the raw ability id is used only when no collection
		// entry was passed.
		if( this.m_CollectionData != null )
		{
			abilityIcon.SetAbilityData( this.m_CollectionData, this.m_IsJob, this.m_Index );
		}
		else
		{
			abilityIcon.SetAbilityData( AbilityId, this.m_IsJob, this.m_Index );
		}
		abilityIcon.SetActiveCollider( false );

		// data stays null when AbilityId is zero or negative or the master lookup finds nothing;
		// both type-specific objects are then hidden.
		if( data != null )
		{
			if( this.m_AbilityType == AbilityData.eType.Action )
			{
				objActionOnly.SetActive( true );
				objSupportOnly.SetActive( false );
				// A positive Gauge drives the toggle to false and any other value drives it to
				// true, so Gauge 0 counts as the passive case.
				if( data.Gauge > 0 )
				{
					//アクティブアニメ
					if( toggleActionType )
					{
						toggleActionType.booleanValue = false;
					}
				}
				else
				{
					//パッシブアニメ
					if( toggleActionType )
					{
						toggleActionType.booleanValue = true;
					}
				}
			}
			else
			{
				objActionOnly.SetActive( false );
				objSupportOnly.SetActive( true );
			}
		}
		else
		{
			objActionOnly.SetActive( false );
			objSupportOnly.SetActive( false );
		}
	}

	public void	SetUnSetLayout()
	{
		widgetMain.gameObject.SetActive( false );
		cToggleMatUnSelect.gameObject.SetActive(true);
		// The toggle index comes from the global edit state: 1 while Action abilities are being
		// edited, 0 for any other type.
		if (masterDataManager.statusWork.abilityEditData.editAbilityType == AbilityData.eType.Action) {
			cToggleMatUnSelect.indexValue = 1;
		}else{
			cToggleMatUnSelect.indexValue = 0;
		}
		labelCondition.text = "選択されていません";
	}
	public void	SetDefaultLayout()
	{
		widgetMain.gameObject.SetActive( false );
		cToggleMatUnSelect.gameObject.SetActive(true);
		labelCondition.text = "未装備";
	}

	void	OnClick_Detail()
	{
		// Locked slots open no detail dialog; every other list type shows details for the stored
		// slot.
		if( m_SelectType != LIST_TYPE.LOCK )
		{
			UIDialogStatusAbilityDetail	dialog = RsGUIManager.ReqDialog<UIDialogStatusAbilityDetail>(
				"Ability/UIDialogStatusAbilityDetail"
				);

			dialog.SetAbilityId(
				this.m_Index,
				this.m_IsJob,
				this.m_AbilityType,
				this.m_AbilityId,
				false
				);
		}
	}

	void	OnClick_Change()
	{
		if( m_SelectType == LIST_TYPE.LOCK )
			return;

		// The callback receives the slot index given to Initialize; LOCK slots never reach it.
		if( m_ButtonCallback != null )
		{
			m_ButtonCallback( m_Index );
		}
	}

	public void	SetDetailMode( bool DetailMode )
	{
		// objNormal is shown only when a positive ability id was stored by Initialize.
		if( m_AbilityId > 0 )
		{
			AbilityData	data = masterDataManager.Instance.GetAbilityData( m_AbilityId );

			objNormal.SetActive( true );
		}
		else
		{
			objNormal.SetActive( false );
		}
	}

	/// <summary>
	/// 仮でなんとかする露骨な処理
	/// </summary>
	public void	SetAbilityId( int Index,bool IsJob, AbilityData.eType AbilityType, int AbilityId )
	{
		// Slot positions below 2 have no mission entry; for example, Index 2 maps to the first
		// matching reward and Index 4 to the third.
		int ListIndex = Index - 2;
		LogHelper.Log("====listIndex: " + ListIndex);

		if (ListIndex < 0)
			return;

		int category = 8;
		List<NormalMissionRewardData> list = masterDataManager.Instance.GetMissionRewardDataFromCategory(category);

		if (list == null)
			return;

		// Action is matched against AssetValue 1 and every other ability type against 2.
		int ability_type = (AbilityType == AbilityData.eType.Action) ? 1 : 2;
		List<NormalMissionRewardData> list2 = list.FindAll(x=>x.AssetValue == ability_type);
		if (list2 == null)
			return;

		// If fewer matching rewards exist than ListIndex + 1, for example 3 entries with ListIndex
		// 3, the fallback text is shown instead of a mission name.
		if (ListIndex < list2.Count) {
			NormalMissionRewardData data = list2 [ListIndex];
			NormalMissionData data2 = masterDataManager.Instance.GetNormalMissionData (data.NormalMissionId);
			if ( data2 != null ){
				labelOpen.text = data2.MissionName;
			}
		} else {
			labelOpen.text = "まだ謎に包まれている";
		}

	}
}
