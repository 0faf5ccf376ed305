/*
 * Plays the blacksmith hammer animation after an enhance, skill-up or limit-break, shows the
 * shared result panel, and routes the player back when it closes. Init builds the result view and
 * hides it. OnShown either runs the full take or, when the current process's skip option is on,
 * only preloads it; both paths end in OnClickNextScreen. That method reveals the panel and wires
 * its back button to OnClick_ResultViewBackButton, which may show a max-reached dialog before
 * BackSmithTop leaves the stage.
 */
using Chopin;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIScreenSmithCommonEnhanceEffect : UIScreen
{
	private UIPartsSmithCommonResult resultView;

	public UIScreenSmithCommonEnhanceEffect()
	{
	}

	protected override IEnumerator Init()
	{
		resultView = RsGUIManager.CreateUI<UIPartsSmithCommonResult>("UIPartsSmithCommonResult", base.gameObject);
		resultView.CreateUIParts();
		for (int i = 0; i < 5; i++)
		{
			yield return null;
		}
		resultView.gameObject.SetActive(false);
	}

	protected override void OnShown()
	{
		base.OnShown();
		if (IsSkip())
		{
			RsUtil.StartCoroutineSafe(this, OnlyPreloadCoroutine());
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, AnimatorCoroutine());
		}
	}

	private IEnumerator OnlyPreloadCoroutine()
	{
		AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER, null);
		// The skip path still waits for the preload to finish before showing the result.
		while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER))
		{
			yield return null;
		}
		OnClickNextScreen();
	}

	private IEnumerator AnimatorCoroutine()
	{
		AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER, 0);
		AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER, null);
		while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER))
		{
			yield return null;
		}
		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER, new Action(OnClickNextScreen));
	}

	/// <summary>
	/// Limit break reads its own skip flag; every other process type reads the evolution flag.
	/// </summary>
	private bool IsSkip()
	{
		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak)
		{
			return RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isLimitBreak;
		}
		return RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isEvolution;
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClickNextScreen()
	{
		masterDataManager.AnimationBlacksmithData.CardId = 0;
		resultView.gameObject.SetActive(true);
		resultView.PlayAnimation();
		resultView.TriggerStart();
		// The handler is bound by method name, so renaming OnClick_ResultViewBackButton would
		// detach the result panel's back button.
		EventDelegate.Add(resultView.backButton.CallbackOnClick, new EventDelegate(this, "OnClick_ResultViewBackButton"));
	}

	private void OnClick_ResultViewBackButton()
	{
		GameObject cardShine1 = GameObject.Find("CardShine1");
		if (cardShine1)
		{
			cardShine1.SetActive(false);
		}
		GameObject cardShine2 = GameObject.Find("CardShine2");
		if (cardShine2)
		{
			cardShine2.SetActive(false);
		}
		// Set by any branch that opens a max-reached dialog. In that case BackSmithTop runs from
		// the dialog's OK instead of directly below.
		bool dialogShown = false;
		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
		case masterDataManager.ProcessType.Enhance:
		{
			uUserCard userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.enhanceData.userCardId);
			CardData cardData = masterDataManager.Instance.GetCardData(userCard.cardId);
			masterDataManager.smithWork.enhanceData.AdditionalLevel = 1;
			if (userCard.level == cardData.MaxLevel)
			{
				dialogShown = true;
				string message = masterDataManager.Instance.MessageForKey("SMITH_LEVEL_MAX");
				// A card at max level that is also at its last evolution step gets the EVO_MAX
				// message instead of LEVEL_MAX.
				if (cardData.EvolutionStep == cardData.LastEvolutionStep)
				{
					message = masterDataManager.Instance.MessageForKey("SMITH_LEVEL_EVO_MAX");
				}
				UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate
				{
					BackSmithTop();
				});
				// The enhance selection is kept when the card has a skill below
				// CardData.LastSkillLevel, and cleared otherwise. This runs right after the dialog
				// opens, before its OK is pressed.
				bool clearWork = true;
				if (cardData.CardSkillId > 0 && CardData.LastSkillLevel != userCard.cardSkillLevel)
				{
					clearWork = false;
				}
				if (clearWork)
				{
					masterDataManager.smithWork.CurrentUserCardIdClear();
					masterDataManager.smithWork.enhanceData.Clear();
				}
			}
			break;
		}
		case masterDataManager.ProcessType.SkillEnhance:
		{
			uUserCard userCard2 = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.skillUpData.userCardId);
			CardData cardData2 = masterDataManager.Instance.GetCardData(userCard2.cardId);
			if (CardData.LastSkillLevel == userCard2.cardSkillLevel)
			{
				dialogShown = true;
				UIDialogMsg.ShowDialog(string.Empty, masterDataManager.Instance.MessageForKey("SMITH_SK_SKILL_MAX"), UIDialog.CommandType.OK, delegate
				{
					BackSmithTop();
				});
				// Only the current card id is cleared here, and only when the card is also at max
				// level. The skill-up work itself is left as is.
				if (userCard2.level == cardData2.MaxLevel)
				{
					masterDataManager.smithWork.CurrentUserCardIdClear();
				}
			}
			break;
		}
		case masterDataManager.ProcessType.LimitBreak:
		{
			uUserCard userCard3 = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
			CardData cardData3 = masterDataManager.Instance.GetCardData(userCard3.cardId);
			// The limit-break extras are reset on every close, whether or not the last evolution
			// step was reached.
			masterDataManager.smithWork.limitBreakData.additionalEvolutionStep = 0;
			masterDataManager.smithWork.limitBreakData.type = LimitBreakData.Type.None;
			if (cardData3.EvolutionStep == cardData3.LastEvolutionStep)
			{
				dialogShown = true;
				UIDialogMsg.ShowDialog(string.Empty, masterDataManager.Instance.MessageForKey("SMITH_EVO_EVO_MAX"), UIDialog.CommandType.OK, delegate
				{
					BackSmithTop();
				});
			}
			break;
		}
		}
		if (!dialogShown)
		{
			BackSmithTop();
		}
	}

	/// <summary>
	/// Exits the hammer stage and fades out. After the fade it hides the panel, then opens the
	/// smith top screen or, when the flow came from equipment, goes back one screen.
	/// </summary>
	private void BackSmithTop()
	{
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER);
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, delegate
		{
			resultView.gameObject.SetActive(false);
			if (!masterDataManager.smithWork.IsMoveFromEquip)
			{
				RsGUIManager.ReqScreen("UIScreenSmithTop");
			}
			else
			{
				RsGUIManager.BackScreen();
			}
		});
	}
}
