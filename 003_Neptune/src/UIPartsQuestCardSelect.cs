/*
 * Runs a quest reward card pick: Boot fades the panel in, records callbacks and the player's BP,
 * and starts Prepare, which in the new API with more than one quest action loads one face and
 * label per card slot. co_WaitInAnimation then either opens taps (gold, multi-choice) or picks a
 * card itself (silver, or any old-API quest), and either path reaches CardAnim. CardAnim resolves
 * the reward through SetupAsset and co_ActiveCardSelectAnim, waits a timed pause, then closes by
 * itself or shows a touch object. Closing fades out, reports an AP-recovery status and resulting
 * stamina to the end callback, and clears the card textures. The flags m_isInput, m_isResult and
 * m_isResultIndexSet order these coroutines, and OnUpdate steps the BP bar while a BP recovery
 * runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;

public class UIPartsQuestCardSelect : UIBase
{
	/// <summary>
	/// Status handed to m_callbackEnd on close; AP_RECOVERY is sent only after an AP stamina reward
	/// set isApRecovery.
	/// </summary>
	public enum CALLBACK_STATUS
	{
		NONE,
		AP_RECOVERY
	}
	/// <summary>
	/// Index written to toggleCardEffect; GOLD is chosen when the new API returns more than one
	/// quest action.
	/// </summary>
	private enum TOGGLE_CARD_EFFCT
	{
		SILVER,
		GOLD
	}

	/// <summary>
	/// Order matches the integers SetupDivide writes to toggleDivideLimit: 0 plain divide, 1 mana
	/// topped up to the maximum, 2 mana already at the maximum.
	/// </summary>
	private enum TOGGLE_LIMIT_DIVIDE
	{
		NO_LIMIT,
		LIMIT_PART,
		LIMIT
	}

	/// <summary>
	/// Order matches the resultToggle indices chosen in co_ActiveCardSelectAnim and read by
	/// CardAnim to pick the silver wait time.
	/// </summary>
	private enum TOGGLE_RESULT
	{
		ITEM,
		ARMR_DECOMP,
		ARMR,
		AP_BP
	}

	/// <summary>
	/// Order matches the 0 or 1 SetupToggleMax writes to toggleSilverStatus when the reward's stock
	/// is full.
	/// </summary>
	private enum TOGGLE_STATUS
	{
		NORMAL,
		MAX
	}

    /// <summary>
    /// Pause before a gold card closes itself; silver cards use the per-result times below instead.
    /// </summary>
    [SerializeField]
	private float touchSecondGold = 1.5f;
    [SerializeField]
    private float autoTouchSecondItem = 3f;
    [SerializeField]
    private float autoTouchSecondArmr = 3.8f;
    [SerializeField]
    private float autoTouchSecondArmrDivide = 4.5f;
    [SerializeField]
    private float autoTouchSecondApBp = 3.3f;
    /// <summary>
    /// Duration of both the fade-in in Boot and the fade-out in co_CloseCardSelect, which waits
    /// exactly this long before calling back.
    /// </summary>
    [SerializeField]
    private float secondFadeInAndOut = 0.3f;
    /// <summary>
    /// Extra pause added in CardAnim when the battle's quest type is STORY.
    /// </summary>
    [SerializeField]
    private float addStorySecond = 0.5f;

	[SerializeField]
	private UIPanel panel;

	[SerializeField]
	private UIPanel barrierPanel;

	/// <summary>
	/// Widgets forced to alpha 0 by ProcFinish when the screen closes.
	/// </summary>
	[SerializeField]
	private List<UIWidget> listAlpha0;

	[SerializeField]
	private UICompositeToggle toggleCardEffect;

	[SerializeField]
	private UICompositeToggle toggleCardIndex;

	[SerializeField]
	private AnimationTransformController animGoldIn;

	[SerializeField]
	private AnimationTransformController animGoldSelect;

	[SerializeField]
	private AnimationTransformController animSilverSelect;

	[SerializeField]
	private UICompositeToggle toggleSilverStatus;

	[SerializeField]
	private UICompositeToggle toggleIsItemMax;

	[SerializeField]
	private UICompositeToggle toggleIsWeaponMax;

	[SerializeField]
	private UIWidget cardSilverWidget;

	[SerializeField]
	private UICompositeToggle toggleDivideLimit;

	/// <summary>
	/// Before/after mana texts written by SetMana; the two after-lists get the same string.
	/// </summary>
	[SerializeField]
	private List<UILabel> labelDivideManaBeforeList;

	[SerializeField]
	private List<UILabel> labelDivideManaAfterList;

	[SerializeField]
	private List<TextMeshPro> labelDivideManaAfterList2;

	[SerializeField]
	private List<GameObject> hiddenList;

	[SerializeField]
	private GameObject selectText;

	[SerializeField]
	private GameObject cardSelect;

	[SerializeField]
	private UICompositeToggle resultToggle;

	[SerializeField]
	private UICompositeToggle resultToggle2;

	/// <summary>
	/// One face image per selectable card, filled in Prepare from the quest action at the same
	/// index and cleared in ProcFinish.
	/// </summary>
	[SerializeField]
	private List<UITexture> cardItemTexture;

	[SerializeField]
	private List<UILabel> cardItemName;

	/// <summary>
	/// Reveal images indexed by m_selectIndex, so the reward art appears under the chosen card.
	/// </summary>
	[SerializeField]
	private List<UITexture> getItemTexture;

	[SerializeField]
	private UILabel labelItemName;

	[SerializeField]
	private UILabel labelItemName1;

	[SerializeField]
	private UILabel labelItemName2;

	[SerializeField]
	private UILabel labelArmsName1;

	[SerializeField]
	private UILabel labelGetMana;

	[SerializeField]
	private UILabel labelGetFullmoon;

	[SerializeField]
	private GameObject labelFullmoon;

	[SerializeField]
	private UILabel labelArmsName2;

	[SerializeField]
	private UILabel labelHaveCardNum;

	[SerializeField]
	private UILabel labelReceive;

	[SerializeField]
	private UICompositeToggle recoveryToggle;

	[SerializeField]
	private UICompositeToggle recoveryToggle2;

	[SerializeField]
	private UILabel labelRecoveryAPNum;

	[SerializeField]
	private UILabel labelRecoveryBPNum;

	[SerializeField]
	private UILabel labelBPNum;

	[SerializeField]
	private UIProgressBar progressBarBP;

	[SerializeField]
	private UIProgressBar progressBarBP2;

	[SerializeField]
	private ParticleSystem particleBarBP;

	[SerializeField]
	private UILabel labelBPRecovery;

	[SerializeField]
	private TextMeshPro labelBPRecoveryGlow;

	[SerializeField]
	private UIButtonTween buttonCardSelectL;

	[SerializeField]
	private UIButtonTween buttonCardSelectC;

	[SerializeField]
	private UIButtonTween buttonCardSelectR;

	/// <summary>
	/// Shown after the pause when the card does not close itself; tapping it goes through
	/// OnClick_BackButton.
	/// </summary>
	[SerializeField]
	private UIButtonTween touchObject;

	/// <summary>
	/// Reward source for the old API path in SetupAsset.
	/// </summary>
	private uQuestMissionEventAction m_eventAction;

	/// <summary>
	/// New-API rewards: silver reads entry 0, gold reads the entry at m_selectIndex.
	/// </summary>
	private List<uQuestActionData> m_questAction;

	/// <summary>
	/// Middle callback fired from SetupAsset; while it is set, CardAnim waits for
	/// IsMiddleCallbackReceived to turn true.
	/// </summary>
	private Action m_callback;

	private Action<CALLBACK_STATUS, int> m_callbackEnd;

	/// <summary>
	/// While true, OnClick_Card ignores taps; Boot sets it, Prepare clears it only for gold, and
	/// the first accepted tap sets it again.
	/// </summary>
	private bool m_isInput;

	/// <summary>
	/// While true, OnClick_BackButton does nothing; co_ActiveCardSelectAnim clears it and closing
	/// sets it back, so one reveal closes only once.
	/// </summary>
	private bool m_isResult;

	/// <summary>
	/// 0 to 2 from a tap or 1 from the auto-pick; OnClick_Card leaves 3 for an unmatched command.
	/// </summary>
	private int m_selectIndex;

	private int m_assetCategoryId;

	private int m_assetValue;

	private int m_assetNum;

	private int m_ownedCardNum;

	private int m_ownedCardNumMax;

	private List<int> m_dummyCategoryId;

	private List<int> m_dummyValue;

	private List<int> m_dummyNum;

	private Texture2D m_texItem;

	private Texture2D m_texDummy1;

	private Texture2D m_texDummy2;

	private Texture2D m_texArms;

	private Material m_matItem;

	private Material m_matDummy1;

	private Material m_matDummy2;

	private Material m_matArms;

	private int m_preAP;

	private int m_maxAP;

	private int m_apRecoveryVal;

	private bool m_isAPRecovery;

	/// <summary>
	/// Turns on the per-frame BP count-up in OnUpdate.
	/// </summary>
	private bool m_isBPRecovery;

	private int m_apRecoveryMax;

	private int m_apRecoveryCnt;

	/// <summary>
	/// BP points left to add in the count-up; set by SetBPRecovery.
	/// </summary>
	private int m_bpRecoveryCnt;

	private int m_apRecoveryIdx;

	private float m_timeInterval;

	private float m_timeIntervalBP;

	/// <summary>
	/// Shown BP value, captured in Boot and raised one point per count-up step.
	/// </summary>
	private int m_preBP;

	private int m_maxBP;

	private int m_bpRecoveryVal;

	private bool m_isGoldCard;

    /// <summary>
    /// Set when an AP stamina reward is revealed and cleared once co_CloseCardSelect reports it.
    /// </summary>
    private bool isApRecovery;

    /// <summary>
    /// Stamina after the clamped AP gain, passed to m_callbackEnd and then reset to 0.
    /// </summary>
    private int callbackParam;

    /// <summary>
    /// Set by co_ActiveCardSelectAnim once resultToggle holds the layout index; CardAnim waits on
    /// it because its pause depends on that index.
    /// </summary>
    private bool m_isResultIndexSet;

    /// <summary>
    /// Set by the receiver of m_callback to let CardAnim continue; Boot resets it.
    /// </summary>
    public bool IsMiddleCallbackReceived;

	public void Boot(uQuestMissionEventAction _eventAct, Action _callback = null, List<uQuestActionData> _questAct = null, Action<CALLBACK_STATUS, int> _callbackEnd = null)
	{
		// Buttons and the touch object start disabled so nothing is tappable during the fade-in or
		// before a card is chosen.
		UISupporter.SetEnableButtonTweenShowHide(touchObject, false);
		UISupporter.SetEnableButtonTween(buttonCardSelectC, false);
		UISupporter.SetEnableButtonTween(buttonCardSelectL, false);
		UISupporter.SetEnableButtonTween(buttonCardSelectR, false);
		IsMiddleCallbackReceived = false;
		panel.alpha = 0f;
		barrierPanel.alpha = 0f;
		cardSelect.SetActive(true);
		cardSilverWidget.alpha = 0f;
		foreach (GameObject item in hiddenList)
		{
			item.SetActive(false);
		}

        {
            // The fade goes through reflection: the UIPanel's alpha property is tweened from 0.01
            // to 1 over secondFadeInAndOut.
            Component panelComponent = gameObject.GetComponent("UIPanel");

            PropertyInfo alphaProperty = panelComponent.GetType().GetProperty("alpha");
            AMTween.PropertyTo(panelComponent, AMTween.Hash("delay", 0f, "time", secondFadeInAndOut, "propertyinfo", alphaProperty, "from", 0.01f, "to", 1f, "easetype", "easeInQuad"));
        }

        LogHelper.Log("UIDialogQuestCardSelect >>>>> >>>>> >>>>> >>>>> >>>>> Boot");
		m_eventAction = _eventAct;
		m_questAction = _questAct;
		m_callback = _callback;
		m_callbackEnd = _callbackEnd;
		m_isInput = true;
		m_isResult = true;
		m_dummyCategoryId = new List<int>();
		m_dummyValue = new List<int>();
		m_dummyNum = new List<int>();
		// Prepare's body begins with a one-frame yield, which lets the gold flag set below be in
		// place before Prepare reads it.
		RsUtil.StartCoroutineSafe(this, Prepare());
		m_preAP = masterDataManager.Instance.UserStatus.playerInfo.stamina;
		m_maxAP = masterDataManager.Instance.UserStatus.playerInfo.staminaMax;
		m_preBP = masterDataManager.Instance.UserStatus.playerInfo.Bp;
		m_maxBP = masterDataManager.Instance.UserStatus.playerInfo.bpMax;
		SetBP();
		m_isGoldCard = false;
		// Example: a new-API quest with three actions gives a gold card, and one action gives
		// silver; the same test repeats in Prepare.
		if (RsSingleton<BattleManager>.Instance.IsNewAPI() && m_questAction.Count > 1)
		{
			m_isGoldCard = true;
		}
		TOGGLE_CARD_EFFCT indexValue = TOGGLE_CARD_EFFCT.SILVER;
		if (m_isGoldCard)
		{
			indexValue = TOGGLE_CARD_EFFCT.GOLD;
		}
		toggleCardEffect.indexValue = (int)indexValue;
	}

	protected override IEnumerator Init()
	{
		yield break;
	}

	/// <summary>
	/// Silver auto-picks index 1, the slot that command 12 also selects; -1 tells
	/// co_WaitInAnimation to wait for a tap.
	/// </summary>
	private int GetIndexAutoCardSelect()
	{
		if (!m_isGoldCard)
		{
			return 1;
		}
		return -1;
	}

	private IEnumerator Prepare()
	{
		yield return null;
		LogHelper.Log("UIDialogQuestCardSelect >>>>> >>>>> >>>>> >>>>> >>>>> Init");
		if (RsSingleton<BattleManager>.Instance.IsNewAPI() && m_questAction.Count > 1)
		{
			Coroutine fo = null;
			// m_questAction needs at least as many entries as cardItemTexture and cardItemName;
			// only the last started image load is waited on.
			for (int i = 0; i < cardItemTexture.Count; i++)
			{
				fo = AssetSupport.LoadImageAsync(cardItemTexture[i], (masterDataManager.eAssetCategory)m_questAction[i].assetCategoryId, m_questAction[i].assetValue, m_questAction[i].assetNum);
			}
			if (fo != null)
			{
				yield return fo;
			}
			for (int j = 0; j < cardItemName.Count; j++)
			{
				uQuestActionData act = m_questAction[j];
				cardItemName[j].text = AssetSupport.GetAssetNameAndNum((masterDataManager.eAssetCategory)act.assetCategoryId, act.assetValue, act.assetNum);
			}
		}
		// Gold opens input for taps; silver stays locked because its card is picked automatically.
		m_isInput = !m_isGoldCard;
		RsUtil.StartCoroutineSafe(this, co_WaitInAnimation());
	}

	protected override void OnUpdate()
	{
		if (m_isBPRecovery)
		{
			OnUpdateRecoveryBP();
		}
	}

	protected override void OnAwake()
	{
	}

	protected override void OnStart()
	{
	}

	protected override void OnLateUpdate()
	{
	}

	protected override void OnShow()
	{
	}

	protected override void OnHidden()
	{
	}

	protected override void OnHide()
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

	protected override void OnShown()
	{
	}

	/// <summary>
	/// Card buttons become tappable only after the gold intro animation's length has passed.
	/// </summary>
	private IEnumerator delayEnableButton(float _time)
	{
		yield return new WaitForSeconds(_time);
		UISupporter.SetEnableButtonTween(buttonCardSelectC, true);
		UISupporter.SetEnableButtonTween(buttonCardSelectL, true);
		UISupporter.SetEnableButtonTween(buttonCardSelectR, true);
	}

	private IEnumerator co_WaitInAnimation()
	{
		yield return null;
		LogHelper.Log("CardSelect : UIParts : m_isGoldCard : " + m_isGoldCard);
		if (m_isGoldCard)
		{
			animGoldIn.AnimationSequence();
			RsUtil.StartCoroutineSafe(this, delayEnableButton(animGoldIn.Time));
		}
		// The tutorial lecture plays once: the coroutine waits for the talk to finish, then stores
		// the flag so later runs skip it.
		if (RsSingleton<TutorialManager>.Instance.IsTutorial && !RsSingleton<TutorialManager>.Instance.GetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_GET_MANA))
		{
			bool __waitting = true;
			TutorialManager.PlaySceneTalk(RsSingleton<TutorialBattleManager>.Instance.UIQuest.transform, "TALK_QUEST_CARD_SELECT_LECTURE", delegate
			{
				__waitting = false;
			});
			while (__waitting)
			{
				yield return null;
			}
			RsSingleton<TutorialManager>.Instance.SetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_GET_MANA, true);
		}
		// Old-API quests always reveal slot 1 without waiting for a tap.
		if (RsSingleton<BattleManager>.Instance.IsNewAPI())
		{
			int _index = GetIndexAutoCardSelect();
			if (_index == -1)
			{
				cb_OpenCardButton();
			}
			else
			{
				m_selectIndex = _index;
				RsUtil.StartCoroutineSafe(this, CardAnim());
			}
		}
		else
		{
			m_selectIndex = 1;
			RsUtil.StartCoroutineSafe(this, CardAnim());
		}
	}

	/// <summary>
	/// Clearing m_isInput lets OnClick_Card accept the next tap; the buttons themselves are enabled
	/// by delayEnableButton.
	/// </summary>
	private void cb_OpenCardButton()
	{
		LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> cb_OpenCardButton");
		m_isInput = false;
	}

	/// <summary>
	/// Reached from the touch object or from CardAnim's auto-close; the m_isResult check makes it
	/// start the close once.
	/// </summary>
	public void OnClick_BackButton()
	{
		LogHelper.Log("CardSelect : OnClick_BackButton");
		if (!m_isResult)
		{
            m_isResult = true;
            RsUtil.StartCoroutineSafe(this, co_CloseCardSelect());
        }
	}

    private IEnumerator co_CloseCardSelect()
    {
        Component cardComponent = gameObject.GetComponent("UIPanel");

        PropertyInfo cardProperty = cardComponent.GetType().GetProperty("alpha");
        AMTween.PropertyTo(cardComponent, AMTween.Hash("delay", 0f, "time", secondFadeInAndOut, "propertyinfo", cardProperty, "from", 1, "to", 0.01f, "easetype", "easeInQuad"));

        yield return new WaitForSeconds(secondFadeInAndOut);

        if (m_callbackEnd != null)
        {
            CALLBACK_STATUS __status = CALLBACK_STATUS.NONE;
            // An AP reward sends AP_RECOVERY with the new stamina; other rewards send NONE.
            if (isApRecovery)
            {
                __status = CALLBACK_STATUS.AP_RECOVERY;
                isApRecovery = false;
            }
            m_callbackEnd(__status, callbackParam);
            callbackParam = 0;
        }

        // The end callback runs before ProcFinish clears the textures and cancels the tweens on
        // this object.
        ProcFinish();
        yield break;
    }

    private void ProcFinish()
	{
		barrierPanel.alpha = 0f;
		foreach (UIWidget item in listAlpha0)
		{
			item.alpha = 0f;
		}
		resultToggle.gameObject.SetActive(false);
		foreach (UITexture item2 in cardItemTexture)
		{
			item2.mainTexture = null;
			item2.material = null;
		}
		AnimatorBase.CancelAMTweens(gameObject);
	}

	/// <summary>
	/// Buttons are disabled before m_isInput is checked, so a second tap cannot start another
	/// reveal.
	/// </summary>
	private void OnClick_Card(UIButtonTween _v)
	{
		UISupporter.SetEnableButtonTween(buttonCardSelectC, false);
		UISupporter.SetEnableButtonTween(buttonCardSelectL, false);
		UISupporter.SetEnableButtonTween(buttonCardSelectR, false);
		LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> commandValue : " + _v.commandValue);
		if (!m_isInput)
		{
			m_isInput = true;
			LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> commandValue : " + _v.commandValue);
			m_selectIndex = 3;
			// Commands 11, 12 and 13 select slots 0, 1 and 2.
			switch (_v.commandValue)
			{
			case 11:
				m_selectIndex = 0;
				break;
			case 12:
				m_selectIndex = 1;
				break;
			case 13:
				m_selectIndex = 2;
				break;
			}
			RsUtil.StartCoroutineSafe(this, CardAnim());
		}
	}

	/// <summary>
	/// Both values are formatted once and written to every label in the three lists.
	/// </summary>
	private void SetMana(int _before, int _after)
	{
		string _strBefore = UISupporter.GetManaString(_before);
		string _strAfter = UISupporter.GetManaString(_after);
		foreach (UILabel labelDivideManaBefore in labelDivideManaBeforeList)
		{
			labelDivideManaBefore.text = _strBefore;
		}
		foreach (UILabel labelDivideManaAfter in labelDivideManaAfterList)
		{
			labelDivideManaAfter.text = _strAfter;
		}
		foreach (TextMeshPro labelDivideManaAfter2 in labelDivideManaAfterList2)
		{
			labelDivideManaAfter2.text = _strAfter;
		}
	}

	/// <summary>
	/// Example with a maximum of 100: over the limit at 80 mana shows 80 to 100 and adds 20; at 100
	/// it shows 100 to 100 and adds nothing; otherwise mana assets of 5 and 7 show 80 to 92 and add
	/// 12.
	/// </summary>
	private void SetupDivide()
	{
		int manaMax = UISupporter.MANA_MAX;
		int mana = RsSingleton<BattleManager>.Instance.GetMana();
		if (Action.divide.flgLimitOver)
		{
			if (mana < manaMax)
			{
				toggleDivideLimit.indexValue = 1;
				SetMana(mana, manaMax);
				RsSingleton<BattleManager>.Instance.AddMana(manaMax - mana);
			}
			else
			{
				SetMana(manaMax, manaMax);
				toggleDivideLimit.indexValue = 2;
			}
		}
		else
		{
			int divideMana = 0;
			foreach (APIResponseRewardData item in Action.divide.asset)
			{
				if (AssetSupport.IsMana(item.assetCategoryId, item.assetValue))
				{
					divideMana += item.assetNum;
				}
			}
			toggleDivideLimit.indexValue = 0;
			SetMana(mana, mana + divideMana);
			RsSingleton<BattleManager>.Instance.AddMana(divideMana);
		}
	}

	/// <summary>
	/// Null when there are no quest actions; otherwise the selected entry for gold and entry 0 for
	/// silver.
	/// </summary>
	private uQuestActionData Action
	{
		get
		{
			if (m_questAction == null)
			{
				return null;
			}
			if (m_isGoldCard)
			{
				return m_questAction[m_selectIndex];
			}
			return m_questAction[0];
		}
	}

	/// <summary>
	/// Example with the default field values: a new-API silver divide card in a story quest waits
	/// 4.5 plus 0.5, which is 5 seconds.
	/// </summary>
	private IEnumerator CardAnim()
	{
		SetupAsset();
		m_isResultIndexSet = false;
		RsUtil.StartCoroutineSafe(this, co_ActiveCardSelectAnim());
		// Waits for the middle-callback reply, needed only when a callback was passed, and for the
		// result index, since the silver pause is chosen from resultToggle.
		while ((m_callback != null && !IsMiddleCallbackReceived) || !m_isResultIndexSet)
		{
			yield return null;
		}
		float waitTime = touchSecondGold;
		if (!m_isGoldCard)
		{
			switch (resultToggle.indexValue)
			{
			case 2:
				waitTime = autoTouchSecondArmr;
				break;
			case 1:
				waitTime = autoTouchSecondArmrDivide;
				break;
			case 0:
				waitTime = autoTouchSecondItem;
				break;
			case 3:
				waitTime = autoTouchSecondApBp;
				break;
			}
		}
		if (!RsSingleton<BattleManager>.Instance.IsNewAPI())
		{
			waitTime += 0.3f;
		}
		if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.STORY)
		{
			waitTime += addStorySecond;
		}
		yield return new WaitForSeconds(waitTime);

        bool isFinish;

		// The mana-equip help image shows on the first atom reward only; the flag is saved once
		// the dialog is dismissed.
		if (!RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstManaEquip && UISupporter.IsAtom((masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue))
		{
            isFinish = false;
            UIDialogHelpImage __dialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true, null, null);
            __dialog.Boot(delegate
            {
                isFinish = true;
            }, new List<string>
            {
                "UIParts/Help/ST_Quest_ManaEquip"
            }, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
            while (!isFinish)
            {
                yield return null;
            }
            RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstManaEquip = true;
			RsSingleton<SaveDataManager>.Instance.Save();
		}
		// Gold cards and auto-attack mode close on their own; otherwise the touch object waits for
		// a tap.
		if (m_isGoldCard || RsSingleton<BattleManager>.Instance.IsAutoAttackMode)
		{
			OnClick_BackButton();
		}
		else
		{
			UISupporter.SetEnableButtonTweenShowHide(touchObject, true);
		}
	}

	/// <summary>
	/// A card reward is full when owned cards reach the card limit; an item is full only when both
	/// its life and its maximum are nonzero and life reaches the maximum.
	/// </summary>
	private void SetupToggleMax(bool _isGold, masterDataManager.eAssetCategory _assetCategory, int _assetValue)
	{
		bool isItemMax = false;
		bool isWeaponMax = false;
		switch (_assetCategory)
		{
		case masterDataManager.eAssetCategory.CARD:
		{
			int cardNum = masterDataManager.Instance.UserCardNum.cardNum;
			int cardMaxCount = masterDataManager.Instance.UserStatus.playerInfo.cardMaxCount;
			isWeaponMax = cardNum >= cardMaxCount;
			break;
		}
		case masterDataManager.eAssetCategory.ITEM:
		{
			int itemLife = 0;
			int itemLifeMax = 0;
			uUserItemListData userItem = masterDataManager.Instance.GetUserItem(_assetValue);
			if (userItem != null)
			{
				itemLife = userItem.itemLife;
			}
			ItemData itemData = masterDataManager.Instance.GetItemData(_assetValue);
			if (itemData != null)
			{
				itemLifeMax = itemData.ItemLifeMax;
			}
			if (itemLife != 0 && itemLifeMax != 0 && itemLife >= itemLifeMax)
			{
				isItemMax = true;
			}
			Debug.LogWarning("item : " + itemLife + "/" + itemLifeMax);
			break;
		}
		}
		toggleIsItemMax.booleanValue = isItemMax;
		toggleIsWeaponMax.booleanValue = isWeaponMax;
		if (_isGold)
		{
			// Full rewards use the upper set of card indices: slot 2 with a full stock gives index
			// 5.
			toggleCardIndex.indexValue = m_selectIndex + ((isItemMax || isWeaponMax) ? 3 : 0);
		}
		else
		{
			toggleSilverStatus.indexValue = ((isItemMax || isWeaponMax) ? 1 : 0);
		}
	}

	/// <summary>
	/// New API copies the chosen action's reward and stores its extend reward id in questWork
	/// before firing m_callback; old API takes dropItem and copies the dummy items.
	/// </summary>
	private void SetupAsset()
	{
		if (RsSingleton<BattleManager>.Instance.IsNewAPI())
		{
			if (m_isGoldCard)
			{
				m_assetCategoryId = m_questAction[m_selectIndex].assetCategoryId;
				m_assetValue = m_questAction[m_selectIndex].assetValue;
				m_assetNum = m_questAction[m_selectIndex].assetNum;
				masterDataManager.questWork.SelectExtendRewardId = m_questAction[m_selectIndex].extendRewardId;
				SetupToggleMax(true, (masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue);
			}
			else
			{
				m_assetCategoryId = m_questAction[0].assetCategoryId;
				m_assetValue = m_questAction[0].assetValue;
				m_assetNum = m_questAction[0].assetNum;
				SetupToggleMax(false, (masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue);
				masterDataManager.questWork.SelectExtendRewardId = m_questAction[0].extendRewardId;
			}
			if (m_callback != null)
			{
				m_callback();
			}
		}
		else
		{
			m_assetCategoryId = m_eventAction.dropItem.assetCategoryId;
			m_assetValue = m_eventAction.dropItem.assetValue;
			m_assetNum = m_eventAction.dropItem.assetNum;
			foreach (uQuestRewardData dummy in m_eventAction.dummyItem)
			{
				// Dummies of category 16 are rewritten to category 3, with values 1 and 2 mapped
				// to 18 and 20.
				if (dummy.assetCategoryId == 16)
				{
					m_dummyCategoryId.Add(3);
					if (dummy.assetValue == 1)
					{
						m_dummyValue.Add(18);
					}
					else if (dummy.assetValue == 2)
					{
						m_dummyValue.Add(20);
					}
					m_dummyNum.Add(dummy.assetNum);
				}
				else
				{
					m_dummyCategoryId.Add(dummy.assetCategoryId);
					m_dummyValue.Add(dummy.assetValue);
					m_dummyNum.Add(dummy.assetNum);
				}
			}
		}
	}

	private IEnumerator co_ActiveCardSelectAnim()
	{
		yield return null;
		// Clearing m_isResult here is what lets the back button and the touch object close the
		// screen.
		m_isResult = false;
		uUserStatusData __status = (!(masterDataManager.Instance.UserStatus == null)) ? masterDataManager.Instance.UserStatus.playerInfo : null;
		int __index = 0;
		// The layout index is 2 for a card, 1 for a divided card, 3 for stamina and 0 for anything
		// else.
		switch ((masterDataManager.eAssetCategory)m_assetCategoryId)
		{
		case masterDataManager.eAssetCategory.CARD:
		{
			__index = 2;
			bool __is_loadCard = false;
			masterDataManager.Instance.IsFromQuestCardSelect = true;
			RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(m_assetValue, getItemTexture[m_selectIndex], delegate (Material _mat)
			{
				// A card with no image falls back to the empty thumbnail resource.
				if (_mat.mainTexture == null)
				{
					LogHelper.LogWarning("no exist image!! cardId = " + m_assetValue);
					_mat.mainTexture = (Texture2D)Resources.Load("Images/Card/thum/Empty", typeof(Texture2D));
				}
				getItemTexture[m_selectIndex].material = _mat;
				getItemTexture[m_selectIndex].mainTexture = _mat.mainTexture;
				__is_loadCard = true;
			});
			CardData __cardData = masterDataManager.Instance.GetCardData(m_assetValue);

			if(labelArmsName1 != null)
			{
				labelArmsName1.text = __cardData.Name;
			}

			if(labelArmsName2 != null)
			{
				labelArmsName2.text = __cardData.Name;
			}

			m_ownedCardNumMax = 0;
			APIResponseCardGetNum __num = ((!(masterDataManager.Instance.UserCardNum == null)) ? masterDataManager.Instance.UserCardNum : null);
			if (__num != null)
			{
				// The count includes the card just won, capped at the limit: 49 of 50 shows 50/50,
				// and so does 50 of 50.
				m_ownedCardNum = Mathf.Min(__num.cardNum + 1, __status.cardMaxCount);
				if (__status != null)
				{
					m_ownedCardNumMax = __status.cardMaxCount;
				}
			}
			else
			{
				m_ownedCardNum = 0;
			}

			if(labelHaveCardNum != null)
			{
				labelHaveCardNum.text = string.Empty + m_ownedCardNum + "/" + m_ownedCardNumMax;
			}
			// The divide layout is used only in the new API when divide holds assets or flags the
			// limit.
			if (RsSingleton<BattleManager>.Instance.IsNewAPI() && Action != null && Action.divide != null && ((Action.divide.asset != null && Action.divide.asset.Count > 0) || Action.divide.flgLimitOver))
			{
				__index = 1;
				SetupDivide();
			}
			while (!__is_loadCard)
			{
				yield return null;
			}
			break;
		}
		case masterDataManager.eAssetCategory.STAMINA:
		{
			__index = 3;
			bool __is_loadRecovery = false;
			// Asset value 1 is AP; any other value takes the BP side of the toggles.
			bool __is_BP = m_assetValue != 1;
			int _itemType = 18;
			recoveryToggle.booleanValue = __is_BP;
			recoveryToggle2.booleanValue = __is_BP;
			if (!__is_BP)
			{
				isApRecovery = true;
				_itemType = 18;
				int __recovery_num2 = Mathf.Min(masterDataManager.Instance.UserStatus.playerInfo.staminaMax - masterDataManager.Instance.UserStatus.playerInfo.stamina, m_assetNum);
				labelRecoveryAPNum.text = "AP+" + m_assetNum;
				// Example: stamina 30, maximum 50, reward 30 gives a gain of 20 and a callback
				// value of 50.
				callbackParam = __recovery_num2 + masterDataManager.Instance.UserStatus.playerInfo.stamina;
			}
			else if (m_assetValue == 2)
			{
				_itemType = 20;
				labelRecoveryBPNum.text = "BP+" + m_assetNum;
			}
			// The wait below ends when either the texture or the material callback fires.
			AssetSupport.LoadAsync(getItemTexture[m_selectIndex], masterDataManager.eAssetCategory.ITEM, _itemType, null, delegate (Texture2D x)
			{
				getItemTexture[m_selectIndex].mainTexture = x;
				__is_loadRecovery = true;
			}, delegate (Material x)
			{
				getItemTexture[m_selectIndex].material = x;
				__is_loadRecovery = true;
			});
			if (__is_BP)
			{
				LogHelper.Log(">>>>> UIDialogQuestRankUp >>>>> Init >>>>> m_preBP : " + m_preBP);
				LogHelper.Log(">>>>> UIDialogQuestRankUp >>>>> Init >>>>> m_maxBP : " + m_maxBP);
				int __recovery_num = Mathf.Min(masterDataManager.Instance.UserStatus.playerInfo.bpMax - masterDataManager.Instance.UserStatus.playerInfo.bp, m_assetNum);
				m_bpRecoveryVal = __recovery_num;
				// The label shows the full reward amount; co_StartUIAnimationBP caps the bar at
				// m_maxBP.
				m_bpRecoveryVal = m_assetNum;
				if (labelBPRecovery != null)
				{
					labelBPRecovery.text = "+" + m_bpRecoveryVal;
				}
				if (labelBPRecoveryGlow != null)
				{
					labelBPRecoveryGlow.text = "+" + m_bpRecoveryVal;
				}
			}
			while (!__is_loadRecovery)
			{
				yield return null;
			}
			// The BP count-up starts only for value 2 with a positive gain while BP is below its
			// maximum.
			if (RsSingleton<BattleManager>.Instance.IsNewAPI())
			{
				if (m_assetValue == 2 && m_bpRecoveryVal > 0 && m_preBP < m_maxBP)
				{
					RsUtil.StartCoroutineSafe(this, co_StartUIAnimationBP());
				}
			}
			else if (m_eventAction.dropItem.assetValue == 2 && m_bpRecoveryVal > 0 && m_preBP < m_maxBP)
			{
				RsUtil.StartCoroutineSafe(this, co_StartUIAnimationBP());
			}
			break;
		}
		default:
		{
			__index = 0;
			bool __is_loadItem = false;
			AssetSupport.LoadAsync(getItemTexture[m_selectIndex], (masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue, null, delegate (Texture2D x)
			{
				getItemTexture[m_selectIndex].mainTexture = x;
				__is_loadItem = true;
			}, delegate (Material x)
			{
				getItemTexture[m_selectIndex].material = x;
				__is_loadItem = true;
			});

			if(labelItemName != null)
			{
				labelItemName.text = AssetSupport.GetRewardName((masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue) + "×" + m_assetNum;
			}

			if(labelItemName1 != null)
			{
				labelItemName1.text = AssetSupport.GetRewardName((masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue);
			}

			if(labelItemName2 != null)
			{
				labelItemName2.text = "×" + m_assetNum;
			}
			while (!__is_loadItem)
			{
				yield return null;
			}
			break;
		}
		}
		UIPartsCardEffect __effect = getItemTexture[0].GetComponentInChildren<UIPartsCardEffect>();
		if (__effect != null)
		{
			// The effect child under the first reveal image is shown only when m_assetCategoryId
			// is 1.
			__effect.gameObject.SetActive(m_assetCategoryId == 1);
		}
		LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> m_selectIndex : " + m_selectIndex);
		LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> _index : " + __index);
		resultToggle.indexValue = __index;
		resultToggle.transform.localPosition = new Vector3(0f, 0f, 0f);
		// The item layout nudges the first toggle entry up 10 units.
		if (__index == 0)
		{
			GameObject __go = resultToggle.toggleList[0].gameObject;
			__go.transform.localPosition = new Vector3(0f, 10f, 0f);
		}
		resultToggle2.indexValue = __index;
		// Publishing the index releases CardAnim's wait.
		m_isResultIndexSet = true;
		yield return null;
		LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> cardSelectAnim.AnimationSequence");
		int __rewardTypeIndex = 0;
		switch ((masterDataManager.eAssetCategory)m_assetCategoryId)
		{
		case masterDataManager.eAssetCategory.ITEM:
			__rewardTypeIndex = 0;
			break;
		case masterDataManager.eAssetCategory.CARD:
			if (UISupporter.IsConfigAutoDivide((masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue))
			{
				__rewardTypeIndex = 1;
			}
			else
			{
				__rewardTypeIndex = 2;
			}
			break;
		case masterDataManager.eAssetCategory.STAMINA:
			__rewardTypeIndex = 3;
			break;
		}
		if (m_isGoldCard)
		{
			animGoldSelect.AnimationSequence();
		}
		else
		{
			animSilverSelect.AnimationSequence();
		}
	}

	private IEnumerator co_StartUIAnimationBP()
	{
		// After 4 seconds the target is capped: BP 90, gain 20 and maximum 100 give a target of
		// 100, or 10 steps.
		yield return new WaitForSeconds(4f);
		int __rcv = m_preBP + m_bpRecoveryVal;
		if (__rcv > m_maxBP)
		{
			__rcv = m_maxBP;
		}
		SetBPRecovery(__rcv);
	}

	private void SetBPBar(float _value)
	{
		progressBarBP.value = _value;
		progressBarBP2.value = _value;
		// The particle follows the bar's end: a 200-wide foreground at 0.25 places it at x 50.
		particleBarBP.transform.localPosition = new Vector3(progressBarBP.foregroundWidget.width * _value, particleBarBP.transform.localPosition.y, particleBarBP.transform.localPosition.z);
	}

	private void SetBP()
	{
        SetBPBar((float)m_preBP / (float)m_maxBP);
		if (labelBPNum != null)
		{
			labelBPNum.text = m_preBP.ToString() + "/" + m_maxBP.ToString();
		}
	}

	/// <summary>
	/// Adds at most one point per frame once 0.01 seconds have built up, and stops when the count
	/// reaches 0; callers only start it with a count of at least 1.
	/// </summary>
	private void OnUpdateRecoveryBP()
	{
		m_timeIntervalBP += Time.deltaTime;
		if (m_timeIntervalBP >= 0.01f)
		{
			m_timeIntervalBP = 0f;
			m_preBP++;
			LogHelper.Log("OnUpdateRecoveryBP : " + m_preBP);
			SetBP();
			m_bpRecoveryCnt--;
			if (m_bpRecoveryCnt == 0)
			{
				particleBarBP.gameObject.SetActive(value: false);
				m_isBPRecovery = false;
			}
		}
	}

	private void SetBPRecovery(int _val)
	{
		SoundManager.SePlay(SoundManager.SE_ID._bp_recover);
		// The step count is the distance from the shown BP to the capped target.
		m_bpRecoveryCnt = _val - m_preBP;
		m_timeIntervalBP = 0f;
		m_isBPRecovery = true;
	}

    private bool isDivideToggleBoolean;
    /// <summary>
    /// Forwards to OnClick_BackButton, whose m_isResult guard ignores taps before the reveal and
    /// after a close has begun.
    /// </summary>
    private void OnClick_TouchObject()
    {
        Debug.LogWarning("@@@ TouchObject");
        OnClick_BackButton();
    }
}
