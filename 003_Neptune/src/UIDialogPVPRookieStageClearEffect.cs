/*
 * Plays a stage-clear effect that can only be dismissed after two seconds. Init disables the
 * collider and button tween, then loads the particle prefab and instantiates it as a child.
 * OnShown starts Timer, which turns both back on after two seconds. OnClick runs the callback from
 * Boot, if one was given, and then closes the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPRookieStageClearEffect : UIDialog
{
    // 生成
    protected override IEnumerator Init()
    {
        boxCollider.enabled = false;
        buttonTween.enabled = false;

        yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>(
            "Prefab/UI/Effect_PVPRookieStageClear",
            (x) =>
            {
                var obj = Instantiate(x);
                obj.name = "ptcl_StageClear";
                // Passing false keeps the prefab's local position, rotation and scale under this
                // dialog.
                obj.transform.SetParent(transform, false);
                particle = obj.GetComponent<ParticleActivation>();
                obj.SetActive(true);
            });
    }

    // 起動
    Action callback;
    public void Boot(Action callback)
    {
        this.callback = callback;
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, Timer());
    }

    ParticleActivation particle;

    private IEnumerator Timer()
    {
        yield return new WaitForSeconds(2.0f);

        boxCollider.enabled = true;
        buttonTween.enabled = true;
    }

    [SerializeField]
    BoxCollider boxCollider;

    [SerializeField]
    UIButtonTween buttonTween;

    // Button
    private void OnClick()
    {
        // Boot is optional; without it the click only closes the dialog.
        if (callback != null)
            callback.Invoke();

        OnClick_BackButton();
    }
}
