/*
 * Relay screen that, once shown, removes any UIScreenMyStatus and requests a fresh one a frame
 * later, so My Status is rebuilt rather than reused; Init has nothing to do.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// マイステータス用遷移画面
/// </summary>
public class UIScreenGoStatus : UIScreen
{
	// Initializeコルーチンのラッパー関数メソッド
	protected override IEnumerator Init ()
	{
		yield break;
	}

	//-----------------------------------------------------------------------------
	/// <summary>
	/// ライフサイクル：表示が完了した時点で呼ばれるメソッド
	/// </summary>
	protected override void OnShown ()
	{
		// 基本処理
		base.OnShown ();

		//マイステータス画面を破棄して呼び直す
		RsUtil.StartCoroutineSafe(this, ChangeScreeen());
	}

	private IEnumerator ChangeScreeen()
	{
		RsGUIManager.RemoveScreen<UIScreenMyStatus>(false, true);

		// One frame passes between the removal and the new request.
		yield return null;

		//マイステータス画面を即呼ぶ
		RsGUIManager.ReqScreen<UIScreenMyStatus>("UIScreenMyStatus", true, false, false, null);
		yield return null;
	}

}
