/*
 * Shows one quest stage entry on an area map: a number label, a reward icon toggle whose index
 * encodes locked, current or cleared, and particle auras. Boot stores the area and stage ids and
 * the material and always-clear flags, then UpdateSummary looks up stage priorities in the master
 * quest data and sets either the job or the normal reward toggle. OnCurrentAura reads the job
 * toggle state that UpdateSummary left, so it is meaningful only after an update; each update
 * starts by running OffCurrentAura.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIPartsQuestStageSummary : MonoBehaviour {

	//　ステージ開放状態の定数
	public enum STATUS : int {
		LOCK = 0,
		UNLOCK = 1,
		CLEAR = 2
	}

	// ★トグルパーツ
	[SerializeField] private UICompositeToggle rewardToggle ;

	// NormalAchiveTarget
	[SerializeField] private UICompositeToggle rewardNormalClearToggle;

	// JobAchiveTarget
	[SerializeField] private UICompositeToggle rewardJobClearToggle ;

	// 左上ラベル（ステージ番号）
	[SerializeField] private UILabel stageIdLabel;
	[SerializeField] private UILabel stageIdLabel2;

	[SerializeField] private UIViewMyJobSummary notClearJobSummary;
	[SerializeField] private UIViewMyJobSummary clearJobSummary;
	[SerializeField] private UIViewMyJobSummary currentJobSummary;
	[SerializeField] private UIViewMyJobSummary clearedJobSummary;

	[SerializeField] private ParticleActivation effectClearOpenNormal;
	[SerializeField] private ParticleActivation effectClearOpenJob;
	[SerializeField] private ParticleActivation effectCurrentAuraNormal;
	[SerializeField] private ParticleActivation effectCurrentAuraJob;

	// アニメーション
	[SerializeField] AnimationTransformController normalClearAnim;
	[SerializeField] AnimationTransformController jobClearAnim;

	private int areaId;
	private int stageId;

	/// <summary>
	/// Material stages never show the reward toggle, always use the normal reward toggle and skip
	/// the job summary assignment.
	/// </summary>
	public bool isMaterial;
	/// <summary>
	/// For a cleared stage this picks index 3 over 1, which shows the cleared state without
	/// starting the clear animation.
	/// </summary>
	public bool isAlwaysClear;

	public bool IsNowStage(int nowStageId)
	{
		return stageId == nowStageId;
	}

	public void Boot(int areaId, int stageId,int nowStageId, bool isNowClear = false, bool _isMaterial = false, bool _isAlwaysClear = false)
	{
		this.areaId = areaId;
		this.stageId = stageId;
		isMaterial = _isMaterial;
		isAlwaysClear = _isAlwaysClear;

		// Boot passes -1, so nowStageNumber stays Int32.MaxValue and a toggled stage counts as
		// cleared: index 1, or 3 when isAlwaysClear is set.
		UpdateSummary(-1);

	}

	public void UpdateSummary(int nowStageId, bool isNowClear=false)
	{

		OffCurrentAura();

		// マスタの優先度をステージ番号に置き換える
		int stageNumber = masterDataManager.Instance.MasterQuestStageList.Find(x => x.QuestStageId == stageId).Priority;

		// 最新ステージを参照したい時は数字大きく！！
		int nowStageNumber = Int32.MaxValue;
		if (nowStageId != -1) {
			nowStageNumber = masterDataManager.Instance.MasterQuestStageList.Find (x => x.QuestStageId == nowStageId).Priority;
		}

		// データ上のステージ数(全体数)と比較したい
		int stageMax = masterDataManager.Instance.MasterQuestStageList.FindAll (x => x.QuestAreaId == areaId).Count;
		// stageMax is the number of stages in this area; the area clear reward's AssetValue later
		// becomes the JobId of all four job summaries.
		int achiveTarget = masterDataManager.Instance.MasterQuestAreaClearRewardList.Find (x => x.QuestAreaId == areaId).AssetValue;

		// ★ラベル表記を「ステージの優先度」にする。
		stageIdLabel.text = stageNumber.ToString();
		stageIdLabel2.text = stageNumber.ToString();

		bool hasToggle = false;

		// Only a stage whose priority reaches the area's stage count gets the reward toggle; with
		// 5 stages, priority 5 qualifies and priority 4 does not.
		if(stageMax <= stageNumber) {
			hasToggle =true;
		}

		// マテリアルの時はトグルは消しとく
		if (hasToggle && isMaterial) {
			hasToggle = false;
		}

		// マテリアルじゃないやつはOK
		rewardToggle.booleanValue = hasToggle;

		LogHelper.Log(">@>@>@>@> isAlwaysClear : " + isAlwaysClear);
		LogHelper.Log(">@>@>@>@> nowStageId : " + nowStageId);
		LogHelper.Log(">@>@>@>@> stageMax : " + stageMax);
		LogHelper.Log(">@>@>@>@> stageNumber : " + stageNumber );
		LogHelper.Log(">@>@>@>@> nowStageNumber : " + nowStageNumber);
		LogHelper.Log(">@>@>@>@> isNowClear : " + isNowClear);

		// ★「到達ステージ数」情報に応じて報酬アイコンの状態を切り替える

		if (hasToggle && !isMaterial) // マテリアルじゃないとき
		{
			LogHelper.Log ("======is not Mat");
			// Job toggle index: 0 when the current stage's priority is lower (locked), 2 when this
			// is the current stage, otherwise 3 or 1 depending on isAlwaysClear. For example, with
			// stage priority 5, current priority 3 gives 0, 5 gives 2, and 7 gives 1 unless
			// isAlwaysClear.
			int _index_job = 0;
			//ロック 
			// もしステージ情報が自分より下なら
			if (nowStageNumber < stageNumber)
			{
				// 閉じてる
				_index_job = 0;
			}
			else
			{
				// そうじゃなければ開いてます。
				//オープン
				if (stageNumber == nowStageNumber){
					_index_job = 2;
				} else
				{ // かつて制覇しているか
					// クリア済み
					if (isAlwaysClear) {
						// クリアしてるんだけどクリアのエミッションを出さない場合
						_index_job = 3;
					} else {
						// クリアのエミッションを出す
						_index_job = 1;
					}
				}
			}

			LogHelper.Log(">@>@>@>@> _index_job : " + _index_job);

			rewardJobClearToggle.indexValue = _index_job;

			if (_index_job == 1) {
				// Only index 1 starts the delayed clear animation. The coroutine is named by a
				// string, so renaming co_JobClearAnim means changing this literal too.
				RsUtil.StartCoroutineSafe (this, "co_JobClearAnim", null);
			}



		} else {
			// This branch covers material stages and also every stage without the toggle, applying
			// the same index rules to the normal reward toggle.
			LogHelper.Log ("======isMat");

			// マテリアルの時の処理(normal トグル)
			int _index_normal = 0;
			//ロック 
			// もしステージ情報が自分より下なら
			if (nowStageNumber < stageNumber)
			{
				// 閉じてる
				_index_normal = 0;
			}
			else
			{
				// そうじゃなければ開いてます。
				//オープン
				if (stageNumber == nowStageNumber){
					_index_normal = 2;
				} else
				{ // かつて制覇しているか
					// クリア済み
					if (isAlwaysClear) {
						// クリアが終わってるなら
						_index_normal = 3;
					} else {
						// クリアのエミッションを出す
						_index_normal = 1;
					}
				}
			}

			LogHelper.Log(">@>@>@>@> _index_normal : " + _index_normal);

			rewardNormalClearToggle.indexValue = _index_normal;

			if (_index_normal == 1) {
				RsUtil.StartCoroutineSafe (this, "co_NormalClearAnim", null);
			}

		}
		//別々に更新しとく

		if (!isMaterial) {
			notClearJobSummary.JobId = achiveTarget;
			clearJobSummary.JobId = achiveTarget;
			currentJobSummary.JobId = achiveTarget;
			clearedJobSummary.JobId = achiveTarget;
		}

		LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");

	}

	IEnumerator co_NormalClearAnim() {
		// Plays the animation sequence half a second after UpdateSummary starts the coroutine; if
		// no controller is assigned, nothing plays.
		yield return new WaitForSeconds (0.5f);
		if (normalClearAnim != null) {
			normalClearAnim.AnimationSequence ();
		}
	}

	IEnumerator co_JobClearAnim() {
		yield return new WaitForSeconds (0.5f);
		if (jobClearAnim != null) {
			jobClearAnim.AnimationSequence ();
		}
	}

	// オーラ演出を切る
	public void OffCurrentAura() {
		effectClearOpenJob.SetActivate (false);
		effectClearOpenNormal.SetActivate (false);
		effectCurrentAuraJob.SetActivate (false);
		effectCurrentAuraNormal.SetActivate (false);
		effectCurrentAuraJob.gameObject.SetActive (false);
		effectCurrentAuraNormal.gameObject.SetActive (false);
	}

	// オーラ演出を合わせる
	public void OnCurrentAura() {
		// Only non-material stages with the reward toggle get an aura: index 1 plays the
		// clear-open job effect once, index 2 the current aura job effect, and indices 0 and 3
		// play nothing.
		if (rewardToggle.booleanValue && !isMaterial) {
			int rewardIndex = rewardJobClearToggle.indexValue;
			if (rewardIndex == 1) {
				effectClearOpenJob.SetActivate (true);
				effectClearOpenJob.PlayOneShot (true);
			} else if (rewardIndex == 2) {
				effectCurrentAuraJob.SetActivate (true);
				effectCurrentAuraJob.PlayOneShot (true);
			}
		} else {
		}
	}


}
