/*
 * Drives the limit-break screen for a base card. Init builds the footer back button and card
 * summary, shows game money and reads the base card id from smithWork.limitBreakData. When that
 * card's BitConfig is 1 or 3, Init clears the card from smithWork. CheckResetBaseCard then works
 * out which material routes are open: it counts usable series cards, loads the icons and full moon
 * count, and sets isLeftActive and isRightActive. The same method runs again as the close callback
 * of the inventory opened by the change buttons. The left and right buttons either open the card
 * or item selection dialog or show a message chosen from these flags.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using TMPro;

public class UIDialogLimitBreakEnhanceCard : UIDialog
{
    #region MEMBER

    [SerializeField]
    private UICompositeToggle fullmoonToggle;

    [SerializeField]
    private UICompositeToggle cardToggle;

    [SerializeField]
    private UITexture fullmoonTexture;

    [SerializeField]
    private UITexture itemTexture;

    [SerializeField]
    private UILabel itemLabel;

    /// <summary>
    /// Rebuilt by CheckResetBaseCard whenever a base card is set, and handed to the material
    /// selection dialog.
    /// </summary>
    private List<int> cardUserIdList;

    [SerializeField]
    private UILabel fullmoonRLabel;

    [SerializeField]
    private UILabel fullmoonRRLabel;

    [SerializeField]
    private UILabel fullmoonSRLabel;

    [SerializeField]
    private UILabel fullmoonSSRLabel;

    [SerializeField]
    private UILabel fullmoonHaveLabel;

    [SerializeField]
    private UILabel fullmoonNumLabel;

    [SerializeField]
    private UILabel fullmoonNotLabel;

	public TextMeshPro textMeshPro;

    #endregion // MEMBER

    public bool FadeIn;

    /// <summary>
    /// ヘッダータイトル.
    /// </summary>
    private UIHeaderTitle headerTitle;

    private UIViewCardEnhanceSummary partsCardSummary;

    [SerializeField]
    private UILabel labelOwnedMoney;

    /// <summary>
    /// True when CheckResetBaseCard found a user card for the stored base id.
    /// </summary>
    private bool isSetBaseCard = false;

    /// <summary>
    /// Set in Init when the base card's evolution step has reached its last step; used only to
    /// choose messages.
    /// </summary>
    private bool isBaseCardLimitMax = false;

    /// <summary>
    /// 素材カードセットの有効無効.
    /// </summary>
    private bool isLeftActive = false;

    /// <summary>
    /// フルムーンセットの有効無効.
    /// </summary>
    private bool isRightActive = false;

    /// <summary>
    /// 装備所持金.
    /// </summary>
    public int gameMoney;


    /// <summary>
    /// Animation系の親
    /// </summary>
    [SerializeField]
    private UIWidget transitionBase;

    /// <summary>
    /// 必要進化素材のパーツ親
    /// </summary>
    [SerializeField]
    private UIWidget widgetEnhancePartsBase;

    /// <summary>
    /// Canvasのアニメーション用ウィジェット
    /// </summary>
    [SerializeField]
    private UICanvasWidgetBase canvasAnim;

    /// <summary>
    /// フッター.
    /// </summary>
    [SerializeField]
    private UIPanel footer;

    private UIPartsCommonBack commonBack;

    /// <summary>
    /// 必要な物
    /// </summary>
    uAssetData _evolutionNeedAssetList;

	/// <summary>
	/// True when the full moon route is closed for the base card, either by its BitConfig bit 4 or
	/// by being at the last evolution step.
	/// </summary>
	private bool m_isNotFullmoon = false;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override IEnumerator Init()
    {
		// Auto play starts here and is finished at the end of StartInitAnim, after the fade-in.
		UISupporter.Instance.StartAutoPlay ();
        // Animation
        canvasAnim.CanvasIn();

        // The back button is created as a dialog back under the footer panel.
        commonBack = UIPartsCommonBack.Create(footer, false);
        commonBack.isDialog = true;

        // カード情報.
		partsCardSummary = RsGUIManager.CreateUI<UIViewCardEnhanceSummary>("UIPartsCardSummary", transitionBase.gameObject, true);
        partsCardSummary.gameObject.transform.localPosition = new Vector2(0f, 0f);

        // With no user status, gameMoney keeps its current value and the label shows that.
        var status = masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo;
        if(status != null)
        {
             gameMoney = status.gamemoney;
        }

        labelOwnedMoney.text = NumberDisp.Instance.ConvNum(this.gameMoney);

		textMeshPro.text = "限界突破";

        // Only a positive id is looked up; 0 means no base card was stored.
        int userCardId = masterDataManager.smithWork.limitBreakData.userCardId;
        if(userCardId > 0)
        {
            var userCard = masterDataManager.Instance.GetUserCard(userCardId);
            if( userCard!=null )
            {
                var data = masterDataManager.Instance.GetCardData(userCard.cardId);
                // For example, step 3 with a last step of 3 marks the card as limit-max.
                if (data.EvolutionStep >= data.LastEvolutionStep)
                {
                    isBaseCardLimitMax = true;
                }
                

                // For these BitConfig values the base card id is reset to 0 and the current card
                // is cleared, so CheckResetBaseCard looks up id 0 instead of this card.
                if(data.BitConfig == 1 || data.BitConfig == 3)
                {
                    masterDataManager.smithWork.limitBreakData.userCardId = 0;
                    masterDataManager.smithWork.CurrentUserCardData = null;
                    masterDataManager.smithWork.CurrentUserCardId = 0;
                }
                else
                {
                    masterDataManager.smithWork.CurrentUserCardData = userCard;
                    masterDataManager.smithWork.CurrentUserCardId = userCardId;
                }
            }
        }

        // Both change buttons are wired only when the first exists. The second is added only if it
        // is also present. EventDelegate finds the handler by the name string, so renaming
        // OnClick_ChangeBaseArms breaks the wiring.
        if (partsCardSummary.buttonChangeBaseArms)
        {
            EventDelegate.Add(partsCardSummary.buttonChangeBaseArms.CallbackOnClick, new EventDelegate(this, "OnClick_ChangeBaseArms"));
            if (partsCardSummary.buttonChangeFirstBaseArms != null)
            {
                EventDelegate.Add(partsCardSummary.buttonChangeFirstBaseArms.CallbackOnClick, new EventDelegate(this, "OnClick_ChangeBaseArms"));
            }
        }

        // The int argument is ignored; the parameter exists so the method can also serve as the
        // inventory close callback.
        CheckResetBaseCard(0);

        yield return null;

        // The camera fade-in runs one frame after setup, and only when FadeIn was set by the
        // caller.
        if (this.FadeIn) {
            RsGUIManager.CameraFadeBlackIn(0.8f);
        }
    }

    /// <summary>
    /// 開いた
    /// </summary>
    protected override void OnShown()
    {
        base.OnShown();

        RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
    }

    /// <summary>
    /// Start.
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartInitAnim()
    {
        // The sub-tutorial check runs before the canvas fade-in starts.
        checkSubTutorial();

        yield return RsUtil.StartCoroutineSafe(this,
            canvasAnim.FadeIn());
        
        yield return null;
		UISupporter.Instance.FinishAutoPlay ();
    }

    private void checkSubTutorial()
    {
        // The talk starts only in the LimitBreak inventory mode and only when the sub-tutorial's
        // boot check returns true.
        if(masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak )
        {
            if( TutorialManager.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SMITH_LIMIT_BREAK_SUB1) == true )
            {
                TalkManager.Instance.ResetCloseTalk(false);

                // 会話フレームのネーム変更
                TalkManager.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");

                TalkManager.Instance.StartTalk("TALK_SUB_SMITH_LIMIT_BREAK_001", delegate(int x) 
                {
                    // サブチュートリアル終了
                    TutorialManager.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.SMITH_LIMIT_BREAK_SUB1, delegate ()
                    {}); 
                }, TalkCommand.POSITION.SMITH);
            }
        }
    }

    protected override void OnFocusIn()
    {
        base.OnFocusIn();
    }

    /// <summary>
    /// 素材カードのリセット.
    /// </summary>
    private void CheckResetBaseCard(int _v)
    {
        // Both flags are reset first, so a re-run after the base card changes does not keep
        // results from the previous card.
        isSetBaseCard = false;
		m_isNotFullmoon = false;

        // ##########################################################
        // 素材選択が出来るかどうかのチェックしてから初期位置表示する
        // ##########################################################
        int baseRefCardId = masterDataManager.smithWork.limitBreakData.userCardId;
        int baseCardId = 0;

        var userCard = masterDataManager.Instance.GetUserCard(baseRefCardId);
        if (userCard != null)
        {
            partsCardSummary.UserCardId = userCard.userCardId;
            baseCardId = userCard.cardId;
            isSetBaseCard = true;
        }
        else
        {
            isSetBaseCard = false;
        }

        // ##########################################################
        // ##########################################################

        int cardNum = 0;

        if(baseCardId > 0 )
        {
            var baseCardData = masterDataManager.Instance.GetCardData(baseCardId);
            var baseRefCardData = masterDataManager.Instance.GetUserCard(baseRefCardId);

            List<uUserCard> cardSeriesList = masterDataManager.Instance.GetUserCardListSeries(baseRefCardData);
            cardUserIdList = new List<int>();

            // The base card's step decides the filter. At its last step, only IsKira series cards
            // are kept; otherwise every series card is kept.
            foreach (var data in cardSeriesList)
            {
                // 進化限界以上のカードははじく
                if (baseCardData.EvolutionStep == baseCardData.LastEvolutionStep)
                {
                    if (data.IsKira)
                    {
                        cardUserIdList.Add(data.userCardId);
                    }
                }
                else
                {
                    cardUserIdList.Add(data.userCardId);
                }
                
            }

            // For example, with 5 series cards, 2 of them kira, and a base card at its last step,
            // cardNum is 2.
            cardNum = cardUserIdList.Count;
            itemLabel.text = cardNum.ToString();
            int id = baseCardId;
            // For a kira base card the icon uses the matching normal card's id when one is found,
            // otherwise the card's own id.
            if (baseCardData.KiraFlg)
            {
                var data = masterDataManager.Instance.GetNormalCardData(baseCardId);
                if (data != null)
                {
                    id = data.CardId;
                }
            }

            AssetSupport.LoadAsync(itemTexture, masterDataManager.eAssetCategory.CARD, id, delegate (Texture2D x)
            {
                itemTexture.mainTexture = x;
            }, null, null, 0, true);

            // Looks up the item assets needed to go from the current evolution step to the next
            // one, EvolutionStep + 1.
            _evolutionNeedAssetList = masterDataManager.Instance.GetCardEvolutionNeedAssetList(CardEvolutionNeedAssetData.eEvolutionType.Item, baseRefCardData.cardId, baseCardData.EvolutionStep + 1);

            ItemData itemData = null;
            uUserItemListData userItem = null;

			LogHelper.Log ("dbg_log @@@@@ bitconfig : " + baseCardData.BitConfig);

			// フルムーン使用できない武器or限界突破状態
			if( (baseCardData.BitConfig & 4) != 0 ||
				baseCardData.EvolutionStep == baseCardData.LastEvolutionStep )
			{
				m_isNotFullmoon = true;
				fullmoonToggle.booleanValue = false;
				fullmoonHaveLabel.text = "必要フルムーン所持数";
				fullmoonNotLabel.text = "使用できません";
			}
			else
			{
				// With an empty asset list, nothing in this branch runs, and the full moon toggle
				// and labels keep whatever text they had.
				int index = _evolutionNeedAssetList.itemList.Count > 0 ? 0 : -1;
				if (index == 0)
				{
					userItem = masterDataManager.Instance.GetUserItem(_evolutionNeedAssetList.itemList[index].data.ItemId);
					itemData = masterDataManager.Instance.GetItemData(_evolutionNeedAssetList.itemList[index].data.ItemId);

					if( userItem != null)
					{
						// A negative itemLife turns the toggle off, but the count label below is
						// still written.
						if( userItem.itemLife < 0 )
						{
							fullmoonToggle.booleanValue = false;
						}
						else
						{
							fullmoonToggle.booleanValue = true;

							// The item icon is loaded only when the held count is zero or more.
							AssetSupport.LoadAsync(fullmoonTexture, masterDataManager.eAssetCategory.ITEM, itemData.ItemId, delegate (Texture2D x)
							{
								fullmoonTexture.mainTexture = x;
							}, null, null, 0, true);
						}

						fullmoonNumLabel.text = NumberDisp.Instance.ConvNumItem( userItem.itemLife, itemData.ItemId);
					}
					else
					{
						fullmoonToggle.booleanValue = false;
						// With no user item, the count is shown as 0 for the needed item.
						fullmoonNumLabel.text = NumberDisp.Instance.ConvNumItem( 0, itemData.ItemId);
					}

					// The word フルムーン is stripped from the item title, and the rest is coloured
					// with NGUI's [FFD700FF]…[-] colour tags.
					string itemSrtingName = itemData.ItemTitle.Replace("フルムーン", string.Empty);
					fullmoonHaveLabel.text = "[FFD700FF]" + itemSrtingName + "[-] フルムーン所持数";


				}
            }
        }
        

        // The button flags are decided only here, after both the card count and the full moon
        // state are known.
        if (isSetBaseCard)
        {
            LogHelper.Log("========isSet - cardNum : " + cardNum);
            // カード一覧

            if (cardNum < 1)
            {
                cardToggle.booleanValue = false;
                isLeftActive = false;
            }
            else
            {
                cardToggle.booleanValue = true;
                isLeftActive = true;
            }

            // The right route is open whenever full moon use is allowed, regardless of how many
            // are held.
            isRightActive = !m_isNotFullmoon;


        }
        else
        {
            // Without a base card, both toggles are turned off and both routes are closed.
            cardToggle.booleanValue = false;
            fullmoonToggle.booleanValue = false;
            fullmoonHaveLabel.text = "必要フルムーン所持数";

            isLeftActive = false;
            isRightActive = false;
        }

        partsCardSummary.SetLayout(true);
    }

    /// <summary>
    /// Writes the full moon count label the same way CheckResetBaseCard does, for a given item id
    /// and count.
    /// </summary>
    private void SetFullMoonCountLabel(int itemId, int count)
    {
        fullmoonNumLabel.text = NumberDisp.Instance.ConvNumItem(count, itemId);
    }

    /// <summary>
    /// ボタン押した。
    /// </summary>
    public override void OnClick_BackButton()
    {
        // Clears the inventory mode before closing, so later screens do not read LimitBreak.
        masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.None;

        base.OnClick_BackButton();
    }

    /// <summary>
    /// 左ボタンのクリック.
    /// - 素材カードのセット.
    /// </summary>
    private void OnClick_LeftButton()
    {
        // When the card route is closed, the message is chosen in order: limit-max first, then a
        // closed full moon route, then the empty-material message.
        if (!isLeftActive)
        {
            if(isBaseCardLimitMax)
            {
                UIDialogMsg.ShowDialog(string.Empty, "この武具はこれ以上\n限界突破できません", UIDialog.CommandType.OK);
            }
            else if(isRightActive == false)
            {
                UIDialogMsg.ShowDialog(string.Empty, masterDataManager.Instance.MessageForKey("SMITH_EVOEXE_EVO_WEAPON_NO_DECIDE"),UIDialog.CommandType.OK);
            }
            else
            {
                UIDialogMsg.ShowDialog(string.Empty,masterDataManager.Instance.MessageForKey("SMITH_EVOEXE_EVO_WEAPON_EMP"), UIDialog.CommandType.OK);
            }

            return;
        }

        // Selects the card route and clears the shared selection lists and the extra step, so the
        // selection dialog starts empty. cardUserIdList is set here because isLeftActive needs a
        // base card.
        masterDataManager.smithWork.limitBreakData.type = LimitBreakData.Type.ByCard;
        masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreakMaterial;

        masterDataManager.Instance.CurrentCardInventoryKind = masterDataManager.Instance.CurrentLimitBreakCardKind;

        masterDataManager.smithWork.SelectedUserCardIdList.Clear();
        masterDataManager.smithWork.limitBreakData.materialUserCardIdList.Clear();
        masterDataManager.smithWork.limitBreakData.additionalEvolutionStep = 0;

        var selectDialog = RsGUIManager.ReqDialog<UIDialogLimitBreakSelectUseCard>("Smith/UIDialogLimitBreakSelectUseCard", true, null);
        selectDialog.Boot(cardUserIdList);
    }

    /// <summary>
    /// 右ボタン押下.
    /// </summary>
    private void OnClick_RightButton()
    {
        // When the item route is closed, the message is chosen in order: limit-max, then full moon
        // not allowed, then the generic message.
        if(isRightActive == true)
        {
			masterDataManager.smithWork.limitBreakData.type = LimitBreakData.Type.ByItem;
            RsGUIManager.ReqDialog("Smith/UIDialogSmithEnhanceSelectLimitItem", true, null);
        }
        else if( isBaseCardLimitMax == true )
        {
			UIDialogMsg.ShowDialog(string.Empty, "この武具はこれ以上\n限界突破できません", UIDialog.CommandType.OK);
		}
		else if (m_isNotFullmoon == true )
		{
			UIDialogMsg.ShowDialog(string.Empty, "この武具はフルムーンを\n使用できません", UIDialog.CommandType.OK);
		}
		else
		{
			UIDialogMsg.ShowDialog(string.Empty, masterDataManager.Instance.MessageForKey("SMITH_EVOEXE_EVO_WEAPON_NO_DECIDE"), UIDialog.CommandType.OK);
		}
        
    }

    /// <summary>
    /// 選択ボタン.
    /// </summary>
    private void OnClick_ChangeBaseArms()
    {
        // CheckResetBaseCard is passed as the close callback, so choosing a new base card
        // recomputes both routes.
        var ref_dialog = RsGUIManager.ReqDialog<UIDialogCommonCardInventory>("UIDialogCommonCardInventory", false, CheckResetBaseCard);
    }

    private void OnClick_FullmoonListButton()
    {
        var _dialog = RsGUIManager.ReqDialog<UIDialogHaveFullmoonList>("Smith/UIDialogHaveFullmoonList", true);
    }

    private void OnClick_HelpButton()
    {
        // Opens the help page section in a web view dialog with an OK command.
        UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=4&isWebViewLaunch=1&id=section08", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }

    private void Callback_CloseInventory(int _v)
    {
    }
}
