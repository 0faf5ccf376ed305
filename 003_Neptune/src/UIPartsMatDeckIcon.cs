/*
 * Drives one slot icon in an ability deck. Initialize stores the slot index, job flag, list state,
 * ability type and id, points the material summary at the id, and switches between the empty,
 * locked and normal widgets. The click handlers read that stored state, so Initialize has to run
 * before them. A locked slot answers a change click with a dialog naming its unlock mission, found
 * the same way SetAbilityId fills labelOpen. Other slots open the detail dialog or pass their
 * index to the stored callback, and SetDetailMode and isSelected flip display toggles on the same
 * prefab.
 */
using UnityEngine;
using System;

public class UIPartsMatDeckIcon : MonoBehaviour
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

    /// <summary>
    /// Stored list state that the click handlers branch on; LOCK is the only value that blocks the
    /// detail dialog and turns a change click into the unlock message.
    /// </summary>
    public UIPartsMatDeckIcon.LIST_TYPE m_SelectType;
    public AbilityData.eType m_AbilityType;
    public int m_AbilityId;
    public int m_Index;
    public bool m_IsJob;
    public CollectionUserAbilityData m_CollectionData;
    /// <summary>
    /// Receives m_Index when the change button of a slot that is not locked is clicked; it may be
    /// null, and then that click does nothing.
    /// </summary>
    Action<int> m_ButtonCallback;

    public UIButtonTween Button;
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
    private UICompositeToggle cToggleSelected;
    [SerializeField]
    private UIWidget widgetNormal;
    [SerializeField]
    private UICompositeToggle widgetEmpty;
    [SerializeField]
    private UISprite spriteLock;

    // Use this for initialization
    public void Initialize(int Index, bool IsJob, UIPartsMatDeckIcon.LIST_TYPE ListType, AbilityData.eType AbilityType, int AbilityId,
        Action<int> ButtonCallback = null, CollectionUserAbilityData collectionuserData = null, bool NumIndexFlag = true)
    {
        AbilityData abilityData = null;
        // Ids of 0 or below mean no ability, so the master lookup is skipped.
        if(AbilityId > 0)
            abilityData = masterDataManager.Instance.GetAbilityData(AbilityId);
        m_Index = Index;
        m_AbilityId = AbilityId;
        m_SelectType = ListType;
        m_AbilityType = AbilityType;
        m_ButtonCallback = ButtonCallback;
        m_IsJob = IsJob;
        m_CollectionData = collectionuserData;
        

        // The summary widget is optional here; when it is assigned, it shows the material whose id
        // equals the ability id, and that id is 0 for an empty slot.
        if (null != viewMaterialSummary)
        {
            viewMaterialSummary.MaterialId = m_AbilityId;
        }

        // The empty widget's variant follows the ability type being edited in the shared status
        // work, not this icon's own AbilityType argument: 1 for Action, 0 for any other type.
        if (masterDataManager.statusWork.abilityEditData.editAbilityType == AbilityData.eType.Action) { widgetEmpty.indexValue = 1; }
        else { widgetEmpty.indexValue = 0; }
        // EMPTY and LOCK both show the empty widget and differ only in the lock sprite. VALID
        // shows the normal widget. NO_MASTER and INVALID leave the visibility the prefab already
        // has.
        switch (m_SelectType)
        {
            case UIPartsMatDeckIcon.LIST_TYPE.EMPTY:
                widgetEmpty.gameObject.SetActive(true);
                widgetNormal.gameObject.SetActive(false);
                spriteLock.gameObject.SetActive(false);
                break;
            case UIPartsMatDeckIcon.LIST_TYPE.NO_MASTER:
                break;
            case UIPartsMatDeckIcon.LIST_TYPE.LOCK:
                widgetEmpty.gameObject.SetActive(true);
                widgetNormal.gameObject.SetActive(false);
                spriteLock.gameObject.SetActive(true);
                break;
            case UIPartsMatDeckIcon.LIST_TYPE.VALID:
                widgetEmpty.gameObject.SetActive(false);
                widgetNormal.gameObject.SetActive(true);
                spriteLock.gameObject.SetActive(false);
                break;
            case UIPartsMatDeckIcon.LIST_TYPE.INVALID:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// EMPTY and VALID slots show the equip button and hide change and remove; every other state
    /// gets the not-unlocked message dialog instead.
    /// </summary>
    private void Onclick_ToggleMore()
    {
        var isValid = false;

        switch (m_SelectType)
        {
            case UIPartsMatDeckIcon.LIST_TYPE.EMPTY:
            case UIPartsMatDeckIcon.LIST_TYPE.VALID:
                buttonEmptyEquip.gameObject.SetActive(true);
                buttonChange.gameObject.SetActive(false);
                buttonRemove.gameObject.SetActive(false);
                isValid = true;
                break;

            case UIPartsMatDeckIcon.LIST_TYPE.NO_MASTER:
                break;

            case UIPartsMatDeckIcon.LIST_TYPE.LOCK:
                break;

            case UIPartsMatDeckIcon.LIST_TYPE.INVALID:
                break;

            default:
                break;
        }
        if (isValid)
        {
        }
        else
        {
            UIDialogMsg.ShowDialog(string.Empty, "未解放のため、設定できません", UIDialog.CommandType.OK, (x) =>
            {

            });
        }
    }

    public void Foldable(bool State)
    {
    }

    /// <summary>
    /// Opens the ability detail dialog in every state except LOCK, passing the index, job flag,
    /// type and id that Initialize stored.
    /// </summary>
    void OnClick_Detail()
    {
        if (m_SelectType != UIPartsMatDeckIcon.LIST_TYPE.LOCK)
        {
            var dialog = RsGUIManager.ReqDialog<UIDialogStatusAbilityDetail>("Ability/UIDialogStatusAbilityDetail");
            dialog.SetAbilityId(m_Index, m_IsJob, m_AbilityType, m_AbilityId);
        }
    }

    /// <summary>
    /// A locked slot explains how it is unlocked instead of acting; any other slot forwards its
    /// index to the callback.
    /// </summary>
    void OnClick_Change()
    {
        if (m_SelectType == UIPartsMatDeckIcon.LIST_TYPE.LOCK)
        {
            var index = m_Index;
            var job = m_IsJob;
            var abilityType = m_AbilityType;
            var abilityId = m_AbilityId;
            String mesg = string.Empty;

            // Slots 0 and 1 have no unlock entry, so slot 2 maps to the first unlock reward of its
            // type. Example: m_Index 4 on an Action slot gives playableNum 2, which selects the
            // third reward whose AssetValue is 1.
            int playableNum = index - 2;
            if (playableNum < 0)
            {
                // 0,1番目は設定できないので何も表示しない
                return;
            }

            int reward_type = 8;    // アビリティ開放数
            var rewardList = masterDataManager.Instance.GetMissionRewardDataFromCategory(reward_type);
            if (rewardList != null)
            {
                // Unlock rewards are split by AssetValue: 1 for Action slots and 2 for every other
                // ability type.
                int ability_type = (abilityType == AbilityData.eType.Action)? 1 : 2;
                var openList = rewardList.FindAll(x => x.AssetValue == ability_type);
                if (openList != null)
                {
                    // When there are fewer unlock rewards than locked slots, for example
                    // playableNum 3 with only 3 matching entries, the fixed fallback text is used
                    // instead of a mission name.
                    if (playableNum < openList.Count)
                    {
                        var reward = openList[playableNum];
                        var missionData = masterDataManager.Instance.GetNormalMissionData(reward.NormalMissionId);
                        if (missionData != null)
                        {
                            mesg = missionData.MissionName;
                        }
                    }
                    else
                    {
                        mesg = "まだ謎に包まれている";
                    }
                }
            }

            // If the reward list or the mission lookup came back null, mesg is still empty and the
            // dialog opens with no message text.
            UIDialogMsg.ShowDialog(string.Empty, mesg, UIDialog.CommandType.OK, (x) =>
            {

            });
        }
        else if (null != m_ButtonCallback)
        {
            LogHelper.Log("====callback");
            m_ButtonCallback(m_Index);
        }
    }

    /// <summary>
    /// Reads and writes the selected toggle directly and keeps no copy, so the getter returns
    /// whatever the toggle holds.
    /// </summary>
    public bool isSelected
    {
        set
        {
            this.cToggleSelected.booleanValue = value;
        }
        get
        {
            return this.cToggleSelected.booleanValue;
        }
    }

    /// <summary>
    /// Sets the detail toggle, then shows the stored ability's description, or shows the no-equip
    /// object when the slot has no ability id above 0.
    /// </summary>
    public void SetDetailMode(bool DetailMode)
    {
        toggleDetailMode.booleanValue = DetailMode;

        if (m_AbilityId > 0)
        {
            AbilityData abilityData = masterDataManager.Instance.GetAbilityData(m_AbilityId);
            labelDetailModeAbilityDiscription.text = abilityData.AbilityDetail;
            objNormal.SetActive(true);
            objNoEquip.SetActive(false);
        }
        else
        {
            objNormal.SetActive(false);
            objNoEquip.SetActive(true);
        }
    }

    /// <summary>
    /// Writes the unlock mission name into labelOpen with the same index-minus-two mapping as
    /// OnClick_Change. Slots 0 and 1, or a null reward list, leave the label unchanged.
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

    public void OnSelect_Light()
    {

    }
}
