/*
 * A UICanvasWidgetBase subclass that adds only a private list of UIWidgets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICanvasGuildTopMenu : UICanvasWidgetBase
{
	private List<UIWidget>	fadeOutTargetList;
}
