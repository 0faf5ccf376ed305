/*
 * Drives one quest tile inside a world map area. Assigning uQuestData also looks the quest up
 * again through UISupporter to cache its lock flag, which later blocks taps. SetData and
 * UpdateView set the cost display, the name and the status, board and no-acquired toggles from
 * achievementFlg, IsPlayClearEffect, lockingFlg and progress. PlayClear and PlayNextActive are
 * coroutines that animate a newly cleared tile and the tile that opens after it, calling back into
 * RootObj. A tap starts the quest through UIQuest; once the quest begins, the quest's fields are
 * written into questWork and a world battle is started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// ワールドマップのエリアの中の各ステージを管理します
/// </summary>
public class UIPartsWorldQuestListItem : MonoBehaviour
{
	public UIPartsWorldStageListItem RootObj;

	//リソース参照↓---------------------------------------------------------
	[SerializeField]
	public UIWidget widgetMain;
	[SerializeField]
	public UIButtonTween BtItemBanner;

	//状態
	[SerializeField]
	private UICompositeToggle questStatusToggle;

	//盤面材質
	[SerializeField]
	private UICompositeToggle questDataToggle;

	[SerializeField]
	private UILabel labelQuestName;

	[SerializeField]
	private UICompositeToggle toggleLabel;

	// クリア率
	[SerializeField]
	private UIBar barComp;

	[SerializeField]
	private UILabel labelCompPer;

	[SerializeField]
	private ParticleActivation particleClear;

	[SerializeField]
	private ParticleActivation particleKeep;

	[SerializeField]
	private ParticleActivation particlePanel;


	[SerializeField]
	private AnimationTransformController controllerClear;

	// スタミナ消費コスト
	[SerializeField]
	private UICompositeToggle toggleCost;

	[SerializeField]
	private UICompositeToggle toggleCostNum;

	[SerializeField]
	private UILabel labelCostNum;

	[SerializeField]
	private GameObject costRoot;

	[SerializeField]
	private UICompositeToggle toggleNoAcquired;

	[HideInInspector]
	public int StepNum;

	[HideInInspector]
	public bool IsClear;

	private uQuestListData _uQuestData;

	[HideInInspector]
	private bool isQuestLock;

	private enum TOGGLE_DATA
	{
		CLEAR, NOW, LOCK
	}

	public System.Action btnCallback;

	private UISprite fadeSprite;

	public int QuestId = -1;


	/// <summary>
	/// 表示クエストデータ
	/// </summary>
	public uQuestListData uQuestData
	{
		get
		{
			return _uQuestData;
		}
		set
		{
			_uQuestData = value;

			// The lock flag is taken from UISupporter's record for the same worldQuestId rather
			// than from the assigned object, so the id must be known to UISupporter.
			uQuestListData _uQuestListData = UISupporter.GetQuestData (_uQuestData.worldQuestId);
			isQuestLock = _uQuestListData.lockingFlg;
		}
	}

	private enum TOGGLE_STATUS
	{
		NONE, CLEAR, NOW, BOSS
	}

	[HideInInspector]
	public bool IsPlayClearEffect = false;

	void Awake ()
	{
		particleKeep.enableEmissionOnStart = true;
		particleClear.enableEmissionOnStart = true;
		particlePanel.enableEmissionOnStart = true;
	}

	/// <summary>
	/// When UpdateView finds no cost rewards it sets isHiddenCost. From then on SetToggleCost
	/// ignores every request, so later effects cannot bring the hidden cost badge back.
	/// </summary>
	private bool isHiddenCost = false;
	private void SetToggleCost (bool booleanValue)
	{
		if (isHiddenCost) return;
		toggleCost.booleanValue = booleanValue;
	}

	/// <summary>
	/// 表示更新
	/// </summary>
	public void UpdateView ()
	{
		int questId = uQuestData.worldQuestId;
		// The cost is the sum of AssetNum over the cost rewards: rewards of 5 and 10 show 15. An
		// empty list shows 0, and a null list hides the cost UI.
		List<ExtendRewardData> costRewards = UISupporter.GetWorldQuestCostRewardList(questId);
		if (costRewards != null) {
			// 合計コスト
			int cost = 0;
			foreach (ExtendRewardData r in costRewards) {
				cost += r.AssetNum;
			}

			costRoot.gameObject.SetActive(true);
			string costText = cost.ToString();
			labelCostNum.text = costText;
			UISupporter.SetToggleLabel(toggleCostNum, costText);

		} else {
			isHiddenCost = true;
			toggleCost.gameObject.SetActive(false);
			costRoot.gameObject.SetActive(false);
		}

		// クエスト名
		if (labelQuestName != null) {
			labelQuestName.text = uQuestData.name;
			UISupporter.SetToggleLabel(toggleLabel, uQuestData.name);
		}

		// 全状態分岐
		if (uQuestData.achievementFlg) {
			// クリアした
			questStatusToggle.indexValue = (int)TOGGLE_STATUS.CLEAR;
			questDataToggle.indexValue = (int)TOGGLE_DATA.CLEAR;

			// 消費なし
			SetToggleCost(false);
			toggleNoAcquired.booleanValue = false;
		} else if (IsPlayClearEffect) {
			questStatusToggle.indexValue = (int)TOGGLE_STATUS.NONE;
			questDataToggle.indexValue = (int)TOGGLE_DATA.NOW;

			// 消費あり
			SetToggleCost(true);
			toggleNoAcquired.booleanValue = true;
		} else if (uQuestData.progress == 0) {
			// 初期状態（表記「最初は常に選択中」に変更）
			if (uQuestData.lockingFlg) {
				// ロック
				questStatusToggle.indexValue = (int)TOGGLE_STATUS.NONE;
				// With progress 0, a locked quest shows the LOCK board without cost, and an
				// unlocked quest shows the NOW board with cost.
				questDataToggle.indexValue = (int)TOGGLE_DATA.LOCK;

				// 消費なし
				SetToggleCost(false);
				toggleNoAcquired.booleanValue = true;
			} else {
				// まだ選択状態ではない
				questStatusToggle.indexValue = (int)TOGGLE_STATUS.NONE;
				questDataToggle.indexValue = (int)TOGGLE_DATA.NOW;

				// 消費あり
				SetToggleCost(true);
				toggleNoAcquired.booleanValue = true;
			}
		} else {
			// Progress from 1 to 99 shows NOW. At 100 or more the status becomes BOSS when a boss
			// quest exists for this id, otherwise NOW, and no-acquired is turned off.
			if (uQuestData.progress < 100) {
				// 進行中
				questStatusToggle.indexValue = (int)TOGGLE_STATUS.NOW;

				toggleNoAcquired.booleanValue = true;
			} else {
				if (UISupporter.IsExistBossQuest(uQuestData.worldQuestId)) {
					questStatusToggle.indexValue = (int)TOGGLE_STATUS.BOSS;
				} else {
					questStatusToggle.indexValue = (int)TOGGLE_STATUS.NOW;
				}

				toggleNoAcquired.booleanValue = false;
			}

			questDataToggle.indexValue = (int)TOGGLE_DATA.NOW;

			// 消費あり
			SetToggleCost(true);
		}

		// クリア率
		if (barComp != null) {
			// While the clear effect is pending, the bar is drawn full whatever the stored
			// progress is.
			if (IsPlayClearEffect) {
				SetCompBar(100f);
			} else {
				SetCompBar(uQuestData.progress);
			}
		}
	}

	/// <summary>
	/// 表示データをセットして表示更新
	/// </summary>
	public void SetData ()
	{
		// particleKeep is held back during a clear effect because PlayClear turns it on itself.
		if (!IsPlayClearEffect) {
			particleKeep.gameObject.SetActive(true);
		}

		UpdateView();
	}

	public IEnumerator PlayClear ()
	{
		// クリアエフェクトに強制変更
		questStatusToggle.indexValue = (int)TOGGLE_STATUS.CLEAR;

			// 消費あり
		SetToggleCost(true);

		UISupporter.SetActive(particleClear, controllerClear, true);

		particleKeep.gameObject.SetActive(true);

		particlePanel.gameObject.SetActive(true);

		// 再生秒取得
		AnimationTransform anim = controllerClear.GetComponentInChildren<AnimationTransform>();
		// Waits for the clear animation's delay plus its time: a delay of 0.2 and a time of 0.8
		// wait 1 second.
		float delay = anim.data.dalay + anim.data.time;
		yield return new WaitForSeconds(delay);

		// If the tile was hidden during the animation, the rest is abandoned and the owning list's
		// clear state is reset.
		if (!gameObject.activeInHierarchy) {
			RootObj.rootObj.ResetClear();
			yield break;
		}

		// 次の開放チェック
		RsUtil.StartCoroutineSafe(this, RootObj.PlayClear(uQuestData.displayPriority));

		ParticleSystem p = particlePanel.GetParticleSystemHead();
		// The panel duration is split into two halves: a 2 second system flips the board to CLEAR
		// after 1 second and hides the effects after another 1.
		delay = p.duration / 2;
		yield return new WaitForSeconds(delay);

		// 盤面クリア状態に
		questDataToggle.indexValue = (int)TOGGLE_DATA.CLEAR;

		// 消費なし
		SetToggleCost(false);

		// 完了
		yield return new WaitForSeconds(delay);

		particlePanel.gameObject.SetActive(false);
		UISupporter.SetActive(particleClear, controllerClear, false);
	}

	public IEnumerator PlayNextActive ()
	{
		// 盤面を進行中状態に
		questDataToggle.indexValue = (int)TOGGLE_DATA.NOW;

		// 完了率バー
		SetCompBar(0f);

		// 消費あり
		SetToggleCost(true);

		// 状態をNONEにしないと進行中表示が正しく更新されない
		questStatusToggle.indexValue = (int)TOGGLE_STATUS.NONE;

		yield break;
	}

	private void OnCallbackFade (float alpha)
	{
		fadeSprite.alpha = alpha;
	}

	// クリア率セット
	public void SetCompBar (float x)
	{
		// The range is reset to 0–100 on every call, so x is a percentage. The label shows x as
		// float.ToString formats it, for example 100.
		if (labelCompPer != null) {
			labelCompPer.text = x.ToString();
		}

		barComp.ValueMin = 0f;
		barComp.ValueMax = 100f;

		UpdateCompBar(x);
	}

	private void UpdateCompBar (float x)
	{
		barComp.Value = x;
	}

	void OnClick_GoQuest ()
	{
		// Taps on locked quests are ignored, using the flag cached when uQuestData was set.
		if (isQuestLock) return;

		// チュートリアル中にタップされた場合、ダイアログを閉じる
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT)) {
			RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
		}

		// Progress is read again from UISupporter at tap time, falling back to 0 when the quest is
		// not found. It is passed into the quest work together with the selected area and stage.
		var onclickQuest = new System.Action(() => {
			// クエスト再挑戦実行
			int progress = 0;
			uQuestListData _uQuestListData = UISupporter.GetQuestData (uQuestData.worldQuestId);
			if (_uQuestListData != null) {
				progress = _uQuestListData.progress;
			}

			UIQuest.InitQuestWork(
				masterDataManager.questWork.SelectAreaId, 
				uQuestData.StageId, 
				uQuestData.worldQuestId, 
				progress
			);
			// GotoQuest receives needAp and calls OnGotoQuest as its continuation.
			UIQuest.GotoQuest(uQuestData.needAp, () => OnGotoQuest());
		});

		// サブチュートリアル中の場合の操作
		if (this.RootObj.IsBootSubTutorial) {
			// During the sub tutorial the action runs through AccessMonitor with a fixed id
			// instead of directly.
			UISupporter.AccessMonitor(101027, () => onclickQuest());
		} else {
			onclickQuest();
		}
	}

	/// <summary>
	/// クエスト開始
	/// </summary>
	private void OnGotoQuest ()
	{
		// btnCallback is cleared after it runs, so it fires at most once for each assignment.
		if (btnCallback != null) {
			btnCallback();
			btnCallback = null;
		}

		// クエスト情報のワーク変数に値を入れる
		masterDataManager.questWork.SelectQuestId = uQuestData.worldQuestId;
		masterDataManager.questWork.SelectQuestName = uQuestData.name;
		masterDataManager.questWork.SelectQuestBaseBG = uQuestData.displayData6;
		masterDataManager.questWork.SelectQuest3DBG = uQuestData.displayData7;
		masterDataManager.questWork.SelectQuest2DBG = uQuestData.displayData8;


		RsSingleton<BattleManager>.Instance.StartQuest (BattleManager.QUEST_TYPE.WORLD, false);
	}
}
