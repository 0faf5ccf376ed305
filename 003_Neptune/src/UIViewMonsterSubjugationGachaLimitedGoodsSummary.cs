/*
 * Holds scene references for one limited-goods entry: asset and card summaries, a remaining-count
 * label and the object that shows card details.
 */
using UnityEngine;


public class UIViewMonsterSubjugationGachaLimitedGoodsSummary : MonoBehaviour
{
    [SerializeField] public UIViewAssetSummary viewAssetSummary;
    [SerializeField] public UIViewCardSummary viewCardSummary;

    [SerializeField] public UILabel labelRemainingNum;

    [SerializeField] public GameObject objCardParam;//カード表示切り替え
}
