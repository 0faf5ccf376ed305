using UnityEngine;

/// <summary>
/// Card holds a number (default 1) and toggles for its face and mark. No input or logic is wired.
/// </summary>
public class UIPartsCard : MonoBehaviour {

	[SerializeField]
	private UILabel label_card_number; //カードの数字
	private int _cardnum = 1;
	public int cardNumber { 
		get{ 
			return _cardnum; 
		}  set{ 
			_cardnum = value; 
		}
	}

	[SerializeField]
	private UICompositeToggle toggle_cardReverse; //カードの裏表

	[SerializeField]
	private UICompositeToggle toggle_cardMark; //カードのマーク

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnClick_Card() {

	}
}
