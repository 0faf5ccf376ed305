/*
 * Fans Show and Hide out to every UIFace found on this object and its children, including inactive
 * ones, and passes the animation flag through to ReqShow or ReqHide. Hide also logs each face
 * before requesting it. Every UIBase lifecycle hook is empty, and Init finishes immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIFaceRoot : UIBase
{
	public void Show(bool _anim = false)
	{
		// Passing true includes inactive children, which matters because UIFace deactivates its
		// GameObject in OnHidden; without it, hidden faces could never be shown again.
		var faces = GetComponentsInChildren<UIFace>(true);
		foreach(var face in faces)
		{
            if (this != face)
            {
                face.ReqShow(_anim);
            }
		}
	}
	public void Hide(bool _anim = false)
	{
		var faces = GetComponentsInChildren<UIFace>(true);
		foreach(var face in faces)
		{
            LogHelper.Log("## UIFace.Hide " + gameObject.GetInstanceID() + ", " + face.gameObject + ", " + face.GetInstanceID() + ", " + gameObject.GetInstanceID() + ", " + (this == face));
            if (this != face)
            {
                face.ReqHide(_anim);
            }
		}
	}
	protected override void OnAwake(){} 	protected override void OnStart(){} 	protected override void OnUpdate() { }
	protected override void OnLateUpdate() { } 	protected override void OnShow() { } 	protected override void OnShown() { }
	protected override void OnHide() { } 	protected override void OnHidden() { } 	protected override void OnFocusIn() { } 	protected override void OnFocusOut() { }
	protected override void OnReload() { }

	protected override IEnumerator Init()
	{
		yield break;
	}
}
