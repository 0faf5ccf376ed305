/*
 * Base for UI parts that logs selection changes and holds a callback target; the generic form adds
 * a typed CreateUI factory through RsGUIManager.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
[RequireComponent(typeof(BoxCollider))]
public abstract class UIParts<T> : UIParts where T : Component {
	public static T CreateUI(string id) {
		var _go = RsGUIManager.CreateUI<T>(id);
		return _go;
	}
}

public abstract class UIParts: MonoBehaviour
{
	protected virtual void OnSelect(bool isSelected) {
		LogHelper.Log("OnSelect " + isSelected);
	}

	public GameObject callbackTraget;
}
