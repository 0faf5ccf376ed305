/*
 * An empty screen: Init ends at once and its update and start handlers do nothing.
 */
using System.Collections;
using UnityEngine;

public class UIScreenSmithEnhance : UIScreen
{
	public UIScreenSmithEnhance()
	{
	}

	protected override IEnumerator Init()
	{
		yield break;
	}

	protected override void OnUpdate()
	{
	}

	private void OnClick_Start()
	{
	}
}
