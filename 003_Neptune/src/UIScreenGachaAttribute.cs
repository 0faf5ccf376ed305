/*
 * Runs the gacha screen for one element and one equipment kind, chosen by categorySubId. Init
 * turns that id into an element, a marquee category and a scene id, runs the API requests, then
 * calls SetView. SetView fills the toggles, crystals, timer, step data, pickup cards and gacha
 * buttons, then starts SetViewCoroutine. That coroutine waits, in order, for the intro animation,
 * a first-visit tap, a pending bonus dialog and an optional review dialog, and then clears
 * isShowDialog. After a play, AfterResult stores any hit bonus and redraws, and CoroutineExecEnd
 * waits for isShowDialog to clear before it announces the next gacha in the set list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenGachaAttribute : UIScreenGachaBase
{
	//----------------------------------------------
	// シリアライズ.
	//----------------------------------------------
	[SerializeField] private UICompositeToggle toggleAttribute;			// 専用or汎用トグル
	/// <summary>
	/// Driven by the AttributeType value, 1 to 10, in SetView; toggleAttribute gets the Attribute
	/// value, 1 to 5, instead.
	/// </summary>
	[SerializeField] private UICompositeToggle toggleAttributeDetail;	// タイプ選択トグル

	/// <summary>
	/// Indexed by startIndex in SetToggleTimer, which gets 2 from SetView or is forced to 0, so
	/// this array needs at least three entries.
	/// </summary>
	[SerializeField] protected UILabel[] labelTimers;					// 残り時間表示(Day).
	/// <summary>
	/// This label and the Day label below both get the same localized text naming the next gacha.
	/// </summary>
	[SerializeField] protected UILabel labelLimitTimer_Time;			// 残り時間表示(Time).
	[SerializeField] protected UILabel labelLimitTimer_Day;				// 残り時間表示(Day).

	//----------------------------------------------
	// パブリック.
	//----------------------------------------------

	/// <summary>
	///	属性を表す列挙
	/// </summary>
	public enum Attribute
	{
		/// <summary>
		/// Values start at 1 and go straight to toggleAttribute.SetIndexValue, so changing them
		/// changes which toggle entry is shown.
		/// </summary>
		Fire		= 1,
		Ice			= 2,
		Thunder		= 3,
		Light		= 4,
		Dark		= 5,
	}

	/// <summary>
	///	属性タイプを表す列挙
	/// </summary>
	public enum AttributeType
	{
		/// <summary>
		/// These values match categorySubId and the ids in the gacha set list. Minus one, they
		/// index the category, sceneId and att arrays in Init and both key arrays, so every one of
		/// those arrays must keep this arms-then-armor order.
		/// </summary>
		FireArms		= 1,
		FireArmor		= 2,
		IceArms			= 3,
		IceArmor		= 4,
		ThunderArms		= 5,
		ThunderArmor	= 6,
		LightArms		= 7,
		LightArmor		= 8,
		DarkArms		= 9,
		DarkArmor		= 10,
	}

	//----------------------------------------------
	// プライベート.
	//----------------------------------------------

	private bool isSpecial;
	private bool isSpecial_RedCrystalOnly;

	/// <summary>
	/// Filled once in Init before ApiAccess; CreateRequestList_Init reads category, SetView reads
	/// attribute and type, and OnClick reads sceneId.
	/// </summary>
	private Info info;
	/// <summary>
	/// Recomputed on each SetView as GachaStatus.setNum + 1, so a setNum of 0 gives step 1.
	/// </summary>
	private int stepNum;
	private bool isEndStep;
	/// <summary>
	/// May be null; OnClick reads DialogText only when it is set and only for a 10-play.
	/// </summary>
	private GachaLocalStepData gachaStepData;

	public UIPartsCommonGachaBtn commonGachaButton;

	/// <summary>
	/// Zero means no bonus is pending. AfterResult sets it, and SetViewCoroutine shows it in a
	/// dialog and resets it to 0 when that dialog closes or cannot open.
	/// </summary>
	private int bonusExtendRewardId = 0;

	private int buttonBitIndex = 7;

	// 属性ガチャ情報
	private struct Info
	{
		public AttributeType type;
		public Attribute attribute;
		public APIRequestUserMarquee.CATEGORY category;
		public int sceneId;
	}

	/// <summary>
	///	 初期化.
	/// </summary>
	protected override IEnumerator Init ()
	{
		LogHelper.Log ("AttributeGacha : Init");

		SetInitScreen (SoundManager.BGM_ID._BGM071);

		if (gachaTheme)
		{
			// OnClick and CreateRequestList_DoGacha send m_gachaThemeId as the play theme, while
			// the status request and SetView use gachaThemeId.
			m_gachaThemeId = gachaTheme.gachaThemeId;
		}
		
		APIRequestUserMarquee.CATEGORY[] category =
		{
			APIRequestUserMarquee.CATEGORY.GACHA_ATTRIBUTE_FIRE_ARMS,
			APIRequestUserMarquee.CATEGORY.GACHA_ATTRIBUTE_FIRE_ARMOR,
			APIRequestUserMarquee.CATEGORY.GACHA_ATTRIBUTE_ICE_ARMS,
			APIRequestUserMarquee.CATEGORY.GACHA_ATTRIBUTE_ICE_ARMOR,
			APIRequestUserMarquee.CATEGORY.GACHA_ATTRIBUTE_THUNDER_ARMS,
			APIRequestUserMarquee.CATEGORY.GACHA_ATTRIBUTE_THUNDER_ARMOR,
			APIRequestUserMarquee.CATEGORY.GACHA_ATTRIBUTE_LIGHT_ARMS,
			APIRequestUserMarquee.CATEGORY.GACHA_ATTRIBUTE_LIGHT_ARMOR,
			APIRequestUserMarquee.CATEGORY.GACHA_ATTRIBUTE_DARK_ARMS,
			APIRequestUserMarquee.CATEGORY.GACHA_ATTRIBUTE_DARK_ARMOR
		};

		// Arms and armour of one element share a scene id: type 1 and 2 give 22, 3 and 4 give 23,
		// 5 and 6 give 24, 7 and 8 give 25, 9 and 10 give 26. Keep this array in the same order as
		// category and att.
		int[] sceneId = {22, 22, 23, 23, 24, 24, 25, 25, 26, 26};

		UIScreenGachaAttribute.Attribute[] att =
		{
			Attribute.Fire,
			Attribute.Fire,
			Attribute.Ice,
			Attribute.Ice,
			Attribute.Thunder,
			Attribute.Thunder,
			Attribute.Light,
			Attribute.Light,
			Attribute.Dark,
			Attribute.Dark
		};

		// categorySubId is taken as an AttributeType value, 1 to 10; the three lookup arrays follow
		// that enum's order, so 0 or an id above 10 runs below the start or past the end and throws.
		info.type = (UIScreenGachaAttribute.AttributeType)categorySubId;
		// Example: categorySubId 4 is IceArmor, giving index 3, which yields Ice,
		// GACHA_ATTRIBUTE_ICE_ARMOR and scene 23.
		info.attribute = att[(int)info.type-1];
		info.category = category[(int)info.type-1];
		info.sceneId = sceneId[(int)info.type-1];

		// ApiAccess must finish before SetView, because SetView reads GachaStatus.setNum and the
		// attribute lists from masterDataManager.
		yield return ApiAccess();
		yield return RsUtil.StartCoroutineSafe(this, SetView ());
		
		if (buttonTouch)
		{
			UISupporter.SetEnableButtonTweenShowHide(buttonTouch, false);
		}

		// isFirst comes from the base class; on repeat visits the listed objects stay hidden for
		// the whole screen.
		if (!isFirst)
		{
			foreach(GameObject go in hideNoFirstObjectList)
			{
				go.gameObject.SetActive(false);
			}			
		}
	}

	[SerializeField] private List<GameObject> hideNoFirstObjectList;

	/// <summary>
	///	APIアクセス(各APIでオーバーライド用)
	/// </summary>
	protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		// ユーザーMarquee情報を取得する
		APIRequestUserMarquee requestUserMarquee = new APIRequestUserMarquee();
		requestUserMarquee.SetCategory(info.category);
		requestList.Add(requestUserMarquee);

		// ガチャの状态を取得(stepNumの取得)
		APIRequestGachaStatus requestGachaStatus = new APIRequestGachaStatus();
		requestGachaStatus.gachaThemeId = gachaThemeId;
		requestList.Add(requestGachaStatus);

		APIRequestDatabaseUnityConstList requestUnityConstList = new APIRequestDatabaseUnityConstList();
		requestUnityConstList.unityKeyList = new List<string>();
		requestUnityConstList.unityKeyList.Add("gachaAttributeSetList");
		requestUnityConstList.unityKeyList.Add("gachaAttributePickupList");
		requestList.Add(requestUnityConstList);

		if (stateTimer != null)
		{
			// The server time request is added only when a stateTimer is present.
			requestList.Add(new APIRequestSystemGetTime());
		}
		
		return requestList;
	}
	
	/// <summary>
	/// API受信後の画面初期表示.
	/// </summary>
	/// <param name="_anim">true = あり / false = なし</param>
	protected override IEnumerator SetView ( bool _anim = true )
	{
		TopObject.SetActive(true);

		// 属性
		if (toggleAttribute != null)
		{
			toggleAttribute.SetIndexValue((int)info.attribute);
		}
		
		// 武器or防具
		if (toggleAttributeDetail != null)
		{
			toggleAttributeDetail.SetIndexValue((int)info.type);
		}

		SetViewCristal();

		// Stays true until SetViewCoroutine ends, which keeps CoroutineExecEnd waiting behind
		// every dialog that this screen opens.
		isShowDialog = true;

		SetTimer();

		// Slot 2 is the default label; SetToggleTimer replaces it with 0 when there is no next
		// gacha.
		SetToggleTimer(2,UIPartsGachaTimer.VIEW_TYPE.ENDTIME);

		// ガチャ末尾敵撃破
		stepNum = masterDataManager.Instance.GachaStatus.setNum + 1;
		gachaStepData = masterDataManager.Instance.GetGachaLocalStepData(gachaThemeId, stepNum, true);

		LogHelper.Log(" ####################### gacha theme id : " + gachaThemeId + " step num : " + stepNum);

		SetPickupCardIds();
		// commonGachaButton is a public field and is used without a null check, so it must be
		// assigned in the scene.
		commonGachaButton.SetCommonGachaBtn(this, multiCount, stepNum, true);

		// AfterResult passes false, which skips the intro animation and fade after a play.
		if(_anim)
		{
			// AnimController を再生する (次遷移とSEがかぶらないように.)
			if (AnimController != null)
				AnimController.AnimationSequence();
			
			if ( canvas != null )
			{
				canvas.CanvasIn();
				RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
			}
		}

		// Not awaited: SetView ends at once, while the dialog sequence runs as its own coroutine.
		RsUtil.StartCoroutineSafe(this, SetViewCoroutine(_anim));

		yield break;
	}

	[SerializeField] protected UIButtonTween buttonTouch;											// タッチ受付ボタン

	protected override void SetToggleTimer(int startIndex,UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
	{
		// Finds categorySubId in the set list and names the entry after it. With [1,3,5] and
		// categorySubId 3: i is 1, n is 2, id is 5, so the ThunderArms timer key is used and slot
		// 2 stays. If the id is missing, i equals Count and n is past the end, so the result is
		// the same as for the last entry: slot 0 and the labels left as they were. A null list
		// leaves both the slot and the labels unchanged.
		APIResponseGachaAttributeSetList setList = masterDataManager.Instance.GachaAttributeSetList;

		if (setList != null) 
		{
			// 現在表示ガチャの位置検索
			int i, n;
			for(i = 0; i < setList.setList.Count; i++)
			{
				if (categorySubId == setList.setList[i]) break;
			}

			// 次のガチャIDを取得
			n = i+1;
			if (n >= setList.setList.Count) 
			{
				startIndex = 0;
			} 
			else 
			{
				int id = setList.setList[n];

				// 現在の部位次のガチャへの文言
				string[] mstr = {"GACHA_ATTRIBUTE_FIRE_ARMS_TIMER", "GACHA_ATTRIBUTE_FIRE_ARMOR_TIMER", "GACHA_ATTRIBUTE_ICE_ARMS_TIMER", "GACHA_ATTRIBUTE_ICE_ARMOR_TIMER", "GACHA_ATTRIBUTE_THUNDER_ARMS_TIMER", "GACHA_ATTRIBUTE_THUNDER_ARMOR_TIMER", "GACHA_ATTRIBUTE_LIGHT_ARMS_TIMER", "GACHA_ATTRIBUTE_LIGHT_ARMOR_TIMER", "GACHA_ATTRIBUTE_DARK_ARMS_TIMER", "GACHA_ATTRIBUTE_DARK_ARMOR_TIMER" };
				// id is read as an AttributeType value, 1 to 10, so id - 1 picks the matching key.
				string timerMessage = masterDataManager.Instance.MessageForKey(mstr[id-1]);
				labelLimitTimer_Time.text = timerMessage;
				labelLimitTimer_Day.text = timerMessage;
			}
		}

		stateTimer.labelRemainTime = labelTimers[startIndex];
		LogHelper.Log(" ################### SetToggleTimer startIndex : " + startIndex);

		base.SetToggleTimer(startIndex, viewType);
	}

	private List<int> pickupCardList = new List<int>();

	/// <summary>
	/// Rebuilds the card ids shown by the pickup dialog from the reward ids for info.type. It skips
	/// rewards or cards missing from master data, with a log, as well as non-card rewards and cards
	/// with KiraFlg set. It also drops duplicates.
	/// </summary>
	private void SetPickupCardIds()
	{
		pickupCardList.Clear();

		List<int> list= masterDataManager.Instance.GachaAttributePickupList.GetPickupList(info.type);

		foreach (int rewardId in list)
		{
			ExtendRewardData ext = UISupporter.GetExtendRewardGachaData(rewardId);
			if (ext == null)
			{
				LogHelper.LogError("illigal no rewardId at extend_reward_m : " + rewardId);
				continue;
			}
			
			if(ext.AssetCategoryId == masterDataManager.eAssetCategory.CARD)
			{
				int cardId = ext.AssetValue;
				CardData card = masterDataManager.Instance.GetCardData(cardId);
				if (card == null)
				{
					LogHelper.LogError("illigal no cardId at card_m : " + cardId);
					continue;
				}

				// 虹の場合は利用しない
				if (card.KiraFlg == true) continue;
				
				if (!pickupCardList.Contains(cardId))
				{
					pickupCardList.Add(cardId);
				}
			}
		}

		if(pickupCardList.Count > 0)
		{
			// Sorts by rarity, highest first: rarities 3, 5, 4 come out as 5, 4, 3. List.Sort is
			// not stable, so cards of equal rarity may change order. Every id here was already
			// found by GetCardData above.
			pickupCardList.Sort((int a, int b) => 
			{
				CardData aCard = masterDataManager.Instance.GetCardData(a);
				CardData bCard = masterDataManager.Instance.GetCardData(b);
				return (int)bCard.Rare - (int)aCard.Rare;
			});
		}
	}

	private void OnClickTouch ()
	{
		// Releases the wait loop for the first-visit tap in SetViewCoroutine.
		isClickTouch = true;
		
		if (buttonTouch)
		{
			UISupporter.SetEnableButtonTweenShowHide(buttonTouch, false);
		}
	}

	private bool isClickTouch = false;

	protected override IEnumerator SetViewCoroutine ( bool _anim = true )
	{
		if (_anim && AnimController)
		{
			bool wait = true;
			// Replaces any earlier Callback. The loop ends only when the animation invokes it.
			AnimController.Callback = () =>
			{
				wait = false;
			};
			
			while (wait)
			{
				// AnimController.Callback;（アニメ終了時に呼ばれる関数ポインタ）が解放されるのを待つ
				yield return null; 
			}
		}

		// First visit only: wait for a tap, play the schedule animation in auto-play for its Time
		// in seconds, then clear isFirst so later SetView calls skip this block.
		if (isFirst)
		{
			isClickTouch = false;
			
			if (buttonTouch)
			{
				UISupporter.SetEnableButtonTweenShowHide(buttonTouch, true);
			}
			
			while (!isClickTouch)
			{
				yield return null;
			}
			
			RsSingleton<UISupporter>.Instance.StartAutoPlay();
			
			if (AnimControllerSchedule)
			{
				AnimControllerSchedule.AnimationSequence();
				yield return new WaitForSeconds(AnimControllerSchedule.Time);
			}
			
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();

			isFirst = false;
		}

		LogHelper.Log(" ##################### bonus extend reward id : " + bonusExtendRewardId);
		if (bonusExtendRewardId > 0)
		{
			bool wait = true;
			System.Action <int> callback = (x) => 
			{
				wait = false;
				bonusExtendRewardId = 0;
			};
			
			UIDialogGachaAttributeBackToTop dialog = RsGUIManager.ReqDialog<UIDialogGachaAttributeBackToTop>("Gacha/UIDialogGachaAttributeBackToTop", true, callback);
			
			// When no dialog opens, the bonus is dropped at once so the sequence does not stall.
			if (dialog == null)
			{
				wait = false;
				bonusExtendRewardId = 0;
			}
			else
			{
				dialog.bonusExtendRewardId = bonusExtendRewardId;
				dialog.title = masterDataManager.Instance.MessageForKey("GACHA_ATTRIBUTE_DIALOG_B2T_TITLE");
				
				while (wait)
				{
					yield return null;
				}
			}
		}

		// The review dialog needs isShowDialogReview set and IS_AU false. The
		// gachaSsrReviewBarrierAndroid constant blocks it for any value other than "0", and a
		// missing constant lets it show.
		if (isShowDialogReview && !masterDataManager.Instance.IS_AU)
		{
			bool barrier = false;
			
			if (masterDataManager.Instance.DataBaseUnityConst != null)
			{
				uDataBaseUnityConstData data = null;
				
				data = masterDataManager.Instance.DataBaseUnityConst.gachaSsrReviewBarrierAndroid;
				
				if (data != null)
				{
					string val = data.unityValue;
					if (!val.Equals("0"))
					{
						barrier = true;
					}
				}
			}
			
			if (!barrier)
			{
				bool wait = true;
				System.Action <int> callback = (x) => 
				{
					// Clears both flags together, so the review is not asked again until
					// isShowDialogReview is set anew.
					wait = isShowDialogReview = false;
				};
				
				UIDialogReview dialog = RsGUIManager.ReqDialog<UIDialogReview>("Gacha/UIDialogReview", true, callback);
				
				if (dialog == null)
				{
					wait = isShowDialogReview = false;
				}
				else
				{
					dialog.msg.text = masterDataManager.Instance.MessageForKey("DIALOG_REVIEW_RARE_GACHA_SSR_MESSAGE");
					
					while (wait)
					{
						yield return null;
					}
					
					// Saved only after a review dialog has really been shown and closed.
					RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstSSR = true;
					RsSingleton<SaveDataManager>.Instance.Save();
				} 
			}
		}

		// Lets CoroutineExecEnd go on past its wait.
		isShowDialog = false;
	}

	/// <summary>
	/// ガチャ実行後処理.
	/// </summary>
	protected override IEnumerator AfterResult()
	{
		// ボーナス
		if (masterDataManager.Instance.GachaPlay != null && 
		    masterDataManager.Instance.GachaPlay.hitBonus != null && 
		    masterDataManager.Instance.GachaPlay.hitBonus.Count > 0)
		{
			// Only the first hit bonus is kept; the redraw below makes SetViewCoroutine show it.
			bonusExtendRewardId = masterDataManager.Instance.GachaPlay.hitBonus[0].extendRewardId;
		}
		LogHelper.Log(" ##################### bonus extend reward id : " + bonusExtendRewardId);

		panel.alpha = 1;
		RsUtil.StartCoroutineSafe(this, SetView(false));

		yield break;
	}

	/// <summary>
	///	ガチャ実行ボタン
	/// </summary>
	protected override void OnClick ( int count )
	{
		if (IsCalledButton()) {
			return;
		}
		// Hands this element's scene id, 22 to 26, to the base class before the play.
		sceneId = info.sceneId;
		
		// Runs when the confirm dialog closes; it unlocks the buttons and refreshes the crystal
		// display.
		System.Action <int> callbackNoAnimation = (x) => 
		{
			button_called = false;
			SetViewCristal();
		};
		
		UIDialogGachaCommonConfirm dialog = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, callbackNoAnimation);
		
		if (dialog == null)
		{
			button_called = false;
			SetViewCristal();
		}
		else
		{
			dialog.gachaThemeId = m_gachaThemeId;
			// Any count other than 1 counts as multi; the step note below is added only for
			// exactly 10.
			dialog.m_IsMulti = (count == 1)? false : true;
			dialog.callback = DoGacha;
			dialog.closeCallback = CloseDialogGacha;
			
			if (count == 10)
			{
				if (gachaStepData != null)
				{
					dialog.NoteText = gachaStepData.DialogText;
				}
			}
		}
		
		// Set even when the dialog failed to open.
		showDialog = dialog;
		isShowDialog = true;
	}

	/// <summary>
	// ガチャ実行API置き換え用メッソド
	/// </summary>
	/// <param name="_playCount">Play count.</param>
	/// <param name="_assetValue">Asset value.</param>
	protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		// ガチャ情報を取得する
		APIRequestGachaPlay requestGacha= new APIRequestGachaPlay();
		requestGacha.gachaThemeId = m_gachaThemeId;
		requestGacha.priceType = 2;
		requestGacha.assetValue = _assetValue;
		requestGacha.playCount = _playCount;
		requestList.Add(requestGacha);
		
		// カード情報を取得する
		APIRequestCardList requestCard = new APIRequestCardList();
		requestList.Add(requestCard);
		
		// 装備品アイテム情報を取得する
		APIRequestItemList requestItem = new APIRequestItemList();
		requestList.Add(requestItem);
		
		// ユーザーステータスを更新する
		APIRequestUserStatus requestUserStatus = new APIRequestUserStatus();
		requestList.Add(requestUserStatus);

		// ガチャの状態（ガチャ末尾敵撃破情報）取得
		APIRequestGachaStatus requestGachaStatus = new APIRequestGachaStatus();
		requestGachaStatus.gachaThemeId = gachaThemeId;
		requestList.Add(requestGachaStatus);

		if(!masterDataManager.Instance.IS_AU)
		{
			APIRequestDatabaseUnityConst requestDBUnityConstSSR = new APIRequestDatabaseUnityConst();
			requestDBUnityConstSSR.unityKey = "gachaSsrReviewBarrierAndroid";
			requestList.Add(requestDBUnityConstSSR);
		}
		
		return requestList;
	}

	/// <summary>
	///	「最新情報」ボタン
	/// </summary>
	private void OnClick_News ()
	{
		OpenDialogDetail ("新規追加武具", "AttributeGachaDetail", gachaThemeId);
	}

	/// <summary>
	///	「ピックアップカード」ボタン
	/// </summary>
	private void OnClick_PickupCards ()
	{
		if (IsCalledButton()) {
			return;
		}
		
		System.Action <int> callback = (x) => 
		{
			button_called = false;
		};
		
		UIDialogGachaAttributeDetail dialog = RsGUIManager.ReqDialog<UIDialogGachaAttributeDetail>("Gacha/UIDialogGachaAttributeDetail", true, callback);
		
		if (dialog == null)
		{
			button_called = false;
		}
		else
		{
			// ToArray hands the dialog its own array, so a later SetPickupCardIds does not change
			// what it shows.
			dialog.attributeType = (int)info.type;
			dialog.cardIds = pickupCardList.ToArray();
		}
	}

	/// <summary>
	///	「ボーナス詳細」ボタン
	/// </summary>
	private void OnClick_BonusDetail ()
	{
		ShowScheduleDialog(UIDialogGachaAttributeSchedule.TEXTURE_TYPE.LINEUP);
	}
	
	/// <summary>
	///	「スケジュール」ボタン
	/// </summary>
	private void OnClick_Schedule ()
	{
		ShowScheduleDialog(UIDialogGachaAttributeSchedule.TEXTURE_TYPE.SCHEDULE);
	}

	private void ShowScheduleDialog (UIDialogGachaAttributeSchedule.TEXTURE_TYPE textureType )
	{
		if (IsCalledButton()) {
			return;
		}
		
		// No close callback goes to ReqDialog; the callback passed to Boot clears button_called
		// instead.
		System.Action<int> callback = null;
		UIDialogGachaAttributeSchedule dialog = RsGUIManager.ReqDialog<UIDialogGachaAttributeSchedule>("Gacha/UIDialogGachaAttributeSchedule", true, callback);
		
		if (dialog == null)
		{
			button_called = false;
		}
		else
		{
			dialog.Boot ( () => 
			{
				button_called = false;
			},UIDialogGachaAttributeSchedule.TOUCH_TYPE.NORMAL,textureType);
		}
	}

	protected override IEnumerator CoroutineExecEnd ()
	{
		// isShowDialog is waited on so that the result, bonus and review dialogs end before the
		// end message shows.
		isExecEnd = true;

		while(isShowDialog) yield return null;

		APIResponseGachaAttributeSetList gachaSetList = masterDataManager.Instance.GachaAttributeSetList;

		if (gachaSetList == null)
		{
			// Without the set list, the timeout message uses the theme object's name and returns
			// to the gacha top screen.
			string match = gachaTheme.name;
			
			UISupporter.ReqValidateMsg ("GACHA_EXEC_TIMEOUT", ()=>
			                            {
				isExecEnd = false;
				RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true, false, false);
			}, null, match);

			yield break;
		}

		// 現在表示しているガチャセットidリスト構造体内で位置検索
		string message = string.Empty;
		// Same position search as SetToggleTimer. With [2,4] and categorySubId 2, i is 0 and n is
		// 1, so the message names FireArmor then IceArmor. A missing id or the last entry gets the
		// generic timeout text.
		int i,n;
		for(i = 0; i < gachaSetList.setList.Count; i++)
		{
			if (categorySubId == gachaSetList.setList[i]) break;
		}

		// 次のガチャIDを取得
		n = i+1;
		if (n >= gachaSetList.setList.Count) 
		{
			message = masterDataManager.Instance.MessageForKey("GACHA_ATTRIBUTE_EXEC_TIMEOUT");
		}
		else
		{
			// 現在の部位/次ガチャへの文言
			int id1 = gachaSetList.setList[i];		// 現在ガチャ
			int id2 = gachaSetList.setList[n];		// 次ガチャ
			string[] mstr = {"GACHA_ATTRIBUTE_FIRE_ARMS", "GACHA_ATTRIBUTE_FIRE_ARMOR", "GACHA_ATTRIBUTE_ICE_ARMS", "GACHA_ATTRIBUTE_ICE_ARMOR", "GACHA_ATTRIBUTE_THUNDER_ARMS", "GACHA_ATTRIBUTE_THUNDER_ARMOR", "GACHA_ATTRIBUTE_LIGHT_ARMS", "GACHA_ATTRIBUTE_LIGHT_ARMOR", "GACHA_ATTRIBUTE_DARK_ARMS", "GACHA_ATTRIBUTE_DARK_ARMOR" };
			string strF = masterDataManager.Instance.MessageForKey(mstr[id1-1]);
			string strT = masterDataManager.Instance.MessageForKey(mstr[id2-1]);
			string strTmp = masterDataManager.Instance.MessageForKey("GACHA_TYPESHOT_NEXT");
			message = string.Format(strTmp, strF, strT);
		}

		DialogMessageDataBase message_data = new DialogMessageDataBase();
		message_data.OkButton 		= "OK";
		message_data.CancelButton 	= "0";
		message_data.Message 		= message;
		
		// Both branches clear isExecEnd only when the player confirms, and then return to the
		// gacha top screen.
		UISupporter.ReqDialogMsg( message_data , () =>
		                         {
			isExecEnd = false;
			RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true, false,false);
		},null, string.Empty );
	}

	/// <summary>
	/// 共通ガチャボタン制御
	/// </summary>
	/// <param name="multiCount"></param>
	protected override void SetCommonGachaBtn(int multiCount)
	{
		LogHelper.Log(" ########################## SetCommonGachaBtn multiCount : " + multiCount);
		base.SetCommonGachaBtn(multiCount);
	}
}
