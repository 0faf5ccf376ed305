/*
 * Collects the inputs for creating a guild: a name field and two on/off options. On the first
 * CanvasIn both toggles are switched on and the name is prepared, either taken from the player's
 * nickname or stripped of line breaks. Later, the name's validate handler corrects the text and
 * sets toggleOk from whether anything is left. GuildName, IsRookie and IsAuto read the current
 * widget values for whoever builds the request.
 */
using UnityEngine;

public class UICanvasGuildMakeGuild : UICanvasWidgetBase
{
    /// <summary>
    /// Set after the first CanvasIn, so the defaults are applied once and later openings keep what
    /// the user entered.
    /// </summary>
    bool m_IsBoot = false;

    [SerializeField]
    UICompositeToggle toggleRookie;
    [SerializeField]
    UICompositeToggle toggleAuto;
    [SerializeField]
    UIInput inputUserName;
    [SerializeField]
    UICompositeToggle toggleOk;

    
    void OnClick_Rookie()
    {
        toggleRookie.booleanValue = !toggleRookie.booleanValue;
    }

    void OnClick_Auto()
    {
        toggleAuto.booleanValue = !toggleAuto.booleanValue;
    }

    public override void CanvasIn()
    {
        if (!m_IsBoot)
        {
            toggleRookie.booleanValue = true;
            toggleAuto.booleanValue = true;

            Init_InputName();

            m_IsBoot = true;
        }

        base.CanvasIn();
        
    }

    void Init_InputName()
    {
        if (string.IsNullOrEmpty(inputUserName.value))
        {
            inputUserName.value = masterDataManager.Instance.UserStatus.playerInfo.nickname;
        }
        else
        {
            // An existing value is kept, but carriage returns and newlines are removed so the name
            // stays on one line.
            inputUserName.value = inputUserName.value.Replace("\r", string.Empty).Replace("\n", string.Empty);
        }

        toggleOk.booleanValue = true;
    }

    /// <summary>
    /// If the corrected text is empty, toggleOk is turned off; any non-empty result turns it back
    /// on.
    /// </summary>
    void OnValidate_InputName()
    {
        //予約語のチェック
        inputUserName.value = InputMessageController.CorrectUserInputSingleLine(inputUserName.value);

        //１文字以上でバリデート状態
        if (string.IsNullOrEmpty(inputUserName.value))
        {
            toggleOk.booleanValue = false;
        }
        else
        {
            toggleOk.booleanValue = true;
        }
    }

    public string GuildName
    {
        get
        {
            return inputUserName.value;
        }
    }

    public bool IsRookie
    {
        get
        {
            return toggleRookie.booleanValue;
        }
    }

    public bool IsAuto
    {
        get
        {
            return toggleAuto.booleanValue;
        }
    }
}
