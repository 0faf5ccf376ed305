/*
 * Shows the detail of one battle tower PvP result in a scrollable dialog. SetData (a battle just
 * fought, with the rank held before it) or SetDataHistory (a past entry, attack or defense side)
 * must be called before Init, because they set the fields Init reads. Init picks the title, turns
 * on the attack view, the defense view or both, and passes each the same result data. It then lays
 * out the table, shrinks the scroll panel when the content is shorter than the view, and resets
 * the scroll. OnShown starts the canvas fade-in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
Parent                     : UIDialog
     ↓
Class Name                 : UIDialogPVPResultDetail
*/
public class UIDialogPVPResultDetail : UIDialog
{
	[SerializeField] private UICanvasWidgetBase canvas;

	/// <summary>
	/// The result being shown; Init reads it without a null check, so one of the two setters must
	/// run first.
	/// </summary>
	private uBattleTowerBattle _battleResultData;
	[SerializeField] private UIScrollView	Scroll_All;
	[SerializeField] private UITable		Table_Layout;
	[SerializeField] private UILabel		Label_Title;
	[SerializeField] private UIViewPvpResultsRoundSummary View_AttackResult;

	[SerializeField] private UIViewPvpResultsRoundSummary View_DefenseResult;

	/// <summary>
	/// The rank before the battle, passed to both views; SetDataHistory sets it to 0.
	/// </summary>
	private int oldRank = 0;
	private bool isHistoryData = false;

	/// <summary>
	/// Decides which single view is shown when the battle is not a rank-up battle.
	/// </summary>
	private bool isAttackHistory = false;

	/// <summary>
	/// A battle just fought is always treated as not history and as the attack side.
	/// </summary>
	public void SetData(uBattleTowerBattle _result, int oldRank)
	{
		_battleResultData = _result;
		this.oldRank = oldRank;
		this.isHistoryData = false;
		this.isAttackHistory = true;
	}

	public void SetDataHistory(uBattleTowerBattle _result, bool isAttackHistory)
	{
		_battleResultData = _result;
		this.oldRank = 0;
		this.isHistoryData = true;
		this.isAttackHistory = isAttackHistory;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <returns>The init.</returns>
	protected override IEnumerator Init()
	{
		canvas.CanvasIn();

		if (Label_Title)
		{
			// isRankUpBattle is an int flag, and only the value 1 counts as a rank-up battle.
			if (_battleResultData.isRankUpBattle == 1)
			{
				Label_Title.text = isHistoryData ? "昇格戦戦績詳細" : "昇格戦バトル詳細";
			}
			else
			{
				Label_Title.text = isHistoryData ? "戦績詳細" : "バトル詳細";
			}
		}

		// A rank-up battle shows both the attack and the defense summary, whatever isAttackHistory
		// holds.
		if (_battleResultData.isRankUpBattle == 1)
		{
			View_AttackResult.gameObject.SetActive(true);
			// The side is assigned before ApplyParam so the view already knows its side when it
			// receives the data.
			View_AttackResult.AttackOrDefense = UIViewPvpResultsRoundSummary.ATTACK_OR_DEFENSE.Attack;
			View_AttackResult.ApplyParam(_battleResultData, isHistoryData, this.oldRank);

			View_DefenseResult.gameObject.SetActive(true);
			View_DefenseResult.AttackOrDefense = UIViewPvpResultsRoundSummary.ATTACK_OR_DEFENSE.Defense;
			View_DefenseResult.ApplyParam(_battleResultData, isHistoryData, this.oldRank);
		}
		else if(isAttackHistory == true)
		{
			View_AttackResult.gameObject.SetActive(true);
			View_AttackResult.AttackOrDefense = UIViewPvpResultsRoundSummary.ATTACK_OR_DEFENSE.Attack;
			View_AttackResult.ApplyParam(_battleResultData, isHistoryData, this.oldRank);

			View_DefenseResult.gameObject.SetActive(false);
		}
		else
		{
			View_AttackResult.gameObject.SetActive(false);

			View_DefenseResult.gameObject.SetActive(true);
			View_DefenseResult.AttackOrDefense = UIViewPvpResultsRoundSummary.ATTACK_OR_DEFENSE.Defense;
			View_DefenseResult.ApplyParam(_battleResultData, isHistoryData, this.oldRank);
		}

		// Runs after the views are toggled, so the layout and the bounds measured next reflect
		// only the active views.
		Table_Layout.Reposition();

		// Only when the content is shorter than the viewport is the panel height set to the
		// content height, keeping the current clip offset. For example, content 400 high in a 600
		// high view gives a 400 high panel.
		if (Scroll_All.bounds.size.y < Scroll_All.panel.GetViewSize().y)
		{
			// このUIレイアウトだとUIPanel.SetRect()でリサイズしないと表示がおかしくなる
			Scroll_All.panel.SetRect(
				Scroll_All.panel.clipOffset.x,
				Scroll_All.panel.clipOffset.y,
				Scroll_All.panel.GetViewSize().x,
				Scroll_All.bounds.size.y);
		}
		// Runs after any resize, so the scroll position is reset against the final panel size.
		Scroll_All.ResetPosition();
		yield break;
	}

	protected override void OnShown()
	{
		// Only the fade runs here, as a coroutine; Init already called CanvasIn.
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
	}
}
