/*
 * Sets the message and return-button labels of an exit confirmation dialog from its exitType and,
 * for GUILD, QUEST and RAID, from whether the battle manager's current quest type is MINE.
 * ShowDialog requests the dialog through the GUI manager, hands it the caller's callback, and then
 * assigns exitType, which Init reads when it fills the labels. Both buttons end in the base
 * back-button handler.
 */
using UnityEngine;
using System.Collections;

public class UIDialogMineExit : UIDialog
{

	[SerializeField]
	protected UILabel labelMessage;
	[SerializeField]
	protected UILabel labelReturnButton;

	public enum ExitType
	{
		NONE = 0,
		HOME,
		GUILD,
		RAID,
		QUEST,
	}

	[HideInInspector]
	public bool fromFound = false;

	[SerializeField] UICanvasWidgetBase canvasWidgetBase;

	public ExitType exitType = ExitType.NONE;

	protected override IEnumerator Init()
	{
		// NONE is the field's default, so a dialog whose exitType was never set gets an empty
		// message and the generic button text.
		switch (exitType)
		{
			case ExitType.NONE:
				labelMessage.text = string.Empty;
				labelReturnButton.text = "戻る";
				break;

			case ExitType.HOME:
				labelMessage.text = "ホームに戻ると";
				labelReturnButton.text = "ホームに\n戻る";
				break;

			case ExitType.GUILD:
				// Each of these three destinations has two text pairs, and the MINE quest type
				// selects the first.
				if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.MINE)
				{
					labelMessage.text = "ギルドに進むと";
					labelReturnButton.text = "ギルドに\n進む";
				}
				else
				{
					labelMessage.text = "ギルドに戻ると";
					labelReturnButton.text = "ギルドに\n戻る";
				}
				break;

			case ExitType.QUEST:
				if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.MINE)
				{
					labelMessage.text = "イベントTOPに戻ると";
					labelReturnButton.text = "イベントTOP\nに戻る";
				}
				else
				{
					labelMessage.text = "クエストに戻ると";
					labelReturnButton.text = "クエストに\n戻る";
				}
				break;

			case ExitType.RAID:
				if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.MINE)
				{
					labelMessage.text = "レイドに進むと";
					labelReturnButton.text = "レイドに\n進む";
				}
				else
				{
					labelMessage.text = "レイドに戻ると";
					labelReturnButton.text = "レイドに\n戻る";
				}
				break;
		}

		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		canvasWidgetBase.CanvasIn();
		StartCoroutine(canvasWidgetBase.FadeIn(false));
	}

	public void OnClick_Cancel()
	{
		// The fade-out runs as a coroutine on this component alongside the back-button handling;
		// OnClick_Exit skips the fade.
		StartCoroutine(canvasWidgetBase.FadeOut(false));
		this.OnClick_BackButton();
	}

	public void OnClick_Exit()
	{
		OnClick_BackButton();
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public static UIDialogMineExit ShowDialog(ExitType exitType, System.Action<int> _act)
	{
		UIDialogMineExit _dialog = RsGUIManager.ReqDialogWithTag<UIDialogMineExit>("Mine/UIDialogMineExit", false, _act);
		_dialog.exitType = exitType;

		return _dialog;
	}
}
