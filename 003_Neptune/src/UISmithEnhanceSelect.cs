/*
 * Drives the smithing popup that confirms a level enhancement, a skill enhancement or a limit
 * break for the card held in masterDataManager.smithWork, and picks its behaviour from
 * CurrentCardInventoryType. ResetCard must run first, because it loads the card, the needed item
 * lists and the series card list into fields that later handlers, createEnhanceViewItem and
 * CheckCanValue read. Each handler that changes a choice writes it back into smithWork and
 * refreshes the label and viewSimulation. It then calls CheckCanValue, which sets the add,
 * subtract, limit-type and execute buttons and builds execAlertMsg, and finally fires the
 * OnValueChanged delegates.
 */
using UnityEngine;
using System.Collections.Generic;
using Chopin;

public class UISmithEnhanceSelect : MonoBehaviour {

	public	UIButtonTween	buttonExecEnhance;
	public	UIButtonTween	buttonCancelEnhance;

	[SerializeField]
	private	UILabel			labelTitle;
	[SerializeField]
	private	UIToggleGroup	toggleEnhanceSelect;
	public	UICompactToggle	toggleExecbutton;
	public	UICompactToggle	toggleAddbutton;
	public	UICompactToggle	toggleSubbutton;
	public	UICompactToggle toggleLimitCardButton;
	public	UICompactToggle toggleLimitItemButton;
	[SerializeField]
	private	UIGrid			gridEnhanceSelect;
	[SerializeField]
	private	UIViewEnhanceSimulationSummary				viewSimulation;

	/// <summary>
	/// Card being processed and its master data, both filled by ResetCard. __cardData is loaded
	/// only in the Enhance and LimitBreak cases.
	/// </summary>
	public	uUserCard		__userCard;
	public	CardData		__cardData;
	/// <summary>
	/// Items needed for the next skill level. ResetCard sets this in SkillEnhance mode, and
	/// CheckCanValue checks it against the player's stock.
	/// </summary>
	private	uAssetData		_skillneedAssetList;
	/// <summary>
	/// Items needed to limit break at the card's current EvolutionStep. ResetCard sets it, and it
	/// is read when building ByItem icons and when checking stock.
	/// </summary>
	private	uAssetData		_evolutionNeedAssetList;
	/// <summary>
	/// Other owned cards of the base card's series, with the base card left out. An empty list
	/// keeps the by-card limit break button disabled.
	/// </summary>
	private	List<uUserCard> userCardList;

	[SerializeField]
	private UIPageTrigger		trigger;
	[SerializeField]
	private UILabel				labelAlert;

	/// <summary>
	/// Money snapshot taken in ResetCard. OnClick_MaxMana prices each target level against it,
	/// while CheckCanValue compares viewSimulation's own figures instead.
	/// </summary>
	private	int				userGameMoney;

	/// <summary>
	/// True means the next max-level press jumps to the highest affordable level, and false means
	/// it resets the extra level to 1. The setter also swaps the text of labelMaxMana to match.
	/// </summary>
	private bool _isTriggerMaxLv = true;
	private bool isTriggerMaxLv
	{
		get { return _isTriggerMaxLv; }
		set
		{
			if(value)	{ if(labelMaxMana)		labelMaxMana.text	= "最大レベル"; }
			else		{ if(labelMaxMana)		labelMaxMana.text	= "+1に戻す"; }
			_isTriggerMaxLv = value;
		}
	}

	[SerializeField] private	UISprite	spriteWindow;
	[SerializeField] private	UILabel		labelAdditionalLevel;

	public	UIButtonTween	buttonLimitArmsChange;
	[SerializeField]
	private	UILabel			labelMaxMana;

	/// <summary>
	/// Listeners run after every change to the selected extra level or limit break type.
	/// </summary>
	public List<EventDelegate> OnValueChanged = new List<EventDelegate>();

	public	string	execAlertMsg = string.Empty;

	// Create UI
	public static UISmithEnhanceSelect CreateUI(Component _parent)
	{
		// Instantiates the popup under _parent and sets the title from the current process type;
		// any other type keeps the title stored in the prefab.
		UISmithEnhanceSelect ui;
		ui = RsGUIManager.CreateUI<UISmithEnhanceSelect>("UISmithEnhanceSelect", _parent.gameObject);

		//	ポップアップの表示をレベラー以外要素にきりかえ
		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.Enhance:
				ui.labelTitle.text	= "強化レベルを選択してください";
				break;

			case masterDataManager.ProcessType.SkillEnhance:
				ui.labelTitle.text	= "スキル強化素材";
				break;

			case masterDataManager.ProcessType.LimitBreak:
				ui.labelTitle.text	= "限界突破素材";
				break;
		}
		return ui;
	}

	//	カード情報の反映
	public void ResetCard()
	{
		//	所持ゲームマネー計算
		uUserStatusData userStatus = (masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo);
		userGameMoney		= userStatus.gamemoney;

		// Height 308 and grid anchor -70 are the compact layout; createEnhanceViewItem switches to
		// 360 and -85 only when the by-card change button is shown.
		spriteWindow.height	= 308;
		buttonLimitArmsChange.gameObject.SetActive( false );
		gridEnhanceSelect.GetComponent<UIWidget>().topAnchor.absolute = -70;

		// Each mode selects its toggle page (0 for Enhance, 1 for SkillEnhance, 2 for LimitBreak)
		// and loads the card named by the matching smithWork entry.
		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.Enhance:
				toggleEnhanceSelect.indexValue = 0;
				__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.enhanceData.userCardId);
				__cardData = masterDataManager.Instance.GetCardData(__userCard.cardId);
				labelAdditionalLevel.text = masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
				if (viewSimulation)
				{
					viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;
				}
				break;

			case masterDataManager.ProcessType.SkillEnhance:
				toggleEnhanceSelect.indexValue = 1;
				// Requirements are fetched for cardSkillLevel + 1, the level the skill would
				// reach, so a card at skill level 3 is checked against the level 4 list.
				__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.skillUpData.userCardId);
				_skillneedAssetList = masterDataManager.Instance.GetCardSkillNeedAssetList(__userCard.cardId, (__userCard.cardSkillLevel + 1));
				// スキル強化に必要なアイテムの表示
				createEnhanceViewItem(this);
				break;

			// Limit break icons are not built here; they appear only after a type is picked
			// through OnClick_SelectLimitBreakType or the card dialog callback.
			case masterDataManager.ProcessType.LimitBreak:
				toggleEnhanceSelect.indexValue = 2;
				__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
				__cardData = masterDataManager.Instance.GetCardData(__userCard.cardId);
				_evolutionNeedAssetList = masterDataManager.Instance.GetCardEvolutionNeedAssetList(CardEvolutionNeedAssetData.eEvolutionType.Item, __userCard.cardId, __cardData.EvolutionStep);
				// The old list is cleared and then replaced by the series lookup. It is narrowed
				// to cards with the same CardSeriesId whose id differs from the base card, so the
				// card can't be its own material.
				if ( userCardList != null )
				{
					userCardList.Clear();
				}

				// ベースキャラを除いたシリーズキャラのリスト
				userCardList = masterDataManager.Instance.GetUserCardListSeries (__userCard);
				int __baseSeriesId = __cardData.CardSeriesId;
				userCardList = userCardList.FindAll (x =>
				{
					return (masterDataManager.Instance.GetCardData (x.cardId).CardSeriesId == __baseSeriesId) && (x.userCardId != masterDataManager.smithWork.limitBreakData.userCardId);
				});

				// Both limit type buttons play no sound on press and the accept sound on click.
				toggleLimitCardButton.GetComponent<UIButtonTween>().onPressProp.soundId = SoundManager.SE_ID._NONE;
				toggleLimitCardButton.GetComponent<UIButtonTween>().onClickProp.soundId = SoundManager.SE_ID._ACCEPT;
				toggleLimitItemButton.GetComponent<UIButtonTween>().onPressProp.soundId = SoundManager.SE_ID._NONE;
				toggleLimitItemButton.GetComponent<UIButtonTween>().onClickProp.soundId = SoundManager.SE_ID._ACCEPT;
				break;
		}

		// シミュレーションの表示
		if (viewSimulation)
		{
			// The simulation is refreshed before CheckCanValue, because the final execute decision
			// compares its gameMoney with RequiredMoney.
			viewSimulation.ApplyParam();
		}
		CheckCanValue();
	}

	//	強化必要素材のアイコン表示
	private	void createEnhanceViewItem(UISmithEnhanceSelect _enhanceSelect)
	{
		// Removes every existing icon from the grid before rebuilding, so repeated calls don't
		// stack icons. Each call in this file passes this as _enhanceSelect.
		List<Transform> gridChildList = _enhanceSelect.gridEnhanceSelect.GetChildList();
		if (gridChildList.Count > 0)
		{
			foreach (Transform child in gridChildList)
			{
				_enhanceSelect.gridEnhanceSelect.RemoveChild(child);
				Destroy(child.gameObject);
			}
		}

		// 初期化
		spriteWindow.height = 308;
		buttonLimitArmsChange.gameObject.SetActive( false );
		_enhanceSelect.gridEnhanceSelect.GetComponent<UIWidget>().topAnchor.absolute = -70;

		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.SkillEnhance:
				__userCard = masterDataManager.Instance.GetUserCard( masterDataManager.smithWork.skillUpData.userCardId );
				// Re-reads the card and its next-level requirements into locals instead of using
				// the fields ResetCard set.
				uAssetData skillneedAssetList = masterDataManager.Instance.GetCardSkillNeedAssetList( __userCard.cardId, ( __userCard.cardSkillLevel + 1 ) );
				for (int cnt = 0; cnt < skillneedAssetList.itemList.Count; cnt++)
				{
					UIPartsItemIconBlockSummary itemIconBlock = RsGUIManager.CreateUI<UIPartsItemIconBlockSummary>( "UIPartsItemIconBlockSummary", _enhanceSelect.gridEnhanceSelect.gameObject );
					itemIconBlock.ItemId = skillneedAssetList.itemList[cnt].data.ItemId;
					itemIconBlock.gameObject.SetActive(true);
					itemIconBlock.name = "item" + cnt + "(" + itemIconBlock.ItemId + ")";
					itemIconBlock.DispNumMax = skillneedAssetList.itemList[cnt].data.itemLifeMaxView;
					itemIconBlock.UseItemNum = skillneedAssetList.itemList[cnt].num;
					// Turning off the collider leaves each icon display-only.
					itemIconBlock.buttonItem.GetComponent<Collider>().enabled = false;
				}
				break;
			case masterDataManager.ProcessType.LimitBreak:
			case masterDataManager.ProcessType.LimitBreakMaterial:
				// By card shows the change button, enlarges the window to fit it and adds one card
				// icon per chosen material id. By item adds one icon per required item with its
				// needed count. Type None builds no icons.
				if (masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByCard)
				{
					//	カード変更ボタンを表示
					buttonLimitArmsChange.gameObject.SetActive( true );
					spriteWindow.height = 360;
					_enhanceSelect.gridEnhanceSelect.GetComponent<UIWidget>().topAnchor.absolute = -85;
					for (int cnt = 0; cnt < masterDataManager.smithWork.limitBreakData.materialUserCardIdList.Count; cnt++)
					{
						UIPartsCardIcon CardIconBlock = RsGUIManager.CreateUI<UIPartsCardIcon>( "UIPartsCardIcon", _enhanceSelect.gridEnhanceSelect.gameObject );
						CardIconBlock.UserCardId = masterDataManager.smithWork.limitBreakData.materialUserCardIdList[cnt];

					}
				}
				else if( masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByItem )
				{
					for (int cnt = 0; cnt < _evolutionNeedAssetList.itemList.Count; cnt++)
					{
						UIPartsItemIconBlockSummary itemIconBlock = RsGUIManager.CreateUI<UIPartsItemIconBlockSummary>( "UIPartsItemIconBlockSummary", _enhanceSelect.gridEnhanceSelect.gameObject );
						itemIconBlock.ItemId = _evolutionNeedAssetList.itemList[cnt].data.ItemId;
						itemIconBlock.gameObject.SetActive(true);
						itemIconBlock.name = "item" + cnt + "(" + itemIconBlock.ItemId + ")";
						itemIconBlock.DispNumMax = _evolutionNeedAssetList.itemList[cnt].data.itemLifeMaxView;
						itemIconBlock.UseItemNum = _evolutionNeedAssetList.itemList[cnt].num;
						itemIconBlock.buttonItem.GetComponent<Collider>().enabled = false;
					}
				}
				break;
		}

		// Asks the grid to lay out the new children.
		_enhanceSelect.gridEnhanceSelect.repositionNow = true;
	}
	//	追加マナロード
	private	void OnClick_AddMana()
	{
		// Ignored unless CheckCanValue left the add toggle active, which it does only while level
		// plus extra levels stays below MaxLevel.
		if (toggleAddbutton.actived)
		{
			masterDataManager.smithWork.enhanceData.AdditionalLevel++;
			labelAdditionalLevel.text = masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
			viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;

			CheckCanValue();
			EventDelegate.Execute(OnValueChanged);
		}
	}
	//	追加マナダウン
	private	void OnClick_SubMana()
	{
		if (toggleSubbutton.actived)
		{
			// Lowering the level re-arms the max button, so its next press jumps up again.
			isTriggerMaxLv = true;

			masterDataManager.smithWork.enhanceData.AdditionalLevel--;
			labelAdditionalLevel.text = masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
			viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;

			CheckCanValue();
			EventDelegate.Execute(OnValueChanged);
		}
	}
	//	マキシマムマナ
	private	void	OnClick_MaxMana()
	{
		// The first press computes the extra levels up to the highest level whose cost fits
		// userGameMoney, and the next press resets to 1. Costs are looked up through
		// smithWork.CurrentUserCardId.
		if (isTriggerMaxLv)
		{
			int baseLevel = __userCard.level + 1;
			int needMoney;
			bool success = true;
			// Each target level is priced on its own against the player's money and the scan stops
			// at the first one that costs too much. If level + 1 > MaxLevel the loop never runs
			// and success stays true.
			for (int i = baseLevel; i <= __cardData.MaxLevel; i++)
			{
				needMoney = masterDataManager.Instance.GetCardExperienceTargetLevelMoney(masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.CurrentUserCardId), i);

				if (needMoney <= userGameMoney)
				{
					baseLevel = i;
				}
				else
				{
					success = false;
					break;
				}
			}


			if (success)
			{
				// On a full run the loop leaves baseLevel at MaxLevel. With level 5 and MaxLevel 10
				// the levels tried are 6 to 10, and the result is 10 - 5 = 5 extra levels,
				// reaching 10.
				baseLevel = baseLevel - __userCard.level;
			}
			else
			{
				// Stopping early keeps the last affordable level. With level 5, if levels 6 and 7
				// fit the money but 8 doesn't, baseLevel is 7 and the extra level is 2; if even 6
				// is too costly it stays 6, giving 1.
				baseLevel = baseLevel - __userCard.level;
			}
			masterDataManager.smithWork.enhanceData.AdditionalLevel = baseLevel;
			isTriggerMaxLv = false;
		}
		else
		{
			// The second press goes back to a single extra level.
			masterDataManager.smithWork.enhanceData.AdditionalLevel = 1;
			isTriggerMaxLv = true;
		}

		labelAdditionalLevel.text = masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
		viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;

		CheckCanValue();
		EventDelegate.Execute(OnValueChanged);
	}

	/// <summary>
	/// Rebuilds button states and execAlertMsg from scratch on each call. isExecFlag collects
	/// material shortages, and the money check at the end has the final say on the execute button.
	/// </summary>
	public void CheckCanValue()
	{
		bool isExecFlag = true;
		execAlertMsg = string.Empty;

		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
		case masterDataManager.ProcessType.Enhance:
			// Add is allowed only below MaxLevel: level 5 plus 5 extra with MaxLevel 10 gives 10,
			// so add is disabled. Subtract is disabled at 1 or fewer extra levels.
			if (__cardData.MaxLevel <= (masterDataManager.smithWork.enhanceData.AdditionalLevel + __userCard.level) )
			{
				toggleAddbutton.Deactive();
				toggleAddbutton.GetComponent<Collider>().enabled = false;
			}
			else
			{
				toggleAddbutton.Active();
				toggleAddbutton.GetComponent<Collider>().enabled = true;
			}

			if (masterDataManager.smithWork.enhanceData.AdditionalLevel <= 1)
			{
				toggleSubbutton.Deactive();
				toggleSubbutton.GetComponent<Collider>().enabled = false;
			}
			else
			{
				toggleSubbutton.Active();
				toggleSubbutton.GetComponent<Collider>().enabled = true;
			}
			break;
		case masterDataManager.ProcessType.SkillEnhance:
			// Stops at the first item that is missing from the inventory or held in a smaller
			// quantity than required, giving the same alert for both. An empty requirement list
			// leaves execution allowed.
			for (int i = 0; i < _skillneedAssetList.itemList.Count; i++)
			{
				uUserItemListData itemData = masterDataManager.Instance.GetUserItem(_skillneedAssetList.itemList[i].data.ItemId);
				if(itemData)
				{
					if (_skillneedAssetList.itemList[i].num <= itemData.itemLife)
					{
					}
					else
					{
						execAlertMsg = "スキル強化に必要な素材が足りません";
						isExecFlag = false;
						break;
					}
				}
				else
				{
					execAlertMsg = "スキル強化に必要な素材が足りません";
					isExecFlag = false;
					break;
				}
			}
			break;
		case masterDataManager.ProcessType.LimitBreak:
		case masterDataManager.ProcessType.LimitBreakMaterial:
			// Execution stays blocked until a type is chosen. The item option is always offered,
			// and the card option only when userCardList holds another series card, which needs
			// ResetCard to have run.
			if(masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.None)
			{
				toggleLimitItemButton.Active();
				toggleLimitItemButton.GetComponent<Collider>().enabled = true;
				execAlertMsg = "限界突破タイプを選択してください";
				isExecFlag = false;

				bool isSelectedActived = true;
				if (userCardList.Count < 1)
				{
					isSelectedActived = false;
				}

				if( isSelectedActived )
				{
					toggleLimitCardButton.Active();
					toggleLimitCardButton.GetComponent<Collider>().enabled = true;
				}
				else
				{
					toggleLimitCardButton.Deactive();
					toggleLimitCardButton.GetComponent<Collider>().enabled = false;
				}
			}
			else
			{
				// ByCard gets no material check here, so only the money test below can block it.
				if(masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByItem)
				{
					for (int i = 0; i < _evolutionNeedAssetList.itemList.Count; i++)
					{
						uUserItemListData itemData = masterDataManager.Instance.GetUserItem(_evolutionNeedAssetList.itemList[i].data.ItemId);
						LogHelper.Log("=====");
						if(itemData)
						{
							if (_evolutionNeedAssetList.itemList[i].num <= itemData.itemLife)
							{
							}
							else
							{
								execAlertMsg = "限界突破に必要な素材がありません";
								isExecFlag = false;
								break;
							}
						}
						else
						{
							execAlertMsg = "限界突破に必要な素材がありません";
							isExecFlag = false;
							break;
						}
					}
				}
			}
			break;
		}

		// Too little money blocks execution in every mode and also disables add in Enhance mode.
		// It appends the money message on a new line after any material message and re-arms the
		// max button.
		if (viewSimulation.gameMoney < viewSimulation.RequiredMoney)
		{
			toggleExecbutton.Deactive();
			buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;
			if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Enhance)
			{
				toggleAddbutton.Deactive();
				toggleAddbutton.GetComponent<Collider>().enabled = false;
			}
			labelAlert.gameObject.SetActive(true);
			if (execAlertMsg != string.Empty)
			{
				execAlertMsg = execAlertMsg + "\n" + masterDataManager.Instance.MessageForKey("SMITH_SKEXE_SKILL_MANAEMP");
			}
			else
			{
				execAlertMsg = masterDataManager.Instance.MessageForKey("SMITH_SKEXE_SKILL_MANAEMP");
			}
			isTriggerMaxLv = true;
		}
		else
		{
			toggleExecbutton.Active();
			buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.ButtonToSmall;
			// With enough money, Enhance always allows execution, while the other modes still
			// follow isExecFlag.
			if (masterDataManager.Instance.CurrentCardInventoryType != masterDataManager.ProcessType.Enhance)
			{
				if (!isExecFlag)
				{
					toggleExecbutton.Deactive();
					buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;
				}
				else
				{
					toggleExecbutton.Active();
					buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.ButtonToSmall;
				}
			}
			labelAlert.gameObject.SetActive(false);
		}

		// Applies whichever animation preset was chosen above to the execute button.
		buttonExecEnhance.ApplyAnimPreset();
	}

	/// <summary>
	/// commandValue 10 picks limit break by card: it switches the inventory type to
	/// LimitBreakMaterial and opens the card inventory dialog, leaving the refresh to
	/// CallbackOnClickOK. Value 11 picks by item and refreshes at once.
	/// </summary>
	private void OnClick_SelectLimitBreakType( UIButtonTween _v )
	{
		if (_v.commandValue == 10)
		{
			masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreakMaterial;
			masterDataManager.smithWork.limitBreakData.type = LimitBreakData.Type.ByCard;

			RsGUIManager.ReqDialog("UIDialogCommonCardInventory", false, CallbackOnClickOK);
		}
		else if (_v.commandValue == 11)
		{
			masterDataManager.smithWork.limitBreakData.type = LimitBreakData.Type.ByItem;

			toggleEnhanceSelect.indexValue = 1;

			viewSimulation.ApplyParam();
			this.createEnhanceViewItem(this);
			this.CheckCanValue();
			EventDelegate.Execute(OnValueChanged);
		}
	}

	/// <summary>
	/// Icons are rebuilt only when the dialog returns 1, but the simulation, the button checks and
	/// the listeners refresh for any result.
	/// </summary>
	private void CallbackOnClickOK( int _act )
	{
		if( _act == 1 )
		{
			toggleEnhanceSelect.indexValue = 1;
			this.createEnhanceViewItem(this);
		}

		viewSimulation.ApplyParam();
		this.CheckCanValue();
		EventDelegate.Execute(OnValueChanged);

	}

}
