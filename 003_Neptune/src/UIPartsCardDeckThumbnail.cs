/*
 * Card thumbnail for the deck screen: UserCardId reads and writes straight through to the embedded
 * summary view, which holds the value, while DeckCardNo keeps the card's slot number here and
 * mirrors it on the corner label.
 */
using UnityEngine;

public class UIPartsCardDeckThumbnail : MonoBehaviour {

    [SerializeField]
	public UIViewCardSummary viewCardSummary;
    [SerializeField]
	private UILabel labelCardDeckNo;            //  デッキの位置表記ラベル

    private int deckCardNo;

    /*
     * 表示するカードのID
     */
    public int UserCardId {
        get {
            return viewCardSummary.UserCardId;
        }
        set {
            viewCardSummary.UserCardId = value;
        }
    }

    /*
     * 左上の現在カードデッキに何番目に登録されているか
     */
    public int DeckCardNo {
        get {
            return deckCardNo;
        }
        set {
            deckCardNo = value;
            if (labelCardDeckNo) {
                // A negative value such as -1 hides the label and clears its text; zero and above
                // is shown as plain digits, so 0 shows "0".
                if(0 > value) {
                    labelCardDeckNo.gameObject.SetActive(false);    
                    labelCardDeckNo.text = string.Empty;
                }
                else {
                    labelCardDeckNo.gameObject.SetActive(true);    
                    labelCardDeckNo.text = string.Format("{0}", value);
                } 
            }
        }
    }
}
