/*
 * Shows one slot of the museum's card collection by series number. CardId and SeriesId only store
 * values, while IsHave triggers the redraw, so IsHave must be set after the other two.
 */
using UnityEngine;

public class UIPartsPalaceMuseumArm : MonoBehaviour {

	[SerializeField]
	private UITexture Thumb;
	[SerializeField]
	private UILabel LabelNo;
	[SerializeField]
	private GameObject OffObj;

	private int _cardId = 0;
	public int CardId { set { _cardId = value; } }

	private int _seriesId = 0;
	public int SeriesId { set { _seriesId = value; } }

	private bool _isHave = false;
	public bool IsHave { set { _isHave = value; SetView(); } }

	/// <summary>
	/// Sets the view.
	/// </summary>
	private void SetView() {
		LabelNo.text = "No." + _seriesId;
		// An owned card loads its icon asynchronously. An unowned card shows the cover object,
		// hides the thumbnail and disables the collider so the slot cannot be tapped.
		if (_isHave) {
			OffObj.SetActive(false);
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(_cardId, Thumb, 
			   delegate(Texture2D x) {
					Thumb.mainTexture = x;		
			});
		}
		else {
			OffObj.SetActive(true);
			Thumb.gameObject.SetActive(false);
			GetComponent<BoxCollider>().enabled = false;
		}
	}

	void OnDestroy() {
		// Drops the texture reference when the slot is destroyed.
		if (Thumb != null) Thumb.mainTexture = null;
	}

	void OnClick_Parts() {
		// Clears the current user card before opening the detail dialog with only the card id.
		masterDataManager.smithWork.CurrentUserCardId = 0;
		UIDialogCardDetail dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", true, null, null);
		dialog.CardId = _cardId;
	}
}
