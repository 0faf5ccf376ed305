/*
 * Sets the rank badge toggle of a personal ranking row from the item's ranking order; the name,
 * rank and value labels are not written here.
 */
using UnityEngine;

//=====================================================================
// 新ルールトップランキングのパーツ
//=====================================================================
public class UIPartsCommonRankingPersonal : MonoBehaviour
{
    [SerializeField]
    private UICompositeToggle Toggle_RankOrder;
    [SerializeField]
    private UILabel Label_RankOrder;
    [SerializeField]
    private UILabel Label_Name;
    [SerializeField]
    private UILabel Label_Value;

    public void ApplyParam(APIResponseCommonRankingPersonalItem _item)
    {
        if (Toggle_RankOrder)
        {
            // Orders up to 3 are used directly as the toggle index, and anything higher selects
            // index 0, e.g. order 5 gives index 0.
            Toggle_RankOrder.indexValue = (_item.rankingOrder <= 3) ? _item.rankingOrder : 0;
        }
    }
}
