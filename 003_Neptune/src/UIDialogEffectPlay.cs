/*
 * Plays a reward effect: when shown, it loads an effect prefab asynchronously and attaches it as a
 * child. A tap runs the callback passed to Boot, then closes the dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// 報酬取得エフェクト用ダイアログ
/// </summary>
public class UIDialogEffectPlay : UIDialog {
	private ParticleActivation particle = null;

	private System.Action callback = null;

	protected override IEnumerator Init() {
		yield break;
	}

    /// <summary>
    /// 開始時の呼出
    /// </summary>
    /// <param name="callback">演出終了通知</param>
    public void Boot(System.Action callback) {
        this.callback = callback;
    }

	protected override void OnShown() {
		base.OnShown();
		RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/UI/Effect_PVPUpperStageRelese", (GameObject x) => {
			GameObject obj = GameObject.Instantiate(x);
			obj.name = "effect";
			// The false argument keeps the prefab's local transform relative to this dialog.
			obj.transform.SetParent(transform, false);
            particle = obj.GetComponent<ParticleActivation>();
            obj.SetActive(true);
        });
	}

    /// <summary>
    /// Notifies the caller before closing, and only if Boot supplied a callback.
    /// </summary>
    private void OnClick() {
        if (this.callback != null) {
            this.callback();
        }

        base.OnClick_BackButton();
    }
}
