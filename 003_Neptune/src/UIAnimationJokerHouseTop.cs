/*
 * Drives two staged sequences for a panel of room cards with a joker avatar, scheduling each step
 * with AMInvoke delays and AMTween reflection-based property and method calls. The top-page path
 * is InitializeAnimation, then SetRoomStatus, then StartTopPageAnimation, which fires title, card
 * flash, optional card rotation and joker steps at the public Delay_ offsets. The clear path is
 * InitializeClearAnimation, then SetRoomStatus, then StartRoomClearAnimation, which marks one room
 * cleared and, once every room is cleared, runs the slash and reward sequence. Both paths share
 * m_Callback, which ExecuteCallback reads when its timer fires, and m_IsRoomCleardList, which
 * SetRoomStatus stores and the clear path writes to.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIAnimationJokerHouseTop : AnimatorBase
{
    [SerializeField]
    private GameObject IconEmblem;
    [SerializeField]
    private GameObject IconEmblemFx;
    [SerializeField]
    private UITexture TextureCard;
    [SerializeField]
    private GameObject TextureCardRotate;
    [SerializeField]
    private GameObject AvatarJoker;
    [SerializeField]
    private GameObject AvatarJokerEffect;

    /// <summary>
    /// Indexed in step with EffectCardList: entry i of each list belongs to the same room, and the
    /// loops below run to EffectCardList.Count.
    /// </summary>
    [SerializeField]
    private List<UICompositeToggle> RoomCardList;
    [SerializeField]
    private List<UILabel> RoomLabelList;
    [SerializeField]
    private List<ParticleActivation> EffectCardList;
    [SerializeField]
    private GameObject JokerSlash;
    [SerializeField]
    private GameObject RewardResult;
    [SerializeField]
    private UITexture BlackFade;
    [SerializeField]
    private UITexture ItemImage;
    [SerializeField]
    private UILabel ItemName;

    [SerializeField]
    private UIWidget RoomCardListWidget;

    // Debug Functions.
    [SerializeField]
    int m_Debug_ItemId = 100;
    [SerializeField]
    string m_Debug_ItemName = "あいうえお";
    [SerializeField]
    int m_Debug_ClearedRoomId = 3;
    /// <summary>
    /// Holds the same list object passed to SetRoomStatus, so CheckIsCompleted writes its cleared
    /// flags into the caller's list as well.
    /// </summary>
    [SerializeField]
    List<bool> m_IsRoomCleardList;

    /// <summary>
    /// Set to 0.5 when the top-page sequence starts, then overwritten with the last card flash
    /// delay once StartCardFlashEffectAnimation runs.
    /// </summary>
    float m_TotalTime = 0;
    /// <summary>
    /// Pending completion action. InitializeAnimationCommon clears it, so an initializer must run
    /// before the Start call that supplies a callback.
    /// </summary>
    System.Action m_Callback;

    [HideInInspector]
    public bool isAllClear = false;

    // 追加アニメーション用、他のサイドバー同様に非表示の設定の時も表示するために別途作成
    [SerializeField]
    private UIPanel sideMenu;
    /// <summary>
    /// Hidden from the inspector, so code must assign it before StartJokerSlashAnimation reads its
    /// UIPanel.
    /// </summary>
    [HideInInspector]
    public UIPartsPocoSystem poco;

    /// <summary>
    /// Offsets in seconds from the StartTopPageAnimation call. With the defaults the steps fire at
    /// 0.2, 0.8, 1.8 and 2.4 s.
    /// </summary>
    public float Delay_StartTitleEnterAnimation = 0.2f;
    public float Delay_StartCardFlashEffectAnimation = 0.8f;
    public float Delay_StartCardRotateAnimation = 1.8f;
    public float Delay_StartJokerAppearAnimation = 2.4f;

    // &&& Start And End &&&
    public void Start()
    {
        InitializeAnimation();
    }

    // &&& Public Functions &&&

    // Initialize All Animation.
    void InitializeAnimation()
    {
        InitializeAnimationCommon();

        // Overrides the common reset: the top-page sequence starts with the emblem hidden and the
        // card at alpha 0. StartTitleEnterAnimation later reactivates the emblem.
        IconEmblem.SetActive(false);
        TextureCard.alpha = 0f;
    }

    // Common Animation Initialize.
    void InitializeAnimationCommon()
    {
        m_Callback = null;
        IconEmblemFx.GetComponent<ParticleActivation>().PlayOneShot(false);
        TextureCard.alpha = 1f;
        TextureCardRotate.SetActive(false);
        AvatarJoker.SetActive(false);
        JokerSlash.SetActive(false);

        // Each card effect gets the false call, the same one used for the emblem effect above. The
        // sequences later start them with true.
        for (int i = 0; i < EffectCardList.Count; i++)
        {
            EffectCardList[i].PlayOneShot(false);
        }

        BlackFade.alpha = 0f;
        RewardResult.SetActive(false);
    }

    // Set Room Clear Status.
    public void SetRoomStatus(List<bool> isRoomCleardList)
    {
        // All Room Status.
        bool isOn = true;

        m_IsRoomCleardList = isRoomCleardList;

        // Runs to EffectCardList.Count, so RoomCardList and isRoomCleardList need at least that
        // many entries. Toggle i is set on exactly when room i is cleared.
        for (int i = 0; i < EffectCardList.Count; i++)
        {
            RoomCardList[i].SetBooleanValue(isRoomCleardList[i] == isOn);
        }
    }

    // Start Top Page Animation.
    public void StartTopPageAnimation(Action callback = null)
    {
        // Title Enter Animation.
        AMInvoke(StartTitleEnterAnimation, Delay_StartTitleEnterAnimation);
        m_TotalTime = 0.5f;

        // Start Card Flash Effect Animation.
        AMInvoke(StartCardFlashEffectAnimation, Delay_StartCardFlashEffectAnimation);

        // Start Card Rotate Animation.
        // 全クリしていた場合は非表示
        if (!isAllClear)
        {
            AMInvoke(StartCardRotateAnimation, Delay_StartCardRotateAnimation);
        }

        // Start Joker Appear Animation.
        AMInvoke(StartJokerAppearAnimationWithSE, Delay_StartJokerAppearAnimation);

        // The callback runs 1 s after the call, so with the default delays it fires before the
        // card rotation (1.8 s) and the joker (2.4 s). If callback is null, m_Callback keeps its
        // previous value and nothing is scheduled.
        if (callback != null)
        {
            m_Callback = callback;

            float effectDeleay = 1f;
            AMInvoke(ExecuteCallback, effectDeleay);
        }
    }

    void StartCardFlashEffectAnimation()
    {
        // Delays are relative to this call, and each active room card adds 0.1 s. With three
        // active cards, the flashes and shine SEs fire at 0.6, 0.7 and 0.8 s, i.e. 1.4 to 1.6 s
        // into the sequence with the default offset.
        float delay = 0.5f;

        // Inactive room cards are skipped and do not advance the delay, so the stagger counts only
        // the rooms shown.
        for (int i = 0; i < EffectCardList.Count; i++)
        {
            // Room Nothing.
            if (RoomCardList[i].gameObject.activeSelf == false) continue;

            delay += 0.1f;
            // AMTween.InvokeMethod needs a MethodInfo, so PlayOneShot is looked up on the
            // component's runtime type and called with true after the delay.
            Component particleActivation = EffectCardList[i].GetComponent(typeof(ParticleActivation));
            MethodInfo methodInfoPlayOneShot = particleActivation.GetType().GetMethod("PlayOneShot");
            AMTween.InvokeMethod(particleActivation, AMTween.Hash("delay", delay, "methodinfo", methodInfoPlayOneShot, "parameters", new object[] {
                true, }));

            // PLAY SE.
            AMInvoke(PlaySePanelShine, delay);
        }

        m_TotalTime = delay;
    }

    [ContextMenu("Debug Start Top Page Animation")]
    void DebugStartTopPageAnimation()
    {
        for (int i = 0; i < EffectCardList.Count; i++)
        {
            // Pads m_IsRoomCleardList with false until it has as many entries as EffectCardList,
            // so SetRoomStatus can index it. A list that is already long enough is left untouched.
            if (EffectCardList.Count <= m_IsRoomCleardList.Count) break;

            bool isRoomCleared = false;
            m_IsRoomCleardList.Add(isRoomCleared);
        }

        InitializeAnimation();
        SetRoomStatus(m_IsRoomCleardList);
        StartTopPageAnimation();
    }

    // Start Title Enter Animation.
    void StartTitleEnterAnimation()
    {
        // Reactivated here because InitializeAnimation hid it. The emblem effect fires 0.3 s after
        // this step.
        IconEmblem.SetActive(true);
        IconEmblem.GetComponent<AnimationTransformController>().AnimationSequence();
        PlaySeTitleIn();

        Component particleActivation = IconEmblemFx.GetComponent(typeof(ParticleActivation));
        MethodInfo methodInfoPlayOneShot = particleActivation.GetType().GetMethod("PlayOneShot");
        AMTween.InvokeMethod(particleActivation, AMTween.Hash("delay", 0.3f, "methodinfo", methodInfoPlayOneShot, "parameters", new object[] {
            true, }));
    }

    // Start Card Rotate Animation.
    void StartCardRotateAnimation()
    {
        TextureCardRotate.SetActive(true);
    }

    // Start Joker Appear Animation With SE.
    void StartJokerAppearAnimationWithSE()
    {
        AvatarJokerEffect.SetActive(true);
        AvatarJoker.SetActive(true);
        PlaySeJokerAppear();
        AvatarJoker.GetComponent<AnimationTransformController>().AnimationSequence();
    }

    // Start Joker Appear Animation Without SE.
    void StartJokerAppearAnimationWithoutSE()
    {
        // Shows the avatar at once, with its effect object off and no SE or transform sequence.
        // InitializeClearAnimation uses this so the avatar is already visible when a room clear
        // plays.
        AvatarJoker.SetActive(true);
        AvatarJokerEffect.SetActive(false);
    }

    // &&& Clear Animation Functions &&&

    // Initialize Clear Animation.
    public void InitializeClearAnimation(int itemId = 0, masterDataManager.eAssetCategory category = masterDataManager.eAssetCategory.NONE, string itemName = "", bool isComp = false)
    {
        // Resets shared state, which also clears m_Callback, then shows the emblem and the card
        // fully.
        InitializeAnimationCommon();

        IconEmblem.SetActive(true);
        TextureCard.alpha = 1f;

        // The avatar is shown only when isComp is false. With isComp true it stays hidden from the
        // common reset.
        if (isComp == false)
        {
            StartJokerAppearAnimationWithoutSE();
        }

        // Set Item Texture.
        AssetSupport.LoadImageAsync(ItemImage, category, itemId);

        // Set Item Name.
        ItemName.text = itemName;
    }

    // Start Room Clear Animation.
    public void StartRoomClearAnimation(int clearedRoomId, Action callback = null)
    {
        // A null callback leaves m_Callback as it was, which is null after
        // InitializeClearAnimation.
        if (callback != null)
        {
            m_Callback = callback;
        }

        // Without a completion, the branch below schedules the callback once at 1.15 s.
        StartClearEffectAnimation(clearedRoomId);
        float effectDeleay = 1.15f;

        // CheckIsCompleted also writes clearedRoomId into the shared list, so this call both
        // records the clear and tests for completion. On completion the comp sequence starts at 2
        // s and schedules the callback itself.
        if (CheckIsCompleted(clearedRoomId))
        {
            AMInvoke(StartRoomCompAnimation, 2f);
        }
        else if (callback != null)
        {
            AMInvoke(ExecuteCallback, effectDeleay);
        }
    }

    // Check Is All Cleared.
    bool CheckIsCompleted(int clearedRoomId)
    {
        // The room is marked first, so the room being cleared counts toward completion. For
        // example, [true, false, true] with clearedRoomId 1 becomes all true and returns true. The
        // loop never stops early, so it logs every uncleared index.
        m_IsRoomCleardList[clearedRoomId] = true;

        bool isCompleted = true;

        for (int i = 0; i < m_IsRoomCleardList.Count; i++)
        {
            if (m_IsRoomCleardList[i] == false)
            {
                LogHelper.Log(">@>@>@>@> CheckIsCompleted - false - i : " + i);
                isCompleted = false;
            }
        }

        return isCompleted;
    }

    [ContextMenu("Debug Clear Animation")]
    void DebugClearAnimation()
    {
        InitializeClearAnimation(m_Debug_ItemId, masterDataManager.eAssetCategory.NONE, m_Debug_ItemName, true);
        SetRoomStatus(m_IsRoomCleardList);
        StartRoomClearAnimation(m_Debug_ClearedRoomId);
    }

    // Start Clear Effect Animation.
    void StartClearEffectAnimation(int clearedRoomId)
    {
        // The loop runs once with i = 0, so the cleared room's effect and the panel-light SE fire
        // 1 s after this call. clearedRoomId must be a valid index into EffectCardList.
        for (int i = 0; i < 1; i++)
        {
            float delay = (i * 0.4f) + 1f;
            Component particleActivation = EffectCardList[clearedRoomId];
            MethodInfo methodInfoPlayOneShot = particleActivation.GetType().GetMethod("PlayOneShot");
            AMTween.InvokeMethod(particleActivation, AMTween.Hash("delay", delay, "methodinfo", methodInfoPlayOneShot, "parameters", new object[] {
                true, }));

            // PLAY SE.
            AMInvoke(PlaySePanelLight, delay);
        }
    }

    // Start Room Comp Animation.
    void StartRoomCompAnimation()
    {
        // Times below are relative to this step, which starts 2 s after StartRoomClearAnimation.
        // The area fade starts at 0 s and the slash at 1 s, and the slash step shows the result
        // 2.6 s after it begins, i.e. at 3.6 s here.
        AvatarJoker.SetActive(false);

        // The callback runs once, at 4 s, after the slash sequence.
        AMInvoke(AreaBtnAlphaAnimation, 0f);
        AMInvoke(StartJokerSlashAnimation, 1f);

        if (m_Callback != null)
        {
            float effectDeleay = 4f;
            AMInvoke(ExecuteCallback, effectDeleay);
        }
    }

    // エリアボタンの共通Widgetにアルファアニメーションをかける
    void AreaBtnAlphaAnimation()
    {
        // The duration reuses endAlpha, so the fade lasts 1 s. The tween itself takes the room
        // card widget's alpha from 1 to 0.
        float endAlpha = 1f;

        float delay = 0f;
        float time = endAlpha;

        // AMTween.PropertyTo takes a PropertyInfo, so alpha is found by name on the component's
        // runtime type. Every tween in this class uses this pattern.
        Component component = RoomCardListWidget.GetComponent(typeof(UIWidget));
        PropertyInfo propertyInfo = component.GetType().GetProperty("alpha");
        AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", 1, "to", 0, "easetype", "Linear"));
    }

    // Start Joker Slash Animation.
    void StartJokerSlashAnimation()
    {
        JokerSlash.SetActive(true);

        // Offsets from this step: SEs at 0, 0.8 and 1.2 s. The card alpha jumps to 0 at 1.3 s
        // because the tween time is 0. The black fade and both side panels change over 2.0 to 2.4
        // s, and the result shows at 2.6 s.
        AMInvoke(PlaySeJokerAppearComp, 0f);
        AMInvoke(PlaySeJokerJump, 0.8f);
        AMInvoke(PlaySeSlashCard, 1.2f);

        float delay = 1.3f;
        float time = 0f;
        Component component = TextureCard.GetComponent(typeof(UITexture));
        PropertyInfo propertyInfo = component.GetType().GetProperty("alpha");
        AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", 1, "to", 0, "easetype", "Linear"));

        delay = 2f;
        time = 0.4f;
        component = BlackFade.GetComponent(typeof(UITexture));
        propertyInfo = component.GetType().GetProperty("alpha");
        AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", 0, "to", 1, "easetype", "Linear"));

        component = sideMenu.GetComponent(typeof(UIPanel));
        propertyInfo = component.GetType().GetProperty("alpha");
        AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", 1, "to", 0, "easetype", "Linear"));
        // poco is read here with GetComponent, so it must be assigned before this step runs.
        component = poco.GetComponent(typeof(UIPanel));
        propertyInfo = component.GetType().GetProperty("alpha");
        AMTween.PropertyTo(component, AMTween.Hash("delay", delay, "time", time, "propertyinfo", propertyInfo, "from", 1, "to", 0, "easetype", "Linear"));

        delay = 2.4f;
        // The result is scheduled 0.2 s after the 2.4 s point, when the 0.4 s black fade started
        // at 2 s has finished.
        AMInvoke(StartResutlAnimation, delay + 0.2f);
    }

    // Start Result Animation.
    void StartResutlAnimation()
    {
        RewardResult.SetActive(true);

        PlaySeCongratulations();
    }

	/// <summary>
	/// Hide the result animation.
	/// </summary>
	public void HideResultAnimation()
	{
		// Only the slash object is turned off. RewardResult and the faded panels keep their
		// current state.
		if (JokerSlash.gameObject.activeSelf)
		{
			JokerSlash.gameObject.SetActive(false);
		}
	}

    // &&& Functions Sequence &&&

    // Play SE Title In.
    void PlaySeTitleIn()
    {
        SoundManager.SeStagingPlay("joker_house_banner_in");
    }

    // Play SE Panel Shine.
    void PlaySePanelShine()
    {
        SoundManager.SeStagingPlay("joker_house_panel_shine");
    }

    //. Play SE Joker Appear.
    void PlaySeJokerAppear()
    {
        // Uses the same SE key as PlaySeJokerAppearComp.
        SoundManager.SeStagingPlay("defense");
    }

    // Play SE Panel Light.
    void PlaySePanelLight()
    {
        SoundManager.SeStagingPlay("ui_green_aera");
    }

    //. Play SE Joker Appear Comp.
    void PlaySeJokerAppearComp()
    {
        SoundManager.SeStagingPlay("defense");
    }

    // Play SE Joker Jump.
    void PlaySeJokerJump()
    {
        SoundManager.SeStagingPlay("sword_whoosh");
    }

    // Play SE Slash Card.
    void PlaySeSlashCard()
    {
        SoundManager.SeStagingPlay("slash_06_sonic_hit");
    }

    // Play SE Congratulations.
    void PlaySeCongratulations()
    {
        SoundManager.SeStagingPlay("joker_house_cong");
    }

    // &&& Functions &&&

    // Execute Callback.
    void ExecuteCallback()
    {
        // m_Callback is read when the timer fires, not when it was scheduled, so an
        // InitializeAnimationCommon call in between clears it and nothing runs.
        if (m_Callback != null)
        {
            m_Callback();
        }
    }
}
