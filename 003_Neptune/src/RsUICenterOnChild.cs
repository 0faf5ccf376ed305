/*
 * Extends centering so that onCenterEventDelegate runs only when a different child becomes
 * centered, not when the same child is centered again.
 */
using UnityEngine;
using System.Collections.Generic;

public class RsUICenterOnChild : UICenterOnChild
{
	private GameObject oldCenterObject = null;
	[HideInInspector] public List<EventDelegate> onCenterEventDelegate = new List<EventDelegate> ();

	void Awake ()
	{
		onCenter += delegate(GameObject centerdObject) {
			if (oldCenterObject != centerdObject) {
				oldCenterObject = centerdObject;
				EventDelegate.Execute (onCenterEventDelegate);
			}
		};
	}
}
