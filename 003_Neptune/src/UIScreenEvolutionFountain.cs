/*
 * Screen that shows the user's special evolvable equipment as a scrollable grid of ring items and
 * runs their evolution. Init asks the server for the special card list and creates one ring item
 * per entry asynchronously. It then waits until every item and its texture is ready before laying
 * out the grid. OnShown plays the logo, an optional sub-tutorial and announcements for newly
 * obtained items. A click goes through co_ChangeArms to SetCardData, which fills the detail panels
 * and picks the button state; evolution runs from the selection dialog's callback through image
 * loading, a full-screen animation, cbFinishAnime and BlackOut, which restores the screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CardDef;
//---------------------------------------------------------------------
// 進化の泉
//---------------------------------------------------------------------
/// <summary>
/// 進化の泉
/// </summary>
public class UIScreenEvolutionFountain : UIScreen
{
	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private UIGrid grid;

	/// <summary>
	/// スキルパーツ
	/// </summary>
	[SerializeField]
	UIPartsEvolutionSkillData skillParts;

	/// <summary>
	/// カードパーツ
	/// </summary>
	[SerializeField]
	UIPartsEvolutionCardData cardParts;

	[SerializeField]
	UILabel armNumLabel;

	[SerializeField]
	UILabel hintLabel;

	[SerializeField]
	UICompositeToggle buttomToggle;

	[SerializeField]
	private GameObject objLockHideObject;

	/// <summary>
	/// フッターシステム
	/// </summary>
	private UIPartsPocoSystem pocoSys;
	[SerializeField]
	private UICanvasWidgetBase canvasLogo;

	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	[SerializeField]
	private UICanvasWidgetBase canvasChange;

	[SerializeField]
	private UIPanel footer;

	[SerializeField]
	private UICenterOnChild centerOnChild;
	[SerializeField]
	private float focusDelay;

	/// <summary>
	/// 現在選択中の
	/// </summary>
	private UIPartsEvolutionRingTableItem currentParts;
	private UIPartsEvolutionRingTableItem clickParts;

	private bool m_isEndChangeFade;

	/// <summary>
	/// Ring items keyed by their creation index (0, 1, 2 …) in list order, not by card series id;
	/// WaitForCreateParts compares its Count with armCount to know when every async creation has
	/// finished.
	/// </summary>
	private Dictionary<int, UIPartsEvolutionRingTableItem> partsDic = new Dictionary<int, UIPartsEvolutionRingTableItem>();

	/// <summary>
	/// Each value is written to buttomToggle.indexValue to switch the bottom button's state.
	/// </summary>
	public enum BUTTON_TOGGLE_INDEX
	{
		VALID = 0,		// 進化させる
			NO_ITEM,		// 素材が足りない
			NO_GET,		// 武具を取得していない
			CHECK_ITEM,		// サブ素材足りない
			LV_STOP		// Lv100停止中
	}

	/// <summary>
	/// Number of ring items requested; incremented synchronously per list entry while the items
	/// themselves arrive later.
	/// </summary>
	private int armCount;

	/// <summary>
	/// Real count of owned entries, kept even while the tutorial forces the label to show zero.
	/// </summary>
	private int armHaveCount;

	/// <summary>
	/// Set at the end of the server response callback; both Init and WaitForCreateParts poll it.
	/// </summary>
	private bool isInitEnd;

	private bool isEvolve = false;

	private List<uSpecialCardInfoList> specialCardList;

	private UIPartsEvolutionRingTableItem m_goCenter;

	private Vector2 scrollViewOffset = Vector2.zero;

	//-------------------------------------------------------------
	// protected function
	//-------------------------------------------------------------
	protected override IEnumerator Init()
	{
		// The footer system is created hidden and only activated in OnShown.
		pocoSys = UIPartsPocoSystem.Create((footer), true);
		pocoSys.gameObject.SetActive(false);
		UIPartsCommonBack.Create((footer), false, null);
		canvasLogo.CanvasIn();
		canvasAnim.CanvasIn();
		centerOnChild.enabled = false;
		showBaseHeaderFooter = UIScreen.SHOW_BASE_HEADER_HOOTER.None;

		if (scrollView != null)
		{
			// Remembers the scroll panel's starting clip offset before any items are added.
			scrollViewOffset = scrollView.panel.clipOffset;
		}

		APIRequestCardSpecialInfo request = new APIRequestCardSpecialInfo();
		APIAgent.Instance.Access<uSpecialCardInfo>(request, (res) => {
			specialCardList = masterDataManager.Instance.UserSpecialCardInfo.cardList;
			if (specialCardList != null)
			{
				// Declared outside the loop, so a single flag is shared by every creation
				// callback: whichever callback runs first claims it, and that item, not
				// necessarily index 0, becomes the initial selection.
				bool isFirst = false;
				int have_count = 0;
				foreach (uSpecialCardInfoList sp in specialCardList)
				{
					int specialCardInfoId = sp.specialCardInfoId;
					int cardSeriesId  = sp.cardSeriesId;
					// Copied into a per-iteration local so each async callback keeps its own
					// index; with three entries the items get 0, 1 and 2 and armCount ends at 3.
					int index = armCount;
					bool isHave = sp.RealHaveFlg;
					bool isNew = false;
					string hint = sp.comment;

					// During the first sub-tutorial every item is shown as not owned, regardless
					// of the server flag.
					if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.EVOLUTION_FOUNTAIN0))
					{
						isHave = false;
					}

					if (sp.RealHaveFlg)
					{
						// A stored value of 1 marks a newly obtained item: it is counted as owned
						// but displayed as not owned until ShowNewDialog announces it and stores
						// 2.
						if (PlayerPrefs.GetInt("SpecialCardInfo_" + specialCardInfoId) == 1)
						{
							isNew = true;
							isHave = false;
						}

						have_count++;
					}

					RsGUIManager.CreateUIAsync<UIPartsEvolutionRingTableItem>("Town/UIPartsEvolutionRingTableItem", (grid.gameObject), (parts) => {
						if (parts != null)
						{
							LogHelper.Log("dev_log @@@@ Index : " + index);
							parts.SpecialCardInfoId = specialCardInfoId;
							parts.Index = index;
							parts.Id = cardSeriesId;
							parts.IsHave = isHave;
							parts.HintMessage = hint;
							parts.IsNew = isNew;
							parts.ClickCallBack = OnClick_ArmParts;
							parts.SetView();
							// Every item starts darkened; co_ChangeArms later lightens only the
							// clicked one.
							parts.Black(true);
							partsDic.Add(index, parts);
						}

						// 最初の一個は何でも良いので、それだけは入っとく
						if (!isFirst)
						{
							isFirst = true;

							if (parts != null)
							{
								currentParts = parts;
								SetCardData(parts);
							}
						}
					}, true, false);
					armCount++;

				}

				// ここで持っている武具の数を数えて、改めてLabelに代入する
				armHaveCount = have_count;
				// Only the label is zeroed for the tutorial; armHaveCount keeps the real count.
				if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.EVOLUTION_FOUNTAIN0))
				{
					have_count = 0;
				}
				UpdateHaveLabel(have_count);

				isInitEnd = true;
			}
			else
			{
				// エラー例外
			}
		}, (e) =>
		{
			// エラー処理
		});


		// 初期化終わり
		while (!isInitEnd)
		{
			yield return null;
		}


		// Init finishes only after every item exists and has its texture, so the screen is not
		// shown half-built.
		yield return RsUtil.StartCoroutineSafe(this, WaitForCreateParts());
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM016,1.0f,true, 1.0f);
		yield return null;
	}

	/// <summary>
	/// 取得している進化武具Labelが０／３０以下になると切れるので、幅を広げる
	/// </summary>
	/// <param name="Count">取得している武具の数</param>
	void UpdateHaveLabel(int Count)
	{
		// Produces text such as "進化武具 3/10": owned count over the total number of special cards in
		// the list.
		armNumLabel.text = "進化武具 " + Count.ToString() + "/" + specialCardList.Count.ToString();
	}



	/// <summary>
	/// パーツが揃うまで待機する
	/// </summary>
	/// <returns>The for create parts.</returns>
	IEnumerator WaitForCreateParts()
	{
		while (!isInitEnd)
		{
			yield return null;
		}

		// Every creation callback adds exactly one entry to partsDic, so equality means all
		// requested items have arrived.
		while (armCount != partsDic.Count)
		{
			yield return null;
		}

		// With no entries there is nothing to lay out, and the grid reposition and barrier hide
		// are skipped.
		if (armCount <= 0)
		{
			yield break;
		}

		while (!IsTextureLoadEnd())
		{
			yield return null;
		}

		Vector3 scrollViewPosition = scrollView.panel.transform.position;

		// Reposition runs only after all children exist and are loaded, so the grid lays out the
		// full set at once.
		grid.Reposition();

		RsGUIManager.HideBarrier(false);
	}

	protected override void OnShown()
	{
		base.OnShown();

		// On first entry the logo sequence runs; when returning from a later screen the logo is
		// dropped and the tutorial check starts immediately.
		if (!isBacked)
		{
			RsUtil.StartCoroutineSafe(this, FadeLogo());
		}
		else
		{
			RsSingleton<UISupporter>.Instance.StartAutoPlay();
			canvasLogo.CanvasOut();
			RsUtil.StartCoroutineSafe(this, checkSubTutorial());
		}
		pocoSys.gameObject.SetActive(true);
	}

	IEnumerator FadeLogo()
	{
		// The barrier blocks input while the logo fades in, holds for one second and fades out.
		RsGUIManager.ShowBarrier(false);

		yield return RsUtil.StartCoroutineSafe(this, canvasLogo.FadeIn(true));

		yield return new WaitForSeconds(1.0f);

		yield return RsUtil.StartCoroutineSafe(this, canvasLogo.FadeOut(true));

		canvasLogo.CanvasOut();

		RsGUIManager.HideBarrier(false);

		RsUtil.StartCoroutineSafe(this, checkSubTutorial());
	}

	IEnumerator checkSubTutorial()
	{

		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.EVOLUTION_FOUNTAIN0))
		{
			// When the tutorial is active, the new-item announcements are deferred until the
			// tutorial conversation ends and its completion reaches the server.
			SubTutorial1(new Action(() => {
				RsUtil.StartCoroutineSafe(this, ShowNewDialog());
			}));
			// The intro animation starts right after the talk is set up, so the conversation opens
			// first.
			yield return RsUtil.StartCoroutineSafe(this, StartInitAnim());	// 初めから流すと先にチュートリアルが始まっちゃう
		}
		else
		{
			yield return RsUtil.StartCoroutineSafe(this, StartInitAnim());
			yield return RsUtil.StartCoroutineSafe(this, ShowNewDialog());
		}
	}

	/// <summary>
	/// サブチュートリアル、
	/// </summary>
	/// <param name="EndCallback"></param>
	void SubTutorial1(Action EndCallback)
	{
		// 会話強制終了
		RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);

		// とりあえずカーンストーリーのチュートリアルから持ってくる
		RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");

		// The end-of-talk delegate first reports completion to the server, and only in that
		// report's callback runs EndCallback.
		RsSingleton<TalkManager>.Instance.StartTalk(
			"TALK_SUB_EVOLUTION_FOUNTAIL_002"
			, delegate (int obj)
			{
				// サーバーにチュートリアル終了情報を送る
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.EVOLUTION_FOUNTAIN0, delegate ()
				{
					if (EndCallback != null)
					{
						EndCallback();
					}
				});
			},
			TalkCommand.POSITION.SMITH
		);
	}

	IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(true));
		yield return null;

		// Auto-play was started in OnShown on the return path or by an item click; the intro
		// animation ends it.
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	/// <summary>
	/// すべてのテクスチャを読み込んでたらtrueを返す
	/// </summary>
	/// <returns><c>true</c>, if tex was loaded, <c>false</c> otherwise.</returns>
	bool IsTextureLoadEnd()
	{

		// Returns false as soon as any item is still loading; an empty dictionary counts as
		// loaded.
		foreach (var value in partsDic.Values)
		{

			if (!value.IsLoadTexture)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// 素材が足りているか
	/// </summary>
	/// <returns><c>true</c>, if material was checked, <c>false</c> otherwise.</returns>
	/// <param name="cardSeriesId">Card series identifier.</param>
	bool CheckMaterial(int cardSeriesId)
	{
		uUserCard uCard = masterDataManager.Instance.GetSpecialUserCardBySeriesId(cardSeriesId);

		if (uCard == null)
		{
			return false;
		}

		CardData cardData = masterDataManager.Instance.GetCardData(uCard.cardId);

		if (cardData == null)
		{
			return false;
		}

		uAssetData assetData = masterDataManager.Instance.GetCardEvolutionNeedAssetList(CardEvolutionNeedAssetData.eEvolutionType.Item, cardData.CardId, cardData.EvolutionStep);

		if (assetData == null)
		{
			return false;
		}

		foreach (uAssetItemData itemData in assetData.itemList)
		{
			uUserItemListData uItem = masterDataManager.Instance.GetUserItem(itemData.data.ItemId);

			if (uItem == null || uItem.itemLife < itemData.num)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// カードデータをセット
	/// </summary>
	/// <param name="parts">Parts.</param>
	void SetCardData(UIPartsEvolutionRingTableItem parts)
	{
		if (parts == null)
		{
			return;
		}

		uUserCard uCard = null;
		CardData cardData = null;

		if (parts.IsHave)
		{
			uCard = masterDataManager.Instance.GetSpecialUserCardBySeriesId(parts.Id);

			if (uCard == null)
			{
				return;
			}

			// Owned items show the user's own card data, while unowned items fall back to the
			// item's own Data.
			cardData = uCard.cardData;
		}
		else
		{
			cardData = parts.Data;
		}

		if (cardData == null)
		{
			return;
		}

		if (!parts.IsHave)
		{
			// カード未取得

			// ボタン
			buttomToggle.indexValue = (int)BUTTON_TOGGLE_INDEX.NO_GET;

			// 会話
			hintLabel.text = parts.HintMessage;

			//カードスキル
			skillParts.gameObject.SetActive(false);
		}
		else
		{
			if (CheckMaterial(parts.Id))
			{
				// Looks for the card one evolution step beyond the current one; null means the
				// series has reached its last step.
				CardData nextCardData = masterDataManager.Instance.GetCardDataEvolution(parts.Id, parts.Data.EvolutionStep + 1);

				if (nextCardData == null)
				{
					buttomToggle.indexValue = (int)BUTTON_TOGGLE_INDEX.LV_STOP;
				}
				else
				{
					buttomToggle.indexValue = (int)BUTTON_TOGGLE_INDEX.VALID;
				}
			}
			else
			{
				buttomToggle.indexValue = (int)BUTTON_TOGGLE_INDEX.NO_ITEM;
			}

			// パッシブスキル
			skillParts.gameObject.SetActive(true);
			skillParts.UserCardData = uCard;
			skillParts.CardData = cardData;
			skillParts.SetView();
		}

		// カードスキル
		cardParts.UserCardData = uCard;
		cardParts.CardData = cardData;
		// Unowned cards are drawn in grayscale.
		cardParts.is_glayscale = !parts.IsHave;
		cardParts.SetView();

		// おぼえてるよ
		currentParts = parts;
	}


	IEnumerator ShowNewDialog()
	{
		bool dlgEnd = false;

		foreach (UIPartsEvolutionRingTableItem parts in partsDic.Values)
		{
			// Announcements run one at a time because the loop yields inside each iteration; items
			// already swaying are skipped.
			if (parts.IsNew && !parts.IsSwayAnim)
			{
				// 拡大とかする
				RsGUIManager.ShowBarrier();



				SimpleMessageData mgsData = masterDataManager.Instance.GetSimpleMessageForKey("SMITH_NEW_UNLOCK");

				// Wraps the item's localized name in brackets to fill the message template.
				string otherParam = string.Format("【{0}】"
					, masterDataManager.Instance.MessageForKey("NAME_" + parts.Id));

				string message = RsResourceManager.GetMessage(mgsData.Message,string.Empty,string.Empty, otherParam);

				UIDialogNotice notice = RsGUIManager.ReqDialog<UIDialogNotice>(
					"Common/UIDialogNotice"
					, true
					, (e) =>
					{
						dlgEnd = true;
					}
					, null);

				notice.BootMix("新型武具の入手", message, null, null);

				while (!dlgEnd)
				{
					yield return null;
				}

				// ハイライトする
				RsSingleton<UISupporter>.Instance.PlayCtrsHighlight(parts.transform, 0);
				SoundManager.SePlay(SoundManager.SE_ID.SE308);


				// ペカ－つ
				parts.IsNew = false;
				parts.IsHave = true;
				PlayerPrefs.SetInt("SpecialCardInfo_" + parts.SpecialCardInfoId, 2);
				PlayerPrefs.Save();
				parts.SetView();
				// Clicks on the item are blocked for about three seconds (summed frame time) while
				// its highlight plays, then re-enabled before the barrier is lifted.
				parts.Raycast(false);


				float waitTime = 3.0f;
				float countTime = 0.0f;
				while (countTime < waitTime)
				{
					countTime += Time.deltaTime;

					yield return null;
				}

				parts.Raycast(true);

				RsGUIManager.HideBarrier(false);
			}
		}

		yield return null;
	}

	/// <summary>
	/// Does nothing without a centerOnChild; otherwise waits focusDelay seconds and centers the
	/// scroll view on tgt.
	/// </summary>
	IEnumerator co_Focus(Transform tgt, float delay)
	{
		if (centerOnChild == null) yield break;

		yield return new WaitForSeconds(focusDelay);

		centerOnChild.CenterOn(tgt);
	}

	public override void OnClick_BackButton()
	{
		// The loading barrier is shown before the base back handling starts the transition.
		UIDialogLoadingBarrier.ShowDialog(0);

		base.OnClick_BackButton();
	}

	//-------------------------------------------------------------
	// event function
	//-------------------------------------------------------------
	private void OnClick_ArmParts(UIPartsEvolutionRingTableItem parts)
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		// Stored in a field because the coroutine is started by name with no arguments and reads
		// the clicked item from here.
		clickParts = parts;

		RsUtil.StartCoroutineSafe(this, "co_ChangeArms", null);
	}

	IEnumerator co_ChangeArms()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasChange.FadeOut(false));

		yield return null;

		// The clicked item is lightened only if it is owned, and glows either way.
		clickParts.Black(!clickParts.IsHave);
		clickParts.Glow(true);

		foreach (var value in partsDic)
		{
			// Others are matched by series id, so any other item sharing the clicked item's series
			// keeps its current look.
			if (value.Value.Id != clickParts.Id)
			{
				value.Value.Black(true);
				value.Value.Glow(false);
			}
		}

		SetCardData(clickParts);

		canvasChange.CanvasIn();
		yield return null;

		yield return RsUtil.StartCoroutineSafe(this, canvasChange.FadeIn(false));

		// Set once the change fade completes and never reset here.
		m_isEndChangeFade = true;

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	/// <summary>
	/// スキルの確認を行う
	/// </summary>
	void OnClick_ManaEnhanceSelect()
	{
		// At the last evolution step a max-level message is shown; otherwise the selection dialog
		// opens and, on completion, reports the before and after card ids to
		// AnimCardEvolutionDelegate.
		CardData cardData = masterDataManager.Instance.GetCardDataEvolution(currentParts.Id, currentParts.Data.EvolutionStep + 1);

		if (cardData == null)
		{
			UIDialogMsg.ShowDialog(string.Empty, masterDataManager.Instance.MessageForKey("SMITH_SPEVOEXE_EVO_MAX"), UIDialog.CommandType.OK, (selectDlgBt) =>
				{
				});
		}
		else
		{
			UIDialogManaEnhanceSelect dlg = RsGUIManager.ReqDialog<UIDialogManaEnhanceSelect>("Mana/UIDialogManaEnhanceSelect",true, null);
			dlg.CardSeriesId = currentParts.Id;
			dlg.mCallBack = AnimCardEvolutionDelegate;
		}
	}

	/// <summary>
	/// マナの泉必要素材ページを開く
	/// </summary>
	void OnClick_FountainEvoMaterial()
	{
		RsGUIManager.ReqDialog("Mana/UIDialogManaFountainEvoMaterial",true, null);
	}

	/// <summary>
	/// ヘルプボタン
	/// </summary>
	void OnClick_HelpButton()
	{
		UIDialogWebView.ShowDialog("ヘルプ"
			, "help/HelpView/?helpId=4&isWebViewLaunch=1&id=section16"
			, UIDialog.CommandType.OK
			, null
			, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	void AnimCardEvolutionDelegate(int BeforeCardId , int AfterCardId)
	{
		LogHelper.Log("dev_log @@@@@ AnimCardEvolutionDelegate");
		// The ids go to fields because cbFinishAnime, called later by the animation system, reads
		// them back.
		afterCardId = AfterCardId;
		beforeCardId = BeforeCardId;
		RsUtil.StartCoroutineSafe(this, GetAnimCardEvolutionTexture(BeforeCardId,AfterCardId));
	}

	// カードの画像を取得後、アニメコールバック開始
	IEnumerator GetAnimCardEvolutionTexture(int BeforeCardId, int AfterCardId)
	{

		// Three things run in parallel: the camera fade to black and the two card image loads; the
		// loop below waits for all three flags.
		bool isBlackOut = false;

		RsGUIManager.CameraFadeBlackOut(0.8f, () => isBlackOut = true );

		RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(
			BeforeCardId
			,null
			,(material)=> {
				// Slot 0 of the shared animation data holds the card before evolution and slot 1
				// the card after.
				masterDataManager.AnimationManaFountainData.OutItemMaterial[0] = material;
				masterDataManager.AnimationManaFountainData.OutCardIdArray[0] = BeforeCardId;
				isGetBeforeCard = true;
			}
			, true
		);
			
		RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(
			AfterCardId
			,null
			,(material)=> 
			{
				masterDataManager.AnimationManaFountainData.OutItemMaterial[1] = material;
				masterDataManager.AnimationManaFountainData.OutCardIdArray[1] = AfterCardId;
				isGetAfterCard = true;
			}
			, true
		);

		while (!isGetBeforeCard || !isGetAfterCard || !isBlackOut)
		{
			yield return null;
		}

		RsGUIManager.RemoveDialogAll();
		// The load flags are fields, so they are cleared here before another evolution can run.
		isGetBeforeCard = false;
		isGetAfterCard = false;
		isBlackOut = false;

		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);

		// The screen's panel and background are hidden so only the evolution animation is visible;
		// BlackOut restores both.
		GetComponent<UIPanel>().alpha = 0;
		uiBackGround.gameObject.SetActive(false);

		yield return null;

		AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.MANAFOUNTAIN, 0);

		AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.MANAFOUNTAIN);

		// The animation take is executed only after its preload has finished.
		while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.MANAFOUNTAIN))
		{
			yield return null;
		}

		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.MANAFOUNTAIN,cbFinishAnime);
	}

	void cbFinishAnime()
	{
		LogHelper.Log("dev_log @@@@@ cbFinishAnime");

		CardData AfterCardData = masterDataManager.Instance.GetCardData( afterCardId );
		CardData BeforeCardData = masterDataManager.Instance.GetCardData(beforeCardId);
		uUserCard afterUserCard = masterDataManager.Instance.GetSpecialUserCardBySeriesId(AfterCardData.CardSeriesId);

		// The same series before and after means the card stayed in its series and only the view
		// is refreshed; a different series switches the selected item to the new series id before
		// refreshing.
		if (BeforeCardData.CardSeriesId == AfterCardData.CardSeriesId )
		{
			// 未開放光が消えないから、ここから

			masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreakMaterial;
			currentParts.SetView();
			SetCardData( currentParts );

			isEvolve = false;
		}
		else
		{
			// リミットブレイク
			masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreak;
			currentParts.Id = AfterCardData.CardSeriesId;
			currentParts.SetView();
			SetCardData( currentParts );

			isEvolve = true;
		}

		// A result dialog is shown only when the user owns a card in the resulting series; closing
		// it, or having no such card, continues to OnClick_ResultViewBackButton.
		if (afterUserCard != null)
		{
			masterDataManager.smithWork.limitBreakData.type = LimitBreakData.Type.ByCard;
			// カード
			masterDataManager.smithWork.limitBreakData.userCardId = afterUserCard.userCardId;

			// 結果
			UIDialogPalaceManaFountainResult dlg = RsGUIManager.ReqDialogWithTag<UIDialogPalaceManaFountainResult>("Town/UIDialogPalaceManaFountainResult",false, null,Tag.Barrier);
			dlg.mCallBack = OnClick_ResultViewBackButton;
		}
		else
		{
			OnClick_ResultViewBackButton();
		}
	}

	IEnumerator co_RebuildView()
	{
		yield return null;

		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(true));
	}


	/// <summary>
	/// 結果をクローズ
	/// </summary>
	void OnClick_ResultViewBackButton()
	{
		LogHelper.Log("dev_log @@@@@ OnClick_ResultViewBackButton");

		// A warning is shown only when a further evolution step exists and the master data carries
		// a non-empty warning text; after OK the card and deck lists are requested again before
		// the screen is restored.
		CardData nextCardData = masterDataManager.Instance.GetCardDataEvolution(currentParts.Id, currentParts.Data.EvolutionStep + 1);
		// 武具本来の性能からかけ離れた武具だぞ！　って小言を言われる
		if (nextCardData != null && !string.IsNullOrEmpty(masterDataManager.Instance.CardItemEvolution.warningMessage) )
		{
			UIDialogMsg.ShowDialog(
				string.Empty
				, masterDataManager.Instance.CardItemEvolution.warningMessage
				, string.Empty
				, UIDialog.CommandType.OK
				, (dlgSelect) =>
				{
					List<APIRequestBase> requestList = new List<APIRequestBase>();
					requestList.Add(new APIRequestCardList());
					requestList.Add(new APIRequestCardDeckList());

					APIAgent.Instance.Access<uUserCardList>(
						requestList
						, (res) =>
						{
							// BlackOut runs only on a successful response.
							BlackOut();
						}
						, (e) => { }
					);
				});
		}
		else
		{
			BlackOut();
		}
	}
	/// <summary>
	/// Shows the barrier and fades to black; while black it closes dialogs, leaves the animation
	/// stage and brings back the panel, background and canvas; it then fades back in, lifts the
	/// barrier and replays the screen's intro fade.
	/// </summary>
	void BlackOut()
	{
		
		LogHelper.Log("dev_log @@@@@ BlackOut");

		RsGUIManager.ShowBarrier(false);
		
		RsGUIManager.CameraFadeBlackOut(0.8f, () => {
			RsGUIManager.RemoveDialogAll();
			
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.MANAFOUNTAIN);
			canvasAnim.CanvasIn();

			GetComponent<UIPanel>().alpha = 1;
			uiBackGround.gameObject.SetActive(true);


			RsGUIManager.CameraFadeBlackIn(0.8f, () =>
			{
				RsGUIManager.HideBarrier(false);
				RsUtil.StartCoroutineSafe(this, co_RebuildView());
			});
		} );
	}

	protected override void OnHideNextShownBefore()
	{
		base.OnHideNextShownBefore();
		// Any open conversation, such as the tutorial talk, is removed before the next screen is
		// shown.
		RsSingleton<TalkManager>.Instance.DestroyTalk();
	}

	void OnClick_LvStop()
	{
		UISupporter.ReqValidateMsg("LEGENT_EVOLUTION_MAX");
	}

	/// <summary>
	/// Set by the image-load callbacks in GetAnimCardEvolutionTexture and cleared there once both
	/// images and the blackout are done.
	/// </summary>
	private bool isGetBeforeCard = false;
	private bool isGetAfterCard = false;

	private int afterCardId;
	private int beforeCardId;
}
