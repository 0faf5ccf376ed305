/// <summary>
/// Dialog shell with empty Start and Update; it adds no behaviour beyond UIDialog.
/// </summary>
public class UIDialogPVPGetPvPPointDetails : UIDialog
{
    // Update is called once per frame
    void Update()
    {
    }

    void Start()
    {
    }
}
