/*
 * Cross-fades a list of UIWidgets in a loop. Each widget stays fully visible for DisplayTime
 * seconds, then fades over SwitchTime into the next one, wrapping to the first. Lists of fewer
 * than two widgets are left untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Chopin;
using UnityEngine.UI;

public class UIAlphaSwitch : MonoBehaviour
{
	[SerializeField]
	private List<UIWidget> WidgetList;
	private int currentIndex;
	private float timerCount;
	[SerializeField]
	private float DisplayTime = 2f;
	[SerializeField]
	private float SwitchTime = 0.2f;

	// Use this for initialization
	protected void Start()
	{
		currentIndex = 0;
		timerCount = 0f;
		if(WidgetList != null && WidgetList.Count > 1){
			for(var i=0; i<WidgetList.Count; i++){
				if(i == 0){
					WidgetList[i].alpha = 1f;
				}else{
					// Hidden widgets are held at 1/255 alpha. The switch sets the outgoing widget
					// back to that value.
					WidgetList[i].alpha = 1f/255f;
				}
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(WidgetList == null){
			return;
		}
		if(WidgetList.Count <=1){
			return;
		}
		timerCount += Time.deltaTime;
		var tmpcurrentIndex = currentIndex;
		var nextindex = (currentIndex + 1) % WidgetList.Count;
		// With the defaults 2 and 0.2, at t=2.1 both widgets are at alpha 0.5. Once t reaches 2.2,
		// the next widget snaps to full, becomes current and the timer restarts.
		if(timerCount >= DisplayTime + SwitchTime){
			WidgetList[tmpcurrentIndex].alpha = 1f /255f;
			WidgetList[nextindex].alpha = 1f;
			currentIndex = nextindex;
			timerCount = 0f;
		}
		else if(timerCount > DisplayTime){
			WidgetList[tmpcurrentIndex].alpha = 1f - ((timerCount - DisplayTime) / SwitchTime);
			WidgetList[nextindex].alpha = 0f + ((timerCount - DisplayTime) / SwitchTime);
		}
	}
}
