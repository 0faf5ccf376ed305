/// <summary>
/// Ui dialog limit break select use card.
/// 
/// 1.まず限界突破に使用するカードリストが表示される(限界突破の予定くさいカード群)
/// 2.そしてそれらのカードから実際にどれを使用するのかを選択する
/// 3.すると表示が変わり、下のサムネに出ているカードのアイコンを押すとそれに応じてカードが追加される
/// </summary>

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Dialog where the player picks which of the listed cards to use as limit-break material. Boot
/// builds one card view per candidate ID. Taps toggle IDs in targetUserCardIdList, and
/// ChangeMatCards recomputes the preview and copies the selection and the added evolution steps
/// into smithWork.limitBreakData. Later taps read that added-step value back when deciding whether
/// a new pick goes over the limit.
/// </summary>
public class UIDialogLimitBreakSelectUseCard : UIDialog {

	/// <summary>
	/// 使用できるカードが最後に表示される親オブジェクト
	/// </summary>
	[SerializeField] UIGrid grid;
	/// <summary>
	/// 使用できるカードの枚数表示(アイコンの右下にある黒背景の〇枚)
	/// </summary>
	[SerializeField] UILabel countLabel;
	/// <summary>
	/// 決定ボタン
	/// </summary>
	[SerializeField] UICompositeToggle toggleButtonConfirm;
	/// <summary>
	/// スクロール用オブジェクト
	/// </summary>
	[SerializeField] UIPanel scrollContent;

	/// <summary>
	/// 対象のユーザカードID(?)
	/// </summary>
	int targetUserCardId;

	/// <summary>
	/// 画面上部にある限界突破するカード(左真ん中)
	/// </summary>
	[SerializeField] UIViewCardEnhanceSummary BaseCardSummary;
	
	public UITransition transitionParentUI;
	
	[SerializeField] UIWidget widgetEnhancePartsBase;
	[SerializeField] UITransition transitionEnhance;

	[SerializeField] UICompactToggle toggleEquiped;
	[SerializeField] UICompactToggle toggleSelector;

	[SerializeField] UICanvasWidgetBase canvasAnim;


	[SerializeField] List<GameObject> LimitEffectSpriteList;
	[SerializeField] UILabel labelLimitMax;
	[SerializeField] UILabel labelLimitOverAlert;
	[SerializeField] UIWidget widgetLvAfter;
	[SerializeField] UIWidget widgetLvMaxAfter;
	[SerializeField] UILabel labelAfterLv;
	[SerializeField] UILabel labelAfterMaxLv;
	
	/// <summary>
	/// 選択できるカードのidリスト
	/// ユーザカードIDが格納される
	/// </summary>
	List<int> targetUserCardIdList = new List<int>();

	/// <summary>
	/// 選択できるカードリストをscrollContentに設定したオブジェクトの配列
	/// </summary>
	public List<UIViewCardEnhanceSummary> cardList = new List<UIViewCardEnhanceSummary>();

	/// <summary>
	/// Countアイコン
	/// </summary>
	private readonly int COUNT_ICON = 6;

	/// <summary>
	/// Inits the coroutine.
	/// </summary>
	/// <returns>The coroutine.</returns>
	protected override IEnumerator Init()
	{
		// Init starts the canvas entry state. The fade itself runs after the dialog is shown, in
		// StartInitAnim.
		canvasAnim.CanvasIn();

		yield break;
	}
	
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		checkSubTutorial();
		// Waits for the fade-in to finish, then waits a further 0.4 seconds before the coroutine
		// ends.
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
		yield return new WaitForSeconds(0.4f);
	}

	private void checkSubTutorial()
	{
	}

	/// <summary>
	/// ビュー初期設定
	/// ・対象が持つ限界突破用使用カード一覧をスクロールで表示してくれる
	/// (...よく解らんが...)
	/// </summary>
	/// <param name="userCardIdList">User card identifier list.</param>
	/// userCardIdList=>使用できるカードユーザカードリスト
	public void Boot(List<int> userCardIdList)
	{
		// Clears the shared material list and the added-step count before the candidate list is
		// built. This way the preview starts from the base card alone.
		masterDataManager.smithWork.limitBreakData.materialUserCardIdList.Clear();
		masterDataManager.smithWork.limitBreakData.additionalEvolutionStep = 0;

		//今のカードstatus矢印
		var userCardData = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
		var orignData = masterDataManager.Instance.GetCardData(userCardData.cardId);

		int count = 0;
		foreach (int i in userCardIdList)
		{
			//cardLine➕カード生成
			UIViewCardEnhanceSummary card = RsGUIManager.CreateUI<UIViewCardEnhanceSummary>("UIPartsLimitBreakSelectUseCard", grid.gameObject, true);
			card.UserCardId = i;

			//ボタンの設置
			UIButtonTween button = card.textureIcon.gameObject.GetComponent<UIButtonTween>();
			if(button)
			{
				button.callbackMask = UIButtonTween.CallbackMask.Click |  UIButtonTween.CallbackMask.LongPress;
				// Handlers are bound by method name string, so renaming OnClick_Material or
				// OnClick_Detail breaks these bindings. A click passes the card view, and a long
				// press passes the user card ID.
				button.CallbackOnClick.Add(new EventDelegate(this, "OnClick_Material", card));
				button.CallbackOnLongPress.Add(new EventDelegate(this, "OnClick_Detail", i));
				button.IsDisableGlobalBlock = true;
			}

			cardList.Add(card);
			count++;
		}

		//grid再設定
		grid.Reposition();

		//アイコン右下にある黒背景の〇枚の表示部分
		countLabel.text = userCardIdList.Count.ToString();

		//カードアイコン左に表示される進化アイコンなどの表示(ユーザカードIDを設定する)
		BaseCardSummary.UserCardId = masterDataManager.smithWork.limitBreakData.userCardId;
		// With nothing selected yet, this draws the preview for the base card alone and writes the
		// empty selection into limitBreakData.
		ChangeMatCards();
	}
	
	/// <summary>
	/// キャンセルクリック
	/// </summary>
	void OnClick_Cancell()
	{
		// 一覧を表示させておく
		masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreak;
		
		base.OnClick_BackButton();
	}
	
	/// <summary>
	/// 限界突破素材クリック
	/// </summary>
	/// <param name="material">Material.</param>
	void OnClick_Material(UIViewCardEnhanceSummary material)
	{
		// Checks are made in this order: equipped, then favourite, then leader, and the first
		// match sets a validation code. Otherwise the tap toggles the card. An already selected
		// card is always deselected. A first pick is always allowed when the base card is not a
		// kira card and is already at its last evolution step. Any other pick is refused once the
		// base step plus the current added steps reaches the last step. For example, base step 2
		// with last step 4 and 2 steps already added gives LIMIT_BREAK_STAR_OVER.
		var userCardData = masterDataManager.Instance.GetUserCard(material.UserCardId);

		string validateCode = null;

		// 強化、売却不可フラグをチェック
		if((userCardData.statusFlgs & uUserCard.eStatusFlgs.EQUIP) > 0 ) {
			validateCode = "LIMIT_BREAK_EQUIP";
		
		} else if((userCardData.statusFlgs & uUserCard.eStatusFlgs.FAVO) > 0 ) {
			validateCode = "LIMIT_BREAK_LOCK";
		
		} else if (userCardData.IsLeader) {
			validateCode = "LIMIT_BREAK_MAIN";
		
		}else{
			//限界突破対象のカードを取得
			var baseUserCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
			//のオリジナルカード
			var orignData = masterDataManager.Instance.GetCardData(baseUserCard.cardId);
			
			//現在の限界突破対象カード枚数に選択されてた場合は解除する
			if (targetUserCardIdList.Contains(material.UserCardId))
			{
				material.spriteSelect.gameObject.SetActive(false);
				targetUserCardIdList.Remove(material.UserCardId);

				if (targetUserCardIdList.Count == 0)
				{
					// The confirm button turns off only when the last selected card is removed.
					toggleButtonConfirm.booleanValue = false;
				}
			}
			else if (!orignData.KiraFlg
				//進化可能ではない
			    && orignData.EvolutionStep == orignData.LastEvolutionStep 
			    && targetUserCardIdList.Count == 0)
			{
				material.spriteSelect.gameObject.SetActive(true);
				targetUserCardIdList.Add(material.UserCardId);
				toggleButtonConfirm.booleanValue = true;
			}
			else if(orignData.EvolutionStep + masterDataManager.smithWork.limitBreakData.additionalEvolutionStep >= orignData.LastEvolutionStep)
			{
				validateCode = "LIMIT_BREAK_STAR_OVER";
			}
			else
			{
				material.spriteSelect.gameObject.SetActive(true);
				targetUserCardIdList.Add(material.UserCardId);
				toggleButtonConfirm.booleanValue = true;
			}
			//カードの表示を変更
			ChangeMatCards();
		}
		
		// A null code means the tap was accepted or toggled, and no message is shown.
		if (validateCode != null)
		{
			//validate(民度チェック)に引っかかったので表示する処理
			UISupporter.ReqValidateMsg(validateCode, null ,null ,string.Empty);
		}
	}

	/// <summary>
	/// 決定クリック
	/// </summary>
	void OnClick_Confirm()
	{
		if (targetUserCardIdList.Count > 0)
		{
			// Removes any part created by an earlier confirm, so the new limit-arms part is the
			// only child.
			foreach (Transform trans in widgetEnhancePartsBase.transform)
			{
				GameObject.Destroy(trans.gameObject);
			}

			UIPartsSmithEnhanceSelectLimitArms Select = RsGUIManager.CreateUI<UIPartsSmithEnhanceSelectLimitArms>("UIPartsSmithEnhanceSelectLimitArms", widgetEnhancePartsBase.gameObject, true);
			Select.ParentDialog = this;
			Select.SetValue ();
			Select.transitionParentUI = transitionEnhance;
			transitionEnhance.Hide(true);
		}
		else
		{
			UIDialogMsg.ShowDialog(
			                       string.Empty
			                       , "限界突破に使用する武具を\n選択してください"
			                       , UIDialog.CommandType.OK
			                       ,
			                       delegate(int x)
			{
				return;
			}
				);
		}
	}

	/// <summary>
	/// カード詳細クリック
	/// </summary>
	/// <param name="userCardId">User card identifier.</param>
	void OnClick_Detail(int userCardId)
	{
		// Stores the ID in smithWork so the detail dialog works on this card. Refresh runs when
		// the dialog returns.
		masterDataManager.smithWork.CurrentUserCardId = userCardId;
		
		// カード詳細
		System.Action<int> action = new System.Action<int>(Refresh);
		UIDialogCardDetail dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", true, action, null);
	}
	
	/// <summary>
	/// Deselects any selected card that has become a favourite or the leader while the detail
	/// dialog was open. Each view's UserCardId is then reassigned to itself so its setter runs
	/// again, and the confirm state and preview are rebuilt.
	/// </summary>
	void Refresh(int res)
	{
		// レベル変化、売却、強化の処理途中でキャンセルしたで既に売却されている可能性がある。
		for (int i = 0; i < cardList.Count; i++)
		{
			var userCardData = masterDataManager.Instance.GetUserCard(cardList[i].UserCardId);

			// お気に入りまたはリーダーの時、クリアする
			if (userCardData.IsFavorite || userCardData.IsLeader)
			{
				//カードをキャンセルする
				if (targetUserCardIdList.Contains(cardList[i].UserCardId))
				{
					cardList[i].spriteSelect.gameObject.SetActive(false);
					targetUserCardIdList.Remove(cardList[i].UserCardId);
				}
			}
			
			// 再表示
			cardList[i].UserCardId = cardList[i].UserCardId;
		}

		if (targetUserCardIdList.Count == 0)
		{
			toggleButtonConfirm.booleanValue = false;
		}

		//カードの表示を変更
		ChangeMatCards();
	}

	// ----------------------------------
	//
	//	カード画像、効果の表示変更
	//
	// ----------------------------------
	
	/// <summary>
	/// 現在進行(武具の対象)中の限界突破画像などの変更
	/// </summary>
	private void ChangeMatCards()
	{
		var baseUserCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
		var orignData = masterDataManager.Instance.GetCardData(baseUserCard.cardId);

		// Adds up the evolution steps of all selected cards and keeps the highest level among
		// them.
		int sumEvolutionStepCount = 0;
		int maxLevel = 0;
		bool isIncludeKirara = false;//キラカードがあるかどうか
		foreach (int userCardId in targetUserCardIdList)
		{
			var userCardData = masterDataManager.Instance.GetUserCard(userCardId);
			CardData cardData = masterDataManager.Instance.GetCardData(userCardData.cardId);
			sumEvolutionStepCount += cardData.EvolutionStep;
			maxLevel = Mathf.Max(maxLevel, userCardData.level);
			isIncludeKirara |= cardData.KiraFlg;
		}

		int afterEvolutionStepCount = orignData.EvolutionStep + sumEvolutionStepCount;
		// Caps the result at the base card's last step. Example: base step 2, last step 5,
		// materials with steps 1 and 3 give 6, which is capped to 5, so the added step count is 3.
		if (afterEvolutionStepCount > orignData.LastEvolutionStep)
		{
			afterEvolutionStepCount = orignData.LastEvolutionStep;
		}

		int additionalEvolutionStep = afterEvolutionStepCount - orignData.EvolutionStep;

		//最大になった
		CardData afterCardData = masterDataManager.Instance.GetCardDataEvolution(orignData.CardSeriesId, afterEvolutionStepCount);
		//素材カード追加情報保存
		masterDataManager.smithWork.limitBreakData.materialUserCardIdList.Clear();
		// Replaces the shared material list with the current selection and stores the capped
		// number of added steps.
		masterDataManager.smithWork.limitBreakData.materialUserCardIdList.AddRange(targetUserCardIdList);
		masterDataManager.smithWork.limitBreakData.additionalEvolutionStep = additionalEvolutionStep;

		//表示: 上限突破到能力以上が何段階目になるか (新規獲得は上限突破にはならないので途中で最高段階になった場合はそこで表示を止める)
		if (orignData.EvolutionStep + sumEvolutionStepCount > orignData.LastEvolutionStep)
		{
			labelLimitOverAlert.gameObject.SetActive(true);
			labelLimitMax.gameObject.SetActive(false);
		}
		else
		{
			labelLimitOverAlert.gameObject.SetActive(false);
			if (orignData.EvolutionStep + sumEvolutionStepCount >= orignData.LastEvolutionStep)
			{
				labelLimitMax.gameObject.SetActive(true);
			}
			else
			{
				labelLimitMax.gameObject.SetActive(false);
			}
		}

		// The after-level is shown only when some material has a higher level than the base card.
		if (baseUserCard.level < maxLevel)
		{
			widgetLvAfter.gameObject.SetActive(true);
			labelAfterLv.text = string.Format("{0}", maxLevel);
		}
		else
		{
			widgetLvAfter.gameObject.SetActive(false);
		}

		if (orignData.MaxLevel < afterCardData.MaxLevel)
		{
			widgetLvMaxAfter.gameObject.SetActive(true);
			labelAfterMaxLv.text = string.Format("{0}", afterCardData.MaxLevel);
		}
		else
		{
			widgetLvMaxAfter.gameObject.SetActive(false);
		}

		//今のストーリーに沿った表示
		for (int i=0; i < 5; i++)
		{
			if (i+1 > orignData.EvolutionStep - 1 && i+1 <= afterEvolutionStepCount - 1)
			{
				LimitEffectSpriteList[i].SetActive(true);
				LimitEffectSpriteList[i].transform.GetComponent<TweenUI>().ResetToBeginning2();
			}
			else
			{
				LimitEffectSpriteList[i].SetActive(false);
			}
		}
	}
}
