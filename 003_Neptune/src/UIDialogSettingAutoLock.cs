/*
 * Settings dialog for two auto-lock options plus an all-at-once button. The per-option switches
 * flip a 0/1 value in the user's option list and show the matching object. bAll tracks the state
 * of the all button. On close, its inverse is saved locally as isSsrLock, the option list is sent
 * to the server, and the dialog closes on success.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogSettingAutoLock : UIDialog
{
    [Serializable]
    public class SwitchObj
    {
        public GameObject ObjOn;

        public GameObject ObjOff;

        public int index;
    }

    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    private SwitchObj GroupAutoLock4;

    [SerializeField]
    private SwitchObj GroupAutoLock5;

    [SerializeField]
    private GameObject ButtonAllOn;

    [SerializeField]
    private GameObject ButtonAllOff;

    /// <summary>
    /// True while the all button is in its on state. It starts true and Init flips it when the
    /// saved isSsrLock is set.
    /// </summary>
    private bool bAll = true;

    protected override IEnumerator Init()
    {
        uOptionData optionList = masterDataManager.Instance.UserLogin.optionList;
        // The index is set to the inverse of the stored value so OnChange_GroupAutoLock4 restores
        // it. A stored 1 gives index 0, which becomes option 1 with ObjOn shown.
        if (optionList.autoLock4 == 0)
        {
            GroupAutoLock4.index = 1;
        }
        else
        {
            GroupAutoLock4.index = 0;
        }
        OnChange_GroupAutoLock4();
        if (optionList.autoLock5 == 0)
        {
            GroupAutoLock5.index = 1;
        }
        else
        {
            GroupAutoLock5.index = 0;
        }
        OnChange_GroupAutoLock5();
        bool isAll = RsSingleton<SaveDataManager>.Instance.GetAllSettingConfig().isSsrLock;
        // Only the saved-true case touches the all buttons here. Otherwise they keep their current
        // active state.
        if (isAll)
        {
            bAll = !bAll;
            ButtonAllOn.SetActive(value: false);
            ButtonAllOff.SetActive(value: true);
        }
        yield return null;
        canvas.CanvasIn();
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
    }

    private void SendApi()
    {
        APIAccessParameter apiAccessParameter = new APIAccessParameter();
        apiAccessParameter.m_OptionSetting = masterDataManager.Instance.UserLogin.optionList;
        APIAgent.Instance.AccessUserOptionList(apiAccessParameter, delegate
        {
            cbSuccessForOptionList();
        }, delegate
        {
            cbErrorForOption();
        });
    }

    private void cbSuccessForOptionList()
    {
        base.OnClick_BackButton();
    }

    private void cbErrorForOption()
    {
    }

    public override void OnClick_BackButton()
    {
        SaveDataManager.AllSettingConfig allSettingConfig = RsSingleton<SaveDataManager>.Instance.GetAllSettingConfig();
        // Saved as the inverse of bAll. Closing with the all button in its on state stores false,
        // which matches the flip Init applies on the next open.
        allSettingConfig.isSsrLock = !bAll;
        RsSingleton<SaveDataManager>.Instance.SetAllSettingConfig(allSettingConfig);
        RsSingleton<SaveDataManager>.Instance.Save();
        SendApi();
    }

    private void OnClick_AllButton()
    {
        bAll = !bAll;
        ButtonAllOn.SetActive(value: false);
        ButtonAllOff.SetActive(value: false);
        // Setting index 0 before each OnChange call turns both options on (value 1). Index 1 turns
        // both off, whatever they were before.
        if (bAll)
        {
            GroupAutoLock4.index = 0;
            OnChange_GroupAutoLock4();
            GroupAutoLock5.index = 0;
            OnChange_GroupAutoLock5();
            ButtonAllOn.SetActive(value: true);
        }
        else
        {
            GroupAutoLock4.index = 1;
            OnChange_GroupAutoLock4();
            GroupAutoLock5.index = 1;
            OnChange_GroupAutoLock5();
            ButtonAllOff.SetActive(value: true);
        }
    }

    /// <summary>
    /// Flips autoLock4 based on the index and shows one object. The index is left equal to the new
    /// value, so a repeated call reverses it.
    /// </summary>
    private void OnChange_GroupAutoLock4()
    {
        GroupAutoLock4.ObjOff.SetActive(value: false);
        GroupAutoLock4.ObjOn.SetActive(value: false);
        if (GroupAutoLock4.index == 0)
        {
            masterDataManager.Instance.UserLogin.optionList.autoLock4 = 1;
            GroupAutoLock4.ObjOn.SetActive(value: true);
        }
        else
        {
            masterDataManager.Instance.UserLogin.optionList.autoLock4 = 0;
            GroupAutoLock4.ObjOff.SetActive(value: true);
        }
        GroupAutoLock4.index = masterDataManager.Instance.UserLogin.optionList.autoLock4;
    }

    private void OnChange_GroupAutoLock5()
    {
        GroupAutoLock5.ObjOff.SetActive(value: false);
        GroupAutoLock5.ObjOn.SetActive(value: false);
        if (GroupAutoLock5.index == 0)
        {
            masterDataManager.Instance.UserLogin.optionList.autoLock5 = 1;
            GroupAutoLock5.ObjOn.SetActive(value: true);
        }
        else
        {
            masterDataManager.Instance.UserLogin.optionList.autoLock5 = 0;
            GroupAutoLock5.ObjOff.SetActive(value: true);
        }
        GroupAutoLock5.index = masterDataManager.Instance.UserLogin.optionList.autoLock5;
    }
}
