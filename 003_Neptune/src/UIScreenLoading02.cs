/*
 * Adds one to a bar with a maximum of 150 on each update, and once its rate reaches 1 it calls
 * ReqScreenSelectionMypage a single time, guarded by isReqScreen.
 */
using System.Collections;
using UnityEngine;

public class UIScreenLoading02 : UIScreen
{
	[SerializeField]
	private UIBar bar;

	private bool isReqScreen;

	protected override IEnumerator Init()
	{
		bar.ValueMax = 150f;
		bar.Value = 0f;
		isReqScreen = true;
		yield break;
	}

	protected override void OnUpdate()
	{
		bar.Value++;
		if (1f <= bar.ValueRate)
		{
			if (isReqScreen)
			{
				ReqScreenSelectionMypage();
			}
			isReqScreen = false;
		}
	}
}
