/*
 * Lets the player pick an automatic equipment priority for the selected deck and opens the confirm
 * dialog for that choice. Init labels the physical and magic toggles for the attack or defense
 * kind held in the shared deck-edit state. OnOnClick_AutoEquip creates UIDialogAutoEquipConfirm,
 * passes it the button's priority type, builds its preview and hands on OnDeckChangedCallback,
 * which runs only after a successful apply.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

public class UIDialogAutoEquipment : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICompactToggle toggleValueButtonLabelPhysics;

	[SerializeField]
	private UICompactToggle toggleValueButtonLabelMagic;

	[SerializeField]
	private UIToggleGroup toggleCurrentType;

	[SerializeField]
	private TextMeshPro TMLabelPhysics;

	[SerializeField]
	private TextMeshPro TMLabelMagic;

	[SerializeField]
	private UICompositeToggle toggleIsAtk;

	public Action OnDeckChangedCallback;

	public uUserCardDeck.DECK_KIND DeckKind
	{
		get
		{
			return masterDataManager.statusWork.deckEditData.SelectingDeckKind;
		}
		set
		{
			masterDataManager.statusWork.deckEditData.SelectingDeckKind = value;
		}
	}

	protected override IEnumerator Init()
	{
		// Each widget is optional; the ones that are missing are skipped.
		if ((bool)toggleValueButtonLabelPhysics)
		{
			toggleValueButtonLabelPhysics.actived = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
		}
		if ((bool)toggleIsAtk)
		{
			toggleIsAtk.booleanValue = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
		}
		if ((bool)toggleValueButtonLabelMagic)
		{
			toggleValueButtonLabelMagic.actived = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
		}
		if ((bool)TMLabelPhysics)
		{
			TMLabelPhysics.text = ((DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "物攻" : "物防");
		}
		if ((bool)TMLabelMagic)
		{
			TMLabelMagic.text = ((DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "魔攻" : "魔防");
		}
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			TutorialManager.CloseSceneTalk();
			TutorialManager.PlaySceneTalk(base.gameObject.transform, "TALK_FIRST_EQUIP_ATK_002", delegate
			{
			}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, 0f);
		}
		canvas.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_AutoEquip(UIPartsAutoEquipButton parts)
	{
		UIDialogAutoEquipConfirm uIDialogAutoEquipConfirm = RsGUIManager.ReqDialog<UIDialogAutoEquipConfirm>("Deck/UIDialogAutoEquipConfirm");
		uIDialogAutoEquipConfirm.autoPriorityType = parts.autoPriorityType;
		// SetLayout needs autoPriorityType, so it is set first.
		uIDialogAutoEquipConfirm.SetLayout();
		uIDialogAutoEquipConfirm.Callback = OnDeckChangedCallback;
	}
}
