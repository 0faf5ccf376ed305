/*
 * Lists serial-code entries in a grid. Init builds one part per entry in dummyList. Clicking a
 * part opens the input dialog with that entry's title and time, then removes and destroys the part
 * and lays the grid out again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogSerialCodeList : UIDialog
{
    [SerializeField]
    private bool reset;

    [SerializeField]
    private UIGrid grid;

    private List<UIPartsSerialCode> partList = new List<UIPartsSerialCode>();

    /// <summary>
    /// Filled with ten placeholder entries when the dialog object is constructed.
    /// </summary>
    public List<SerialCode> dummyList = SerialCode.dummyList();

    protected override IEnumerator Init()
    {
        foreach (SerialCode item in dummyList)
        {
            UIPartsSerialCode ui = UIPartsSerialCode.CreateUI(item);
            RsUtil.Attach(ui.gameObject, grid.gameObject);
            // Points each part's callback target at this dialog's object.
            ui.callbackTraget = base.gameObject;
            partList.Add(ui);
        }
        RestrictScrollView(grid);
        yield break;
    }

    private void OnClick_Parts(UIPartsSerialCode ui)
    {
        LogHelper.Log(ui.name);
        UIDialogSerialCodeInput uIDialogSerialCodeInput = RsGUIManager.ReqDialog<UIDialogSerialCodeInput>("UIDialogSerialCodeInput");
        uIDialogSerialCodeInput.campaignTime = ui.data.time;
        uIDialogSerialCodeInput.campaignTitle = ui.data.title;
        partList.Remove(ui);
        Object.Destroy(ui.gameObject);
        RestrictScrollView(grid);
    }

    /// <summary>
    /// Asks the grid to reposition. Once it has, the handler clears itself so it fires only once.
    /// It then recomputes the scroll view bounds and snaps the view inside them, so removed rows
    /// leave no empty scrolled space.
    /// </summary>
    private void RestrictScrollView(UIGrid grid)
    {
        UIScrollView scroll = grid.GetComponentInParent<UIScrollView>();
        grid.repositionNow = true;
        grid.onReposition = delegate
        {
            grid.onReposition = null;
            scroll.mCalculatedBounds = false;
            scroll.RestrictWithinBounds(instant: true);
        };
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }
}
