/*
 * Runs the dialog shown when a mine is found in a quest. Init turns off both buttons and works out
 * the remaining daily finds from UIMine. That count fills the labels and icon toggles. OnShown
 * plays the start animation and only then turns the buttons on. Enter either plays the find
 * animation and waits for a screen tap (MINE_BEFORE quests) or enters the mine directly. The tap
 * enters the mine while finds remain, or first shows the daily reward dialog. Exit asks for
 * confirmation and on OK cancels the mine quest. remainFoundCount is the state that Init,
 * MineFoundAnimPlay and OnClick_TouchObject share.
 */
using System.Collections;
using UnityEngine;

// 鉱山発見ダイアログクラス
public class UIDialogMineFound : UIDialog
{
	/// <summary>
	/// 終了時間表示.
	/// </summary>
	[SerializeField]
	private UILabel labelLeftTime;

	/// <summary>
	/// 説明テキスト.
	/// </summary>
	[SerializeField]
	private UILabel labelDesc;

	/// <summary>
	/// 説明テキストフォーマット.
	/// </summary>
	[SerializeField]
	private string labelDescFormat;

	/// <summary>
	/// 鉱山発見帯
	/// </summary>
	[SerializeField]
	private UIPanel mineFoundBelt;

	/// <summary>
	/// 鉱山発見帯
	/// </summary>
	[SerializeField]
	private AnimationTransformController mineFoundBeltAnim;

	/// <summary>
	/// 鉱山発見アイコン
	/// </summary>
	[SerializeField]
	private UICompositeToggle[] mineFoundIconToggle;

	/// <summary>
	/// 鉱山発見アイコン
	/// </summary>
	[SerializeField]
	private AnimationTransformController[] mineFoundIconAnim;

	/// <summary>
	/// 鉱山発見完了トグル
	/// </summary>
	[SerializeField]
	private UICompositeToggle mineFoundCompToggle;

	/// <summary>
	/// 鉱山残り数
	/// </summary>
	[SerializeField]
	private TMPro.TextMeshPro remainMineCountGrow;

	/// <summary>
	/// 鉱山残り数
	/// </summary>
	[SerializeField]
	private UILabel remainMineCountLabel;

	/// <summary>
	/// 画面タップオブジェクト
	/// </summary>
	[SerializeField]
	private UIButtonTween touchObject;

	/// <summary>
	/// 鉱山開始ボタン
	/// </summary>
	[SerializeField]
	private UIButtonTween mineEnterBtn;

	/// <summary>
	/// 鉱山終了ボタン
	/// </summary>
	[SerializeField]
	private UIButtonTween mineExitBtn;

	/// <summary>
	/// 情報テキストテーブル
	/// </summary>
	[SerializeField]
	private UITable infomationLabelTable;

	/// <summary>
	/// かさまし情報
	/// </summary>
	[SerializeField]
	private UILabel foundCountUpInfoLabel;

	/// <summary>
	/// 開始用アニメーションコントローラ
	/// </summary>
	[SerializeField]
	private AnimationTransformController controllerStart;

	/// <summary>
	/// 発見回数
	/// </summary>
	private int remainFoundCount;

	/// <summary>
	/// Init this instance.
	/// </summary>
	protected override IEnumerator Init()
	{
		// 最初ボタンは非活性
		this.mineEnterBtn.SetEnableButtonTween(false);
		this.mineExitBtn.SetEnableButtonTween(false);

		// The count left today is the daily maximum minus finds already made, e.g. a maximum of 3
		// with 1 find gives 2.
		this.remainFoundCount = UIMine.DailyFoundNumMax - UIMine.AlloyFindCount();

		// Both labels are written only when both are assigned in the inspector.
		if (this.remainMineCountLabel != null && this.remainMineCountGrow != null) {
			this.remainMineCountLabel.text = this.remainFoundCount.ToString();
			this.remainMineCountGrow.text = this.remainFoundCount.ToString();
		}

		// Icons whose index is below the number already found are switched on, e.g. maximum 3 and
		// 2 remaining lights icon 0 only.
		for (int i = 0; i < this.mineFoundIconToggle.Length; i++) {
			this.mineFoundIconToggle[i].SetBooleanValue(i < UIMine.DailyFoundNumMax - this.remainFoundCount);
		}
		if (this.mineFoundBelt != null) {
			// The belt stays hidden until MineFoundAnimPlay shows it.
			this.mineFoundBelt.gameObject.SetActive(false);
		}

		// W3かさましの場合は無効化する	
		if (BattleManager.Instance.questType == BattleManager.QUEST_TYPE.FULLMOON)
		{
			// In FULLMOON quests the info label is hidden, and the Reposition below closes the gap
			// it leaves in the table.
			this.foundCountUpInfoLabel.gameObject.SetActive(false);
		}

		this.infomationLabelTable.Reposition();

		yield break;
	}

	/// <summary>
	/// OnShown
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.PlayShown());
	}

	/// <summary>
	/// PlayShown
	/// </summary>
	/// <returns>The shown.</returns>
	private IEnumerator PlayShown()
	{
		this.controllerStart.AnimationSequence();
		// Waiting the controller's full time keeps the buttons off until the start animation has
		// finished.
		yield return new WaitForSeconds(this.controllerStart.Time);

		// 終了時にボタン活性化
		this.mineEnterBtn.SetEnableButtonTween(true);
		this.mineExitBtn.SetEnableButtonTween(true);
	}

	/// <summary>
	/// 鉱山発見アニメーション再生
	/// </summary>
	/// <returns></returns>
	private IEnumerator MineFoundAnimPlay()
	{
		// Both buttons stay off for the whole animation, and the screen tap becomes the next input
		// instead.
		this.mineEnterBtn.SetEnableButtonTween(false);
		this.mineExitBtn.SetEnableButtonTween(false);

		this.mineFoundBelt.gameObject.SetActive(true);
		this.mineFoundBeltAnim.AnimationSequence();

		yield return new WaitForSeconds(1.0f);
		// The index is the number found before the decrement, so the next unlit icon turns on,
		// e.g. maximum 3 and 2 remaining lights icon 1.
		this.mineFoundIconToggle[UIMine.DailyFoundNumMax - this.remainFoundCount].SetBooleanValue(true);
		this.mineFoundIconAnim[UIMine.DailyFoundNumMax - this.remainFoundCount].AnimationSequence();

		yield return new WaitForSeconds(0.2f);
		// If finds remain after this one, the labels show the new count; when it reaches 0, the
		// completion toggle is shown instead.
		this.remainFoundCount--;
		if (0 < this.remainFoundCount) {
			this.remainMineCountLabel.text = this.remainFoundCount.ToString();
			this.remainMineCountGrow.text = this.remainFoundCount.ToString();
		}
		else {
			this.mineFoundCompToggle.SetBooleanValue(true);
		}
		// Control waits here for OnClick_TouchObject.
		this.touchObject.gameObject.SetActive(true);
		yield return null;
	}

	/// <summary>
	/// 鉱山報酬獲得
	/// </summary>
	/// <returns></returns>
	private IEnumerator GetMineFoundReward()
	{
		// The find count is stored before the reward dialog opens.
		UIMine.BeforeFoundCount = UIMine.AlloyFindCount();
		ExtendRewardData todayReward = UIMine.GetTodayReward();

		UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, (System.Action<int>)null, (UIBase)null);
		dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
		dialog.SetRewardData(todayReward.ConvartRewardData());
		dialog.DirectTitle = "合金鉱山\nデイリー報酬獲得";
		// Entry into the mine happens only after the reward dialog calls back.
		dialog.Callback = () => {
            RsUtil.StartCoroutineSafe(this, this.co_MineEnter());
		};

		// Polls each frame while the dialog reference is not null.
		while (dialog != null) {
			yield return null;
		}
	}

	/// <summary>
	/// 開始ボタンコールバック
	/// </summary>
	public void OnClick_Enter()
	{
		this.mineEnterBtn.SetEnableButtonTween(false);
		this.mineExitBtn.SetEnableButtonTween(false);

		// Only MINE_BEFORE quests play the find animation; any other type goes straight to entry.
		if (BattleManager.Instance.questType == BattleManager.QUEST_TYPE.MINE_BEFORE) {
			StartCoroutine(this.MineFoundAnimPlay());
		}
		else {
            RsUtil.StartCoroutineSafe(this, this.co_MineEnter());
		}
	}

	/// <summary>
	/// 入場
	/// </summary>
	/// <returns></returns>
	private IEnumerator co_MineEnter()
	{
		yield return BattleManager.Instance.AccessMineAppear();

        // If the event has ended after the appear request, a message is shown and the quest is
        // exited instead of entering the mine.
        if (BattleManager.Instance.CheckEventEnd(BattleManager.QUEST_TYPE.MINE))
        {
            UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, (x) =>
            {
                BattleManager.Instance.showEventEndDialog = false;
                BattleManager.Instance.ExitQuest();
            });
            yield break;
        }

		// Otherwise the quest is left behind a dummy screen, whose callback moves to the mine
		// quest.
		BattleManager.Instance.ExitQuestWithDummyScreen(() => {
			UIMine.GotoMineQuest();
		});
	}

	/// <summary>
	/// 画面タップ時のコールバック.
	/// </summary>
	public void OnClick_TouchObject()
	{
		this.touchObject.gameObject.SetActive(false);

		// Finds still left means the mine is entered directly; 0 means today's last find, so the
		// reward comes first.
		if (0 < this.remainFoundCount) {
			RsUtil.StartCoroutineSafe(this, this.co_MineEnter());
		}
		else {
			RsUtil.StartCoroutineSafe(this, this.GetMineFoundReward());
		}
	}

	/// <summary>
	/// 掘らずに放置するコールバック.
	/// </summary>
	public void OnClick_Quest()
	{
		this.mineEnterBtn.SetEnableButtonTween(false);
		this.mineExitBtn.SetEnableButtonTween(false);

		RsUtil.StartCoroutineSafe(this, this.co_ReturnQuest());
	}

	/// <summary>
	/// ミッションに戻る時のダイアログ
	/// </summary>
	/// <returns></returns>
	private IEnumerator co_ReturnQuest()
	{
		// The dialog callback clears isOpen, so the loop below keeps this coroutine alive until
		// the player answers.
		bool isOpen = true;
		UIDialogMineExit dialog = UIDialogMineExit.ShowDialog(UIDialogMineExit.ExitType.QUEST, (x) => {
			isOpen = false;
			// Cancel gives the buttons back; OK starts the mine quest cancellation.
			if (x == RsCommandValue.Cancel) {
				this.mineEnterBtn.SetEnableButtonTween(true);
				this.mineExitBtn.SetEnableButtonTween(true);
			}
			else if (x == RsCommandValue.OK) {
				base.StartCoroutine(co_CancelMineQuest());
			}
		});
		dialog.fromFound = true;

		while (isOpen) {
			yield return null;
		}
	}

	/// <summary>
	/// OnDestroy
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// 鉱山クエストキャンセル
	/// </summary>
	/// <returns></returns>
	private IEnumerator co_CancelMineQuest()
	{
		yield return BattleManager.Instance.AccessMineCancel();

		// An emulate request follows the cancel only when CheckAccessEmulate says so.
		if (BattleManager.Instance.CheckAccessEmulate()) {
			yield return BattleManager.Instance.AccessEmulate();
		}

		// This dialog is closed through the back button handler and the stored before-alloy counts
		// are cleared.
		OnClick_BackButton();
		BattleManager.Instance.userBeforeAlloyCounts.Clear();		    

		// An ended event shows a message and exits the quest in place of NextTurn.
		if (BattleManager.Instance.showEventEndDialog)
		{
            UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, (x) =>
            {
                BattleManager.Instance.showEventEndDialog = false;
                BattleManager.Instance.ExitQuest();
            });
			yield break;
		}

		BattleManager.Instance.NextTurn();
	}
}
