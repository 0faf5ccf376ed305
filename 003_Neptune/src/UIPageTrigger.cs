/*
 * Holds four EventDelegate lists for page changes and for icon clicks, presses and long presses;
 * this component never executes them itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPageTrigger : MonoBehaviour {
	public List<EventDelegate> onPageChange = new List<EventDelegate> ();
	public List<EventDelegate> onIconClick = new List<EventDelegate> ();
	public List<EventDelegate> onIconPress = new List<EventDelegate> ();
	public List<EventDelegate> onIconLongPress = new List<EventDelegate> ();


}
