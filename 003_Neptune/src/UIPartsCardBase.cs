/*
 * Card display component whose detail click requests the UIDialogCardDetail dialog through
 * RsGUIManager.
 */
using UnityEngine;

/// <summary>
/// カードの見た目部分の表示
/// </summary>
public class UIPartsCardBase : MonoBehaviour {
	public UIButtonTween buttonChangeBaseArms;
    public void CreateViewSummary() {
    }
	private void OnClick_Detail()
	{
		RsGUIManager.ReqDialog("UIDialogCardDetail");
	}
}
