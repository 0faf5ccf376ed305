/*
 * Runs the card-pick reward screen shown after a quest event. It fades the panel in, fills the
 * card faces, picks a card (the silver card is chosen automatically, the gold card waits for a
 * tap), then loads the won reward's image, sets the result toggles and plays the reveal before
 * fading out and reporting back. Boot stores the data and callbacks and starts Prepare, which
 * leads to co_WaitInAnimation, then CardAnim, which runs SetupAsset and starts
 * co_ActiveCardSelectAnim. Closing goes through OnClick_BackButton, co_CloseCardSelect and
 * ProcFinish. m_isInput blocks card taps while true and m_isResult blocks closing while true; both
 * start true in Boot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsTutorialQuestCardSelect : UIBase
{
	/// <summary>
	/// Index into resultToggle and resultToggle2. co_ActiveCardSelectAnim writes 0 for a plain
	/// item, 1 for a card that is split into mana, 2 for a card and 3 for a stamina reward, and
	/// CardAnim reads it back to choose its wait time.
	/// </summary>
	private enum TOGGLE_RESULT
	{
		ITEM,
		ARMR_DECOMP,
		ARMR,
		AP_BP
	}

	/// <summary>
	/// Index written into toggleCardEffect by Boot: 0 for the silver presentation, 1 for the gold
	/// one.
	/// </summary>
	private enum TOGGLE_CARD_EFFCT
	{
		SILVER,
		GOLD
	}

	/// <summary>
	/// Index into toggleSilverStatus, set by SetupToggleMax. MAX is chosen when the won item or
	/// card count is already at its cap.
	/// </summary>
	private enum TOGGLE_STATUS
	{
		NORMAL,
		MAX
	}

	/// <summary>
	/// Values written into toggleDivideLimit by SetupDivide: 0 when the limit is not exceeded, 1
	/// when mana was topped up to the cap, 2 when mana was already full.
	/// </summary>
	private enum TOGGLE_LIMIT_DIVIDE
	{
		NO_LIMIT,
		LIMIT_PART,
		LIMIT
	}

	/// <summary>
	/// Status passed to m_callbackEnd on close. AP_RECOVERY is sent only after an AP stamina reward
	/// was shown, and it is paired with callbackParam holding the resulting stamina.
	/// </summary>
	public enum CALLBACK_STATUS
	{
		NONE,
		AP_RECOVERY
	}

	[SerializeField]
	private UIPanel panel;

	[SerializeField]
	private UIPanel panelBarrier;

	[SerializeField]
	private AnimationTransform animBarrier;

	/// <summary>
	/// ProcFinish sets every widget in this list to alpha 0 when the screen closes.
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

	[SerializeField]
	private List<UILabel> labelDivideManaBeforeList;

	[SerializeField]
	private List<UILabel> labelDivideManaAfterList;

	[SerializeField]
	private List<TMPro.TextMeshPro> labelDivideManaAfterList2;

	/// <summary>
	/// Every object in this list is deactivated at the start of Boot.
	/// </summary>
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

	[SerializeField]
	private List<UITexture> cardItemTexture;

	[SerializeField]
	private List<UILabel> cardItemName;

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
	private TMPro.TextMeshPro labelBPRecoveryGlow;

	[SerializeField]
	private UIButtonTween buttonCardSelectL;

	[SerializeField]
	private UIButtonTween buttonCardSelectC;

	[SerializeField]
	private UIButtonTween buttonCardSelectR;

	/// <summary>
	/// Delay used for the gold card before closing. The silver card uses the per-result delays
	/// below instead, and the old API path adds 0.3 s to either one.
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
	/// Length of the fade-in in Boot and of the fade-out in co_CloseCardSelect. The close waits
	/// exactly this long before calling back.
	/// </summary>
	[SerializeField]
	private float secondFadeInAndOut = 0.3f;

	/// <summary>
	/// Tap target that becomes enabled after the wait in CardAnim, but only for a silver card
	/// outside auto-attack mode. A tap on it closes the screen.
	/// </summary>
	[SerializeField]
	private UIButtonTween touchObject;

	private uQuestMissionEventAction m_eventAction;

	private List<uQuestActionData> m_questAction;

	private System.Action m_callback;

	private System.Action<CALLBACK_STATUS, int> m_callbackEnd;

	/// <summary>
	/// While true, OnClick_Card ignores taps. Prepare clears it only for the gold card, and
	/// cb_OpenCardButton also clears it.
	/// </summary>
	private bool m_isInput;

	/// <summary>
	/// While true, OnClick_BackButton does nothing. co_ActiveCardSelectAnim clears it, and the
	/// first close sets it again so the close runs only once.
	/// </summary>
	private bool m_isResult;

	/// <summary>
	/// Card slot 0 to 2. It indexes m_questAction when the card is gold, and it indexes
	/// getItemTexture and the toggleCardIndex offset in every case.
	/// </summary>
	private int m_selectIndex;

	private int m_assetCategoryId;

	private int m_assetValue;

	private int m_assetNum;

	private int m_ownedCardNum;

	private int m_ownedCardNumMax;

	/// <summary>
	/// These three lists are filled only on the old API path in SetupAsset, from the event's
	/// dummyItem rewards.
	/// </summary>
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

	private bool m_isBPRecovery;

	private int m_apRecoveryMax;

	/// <summary>
	/// Number of one-point BP steps still to animate. SetBPRecovery sets it and OnUpdateRecoveryBP
	/// counts it down to zero.
	/// </summary>
	private int m_apRecoveryCnt;

	private int m_bpRecoveryCnt;

	private int m_apRecoveryIdx;

	private float m_timeInterval;

	private float m_timeIntervalBP;

	private int m_preBP;

	private int m_maxBP;

	private int m_bpRecoveryVal;

	/// <summary>
	/// Taken from the first quest action's isWinBonus in Boot, and only on the new API. It decides
	/// which row Action returns.
	/// </summary>
	private bool m_isGoldCard;

	private bool isApRecovery;

	private int callbackParam;

	/// <summary>
	/// Public so a caller can raise it. CardAnim waits for it whenever m_callback was given, and
	/// Boot resets it to false.
	/// </summary>
	public bool IsMiddleCallbackReceived;

	private System.Action callbackMiddle;

	private bool isDivideToggleBoolean;

	public void Boot(uQuestMissionEventAction _eventAct, System.Action _callback = null, List<uQuestActionData> _questAct = null, System.Action<CALLBACK_STATUS, int> _callbackEnd = null, System.Action callbackMiddle = null)
	{
		// The three card buttons stay disabled until delayEnableButton turns them on after the
		// gold intro animation.
		UISupporter.SetEnableButtonTweenShowHide(touchObject, false);
		UISupporter.SetEnableButtonTween(buttonCardSelectC, false);
		UISupporter.SetEnableButtonTween(buttonCardSelectL, false);
		UISupporter.SetEnableButtonTween(buttonCardSelectR, false);

		this.callbackMiddle = callbackMiddle;
		IsMiddleCallbackReceived = false;

		// The panels start invisible. The tween below raises the root panel's alpha, and the
		// barrier is raised only during the tutorial.
		panel.alpha = 0f;
		panelBarrier.alpha = 0f;
		cardSilverWidget.alpha = 0f;

		foreach (GameObject hidden in hiddenList)
		{
			hidden.SetActive(false);
		}

		//	フェードイン
		{
			// AMTween drives the UIPanel alpha through reflection, going from 0.01 to 1 over
			// secondFadeInAndOut.
			Component comp = base.gameObject.GetComponent("UIPanel");
			System.Reflection.PropertyInfo prop = comp.GetType().GetProperty("alpha");
			AMTween.PropertyTo(comp, AMTween.Hash("delay", 0f, "time", secondFadeInAndOut, "propertyinfo", prop, "from", 0.01f, "to", 1f, "easetype", "easeInQuad"));
		}

		if(RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			//	チュートリアル中はバリア表示
			Component comp = panelBarrier.gameObject.GetComponent("UIPanel");
			System.Reflection.PropertyInfo prop = comp.GetType().GetProperty("alpha");
			AMTween.PropertyTo(comp, AMTween.Hash("delay", 0f, "time", 0.6f, "propertyinfo", prop, "from", 0.01f, "to", 1f, "easetype", "easeInQuad"));

			//	上パネル非表示
			animBarrier.gameObject.SetActive(false);
		}

		LogHelper.Log("UIDialogQuestCardSelect >>>>> >>>>> >>>>> >>>>> >>>>> Boot");
		m_eventAction = _eventAct;
		m_questAction = _questAct;
		m_callback    = _callback;
		m_callbackEnd = _callbackEnd;
		// Both guards start set, so neither card taps nor closing take effect until the later
		// coroutines clear them.
		m_isInput     = true;
		m_isResult    = true;
		m_dummyCategoryId = new List<int>();
		m_dummyValue = new List<int>();
		m_dummyNum = new List<int>();
		// Prepare yields a frame before doing any work, so the AP/BP capture and the gold flag set
		// below are already in place when its body runs.
		RsUtil.StartCoroutineSafe(this, Prepare());

		m_preAP = masterDataManager.Instance.UserStatus.playerInfo.stamina;
		m_maxAP = masterDataManager.Instance.UserStatus.playerInfo.staminaMax;

		m_preBP = masterDataManager.Instance.UserStatus.playerInfo.Bp;
		m_maxBP = masterDataManager.Instance.UserStatus.playerInfo.bpMax;
		// Draws the BP bar and label from the values captured above. The BP animation later counts
		// up from these same values.
		SetBP();

		m_isGoldCard = false;
		//	ゴールドカードフラグの設定
		if (RsSingleton<BattleManager>.Instance.IsNewAPI()) {
			if(Action != null) {
				m_isGoldCard = Action.isWinBonus;
			}
		}

		//	表示するカード演出の設定
		TOGGLE_CARD_EFFCT cardEffct = TOGGLE_CARD_EFFCT.SILVER;
		if(m_isGoldCard)
		{
			cardEffct = TOGGLE_CARD_EFFCT.GOLD;
		}

		toggleCardEffect.indexValue = (int)cardEffct;
	}

	protected override IEnumerator Init()
	{
		yield break;
	}

	/// <summary>
	/// The silver card always auto-selects the middle slot (1). -1 tells co_WaitInAnimation to wait
	/// for the player to tap a card.
	/// </summary>
	private int GetIndexAutoCardSelect()
	{
		// ゴールドカード以外はID1を自動的に選択する
		if(!m_isGoldCard) return 1;
		return -1;
	}

	private IEnumerator Prepare()
	{
		yield return null;

		LogHelper.Log("UIDialogQuestCardSelect >>>>> >>>>> >>>>> >>>>> >>>>> Init");

		// Card faces are filled only when there are several reward entries. m_questAction[i] is
		// read for every slot of cardItemTexture, so it needs at least that many entries.
		if(RsSingleton<BattleManager>.Instance.IsNewAPI() && m_questAction.Count > 1) {
			Coroutine coroutine = null;
			for (int i = 0; i < cardItemTexture.Count; i++)
			{
				// Every image load is started at once and only the last handle is kept. The yield
				// below waits on that final load.
				coroutine = AssetSupport.LoadImageAsync(
					cardItemTexture[i],
					(masterDataManager.eAssetCategory)m_questAction[i].assetCategoryId,
					m_questAction[i].assetValue,
					m_questAction[i].assetNum,
					false);
			}
			if(coroutine != null) {
				yield return coroutine;
			}
			//	カード名
			{
				int i = 0; 
				while(i < cardItemName.Count) {
					uQuestActionData asset = m_questAction[i];
					cardItemName[i].text = AssetSupport.GetAssetNameAndNum(
						(masterDataManager.eAssetCategory)asset.assetCategoryId,
						asset.assetValue,
						asset.assetNum);
					i++;
				}
			}
		}
		// The gold card opens input so the player can tap. The silver card keeps input blocked
		// because it is picked automatically.
		m_isInput = m_isGoldCard == false;

		RsUtil.StartCoroutineSafe(this, co_WaitInAnimation());
	}

	protected override void OnUpdate()
	{
		// Each frame during a BP gain this advances the count-up animation.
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
	/// Waits for the gold intro animation's length and then enables all three card buttons
	/// together.
	/// </summary>
	IEnumerator delayEnableButton(float time)
	{
		yield return new WaitForSeconds(time);
		UISupporter.SetEnableButtonTween(buttonCardSelectC, true);
		UISupporter.SetEnableButtonTween(buttonCardSelectL, true);
		UISupporter.SetEnableButtonTween(buttonCardSelectR, true);
	}

	private IEnumerator co_WaitInAnimation()
	{
		yield return null;

		LogHelper.Log("CardSelect : UIParts : m_isGoldCard : " + m_isGoldCard);
		if(m_isGoldCard)
		{
			animGoldIn.AnimationSequence();
			RsUtil.StartCoroutineSafe(this, delayEnableButton(animGoldIn.Time));
		}

		// The lecture talk plays only once per save, controlled by the QUEST_GET_MANA flag. The
		// coroutine waits until the talk callback clears talk before setting the flag.
		// callbackMiddle then runs on every tutorial pass.
		if(RsSingleton<TutorialManager>.Instance.IsTutorial) {
			if(RsSingleton<TutorialManager>.Instance.GetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_GET_MANA) == false)
			{
				{
					yield return new WaitForSeconds(0.5f);

					bool talk = true;
					// test code
					Debug.LogWarning("@@@@ OK1");
					TutorialManager.PlaySceneTalk(
						RsSingleton<TutorialBattleManager>.Instance.UIQuest.transform,
						"TALK_QUEST_CARD_SELECT_LECTURE",
						(result) => talk = false,
						TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET);
					
					// test code
					Debug.LogWarning("@@@@ OK2");

					while (talk)
					{
						yield return null;
					}

					// test code
					Debug.LogWarning("@@@@ OK3");

					RsSingleton<TutorialManager>.Instance.SetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_GET_MANA, true);
				}
			}

			//	チュートリアル中の中間処理
			if(this.callbackMiddle != null)
			{
				this.callbackMiddle();
			}
		}


		// On the new API a gold card waits for a tap, while a silver card goes straight to the
		// reveal with slot 1. The old API always reveals slot 1.
		if(RsSingleton<BattleManager>.Instance.IsNewAPI()) {
			int index = GetIndexAutoCardSelect();
			if(index == -1) {
				cb_OpenCardButton();
			}else {
				m_selectIndex = index;
				RsUtil.StartCoroutineSafe(this, CardAnim());
			}
		}
		else
		{
			m_selectIndex = 1;
			RsUtil.StartCoroutineSafe(this, CardAnim());
		}
	}

	private void cb_OpenCardButton()
	{
		LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> cb_OpenCardButton");
		m_isInput = false;
	}

	public void OnClick_BackButton()
	{
		LogHelper.Log("CardSelect : OnClick_BackButton");
		// A close already in progress, or a reveal that has not started yet, makes this a no-op.
		if (m_isResult)
		{
			return;
		}

		m_isResult = true;
		RsUtil.StartCoroutineSafe(this, co_CloseCardSelect());
	}

	private IEnumerator co_CloseCardSelect()
	{
		Component CardComponent = base.gameObject.GetComponent("UIPanel");
		System.Reflection.PropertyInfo CardProperty = CardComponent.GetType().GetProperty("alpha");
		// Fades the root panel out. The callback and cleanup below wait for the fade to finish.
		AMTween.PropertyTo(CardComponent, AMTween.Hash("delay", 0f, "time", secondFadeInAndOut, "propertyinfo", CardProperty, "from", 1, "to", 0.01f, "easetype", "easeInQuad"));

		yield return new WaitForSeconds(secondFadeInAndOut);

		if (m_callbackEnd != null)
		{
			CALLBACK_STATUS status = CALLBACK_STATUS.NONE;

			// isApRecovery and callbackParam are reset after they are reported, so the next reward
			// starts from NONE and 0.
			if (isApRecovery)
			{
				status = CALLBACK_STATUS.AP_RECOVERY;
				isApRecovery = false;
			}

			m_callbackEnd(status, callbackParam);
			callbackParam = 0;
		}

		ProcFinish();
	}

	/// <summary>
	/// Hides the barrier, the result toggle and every listed widget. It releases the card face
	/// textures and materials, then cancels tweens still running on this object.
	/// </summary>
	private void ProcFinish()
	{
		panelBarrier.alpha = 0f;
		foreach (UIWidget widget in listAlpha0)
		{
			widget.alpha = 0f;
		}

		resultToggle.gameObject.SetActive(false);

		foreach (UITexture texture in cardItemTexture)
		{
			texture.mainTexture = null;
			texture.material = null;
		}

		AnimatorBase.CancelAMTweens(this.gameObject);
	}

	private void OnClick_Card(UIButtonTween _v)
	{
		// The buttons are disabled before the input check, so any tap, even one that is ignored,
		// leaves them off.
		UISupporter.SetEnableButtonTween(buttonCardSelectC, false);
		UISupporter.SetEnableButtonTween(buttonCardSelectL, false);
		UISupporter.SetEnableButtonTween(buttonCardSelectR, false);
		LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> commandValue : " + _v.commandValue);
		if (m_isInput)
		{
			return;
		}

		m_isInput = true;
		LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> commandValue : " + _v.commandValue);
		// commandValue 11, 12 and 13 map to slots 0, 1 and 2. For example, 12 gives slot 1, and
		// any other value leaves 3.
		m_selectIndex = 3;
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

	private void SetMana(int before, int after)
	{
		// Each value is formatted once and written to every before or after label, across both
		// UILabel and TextMeshPro lists.
		string b = UISupporter.GetManaString(before);
		string a = UISupporter.GetManaString(after);

		foreach(UILabel labelDivideManaBefore in labelDivideManaBeforeList)
		{
			labelDivideManaBefore.text = b;
		}

		foreach (UILabel labelDivideManaAfter in labelDivideManaAfterList)
		{
			labelDivideManaAfter.text = a;
		}

		foreach (TMPro.TextMeshPro labelDivideManaAfter in labelDivideManaAfterList2)
		{
			labelDivideManaAfter.text = a;
		}
	}

	private void SetupDivide()
	{
		int manaMax = UISupporter.MANA_MAX;
		int mana = RsSingleton<BattleManager>.Instance.GetMana();

		// When the limit is exceeded, mana below the cap is raised to exactly the cap. For
		// example, if MANA_MAX were 100 and mana 80, the labels show 80 to 100, toggle 1 is set
		// and 20 is added. Mana already at the cap shows the cap on both sides with toggle 2.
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
			// Otherwise every mana-type divide asset is summed. For example, two mana assets of 5
			// and 3 show mana to mana+8, and 8 is added to the battle mana.
			int manaGain = 0;
			foreach (APIResponseRewardData asset in Action.divide.asset)
			{
				if (AssetSupport.IsMana(asset.assetCategoryId, asset.assetValue))
				{
					manaGain += asset.assetNum;
				}
			}

			toggleDivideLimit.indexValue = 0;
			SetMana(mana, mana + manaGain);
			RsSingleton<BattleManager>.Instance.AddMana(manaGain);
		}
	}

	/// <summary>
	/// Null when there is no action list. The gold card returns the tapped slot's entry, and the
	/// silver card always returns the first entry whatever m_selectIndex holds.
	/// </summary>
	private uQuestActionData Action
	{
		get {
			if(m_questAction == null) {
				return null;
			}
			if(m_isGoldCard) {
				return m_questAction[m_selectIndex];
			}else {
				return m_questAction[0];
			}
		}
	}

	private IEnumerator CardAnim()
	{
		// SetupAsset must run first, because the reveal coroutine reads the m_asset fields it
		// fills.
		SetupAsset();
		RsUtil.StartCoroutineSafe(this, co_ActiveCardSelectAnim());

		// When a callback was given, the timer does not start until the middle callback has been
		// received.
		while (m_callback != null && IsMiddleCallbackReceived == false)
		{
			yield return null;
		}

		float waitTime = touchSecondGold;
		//	ゴールドではない場合タップ開始時間の変更
		if(!m_isGoldCard)
		{
			// Reads the result layout index written by co_ActiveCardSelectAnim. For example, a
			// silver item waits 3 s, or 3.3 s on the old API.
			switch ((TOGGLE_RESULT)resultToggle.indexValue)
			{
				case TOGGLE_RESULT.ITEM:
					waitTime = autoTouchSecondItem;
					break;
				case TOGGLE_RESULT.ARMR_DECOMP:
					waitTime = autoTouchSecondArmrDivide;
					break;
				case TOGGLE_RESULT.ARMR:
					waitTime = autoTouchSecondArmr;
					break;
				case TOGGLE_RESULT.AP_BP:
					waitTime = autoTouchSecondApBp;
					break;
			}
		}

		if(!RsSingleton<BattleManager>.Instance.IsNewAPI())
		{
			waitTime += 0.3f;
		}

		//	指定時間後、タッチを有効化
		yield return new WaitForSeconds(waitTime);


		//	魔力装備アイテム初回拾得時ヘルプ表示
		if(RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstManaEquip == false && UISupporter.IsAtom((masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue))
		{
			var dialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true, null, null);
			bool task = false;
			var list = new List<string>();
			list.Add("UIParts/Help/ST_Quest_ManaEquip");
			dialog.Boot(() => task = true, list, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);

			while (task == false) yield return null;

			RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstManaEquip = true;
			RsSingleton<SaveDataManager>.Instance.Save();
		}

		// The gold card and auto-attack mode close on their own. Otherwise the tap target is
		// enabled and the player closes the screen.
		if(m_isGoldCard || RsSingleton<BattleManager>.Instance.IsAutoAttackMode) {
			OnClick_BackButton();
		}else {
			// タッチ受付
			UISupporter.SetEnableButtonTweenShowHide(touchObject, true);
		}
	}

	private void SetupToggleMax(bool isGold, masterDataManager.eAssetCategory assetCategory, int assetValue)
	{
		bool isItemMax = false;
		bool isWeaponMax = false;

		switch(assetCategory)
		{
			// A card counts as full when the owned card count is already at or above the player's
			// card cap.
			case masterDataManager.eAssetCategory.CARD:
			{
				int cardNum = masterDataManager.Instance.UserCardNum.cardNum;
				int max = masterDataManager.Instance.UserStatus.playerInfo.cardMaxCount;

				isWeaponMax = cardNum >= max;
			}
			break;

			case masterDataManager.eAssetCategory.ITEM:
			{
				// しきい値の取得
				int itemCount = 0;
				int max = 0;
				{
					uUserItemListData item = masterDataManager.Instance.GetUserItem(assetValue);
					if(item != null)
					{
						itemCount = item.itemLife;
					}
					
					ItemData data = masterDataManager.Instance.GetItemData(assetValue);
					if(data != null)
					{
						max = data.ItemLifeMax;
					}
				}
				// An item counts as full only when both the owned count and the cap are known and
				// nonzero. For example, 99/99 is full, while 0/99 and a missing item are not.
				if(itemCount != 0 && max != 0 && itemCount >= max)
				{
					isItemMax = true;
				}
				Debug.LogWarning("item : " + itemCount + "/" + max);
			}
			break;
		}

		toggleIsItemMax.booleanValue	= isItemMax;
		toggleIsWeaponMax.booleanValue	= isWeaponMax;
		if(isGold) {
			// Gold layouts hold three normal indices followed by three full ones. For example,
			// slot 2 with a full inventory gives 5.
			toggleCardIndex.indexValue = m_selectIndex + ((isItemMax || isWeaponMax) ? 3 : 0);
		}else {
			toggleSilverStatus.indexValue = (isItemMax || isWeaponMax) ? (int)TOGGLE_STATUS.MAX : (int)TOGGLE_STATUS.NORMAL;
		}
	}

	private void SetupAsset()
	{
		if(RsSingleton<BattleManager>.Instance.IsNewAPI())
		{
			if(m_isGoldCard)
			{
				m_assetCategoryId = m_questAction[m_selectIndex].assetCategoryId;
				m_assetValue      = m_questAction[m_selectIndex].assetValue;
				m_assetNum        = m_questAction[m_selectIndex].assetNum;
				// The selected reward's extendRewardId is stored in the shared quest work.
				// m_callback then runs after the asset fields are filled.
				masterDataManager.questWork.SelectExtendRewardId = m_questAction[m_selectIndex].extendRewardId;
				SetupToggleMax(true, (masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue);
			}
			else
			{
				m_assetCategoryId = m_questAction[0].assetCategoryId;
				m_assetValue      = m_questAction[0].assetValue;
				m_assetNum        = m_questAction[0].assetNum;
				SetupToggleMax(false, (masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue);
				masterDataManager.questWork.SelectExtendRewardId = m_questAction[0].extendRewardId;
			}

			if(m_callback != null) m_callback();
		}
		else
		{
			m_assetCategoryId = (int)m_eventAction.dropItem.assetCategoryId;
			m_assetValue = (int)m_eventAction.dropItem.assetValue;
			m_assetNum = (int)m_eventAction.dropItem.assetNum;

			foreach (uQuestRewardData reward in m_eventAction.dummyItem)
			{
				// Category 16 rewards are rewritten to fixed category and value ids. A value other
				// than 1 or 2 adds no m_dummyValue entry, so that list can be shorter than the
				// other two.
				if (reward.assetCategoryId == 16)
				{
					m_dummyCategoryId.Add(3);
					if (reward.assetValue == 1)
					{
						m_dummyValue.Add(18);
					}
					else if (reward.assetValue == 2)
					{
						m_dummyValue.Add(20);
					}

					m_dummyNum.Add(reward.assetNum);
				}
				else
				{

					m_dummyCategoryId.Add(reward.assetCategoryId);
					m_dummyValue.Add(reward.assetValue);
					m_dummyNum.Add(reward.assetNum);
				}
			}
		}
	}

	private IEnumerator co_ActiveCardSelectAnim()
	{

		yield return null;

		// Closing is allowed from this point on, one frame after the reveal starts.
		m_isResult = false;

		uUserStatusData _status = (masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo);

		int _index = 0;


		switch ((masterDataManager.eAssetCategory)m_assetCategoryId)
		{
			case masterDataManager.eAssetCategory.CARD:


				_index = 2;

				bool _is_loadCard = false;

				masterDataManager.Instance.IsFromQuestCardSelect = true;
				RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(m_assetValue, getItemTexture[m_selectIndex], (Material x) =>
				{
					// おそらく、画像読み込み失敗時以下の条件になる
					if(x.mainTexture == null)
					{
						// 画像がない場合、Empty.pngを表示する
						LogHelper.LogWarning("no exist image!! cardId = " + m_assetValue);
						// When the loaded material has no texture, the card thumbnail placeholder
						// from Resources is shown instead.
						x.mainTexture = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
					}

					getItemTexture[m_selectIndex].material = x;
					getItemTexture[m_selectIndex].mainTexture = x.mainTexture;
					_is_loadCard = true;
				}, false);

				CardData __cardData = masterDataManager.Instance.GetCardData(m_assetValue);
				if (labelArmsName1 != null) labelArmsName1.text = __cardData.Name;
				if (labelArmsName2 != null) labelArmsName2.text = __cardData.Name;


				m_ownedCardNumMax = 0;
				APIResponseCardGetNum _resp = (masterDataManager.Instance.UserCardNum == null ? null : masterDataManager.Instance.UserCardNum);

				if (_resp != null)
				{
					// The shown count includes the card just won but never exceeds the cap. For
					// example, 49 owned with a cap of 50 shows 50/50, and 50 owned also shows
					// 50/50.
					m_ownedCardNum = Mathf.Min( _resp.cardNum + 1, _status.cardMaxCount );
					if( _status != null )
					{
						m_ownedCardNumMax = _status.cardMaxCount;
					}
				}
				else
				{
					m_ownedCardNum = 0;
				}

				if( labelHaveCardNum != null ) labelHaveCardNum.text = string.Empty + m_ownedCardNum + "/" + m_ownedCardNumMax;


				if(RsSingleton<BattleManager>.Instance.IsNewAPI()) {
					if(this.Action != null && this.Action.divide != null) {
						// On the new API a card with divide assets or a limit-over flag switches
						// to the divide layout (1) and applies the mana gain right away.
						if ((Action.divide.asset != null && Action.divide.asset.Count > 0) || Action.divide.flgLimitOver)
						{
							_index = 1;
							SetupDivide();
						}
					}
				}

				// The layout is not switched until the card image callback has run.
				while(_is_loadCard == false) {
					yield return null;
				}




				break;

			case masterDataManager.eAssetCategory.STAMINA:


				_index = 3;

				bool _is_loadRecovery = false;

				// Only assetValue 1 is AP, and every other value is treated as BP.
				bool _is_BP = (m_assetValue == 1 ? false : true);

				recoveryToggle.booleanValue = _is_BP;
				recoveryToggle2.booleanValue = _is_BP;

				int _item_type = 18;
				if (!_is_BP)
				{
					isApRecovery = true;
					_item_type = 18;

					// The callback gets the stamina after the gain, capped at the maximum. For
					// example, stamina 40 of 50 with a gain of 20 gives a recovery of 10 and a
					// param of 50, while the label still shows AP+20.
					int recoveryNum = Mathf.Min((masterDataManager.Instance.UserStatus.playerInfo.staminaMax - masterDataManager.Instance.UserStatus.playerInfo.stamina), m_assetNum);
					labelRecoveryAPNum.text = "AP+" + m_assetNum;
					callbackParam = (recoveryNum + masterDataManager.Instance.UserStatus.playerInfo.stamina);
				}
				else
				{
					if (m_assetValue == 2)
					{
						_item_type = 20;
						labelRecoveryBPNum.text = "BP+" + m_assetNum;

					}
				}

				// The icon loads as item 18 unless the BP branch switched it to 20. Either
				// callback marks the load as done.
				AssetSupport.LoadAsync(getItemTexture[m_selectIndex], masterDataManager.eAssetCategory.ITEM, _item_type, null, (Texture2D x) =>
				{
					getItemTexture[m_selectIndex].mainTexture = x;
					_is_loadRecovery = true;
				}, (Material x) =>
				{
					getItemTexture[m_selectIndex].material = x;
					_is_loadRecovery = true;
				}, 0, true);



				if (_is_BP)
				{
					LogHelper.Log(">>>>> UIDialogQuestRankUp >>>>> Init >>>>> m_preBP : " + m_preBP);
					LogHelper.Log(">>>>> UIDialogQuestRankUp >>>>> Init >>>>> m_maxBP : " + m_maxBP);

					int recoveryNum = Mathf.Min((masterDataManager.Instance.UserStatus.playerInfo.bpMax - masterDataManager.Instance.UserStatus.playerInfo.bp), m_assetNum);
					m_bpRecoveryVal = recoveryNum;
					// The displayed BP gain is the full reward amount. co_StartUIAnimationBP later
					// caps the target at m_maxBP.
					m_bpRecoveryVal = m_assetNum;


					if (labelBPRecovery != null) labelBPRecovery.text = "+" + m_bpRecoveryVal;
					if (labelBPRecoveryGlow != null) labelBPRecoveryGlow.text = "+" + m_bpRecoveryVal;
				}

				while(_is_loadRecovery == false)
				{
					yield return null;
				}

				if (RsSingleton<BattleManager>.Instance.IsNewAPI())
				{
					// The BP count-up runs only for a BP reward with a positive gain while BP is
					// below maximum. The old API checks the drop item's value instead.
					if (m_assetValue == 2 && m_bpRecoveryVal > 0 && m_preBP < m_maxBP)
					{
						RsUtil.StartCoroutineSafe(this, co_StartUIAnimationBP());
					}
				}
				else
				{

					if (m_eventAction.dropItem.assetValue == 2 && m_bpRecoveryVal > 0 && m_preBP < m_maxBP)
					{
						RsUtil.StartCoroutineSafe(this, co_StartUIAnimationBP());
					}
				}

				break;

			default:


				_index = 0;
				bool _is_loadItem = false;
				AssetSupport.LoadAsync(getItemTexture[m_selectIndex], (masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue, null, (Texture2D x) =>
				{
					getItemTexture[m_selectIndex].mainTexture = x;
					_is_loadItem = true;
				}, (Material x) =>
				{
					getItemTexture[m_selectIndex].material = x;
					_is_loadItem = true;
				}, 0, true);

				// Each name label is optional. The first label shows name and count together,
				// while the other two split them.
				if (labelItemName != null)
				{
					labelItemName.text = (AssetSupport.GetRewardName((masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue) + "×" + m_assetNum);
				}

				if (labelItemName1 != null)
				{
					labelItemName1.text = (AssetSupport.GetRewardName((masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue));
				}

				if (labelItemName2 != null)
				{
					labelItemName2.text = ("×" + m_assetNum);
				}
				while(_is_loadItem == false)
				{
					yield return null;
				}
				break;
		}


		UIPartsCardEffect effect = getItemTexture[0].GetComponentInChildren<UIPartsCardEffect>();
		if(effect != null) {
			// The card effect under the first texture is shown only when m_assetCategoryId equals
			// 1.
			effect.gameObject.SetActive(m_assetCategoryId == 1);
		}

		LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> m_selectIndex : " + m_selectIndex);
		LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> _index : " + _index);
		resultToggle.indexValue = _index;

		//位置等の調整
		{
			// The result toggle is re-centred, and the item layout is raised by 10 units.
			resultToggle.transform.localPosition = new Vector3(0,0,0);

			if(_index == (int)TOGGLE_RESULT.ITEM)
			{
				GameObject itemToggle = resultToggle.toggleList[(int)TOGGLE_RESULT.ITEM].gameObject;
				itemToggle.transform.localPosition = new Vector3(0, 10 ,0);
			}
		}
		resultToggle2.indexValue = _index;

		yield return null;

		LogHelper.Log(">@>@>@>@> UIDialogQuestCardSelect >>>>> cardSelectAnim.AnimationSequence");

		int rewardTypeIndex = 0;
		switch ((masterDataManager.eAssetCategory)m_assetCategoryId)
		{
			case masterDataManager.eAssetCategory.ITEM:
				rewardTypeIndex = 0;
				break;
			case masterDataManager.eAssetCategory.CARD:
				if(UISupporter.IsConfigAutoDivide((masterDataManager.eAssetCategory)m_assetCategoryId, m_assetValue))
				{
					rewardTypeIndex = 1;
				}
				else
				{
					rewardTypeIndex = 2;
				}
				break;
			case masterDataManager.eAssetCategory.STAMINA:
				rewardTypeIndex = 3;
				break;
		}

		// The gold and silver cards each play their own select animation, after all the result
		// toggles are set.
		if(m_isGoldCard) {
			animGoldSelect.AnimationSequence();
		}else {
			animSilverSelect.AnimationSequence();
		}
	}

	private IEnumerator co_StartUIAnimationBP()
	{
		yield return new WaitForSeconds(4f);

		// The target is capped at the maximum. For example, pre 8, gain 5 and max 10 give 10. It
		// runs 4 s after the reveal.
		int _rcv = m_preBP + m_bpRecoveryVal;
		if (_rcv > m_maxBP)
		{
			_rcv = m_maxBP;
		}

		SetBPRecovery( _rcv );
	}


	private void SetBPBar(float value)
	{
		progressBarBP.value = value;
		progressBarBP2.value = value;
		// The particle follows the bar's fill edge, at the foreground width times the fraction.
		particleBarBP.transform.localPosition = new Vector3(progressBarBP.foregroundWidget.width * value, particleBarBP.transform.localPosition.y, particleBarBP.transform.localPosition.z);
	}

	private void SetBP()
	{
		SetBPBar((float)m_preBP / (float)m_maxBP);
		if (labelBPNum != null)
		{
			labelBPNum.text = m_preBP.ToString() + "/" + m_maxBP.ToString();
		}
	}

	private void OnUpdateRecoveryBP()
	{
		m_timeIntervalBP += Time.deltaTime;
		// BP rises by one at most once per frame, at least 0.01 s apart, because the timer resets
		// to zero on every step. The callers guarantee a count of at least 1, so it reaches zero
		// and stops.
		if (m_timeIntervalBP >= 0.01f)
		{
			m_timeIntervalBP = 0f;
			m_preBP++;
			LogHelper.Log("OnUpdateRecoveryBP : " + m_preBP);
			SetBP();
			m_bpRecoveryCnt--;
			if (m_bpRecoveryCnt == 0)
			{
				particleBarBP.gameObject.SetActive(false);
				m_isBPRecovery = false;
			}
		}
	}

	private void SetBPRecovery(int _val)
	{
		SoundManager.SePlay(SoundManager.SE_ID._bp_recover);
		// For example, pre 8 and target 10 give 2 steps. The sound plays once at the start.
		m_bpRecoveryCnt = _val - m_preBP;
		m_timeIntervalBP = 0f;
		m_isBPRecovery = true;
	}

	// TouchObjectのコールバック
	private void OnClick_TouchObject()
	{
		// test code
		Debug.LogWarning("@@@ TouchObject");

		// Goes through the same m_isResult guard, so taps after closing has begun do nothing.
		OnClick_BackButton();
	}
}
