/*
 * Settings dialog for four on/off options stored as 0 or 1 in the user's option list. Each
 * SwitchObj holds an on object, an off object and an index. Each OnChange method flips the stored
 * option, shows the matching object and copies the new value into the index. Init sets each index
 * to the inverse of the stored value before calling OnChange, so that first call reproduces the
 * stored value. Closing sends the whole option list to the server, and the dialog closes only in
 * the success callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogSettingAutoLimitDecompo : UIDialog
{
    /// <summary>
    /// Pair of objects that show one option's on and off state. The index holds the value that the
    /// next OnChange call will flip.
    /// </summary>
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
    private SwitchObj GroupAutoDivide1;

    [SerializeField]
    private SwitchObj GroupAutoDivide2;

    [SerializeField]
    private SwitchObj GroupAutoDivide3;

    [SerializeField]
    private SwitchObj GroupAutoItemDivide;

    protected override IEnumerator Init()
    {
        uOptionData optionList = masterDataManager.Instance.UserLogin.optionList;
        // A stored 1 gives index 0, which OnChange turns back into option 1 with ObjOn shown and
        // index 1. A stored 0 ends at option 0 with ObjOff shown.
        if (optionList.autoDivide1 == 0)
        {
            GroupAutoDivide1.index = 1;
        }
        else
        {
            GroupAutoDivide1.index = 0;
        }
        OnChange_GroupAutoDivide1();
        if (optionList.autoDivide2 == 0)
        {
            GroupAutoDivide2.index = 1;
        }
        else
        {
            GroupAutoDivide2.index = 0;
        }
        OnChange_GroupAutoDivide2();
        if (optionList.autoDivide3 == 0)
        {
            GroupAutoDivide3.index = 1;
        }
        else
        {
            GroupAutoDivide3.index = 0;
        }
        OnChange_GroupAutoDivide3();
        if (optionList.autoItemDivide == 0)
        {
            GroupAutoItemDivide.index = 1;
        }
        else
        {
            GroupAutoItemDivide.index = 0;
        }
        OnChange_GroupAutoItemDivide();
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
        // The same option list object that the OnChange methods modified is sent here. The dialog
        // closes only from the success callback.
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

    /// <summary>
    /// Back does not close the dialog directly. It starts the upload, and cbSuccessForOptionList
    /// performs the base close.
    /// </summary>
    public override void OnClick_BackButton()
    {
        SendApi();
    }

    /// <summary>
    /// Each call flips autoDivide1. Index 0 sets it to 1 and shows ObjOn; index 1 sets it to 0 and
    /// shows ObjOff. Both objects are hidden first so exactly one ends up active. The index then
    /// equals the new value, so the next call reverses it.
    /// </summary>
    private void OnChange_GroupAutoDivide1()
    {
        GroupAutoDivide1.ObjOff.SetActive(value: false);
        GroupAutoDivide1.ObjOn.SetActive(value: false);
        if (GroupAutoDivide1.index == 0)
        {
            masterDataManager.Instance.UserLogin.optionList.autoDivide1 = 1;
            GroupAutoDivide1.ObjOn.SetActive(value: true);
        }
        else
        {
            masterDataManager.Instance.UserLogin.optionList.autoDivide1 = 0;
            GroupAutoDivide1.ObjOff.SetActive(value: true);
        }
        GroupAutoDivide1.index = masterDataManager.Instance.UserLogin.optionList.autoDivide1;
    }

    /// <summary>
    /// Same flip as OnChange_GroupAutoDivide1, applied to autoDivide2 and its objects.
    /// </summary>
    private void OnChange_GroupAutoDivide2()
    {
        GroupAutoDivide2.ObjOff.SetActive(value: false);
        GroupAutoDivide2.ObjOn.SetActive(value: false);
        if (GroupAutoDivide2.index == 0)
        {
            masterDataManager.Instance.UserLogin.optionList.autoDivide2 = 1;
            GroupAutoDivide2.ObjOn.SetActive(value: true);
        }
        else
        {
            masterDataManager.Instance.UserLogin.optionList.autoDivide2 = 0;
            GroupAutoDivide2.ObjOff.SetActive(value: true);
        }
        GroupAutoDivide2.index = masterDataManager.Instance.UserLogin.optionList.autoDivide2;
    }

    private void OnChange_GroupAutoDivide3()
    {
        GroupAutoDivide3.ObjOff.SetActive(value: false);
        GroupAutoDivide3.ObjOn.SetActive(value: false);
        if (GroupAutoDivide3.index == 0)
        {
            masterDataManager.Instance.UserLogin.optionList.autoDivide3 = 1;
            GroupAutoDivide3.ObjOn.SetActive(value: true);
        }
        else
        {
            masterDataManager.Instance.UserLogin.optionList.autoDivide3 = 0;
            GroupAutoDivide3.ObjOff.SetActive(value: true);
        }
        GroupAutoDivide3.index = masterDataManager.Instance.UserLogin.optionList.autoDivide3;
    }

    private void OnChange_GroupAutoItemDivide()
    {
        GroupAutoItemDivide.ObjOff.SetActive(value: false);
        GroupAutoItemDivide.ObjOn.SetActive(value: false);
        if (GroupAutoItemDivide.index == 0)
        {
            masterDataManager.Instance.UserLogin.optionList.autoItemDivide = 1;
            GroupAutoItemDivide.ObjOn.SetActive(value: true);
        }
        else
        {
            masterDataManager.Instance.UserLogin.optionList.autoItemDivide = 0;
            GroupAutoItemDivide.ObjOff.SetActive(value: true);
        }
        GroupAutoItemDivide.index = masterDataManager.Instance.UserLogin.optionList.autoItemDivide;
    }

    private void OnClick_HelpButton()
    {
        UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=11&isWebViewLaunch=1&id=section04");
    }
}
