/*
 * Sets the mission name text, then starts the animation sequence. GetAnimationTime lets the caller
 * wait for it through UIFullMoon.GetAnimationTime.
 */
using UnityEngine;
using TMPro;

public class UIPartsFullMoonEffectQuestStageOpen : MonoBehaviour {
    [SerializeField]
    private TextMeshPro missionLabel;
    [SerializeField]
    private AnimationTransformController controller;

    public void Boot(string missionName)
    {
        missionLabel.text = missionName;

        controller.AnimationSequence();
    }

    public float GetAnimationTime()
    {
        return UIFullMoon.GetAnimationTime(controller);
    }
}
