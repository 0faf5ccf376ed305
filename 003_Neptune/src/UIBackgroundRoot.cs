/*
 * Panel-backed UIBase with every lifecycle hook empty and an Init coroutine that ends at once, so
 * its behavior comes from UIBase alone.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIPanel))]
public class UIBackgroundRoot : UIBase
{
	protected override void OnAwake()
	{
	}

	protected override void OnStart()
	{
	}
	
	protected override void OnUpdate()
	{
	}
	
	protected override void OnLateUpdate()
	{
	}

	protected override void OnShow()
	{
	}

	protected override void OnShown ()
	{
	}
	
	protected override void OnHide()
	{
	}

	protected override void OnHidden()
	{
	}

	protected override void OnFocusIn() 
	{
	}

	protected override void OnFocusOut()
	{
	}

	protected override void OnReload()
	{
	}

	protected override IEnumerator Init()
	{
		yield break;
	}
}
