/*
 * Builds one expandable ability slot row. Initialize stores the slot data, names the material,
 * creates a status ability icon under a base point, and sets the header, lock, tension and
 * action-type visuals from the list state and ability type. Clicking the more control unfolds the
 * row and re-lays out the row's table and its parent table over several frames, while Foldable
 * sets the fold state without that re-layout. Locked rows show their unlock mission through
 * SetAbilityId, and other rows send their index to the stored callback on change.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIPartsMatList : MonoBehaviour
{
    UIPartsStatusAbilityIcon abilityIcon;
    [SerializeField]
    Transform abilityIconBasePoint;
    [SerializeField]
    UIViewMaterialSummary viewMaterialSummary;
    [SerializeField]
    UIButtonTween buttonSetAbility;
    [SerializeField]
    Color colorMaterialValid;
    [SerializeField]
    Color colorMaterialInvalid;
    [SerializeField]
    private UILabel labelButtonText;
	public enum LIST_TITLE
	{

		JOB,
		INDEX,
	}

	public enum LIST_TYPE
	{
		EMPTY = 0x00,
        NO_MASTER,
        LOCK,
		VALID,
        INVALID
	}

	// 表示するアイテムの種類
    UIPartsMatList.LIST_TYPE m_SelectType;
	AbilityData.eType m_AbilityType;
	int m_AbilityId;
    int m_Index;
    bool m_IsJob;

    private CollectionUserAbilityData m_CollectionData;

    Action<int> m_ButtonCallback;

	[SerializeField]
	private UISprite spriteTenshionIcon;
	[SerializeField]
	private UILabel labelPlayString;
	[SerializeField]
	private UILabel labelOpen;
    public int Index = 0;

    public UIButtonTween buttonChange;
    public UIButtonTween buttonEmptyEquip;
    public UIButtonTween buttonRemove;

    [SerializeField]
    private UIFoldableScale foldableScale;
    [SerializeField]
    private UICompositeToggle toggleHeaderSimpleTitle;
    [SerializeField]
    private UILabel labelSimpleTitle;
    [SerializeField]
    private UIWidget widgetLock;
    /// <summary>
    /// Both tables stay disabled between toggles; toggleMoreTable enables them only long enough to
    /// reposition once.
    /// </summary>
    public UIAutoTable tableParent;
    public UIAutoTable tableSelf;


    [SerializeField]
    private GameObject objActionOnly;
    [SerializeField]
    private GameObject objSupportOnly;

    [SerializeField]
    private UICompositeToggle toggleActionType;

    [SerializeField]
    private UICompositeToggle toggleDetailMode;
    [SerializeField]
    private UILabel labelDetailModeAbilityDiscription;
    [SerializeField]
    private GameObject objNormal;
    [SerializeField]
    private GameObject objNoEquip;

    [SerializeField]
    private List<UILabel> materialNameList;

    [SerializeField]
    private UICompositeToggle toggleAction;

    /// <summary>
    /// Copied onto the created ability icon's IsAlwaysColorful before its data is set.
    /// </summary>
    public bool isAlwaysColorful;
	// Use this for initialization
	public void Initialize( int Index, bool IsJob, UIPartsMatList.LIST_TYPE ListType, AbilityData.eType AbilityType, int AbilityId, 
        Action<int> ButtonCallback = null, CollectionUserAbilityData collectionuserData = null, bool NumIndexFlag = true)
	{
        AbilityData abilityData = null;
        if(AbilityId > 0)
            abilityData = masterDataManager.Instance.GetAbilityData(AbilityId);
        m_Index = Index;
		m_AbilityId = AbilityId;
		m_SelectType = ListType;
		m_AbilityType = AbilityType;
        m_ButtonCallback = ButtonCallback;
        m_IsJob = IsJob;
        m_CollectionData = collectionuserData;

		if (null != viewMaterialSummary)
		{
			viewMaterialSummary.MaterialId = m_AbilityId;

            // MaterialName is read only after MaterialId is assigned above, so the labels get the
            // new material's name. With no summary assigned, the labels are not touched.
            if (null != materialNameList)
            {
                foreach(UILabel label in materialNameList)
                {
                    label.text = viewMaterialSummary.MaterialName;
                }
            }
		}

        // The tension icon and play label start hidden and VALID turns them on. The ability-type
        // switch below overrides both for Support and Action, so for those types the list state
        // does not decide their visibility.
        spriteTenshionIcon.gameObject.SetActive(false);
        labelPlayString.gameObject.SetActive(false);

		switch (m_SelectType)
		{
			case UIPartsMatList.LIST_TYPE.EMPTY:
                buttonEmptyEquip.gameObject.SetActive(true);
                buttonChange.gameObject.SetActive(false);
                buttonRemove.gameObject.SetActive(false);
				break;

			case UIPartsMatList.LIST_TYPE.NO_MASTER:
				break;

			case UIPartsMatList.LIST_TYPE.LOCK:
                // Fills labelOpen with the unlock mission name before the lock widget appears.
                SetAbilityId(m_Index, m_IsJob, m_AbilityType, m_AbilityId);
                widgetLock.gameObject.SetActive(true);
				break;

			case UIPartsMatList.LIST_TYPE.VALID:
                spriteTenshionIcon.gameObject.SetActive(true);
                labelPlayString.gameObject.SetActive(true);

				break;

			case UIPartsMatList.LIST_TYPE.INVALID:
				break;

			default:
				break;
		}
        
        // Support and Action pick the header toggle and title text; any other type leaves the old
        // title text, and the slot number is still appended. Example: Index 0, Action and
        // NumIndexFlag true give the Action title followed by 1.
        switch (m_AbilityType)
        {
        case AbilityData.eType.Support:
            toggleHeaderSimpleTitle.booleanValue = false;
            spriteTenshionIcon.gameObject.SetActive(false);
            labelPlayString.gameObject.SetActive(false);
            labelSimpleTitle.text = "サポート";
            break;
        case AbilityData.eType.Action:
            toggleHeaderSimpleTitle.booleanValue = true;
            spriteTenshionIcon.gameObject.SetActive(true);
            labelPlayString.gameObject.SetActive(true);
            labelSimpleTitle.text = "アクション";
            break;
        }
        // マテリアルスロットの番号表記
        if(NumIndexFlag)
            labelSimpleTitle.text += string.Format("{0}", Index + 1);

        // A new icon is requested from RsGUIManager on every Initialize call and parented under
        // abilityIconBasePoint.
        abilityIcon = RsGUIManager.CreateUI<UIPartsStatusAbilityIcon>(
            "UIPartsStatusAbilityIcon",abilityIconBasePoint.gameObject,true);
        abilityIcon.IsAlwaysColorful = isAlwaysColorful;
        // When collection data is supplied, it takes precedence over the bare ability id for the
        // icon's contents.
        if (m_CollectionData != null)
        {
            abilityIcon.SetAbilityData(m_CollectionData, m_IsJob, m_Index);
        }
        else
        {
            abilityIcon.SetAbilityData(AbilityId, m_IsJob, m_Index);
        }

        abilityIcon.SetActiveCollider(false);

        // abilityData is null when AbilityId is 0 or below or the master lookup finds nothing. In
        // that case both type-specific objects are hidden and the action toggles keep their prefab
        // state.
        if (abilityData != null)
        {
            if (m_AbilityType == AbilityData.eType.Action)
            {
                toggleAction.booleanValue = true;

                // A positive Gauge sets the action-type toggle false; a Gauge of 0 or below sets
                // it true.
                if (abilityData.Gauge > 0 )
                {
                    toggleActionType.booleanValue = false;
                }
                else
                {
                    toggleActionType.booleanValue = true;
                }
            }
            else
            {
                toggleAction.booleanValue = false;
            }
        }
        else
        {
            objActionOnly.SetActive(false);
            objSupportOnly.SetActive(false);
        }
	}

    /// <summary>
    /// Only EMPTY and VALID rows unfold: they get the equip button and start the fold coroutine,
    /// and every other state gets the not-unlocked dialog.
    /// </summary>
    private void Onclick_ToggleMore()
    {
        var isValid = false;

        switch (m_SelectType)
        {
            case UIPartsMatList.LIST_TYPE.EMPTY:
            case UIPartsMatList.LIST_TYPE.VALID:
                buttonEmptyEquip.gameObject.SetActive(true);
                buttonChange.gameObject.SetActive(false);
                buttonRemove.gameObject.SetActive(false);
                isValid = true;
                break;

            case UIPartsMatList.LIST_TYPE.NO_MASTER:
                break;

            case UIPartsMatList.LIST_TYPE.LOCK:
                break;

            case UIPartsMatList.LIST_TYPE.INVALID:
                break;

            default:
                break;
        }
        if (isValid)
        {
			RsUtil.StartCoroutineSafe(this, toggleMoreTable());
        }
        else
        {
            UIDialogMsg.ShowDialog(string.Empty, "未解放のため、設定できません", UIDialog.CommandType.OK, (x) =>
            {

            });
        }
    }

    /// <summary>
    /// Each wait gives the UI a frame to apply the previous change. The fold state flips after the
    /// tables are enabled, and the row's table is repositioned after the scale has run for 0.1
    /// seconds. The parent table is repositioned a frame after the row's table is disabled, so the
    /// outer list is laid out after the inner one.
    /// </summary>
    private IEnumerator toggleMoreTable()
    {
        tableParent.enabled = true;
        tableSelf.enabled = true;
        yield return null;
        foldableScale.state = !foldableScale.state;
        yield return new WaitForSeconds(0.1f);
        // Alpha is forced to 1 after the flip, whichever way the fold state went.
        foldableScale.GetComponent<UIWidget>().alpha = 1;
        tableSelf.repositionNow = true;
        yield return null;
        tableSelf.enabled = false;
        yield return null;
        tableParent.repositionNow = true;
        yield return null;
        tableParent.enabled = false;
    }

    /// <summary>
    /// Sets the fold state immediately; unlike the click path, it neither shows the dialog for
    /// other states nor repositions the tables.
    /// </summary>
    public void Foldable(bool State)
    {
        switch (m_SelectType)
        {
            case UIPartsMatList.LIST_TYPE.EMPTY:
            case UIPartsMatList.LIST_TYPE.VALID:
                buttonEmptyEquip.gameObject.SetActive(true);
                buttonChange.gameObject.SetActive(false);
                buttonRemove.gameObject.SetActive(false);
                break;

            case UIPartsMatList.LIST_TYPE.NO_MASTER:
                break;

            case UIPartsMatList.LIST_TYPE.LOCK:
                break;

            case UIPartsMatList.LIST_TYPE.INVALID:
                break;

            default:
                break;
        }

        foldableScale.state = State;
    }

    void OnClick_Detail()
    {
        if (m_SelectType != UIPartsMatList.LIST_TYPE.LOCK)
        {
            var dialog = RsGUIManager.ReqDialog<UIDialogStatusAbilityDetail>("Ability/UIDialogStatusAbilityDetail");
            dialog.SetAbilityId(m_Index, m_IsJob, m_AbilityType, m_AbilityId);
        }
    }

    /// <summary>
    /// Locked rows ignore the change click; other rows forward m_Index to the callback when one was
    /// given.
    /// </summary>
    void OnClick_Change()
    {
        if (m_SelectType == UIPartsMatList.LIST_TYPE.LOCK)
        {
            

        }
        else if (null != m_ButtonCallback)
        {
            m_ButtonCallback(m_Index);
        }
    }

    /// <summary>
    /// Only the description label is updated; with no ability id above 0, the label keeps its
    /// previous text.
    /// </summary>
    public void SetDetailMode(bool DetailMode)
    {
        toggleDetailMode.booleanValue = DetailMode;

        if (m_AbilityId > 0)
        {
            AbilityData abilityData = masterDataManager.Instance.GetAbilityData(m_AbilityId);
            labelDetailModeAbilityDiscription.text = abilityData.AbilityDetail;
        }
        else
        {

        }
    }

    /// <summary>
    /// Index minus 2 selects among reward category 8 entries whose AssetValue is 1 for Action or 2
    /// otherwise. Example: Index 3 on a Support row reads the second AssetValue-2 entry, and if
    /// only one exists the fixed fallback text is used.
    /// </summary>
    public void SetAbilityId(int Index, bool IsJob, AbilityData.eType AbilityType, int AbilityId)
	{
        int listIndex = Index - 2;
        LogHelper.Log("====listIndex: " + listIndex);
        if (listIndex < 0)
        {
            // 0,1番目は設定できないので何も表示しない
            return;
        }
        
        int ability_num = 8;    // アビリティ開放数
        var rewardList = masterDataManager.Instance.GetMissionRewardDataFromCategory(ability_num);
        if (rewardList != null)
        {
            int ability_type = (AbilityType == AbilityData.eType.Action)? 1 : 2;
            var openList = rewardList.FindAll(x => x.AssetValue == ability_type);
            if (openList != null)
            {
                if (listIndex < openList.Count)
                {
                    var reward = openList[listIndex];
                    var missionData = masterDataManager.Instance.GetNormalMissionData(reward.NormalMissionId);
                    if (missionData != null)
                    {
                        labelOpen.text = missionData.MissionName;
                    }
                }
                else
                {
                    labelOpen.text = "まだ謎に包まれている";
                }
            }
        }
	}

}
