/*
 * Dialog with a single toggle for the timeline setting, which is stored in PlayerPrefs under one
 * key. Init reads the stored value into the toggle and fades the canvas in. The toggle callback
 * writes the new value back and broadcasts a refresh message through the whole panel hierarchy.
 */
using System.Collections;
using UnityEngine;

using jp.co.dortedor.library;

public class UIDialogTimelineSetting : UIDialog 
{
    #region SerializeField

    [SerializeField]
    UICanvasWidgetBase    canvas;
	
	[SerializeField]
	UICompositeToggle     toggleModeSwitch;

    #endregion

    #region Private Variable
    int prefsSetting;
    #endregion

    #region UIDialog

    protected override IEnumerator Init()
    {
        // Defaults to 1 when the key is missing, so on first run the toggle starts off.
        prefsSetting = UnityEngine.PlayerPrefs.GetInt("TimelineSettings", 1);
        // A stored 1 maps to false, and any other value maps to true.
        toggleModeSwitch.booleanValue = prefsSetting == 1 ?
                                        false :
                                        true;
        yield return null;
        canvas.CanvasIn();

        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }

    #endregion

    #region UI EventHandlers
	
	void OnClick_ToggleMode(UICompositeToggle _v)
	{
        // Only flips the toggle's value. Saving happens in Callback_Toggle, which depends on the
        // toggle's indexValue.
        _v.booleanValue = !_v.booleanValue;
	}
	
	void Callback_Toggle(UICompositeToggle _v)
	{
		if(_v.indexValue == 0)
		{
			UnityEngine.PlayerPrefs.SetInt("TimelineSettings", 1);
		}
		else
		{
			UnityEngine.PlayerPrefs.SetInt("TimelineSettings", 0);
		}

        // Broadcasts from the panel root so that every listener under it refreshes.
        // DontRequireReceiver avoids errors when no object handles the message.
        panel.root.BroadcastMessage("OnUpdateTimeLine", SendMessageOptions.DontRequireReceiver);
	}

	#endregion
}
