/*
 * Creates the UIHeaderTitle prefab under the parent's game object and sets its TextMeshPro text to
 * the given value.
 */
using UnityEngine;

public class UIHeaderTitle : MonoBehaviour
{
	private const string label = "{0}";

	// ================================================================================
	public UILabel labelTitleString;
	public TMPro.TextMeshPro textMeshPro;

	public static UIHeaderTitle CreateTitle(Component _parent, string _value)
	{
		UIHeaderTitle newTitle = RsGUIManager.CreateUI<UIHeaderTitle>("UIHeaderTitle", _parent.gameObject);
		newTitle.textMeshPro.text = _value;
		return newTitle;
	}
}
