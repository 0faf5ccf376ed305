/*
 * Holds the support summary view and profile button of one raid support request row; pressing
 * confirm only writes a log line.
 */
using UnityEngine;

public class UIPartsRaidSupportRequestList : MonoBehaviour {
    [SerializeField]
    public UIViewRaidSupportSummary Script_RaidSupportSummary;
    [SerializeField]
    public UIButtonTween ProfileButton;

    /// <summary>
    /// 決定ボタン押下
    /// </summary>
    public void OnClick_ConfirmButton()
    {
        LogHelper.Log("OnClick_ConfirmButton");
    }
}
