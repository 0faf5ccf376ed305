/*
 * Keeps a zero-size widget pinned as the first or last child of its parent, and asks the given
 * table to lay out again whenever its transform has changed. Outside play mode the table is
 * repositioned at once instead of only being flagged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITableAnchor : UIWidget {

    [SerializeField] public UITable table;
    [SerializeField] public Anchor anchor;

    public enum Anchor {
        First = 0,
        Last = 1,
    }

    public override int minWidth { get { return 0; } }
    public override int minHeight { get { return 0; } }

    protected override void OnUpdate()
    {
        // Forcing zero size, along with the zero minimums above, keeps this widget from taking up
        // space in the table layout.
        width = 0;
        height = 0;
        switch (anchor)
        {
            case Anchor.First:
                transform.SetAsFirstSibling();
                break;
            case Anchor.Last:
                transform.SetAsLastSibling();
                break;
        }

        if (transform.hasChanged && table) {
            
            LogHelper.Log(RsUtil.Log());
            table.repositionNow = true;
            if (!Application.isPlaying) {
                table.Reposition();
            }
        }

    }
}
