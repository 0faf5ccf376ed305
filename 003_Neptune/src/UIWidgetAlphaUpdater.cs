/*
 * Sets the alpha of the UIWidget on the same GameObject, caching the lookup on first use and doing
 * nothing if there is no widget.
 */
using UnityEngine;

public class UIWidgetAlphaUpdater : MonoBehaviour
{
	private UIWidget _widget;
	private UIWidget Widget
	{
		get { return _widget ? _widget : (_widget = GetComponent<UIWidget>()); }
	}
	
	public void UpdateWidgetAlpha(float alpha)
	{
		if (Widget)
			Widget.alpha = alpha;
	}
}
