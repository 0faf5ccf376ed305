/*
 * A sort-options dialog that takes four toggle groups from the inspector and leaves back handling
 * to the base UIDialog.
 */
using UnityEngine;

public class UIDialogSmithDecompoSort : UIDialog
{
    [SerializeField] private UIToggleGroup groupAttribute = null;
    [SerializeField] private UIToggleGroup groupType = null;
    [SerializeField] private UIToggleGroup groupOrder = null;
    [SerializeField] private UIToggleGroup groupSortingKey = null;

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }
}
