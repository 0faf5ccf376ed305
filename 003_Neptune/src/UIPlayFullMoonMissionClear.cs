/*
 * Plays the full-screen transitions after a quest is cleared, behind a black mask. Play does
 * nothing once the extra stage is active. Play and PlayAsOpenExtra record the mode and prepare the
 * reward name, texture and mission names, then start PlayCoroutine. PlayCoroutine opens the mask,
 * runs the sequence for the mode and closes the mask. The extra sequence fades to full black,
 * shows the extra-stage opening effect, requests the full-moon quest screen and removes the
 * effect. The other sequences create an effect prefab, wait its reported animation time and
 * destroy it; the clear-reward one also waits for the effect's finish callback while controlling
 * the barrier button.
 */
using UnityEngine;
using System.Collections;

public class UIPlayFullMoonMissionClear : MonoBehaviour {
    enum MODE
    {
        NORMAL,
        EXTRA,
    }

    [SerializeField]
    private bool isDebugBoot = false;
    [SerializeField]
    private bool isDebugBootExtra = false;
    [SerializeField]
    private UIScreenFullMoonQuest fullmoonScreen;
    [SerializeField]
    private UIPlayBlackMask blackMask;
    [SerializeField]
    private UIButtonTween barrierButton;

    private bool isFinishClearAnimation = false;
    private GameObject clearAnimationObject;

    private string missionName;
    private string nextMissionName;
    private int nextMissionId;

    private Material rewardMaterial;
    private string rewardName;

    /// <summary>
    /// Set by Play or PlayAsOpenExtra before the coroutine starts, and read by PlayCoroutine to
    /// pick the sequence.
    /// </summary>
    private MODE mode;

    private void Update()
    {
        // Inspector switches for testing. Each one triggers a single play with fixed quest ids and
        // then resets itself.
        if (isDebugBoot)
        {
            Play(1, 2);
            isDebugBoot = false;
        }

        if (isDebugBootExtra)
        {
            PlayAsOpenExtra(1);
            isDebugBootExtra = false;
        }
    }

    //報酬のセットアップを行う
    void SetupClearQuestReward(int clearQuestId)
    {
        ExtendRewardData worldStageReward = UISupporter.GetWorldStageClearReward(clearQuestId);
        //要素追加
        if (worldStageReward != null)
        {
            rewardName = AssetSupport.GetAssetNameAndNum(worldStageReward.AssetCategoryId, worldStageReward.AssetValue, worldStageReward.AssetNum);

            // The texture arrives later through this callback. PlayClearReward polls
            // rewardMaterial until it is set.
            AssetSupport.LoadAsync(null, worldStageReward.AssetCategoryId, worldStageReward.AssetValue, null, null, (x) =>
            {
                rewardMaterial = x;
            });
        }
        else
        {
            // With no reward the method stops here, so missionName keeps whatever value it held
            // before.
            return;
        }
        

        //クリアしたミッション名もこのタイミングでセット
        missionName = UIFullMoon.GetQuestName(clearQuestId);
    }

    public void Play(int clearQuestId, int nextQuestId, bool isUpdate = false)
    {
        // Once the extra stage is open, a normal clear plays nothing.
        if (UIFullMoon.IsExtraStage())
        {
            return;
        }
        
        mode = MODE.NORMAL;

        SetupClearQuestReward(clearQuestId);

        nextMissionName = UIFullMoon.GetQuestName(nextQuestId);

        // The names and reward must be set up before this line, because the coroutine reads them.
        RsUtil.StartCoroutineSafe(this, PlayCoroutine(isUpdate));
    }

    public void PlayAsOpenExtra(int clearQuestId)
    {
        mode = MODE.EXTRA;

        SetupClearQuestReward(clearQuestId);

        RsUtil.StartCoroutineSafe(this, PlayCoroutine(false));
    }

    IEnumerator PlayCoroutine(bool isUpdate)
    {
        blackMask.Open(true);

        switch (mode)
        {
            case MODE.NORMAL:
                
                break;
            case MODE.EXTRA:
                // Yielding the started coroutine means the mask closes only after the extra
                // sequence has finished.
                yield return RsUtil.StartCoroutineSafe(this, PlayModeExtra());
                break;
        }

        blackMask.Close();
    }

    IEnumerator PlayModeNormal(bool isUpdate)
    {
        //ミッションの開放告知
        yield return RsUtil.StartCoroutineSafe(this, PlayMissionOpen());

        // A short 0.2 second gap between the mission announcement and the screen animation.
        yield return new WaitForSeconds(0.2f);

        if (isUpdate)
        {
            
        }

        if (fullmoonScreen)
        {
            fullmoonScreen.AnimController.AnimationSequence();
            // Waits the screen's own reported animation time after starting its sequence.
            yield return new WaitForSeconds(fullmoonScreen.AnimController.Time);
        }
    }
    
    IEnumerator PlayClearReward()
    {
        yield return RsUtil.StartCoroutineSafe(this, blackMask.PlayFadeInOverlay(1f));

        isFinishClearAnimation = false;
        // The barrier stays disabled until the timed animation ends. It is then enabled while
        // waiting for the finish callback, and disabled again afterwards.
        barrierButton.enabled = false;//中断不可

        // Waits frame by frame for the asynchronous load started in SetupClearQuestReward.
        while (rewardMaterial == null)//テクスチャがない場合は出さない
        {
            yield return null;
        }

        //報酬の画面を出してフェードインを行い、出現させる
        UIPartsFullMoonEffectQuestClearReward effectObject = RsGUIManager.CreateUI<UIPartsFullMoonEffectQuestClearReward>("FullMoon/UIPartsFullMoonEffectQuestClearReward", gameObject);
        // OnFinishClearAnimation is passed as the callback. It sets the flag that the loop below
        // waits on.
        effectObject.Boot(missionName, rewardMaterial, rewardName, OnFinishClearAnimation);
        clearAnimationObject = effectObject.gameObject;
        //--アニメーションを見せる演出が終わったら背景を消して通常スクリーンに戻す
        
        //アニメーション終了待機
        yield return new WaitForSeconds(effectObject.GetAnimationTime());

        barrierButton.enabled = true;//中断可能

        while (!isFinishClearAnimation)
        {
            yield return null;
        }
        //終わったら削除
        Destroy(clearAnimationObject);
        clearAnimationObject = null;

        barrierButton.enabled = false;//中断不可
    }

    IEnumerator PlayMissionOpen()
    {
        UIPartsFullMoonEffectQuestStageOpen effectObject = RsGUIManager.CreateUI<UIPartsFullMoonEffectQuestStageOpen>("FullMoon/UIPartsFullMoonEffectQuestStageOpen", gameObject);
        if (effectObject == null)
        {
            LogHelper.LogError("illigal no ui");
        }

        // Shows the next mission's name, which Play looks up before starting the coroutine.
        effectObject.Boot(nextMissionName);
        //アニメーション終了待機
        yield return new WaitForSeconds(effectObject.GetAnimationTime());
        
        //--アニメーションを見せる演出が終わったら背景を消して通常スクリーンに戻す
        Destroy(effectObject.gameObject);

        //全体をフェードアウトさせる
        yield return RsUtil.StartCoroutineSafe(this, blackMask.PlayFadeOut(0.5f));
    }

    IEnumerator PlayModeExtra()
    {
        //溜め演出
        yield return RsUtil.StartCoroutineSafe(this, blackMask.PlayFadeInFull());

        //出現演出
        UIPartsFullMoonEffectExtraStageOpen effectObject = RsGUIManager.CreateUI<UIPartsFullMoonEffectExtraStageOpen>("FullMoon/UIPartsFullMoonEffectExtraStageOpen", gameObject);
        if (effectObject == null)
        {
            LogHelper.LogError("illigal no ui");
        }
        //アニメーション終了待機
        yield return new WaitForSeconds(effectObject.GetAnimationTime());

        // The quest screen is requested while the effect is still showing. The effect is destroyed
        // 1.5 seconds later.
        RsGUIManager.ReqScreen<UIScreenFullMoonQuest>("Fullmoon/UIScreenFullMoonQuest");

        //暗い演出が終わったら、返す
        yield return new WaitForSeconds(1.5f);
        
        //--アニメーションを見せる演出が終わったら背景を消して通常スクリーンに戻す
        Destroy(effectObject.gameObject);
    }

    void OnFinishClearAnimation()
    {
        isFinishClearAnimation = true;
    }
}
