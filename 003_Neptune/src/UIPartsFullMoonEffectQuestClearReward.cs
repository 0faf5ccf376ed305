/*
 * Boot fills the stage label, reward texture and reward name, stores the callback, and only then
 * starts the animation sequence. GetAnimationTime tells the caller how long to wait.
 * OnFinishAnimation hands control back through the stored callback.
 */
using UnityEngine;
using TMPro;
using System;

public class UIPartsFullMoonEffectQuestClearReward : MonoBehaviour {
    [SerializeField]
    private UILabel stageLabel;
    [SerializeField]
    private UITexture rewardTexture;
    [SerializeField]
    private TextMeshPro rewardLabel;
    [SerializeField]
    private AnimationTransformController controller;
    [SerializeField]
    private AnimationTransform lastAnimationTransform;

    private Action callback;

    public void Boot(string stage, Material rewardMaterial, string rewardName, Action callback)
    {
        stageLabel.text = stage;
        rewardTexture.material = rewardMaterial;
        rewardLabel.text = rewardName;
        this.callback = callback;

        controller.AnimationSequence();
    }

    public float GetAnimationTime()
    {
        AnimationTransformData data = lastAnimationTransform.data;
        // The result is the last transform's delay plus its duration. For example, delay 1.2 and
        // time 0.8 give 2.0 seconds.
        return data.dalay + data.time;
    }

    void OnFinishAnimation()
    {
        if (callback != null)
        {
            callback();
        }
    }
}
