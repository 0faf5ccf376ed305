/// <summary>
/// The game's own widget type over NGUI's UIWidget; the battle manager names it in place of
/// UIWidget.
/// </summary>
public class UIExWidget : UIWidget
{
}
