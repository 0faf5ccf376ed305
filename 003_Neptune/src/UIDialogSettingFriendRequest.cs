/*
 * Dialog for one locally saved on/off setting held in Config. Init loads the config, gives it an
 * off default and saves it the first time, and shows the value on the toggle. Callback_Toggle
 * copies the toggle state into Config, and the back button saves Config before closing.
 */
using System.Collections;
using UnityEngine;

public class UIDialogSettingFriendRequest : UIDialog
{
    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    private UICompositeToggle toggleModeSwitch;

    private SaveDataManager.RaidFriendApplyConfig Config;

    protected override IEnumerator Init()
    {
        Config = RsSingleton<SaveDataManager>.Instance.GetRaidFriendApplyConfig();
        // The first open marks the config as initialized and persists the off default, so later
        // opens skip this block.
        if (!Config.isInit)
        {
            Config.isInit = true;
            Config.isRaidFriendApply = false;
            RsSingleton<SaveDataManager>.Instance.SetRaidFriendApplyConfig(Config);
            RsSingleton<SaveDataManager>.Instance.Save();
        }
        if (toggleModeSwitch != null)
        {
            toggleModeSwitch.booleanValue = Config.isRaidFriendApply;
        }
        yield return null;
        canvas.CanvasIn();
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
    }

    public override void OnClick_BackButton()
    {
        RsSingleton<SaveDataManager>.Instance.SetRaidFriendApplyConfig(Config);
        RsSingleton<SaveDataManager>.Instance.Save();
        base.OnClick_BackButton();
    }

    /// <summary>
    /// This only inverts the toggle. Config is updated separately, in Callback_Toggle.
    /// </summary>
    private void OnClick_ToggleMode(UICompositeToggle _v)
    {
        _v.booleanValue = !_v.booleanValue;
    }

    private void Callback_Toggle(UICompositeToggle _v)
    {
        Config.isRaidFriendApply = _v.booleanValue;
    }
}
