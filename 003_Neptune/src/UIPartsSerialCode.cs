/*
 * A serial code campaign row that shows its title and time and is built through CreateUI.
 */
using UnityEngine;
using SmartLocalization;

public class UIPartsSerialCode : UIParts<UIPartsSerialCode>
{

    [SerializeField]
    private UILabel campaignTitle;

    [SerializeField]
    private UILabel campaignTime;

    public SerialCode data;

    public static UIPartsSerialCode CreateUI(SerialCode _d)
    {
        var _l = UIParts<UIPartsSerialCode>.CreateUI("UIPartsSerialCode");
        _l.data = _d;
        _l.campaignTitle.text = _l.data.title;
        _l.campaignTime.text = _l.data.time;

        return _l;
    }

    /// <summary>
    /// Passes this row to callbackTraget's OnClick_Parts by SendMessage, so the receiver needs a
    /// method of that name.
    /// </summary>
    private void OnClick_Parts()
    {
        callbackTraget.SendMessage("OnClick_Parts", this);
    }
}
