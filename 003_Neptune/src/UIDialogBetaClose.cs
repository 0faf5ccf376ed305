/*
 * On show, hides the connecting indicator and raises panel sortingOrder.
 */
using UnityEngine;


public class UIDialogBetaClose : UIDialog
{
    protected override void OnShown()
    {
        APIAgent.Instance.HideConnectingIndicator();
        GetComponent<UIPanel>().sortingOrder = 999;
    }
}
