using System.Collections;
using System.Collections.Generic;
using CounterBoard;
using DebugMode;
using UnityEngine;

public class UIScreenDownload : UIScreen
{
	[SerializeField]
	private UIBar bar;

	private bool isReqScreen;

	private int val;

	protected override IEnumerator Init()
	{
		val = 0;
		isReqScreen = true;
		yield break;
	}

	protected override void OnUpdate()
	{
		val++;
		// isReqScreen keeps this to one request even though val keeps rising on later updates.
		if (100 <= val)
		{
			if (isReqScreen)
			{
				ReqScreenSelectionTop();
			}
			isReqScreen = false;
		}
	}
}
