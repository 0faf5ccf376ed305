/*
 * Lists guild battle time slots for picking either the first or the second entry time, chosen by
 * guildWork.isSelectChangeTimeFirst. Init builds one row per slot plus a final no-entry row with
 * id 0. It disables slots that start within the next hour or that the other battle already holds.
 * Tapping an enabled row writes its id into the matching guildWork selection and closes the
 * dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// セレクト時間別ダイアログ
public class UIDialogGuildEntryChangeTime : UIDialog
{
    /** 親機（１戦目、２戦目どっち選んでもOK） */
    [SerializeField]
    private UIWidget widgetMainObj;
    /** 背景 */
    [SerializeField]
    private UISprite spriteBg;
    /** リストグリッド */
    [SerializeField]
    private UIGrid grid;
    /** オブジェクトの高さ */
    private int objectHeight = 76;

    protected override IEnumerator Init()
    {
        List<GuildbattleTimeData> entryTimeList = masterDataManager.Instance.GetGuildbattleTimeList(true);
        bool isActive = false;

        foreach (GuildbattleTimeData curTimeData in entryTimeList)
        {
            // Start times are parsed as times of the current day. A slot that starts after now but
            // before now plus 60 minutes is disabled, so at 18:30 a 19:00 slot is disabled and a
            // 20:00 slot is enabled.
            if (DateTime.Parse(curTimeData.StartTime) < DateTime.Now.AddMinutes(60) && DateTime.Parse(curTimeData.StartTime) > DateTime.Now)
            {
                // 60分前の時間は選べないようにしています
                isActive = false;
            }
            else
            {
                // 活性
                isActive = true;

                // Disables the slot the other battle already holds, so this list never offers both
                // battles the same time.
                if (masterDataManager.guildWork.selectedFirstGuildBattleId == curTimeData.GuildbattleTimeId && !masterDataManager.guildWork.isSelectChangeTimeFirst)
                {
                    // ２戦目を変える場合は選ばれている時間が＜１戦目は＞同じ場合は出さない処理が必要
                    isActive = false;
                }
                if (masterDataManager.guildWork.selectedSecondGuildBattleId == curTimeData.GuildbattleTimeId && masterDataManager.guildWork.isSelectChangeTimeFirst)
                {
                    // １戦目を変える場合は選ばれている時間が＜２戦目は＞同じ場合は出さない処理が必要
                    isActive = false;
                }
            }

            // 各子オブジェクト生成
            UIPartsGuildEntryTimeObj createObj = RsGUIManager.CreateUI<UIPartsGuildEntryTimeObj>("UIPartsGuildEntryTimeObj", this.grid.gameObject);
            createObj.guildTimeId = curTimeData.GuildbattleTimeId;
            createObj.labelTime.text = curTimeData.StartTime.Remove(5) + "〜" +  curTimeData.EndTime.Remove(5);

            // The row click is bound by method name, so renaming OnClick_TimeObj breaks it.
            EventDelegate.Add(createObj.buttonObj.CallbackOnClick, new EventDelegate(this, "OnClick_TimeObj", createObj));
            if (!isActive)
            {
                // 非活性化
                createObj.SetDeactive();
            }
        }

        //! エントリーしない
        UIPartsGuildEntryTimeObj createObjNoEntry = RsGUIManager.CreateUI<UIPartsGuildEntryTimeObj>("UIPartsGuildEntryTimeObj", this.grid.gameObject);
        // Id 0 is treated by the entry change dialog as no entry and is placed last when the ids
        // are ordered.
        createObjNoEntry.guildTimeId = 0;	//! idは０とする
        createObjNoEntry.labelTime.text = "エントリーしない";
        EventDelegate.Add(createObjNoEntry.buttonObj.CallbackOnClick, new EventDelegate(this, "OnClick_TimeObj", createObjNoEntry));

        // The height covers each slot row, the no-entry row and one extra row height: 4 slots give
        // 76 * 5 + 76 = 456.
        this.spriteBg.height = objectHeight * (entryTimeList.Count + 1) + objectHeight;
        this.grid.repositionNow = true;

        // ２戦目の方が上にダイアログ出すから
        if (!masterDataManager.guildWork.isSelectChangeTimeFirst)
        {
            // Moves the list down by 102 units when the second battle is being picked.
            RsUtil.AddLocalPos(widgetMainObj.gameObject.transform, 0f, -102f, 0f);
        }

        yield break;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////
    /////callback methods
    ///////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// 時間オブジェクトが押されたときの処理
    /// </summary>
    private void OnClick_TimeObj(UIPartsGuildEntryTimeObj _v)
    {
        // Rows disabled in Init are ignored here and leave the selection unchanged.
        if (_v.isDeactive)
        {
            // 選択肢に変化なし
            return;
        }

        if (masterDataManager.guildWork.isSelectChangeTimeFirst)
        {
            masterDataManager.guildWork.selectedFirstGuildBattleId = _v.guildTimeId;
        }
        else
        {
            masterDataManager.guildWork.selectedSecondGuildBattleId = _v.guildTimeId;
        }

        // Closes after writing. The entry change dialog reads the new value from guildWork.
        OnClick_BackButton();
    }
}
