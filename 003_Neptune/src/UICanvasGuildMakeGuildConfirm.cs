/*
 * Shows the chosen guild name, and shows each of the two option flags as the text ON or OFF for
 * confirmation.
 */
using UnityEngine;

public class UICanvasGuildMakeGuildConfirm : UICanvasWidgetBase
{
    [SerializeField]
    UILabel guildLabel;
    [SerializeField]
    UILabel rookieLabel;
    [SerializeField]
    UILabel autoLabel;
    
    public void Boot(string guildName, bool isRookie, bool isAuto)
    {
        guildLabel.text = guildName;

        rookieLabel.text = isRookie ? "ON" : "OFF";

        autoLabel.text = isAuto ? "ON" : "OFF";
    }
}
