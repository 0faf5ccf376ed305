/// <summary>
/// Dialog type with no members beyond what it inherits from UIDialog.
/// </summary>
public class UIDialogPresentBoxDecomposition : UIDialog
{
    public UIDialogPresentBoxDecomposition()
    {
    }
}
