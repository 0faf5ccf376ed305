/// <summary>
/// An empty dialog subclass that uses UIDialog's behaviour unchanged.
/// </summary>
public class UIDialogSubjugationRainbowOrbHelp : UIDialog
{

}
