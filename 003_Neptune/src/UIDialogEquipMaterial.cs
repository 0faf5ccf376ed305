/*
 * Shows the player's main action and support ability decks as rows of slot toggles with icons and
 * an equipped/total count. Init requests the ability list and ability deck list in one API call,
 * then polls two flags each frame until success or error. Only on success does CreateUIMat build
 * the display from masterDataManager. Edit buttons record the ability type in
 * statusWork.abilityEditData before opening the edit screen or the deck-change dialog. When the
 * deck-change dialog closes, the display is rebuilt and DeckChange is raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogEquipMaterial : UIDialog
{
	[SerializeField]
	private UILabel labelAtkCurrentDeck;

	[SerializeField]
	private UILabel labelDefCurrentDeck;

	[SerializeField]
	private UILabel labelAtkCurrentDeckMax;

	[SerializeField]
	private UILabel labelDefCurrentDeckMax;

	[SerializeField]
	private UILabel labelAtkDeckName;

	[SerializeField]
	private UILabel labelDefDeckName;

	[SerializeField]
	private UILabel labelActCurrentDeck;

	[SerializeField]
	private UILabel labelSupCurrentDeck;

	[SerializeField]
	private UILabel labelActDeckName;

	[SerializeField]
	private UILabel labelSupDeckName;

	[SerializeField]
	private UITable tableActMaterial;

	[SerializeField]
	private UITable tableSupMaterial;

	[SerializeField]
	private UICompositeToggle toggleActMaterial;

	[SerializeField]
	private UICompositeToggle toggleSupMaterial;

	[SerializeField]
	private List<UICompositeToggle> toggleActMaterialList;

	[SerializeField]
	private List<UICompositeToggle> toggleSupMaterialList;

	[SerializeField]
	private List<UITexture> iconActMaterialList;

	[SerializeField]
	private List<UITexture> iconSupMaterialList;

	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	/// <summary>
	/// Optional listener, raised after either deck-change dialog closes and the slots have been
	/// rebuilt.
	/// </summary>
	public Action DeckChange;

	private bool m_isCompAPI;

	private bool m_isErrAPI;

	/// <summary>
	/// Backed by shared edit data that other screens read. Setting Regular also copies the selected
	/// action and support deck numbers, and Colosseum copies the battle-tower support deck number.
	/// </summary>
	public uAbilityDeck.eDeckCategory DeckCategory
	{
		get
		{
			return masterDataManager.statusWork.abilityEditData.SelectingDeckCategory;
		}
		set
		{
			masterDataManager.statusWork.abilityEditData.SelectingDeckCategory = value;
			if (value == uAbilityDeck.eDeckCategory.Regular)
			{
				masterDataManager.statusWork.abilityEditData.MainDeckNumAction = masterDataManager.Instance.UserAbilityDeck.selectActionDeckNum;
				masterDataManager.statusWork.abilityEditData.MainDeckNumSupport = masterDataManager.Instance.UserAbilityDeck.selectSupportDeckNum;
			}
			else if (value == uAbilityDeck.eDeckCategory.Colosseum)
			{
				masterDataManager.statusWork.abilityEditData.ColosseumDeckNum = masterDataManager.Instance.UserAbilityDeck.battleTowerSelectSupportDeckNum;
			}
		}
	}

	protected override IEnumerator Init()
	{
		canvasAnim.CanvasIn();
		m_isCompAPI = false;
		m_isErrAPI = false;
		List<APIRequestBase> list = new List<APIRequestBase>();
		list.Add(new APIRequestAbilityList());
		list.Add(new APIRequestAbilityDeckList());
		APIAgent.Instance.Access<uAbilityList>(list, delegate(uAbilityList res)
		{
			cbSuccessForGetItem(res);
		}, delegate(APIError error)
		{
			cbErrorForGetItem(error);
		});
		// m_isCompAPI is set only on success and m_isErrAPI only on error. After an error, the
		// wait ends and CreateUIMat does not run.
		while (!m_isCompAPI && !m_isErrAPI)
		{
			yield return null;
		}
		if (m_isErrAPI)
		{
			yield break;
		}
		CreateUIMat();
	}

	private void cbSuccessForGetItem(uAbilityList res)
	{
		m_isCompAPI = true;
	}

	private void cbErrorForGetItem(APIError error)
	{
		m_isErrAPI = true;
	}

	/// <summary>
	/// Rebuilds both rows from the main deck of each ability type. It can run again after a deck
	/// change, since each visited toggle is set explicitly.
	/// </summary>
	private void CreateUIMat()
	{
		uAbilityTypeList actionTypeList = masterDataManager.Instance.GetUserAbilityTypeList(masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Action), AbilityData.eType.Action);
		uAbilityTypeList supportTypeList = masterDataManager.Instance.GetUserAbilityTypeList(masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Support), AbilityData.eType.Support);
		if (labelActDeckName != null)
		{
			labelActDeckName.text = actionTypeList.DeckName;
		}
		if (labelSupDeckName != null)
		{
			labelSupDeckName.text = supportTypeList.DeckName;
		}
		int actSlotCount = 0;
		int actEquippedCount = 0;
		int index = 0;
		// Slot i maps to toggle i and icon i, so those lists need at least as many entries as
		// there are unlocked slots.
		foreach (uAbilityListSingle ability in actionTypeList.abilityList)
		{
			// The first locked slot ends the walk, so slots after it are neither counted nor
			// updated.
			if (ability.lockFlg == 1)
			{
				break;
			}
			// For slots with ability ids [12, 0, 7, locked], this loop turns the toggles on, off,
			// on and the label reads "2/3".
			if (ability.abilityId <= 0)
			{
				toggleActMaterialList[index].booleanValue = false;
				actSlotCount++;
			}
			else
			{
				toggleActMaterialList[index].booleanValue = true;
				actEquippedCount++;
				actSlotCount++;
				LogHelper.Log("dev_log @@@@@ act data.abilityId : " + ability.abilityId);
				RsUtil.StartCoroutineSafe(this, co_LoadActionMaterial(index, ability.abilityId));
			}
			index++;
		}
		if (labelActCurrentDeck != null)
		{
			labelActCurrentDeck.text = $"{actEquippedCount}/{actSlotCount}";
		}
		if (toggleActMaterial != null)
		{
			// The total counts unlocked slots, empty or not.
			toggleActMaterial.countValue = actSlotCount;
		}
		if (tableActMaterial != null)
		{
			// Re-lays out the table after the toggles change.
			tableActMaterial.Reposition();
		}
		int supSlotCount = 0;
		int supEquippedCount = 0;
		index = 0;
		foreach (uAbilityListSingle ability in supportTypeList.abilityList)
		{
			if (ability.lockFlg == 1)
			{
				break;
			}
			if (ability.abilityId <= 0)
			{
				toggleSupMaterialList[index].booleanValue = false;
				supSlotCount++;
			}
			else
			{
				toggleSupMaterialList[index].booleanValue = true;
				supEquippedCount++;
				supSlotCount++;
				LogHelper.Log("dev_log @@@@@ sup data.abilityId : " + ability.abilityId);
				RsUtil.StartCoroutineSafe(this, co_LoadSupportMaterial(index, ability.abilityId));
			}
			index++;
		}
		if (labelSupCurrentDeck != null)
		{
			labelSupCurrentDeck.text = $"{supEquippedCount}/{supSlotCount}";
		}
		if (toggleSupMaterial != null)
		{
			toggleSupMaterial.countValue = supSlotCount;
		}
		if (tableSupMaterial != null)
		{
			tableSupMaterial.Reposition();
		}
	}

	/// <summary>
	/// The index is captured per call, so each icon lands in its own slot even if the loads finish
	/// out of order.
	/// </summary>
	private IEnumerator co_LoadActionMaterial(int _idx, int _id)
	{
		yield return RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(_id, delegate(Texture2D x)
		{
			iconActMaterialList[_idx].mainTexture = x;
		});
	}

	private IEnumerator co_LoadSupportMaterial(int _idx, int _id)
	{
		yield return RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(_id, delegate(Texture2D x)
		{
			iconSupMaterialList[_idx].mainTexture = x;
		});
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
		// The material tutorial talk plays only for the regular deck category and only when the
		// tutorial manager says it should start.
		if (DeckCategory == uAbilityDeck.eDeckCategory.Regular && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.STATUS_MATERIAL))
		{
			RsSingleton<TalkManager>.Instance.ResetCloseTalk();
			RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_tutorial_001");
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_STATUS_MATERIAL", delegate
			{
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.STATUS_MATERIAL, delegate
				{
				});
			}, TalkCommand.POSITION.CENTER_BOTTOM);
		}
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
	}

	private void Reflesh()
	{
	}

	private void OnClick_AttackDeckEdit()
	{
		// The edit screen reads editAbilityType to decide which deck to edit, so it is set before
		// the request.
		masterDataManager.statusWork.abilityEditData.editAbilityType = AbilityData.eType.Action;
		RsGUIManager.ReqScreen<UIScreenMaterialTop>("Deck/UIScreenMaterialTop");
	}

	private void OnClick_DeffenceDeckEdit()
	{
		masterDataManager.statusWork.abilityEditData.editAbilityType = AbilityData.eType.Support;
		RsGUIManager.ReqScreen<UIScreenMaterialTop>("Deck/UIScreenMaterialTop");
	}

	private void OnClick_ActionDeckChange()
	{
		masterDataManager.statusWork.abilityEditData.editAbilityType = AbilityData.eType.Action;
		// Opens the deck-change dialog for action decks; its close callback redraws the slots and
		// notifies DeckChange.
		RsGUIManager.ReqDialog("Ability/UIDialogMaterialDeckChange", true, delegate
		{
			CreateUIMat();
			if (DeckChange != null)
			{
				DeckChange();
			}
		});
	}

	private void OnClick_SupportDeckChange()
	{
		masterDataManager.statusWork.abilityEditData.editAbilityType = AbilityData.eType.Support;
		RsGUIManager.ReqDialog("Ability/UIDialogMaterialDeckChange", true, delegate
		{
			CreateUIMat();
			if (DeckChange != null)
			{
				DeckChange();
			}
		});
	}
}
