/*
 * Shows a card summary and its attribute name in brackets for a deck skill list entry.
 */
using UnityEngine;

public class UIPartsDeckSkillListContent : MonoBehaviour
{
    [SerializeField]
    private UIViewCardSummary viewCardSummary;
    [SerializeField]
    private UILabel labelAttribute;

    public void SetCardId(int CardId)
    {
        this.viewCardSummary.UserCardId = CardId;

        // The attribute is read after UserCardId is set, so it reflects the new card.
        this.labelAttribute.text = "【" + this.viewCardSummary.GetAttributeName() + "】";
    }
}
