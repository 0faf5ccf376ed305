/*
 * Cycles through objects: one is shown for blinkShowTime, then none for blinkDisapperTime, then
 * the next, wrapping around. Timing uses RealTime.time. Each call deactivates every object, then
 * alternates between showing one and starting a gap.
 */
using System.Collections.Generic;
using UnityEngine;
using Chopin;
using UnityEngine.UI;

public class UIBlinkController : MonoBehaviour
{
	[SerializeField]
	private List<GameObject> gameObjectList;
	[SerializeField]
	private float blinkShowTime = 1.2f;
	[SerializeField]
	private float blinkDisapperTime = 0.4f;
	private float nextBlink;
	private int blinkIndex;
	private bool isShow;

	void Start()
	{
		isShow = true;
		Blink(0);
	}

	void Update()
	{
		if(nextBlink < RealTime.time)
		{
			// A gap call does not store the index, so the next show still advances by one from the
			// last object shown.
			var index = (blinkIndex + 1) % gameObjectList.Count;
			Blink(index);
		}
	}

	private void Blink(int index)
	{
		foreach(var o in gameObjectList)  {
			o.SetActive(false);
		}
		if(isShow){
			nextBlink = RealTime.time + blinkShowTime;
			blinkIndex = index;
			gameObjectList[blinkIndex].SetActive(true);
		}else{
			nextBlink = RealTime.time + blinkDisapperTime;
		}
		isShow = !isShow;
	}
}
