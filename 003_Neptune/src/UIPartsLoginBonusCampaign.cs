/*
 * Campaign widget for the login bonus screen. Boot stores the root screen and the login bonus IDs
 * to present, and FinishAnim marks the animation as done.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartsLoginBonusCampaign : UICanvasWidgetBase
{
    private UIScreenLoginBonus rootObj;

    // ボタンが生成したオブジェクト.
    private GameObject assetBundleObject = null;

    // 演出が終わった時点でActiveすると困るのでタイミングとっている
    private bool isFinishAnim = false;

    // 演出する対象となる予定のフィールドの物語のリスト
    private List<int> loginBonusIdList = new List<int>();

    public void Boot(UIScreenLoginBonus rootObj, List<int> loginBonusIdList)
    {
        this.rootObj = rootObj;
        this.loginBonusIdList = loginBonusIdList;
    }

    private void FinishAnim()
    {
        isFinishAnim = true;
    }
}
