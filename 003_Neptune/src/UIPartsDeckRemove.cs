/*
 * Only holds references to a deck remove button and its toggle, with no behavior of its own.
 */
using UnityEngine;

public class UIPartsDeckRemove : MonoBehaviour {

	public UICompositeToggle toggleRemoveButton;
	public UIButtonTween buttonRemove;
}
