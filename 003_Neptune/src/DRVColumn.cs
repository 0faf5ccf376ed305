/*
 * A number cell that shows an integer label and, when tapped, passes that integer as an object to
 * the UpdateSelectList callback, if one is set.
 */
using System;
using UnityEngine;

public class DRVColumn : UIWidget {

    [SerializeField]
    private UILabel Number;
    private int ColumnIndex;
    public Action<object> UpdateSelectList;
    public int PreviousIndex = -1;

    public virtual void InitData(params int[] data)
    {
        if (Number != null)
        {
            // SetNumber already stores ColumnIndex; with no label assigned, ColumnIndex stays 0.
            this.SetNumber(data[0]);
            ColumnIndex = data[0];
        }
    }

    public void SetNumber(int number)
    {
        if (Number != null)
        {
            this.Number.text = number.ToString();
            this.ColumnIndex = number;
        }
    }

    public void OnTap()
    {
        if (UpdateSelectList != null)
        {
            UpdateSelectList(ColumnIndex);
        }
    }
}
