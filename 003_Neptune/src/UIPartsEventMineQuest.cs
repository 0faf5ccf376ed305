using UI;
using UnityEngine;

/// <summary>
/// quest list cell for event category.
/// </summary>
public class UIPartsEventMineQuest : UIPartsEventQuestBase
{
    //画面上部の通貨情報UI
    public UIPartsMineHeader HeaderUI;
    public UIMineEffect ItemGetEffect;
}
