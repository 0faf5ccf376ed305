/*
 * Provides timeline hooks for the tutorial's job avatar scenes: placing the avatar, counting a
 * battle-power figure up on a TextMeshPro label, and showing a job-change name banner. The power
 * setters build a ValueMisc from the current job, avatar, attack and defence decks and ability.
 * Each tweens from 0 to the result with iTween and stores it as the BATTLE_POWER talk macro. The
 * label reference is looked up on demand and cleared when a tween completes. The banner instance
 * is owned here and destroyed on replacement or in OnDestroy.
 */
using UnityEngine;

public class TimelineJobAvatar : AnimatorBase
{
	private TMPro.TextMeshPro textMeshBattlePower;
	private GameObject jobChangeAvatarNameUI;

	private void OnDestroy()
	{
		if (jobChangeAvatarNameUI != null) { GameObject.Destroy(jobChangeAvatarNameUI); }
	}

	public void SetJobAvatar()
	{
		int iJobAvatarID = masterDataManager.Instance.UserJob.jobAvatarId;

		SetAvatar(GameObject.Find("JobAvatar"), iJobAvatarID, false);
	}

	// 戦闘力UI更新
	public void SetBattlePower()
	{
		uUserStatus userStatus = masterDataManager.Instance.UserStatus;
		if (userStatus == null)
		{
			return;
		}

		//戦闘力のUI
		textMeshBattlePower = GameObject.Find("TutoPowerNum").GetComponent<TMPro.TextMeshPro>();

		// 数値を0から表示時間で徐々にiTweenでスライドさせて出す
		int min = 0;
		// Unlike the other power setters, this counts up to totalStatus from UserStatus instead of
		// building a ValueMisc, and it sets no macro.
		int max = userStatus.playerInfo.userCardStatus.totalStatus;
		float time = 0.5f;//ここでスライド時間を調整
		// iTween calls TutorialBattlePowerCountUp with each tweened value and
		// TutorialBattlePowerCountUpComplete at the end, both found by name on this object, over
		// 0.5 seconds with easeOutExpo.
		iTween.ValueTo(gameObject, iTween.Hash("from", min, "to", max, "time", time,
			"easetype", "easeOutExpo", "onUpdate", "TutorialBattlePowerCountUp",
			"oncomplete", "TutorialBattlePowerCountUpComplete", "oncompletetarget", gameObject));
	}


	public void SetBattleAttackParameter()
	{
		// The completion callback nulls the label, so each call after a finished tween looks it up
		// again.
		if (textMeshBattlePower == null) {
			textMeshBattlePower = GameObject.Find("TutoPowerNum").GetComponent<TMPro.TextMeshPro>();
		}

		ValueMisc valueMisc = GetBattleParamater(ValueMisc.ValueType.Card);
		// Attack-only figure: physical plus magic attack. The next two methods use totalValue
		// instead, with Card or Total.
		int _battlePower = valueMisc.physicalAttack + valueMisc.magicAttack;
		BattleParamaterTween(_battlePower);
		// The #,0 format groups thousands, so 12345 becomes 12,345.
		RsSingleton<TalkManager>.Instance.AddMacro("BATTLE_POWER", string.Format("{0:#,0}", _battlePower));
	}

	public void SetBattleAttackDefenceParameter()
	{
		if (textMeshBattlePower == null) {
			textMeshBattlePower = GameObject.Find("TutoPowerNum").GetComponent<TMPro.TextMeshPro>();
		}

		ValueMisc valueMisc = GetBattleParamater(ValueMisc.ValueType.Card);
		int _battlePower = valueMisc.totalValue;
		BattleParamaterTween(_battlePower);
		RsSingleton<TalkManager>.Instance.AddMacro("BATTLE_POWER", string.Format("{0:#,0}", _battlePower));
	}

	public void SetBattleAttackDefenceJobParameter()
	{
		if (textMeshBattlePower == null) {
			textMeshBattlePower = GameObject.Find("TutoPowerNum").GetComponent<TMPro.TextMeshPro>();
		}

		ValueMisc valueMisc = GetBattleParamater(ValueMisc.ValueType.Total);
		int _battlePower = valueMisc.totalValue;
		BattleParamaterTween(_battlePower);
		RsSingleton<TalkManager>.Instance.AddMacro("BATTLE_POWER", string.Format("{0:#,0}", _battlePower));
	}

	private void BattleParamaterTween(int value_to )
	{
		// 数値を0から表示時間で徐々にiTweenでスライドさせて出す
		int min = 0;
		float time = 0.5f;//ここでスライド時間を調整
		iTween.ValueTo(gameObject, iTween.Hash("from", min, "to", value_to, "time", time,
			"easetype", "easeOutExpo", "onUpdate", "TutorialBattlePowerCountUp",
			"oncomplete", "TutorialBattlePowerCountUpComplete", "oncompletetarget", gameObject));
	}


	private ValueMisc GetBattleParamater( ValueMisc.ValueType valueType )
	{
		int JobId = masterDataManager.Instance.UserJob.jobId;
		int jobAvatarId = masterDataManager.Instance.UserJob.jobAvatarId;

		ValueMisc valueMisc = APIResponseBase.CreateInstance<ValueMisc>(null);

		// Only valueType differs between callers; the job, avatar, both decks (chosen by the
		// user's current attack and defence deck numbers) and ability are the same inputs each
		// time.
		valueMisc.SetValue(
			valueType,
			masterDataManager.Instance.GetUserJobData(JobId),
			masterDataManager.Instance.GetJobAvatarData(jobAvatarId),
			masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(
				masterDataManager.Instance.UserCardDeckInfo.attackDeckNum,
				uUserCardDeck.DECK_KIND.ATTACK),
			masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(
				masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum,
				uUserCardDeck.DECK_KIND.DEFENSE),
			masterDataManager.CurrentUserAbility
			);

		return valueMisc;
	}


	private void TutorialBattlePowerCountUp(int Power)
	{
		textMeshBattlePower.text = string.Format("{0:#,0}", Power);
	}

	private void TutorialBattlePowerCountUpComplete()
	{
		textMeshBattlePower = null;
	}

	public void SetJobChangeAvatarName() {
		JobData job = masterDataManager.Instance.GetJobData(masterDataManager.Instance.UserJob.jobId);
		JobAvatarData avatar = masterDataManager.Instance.GetJobAvatarData(masterDataManager.Instance.UserJob.jobAvatarId);

		// Index 0 takes the job name and index 1 the avatar title; the array is held on
		// masterDataManager.
		masterDataManager.AnimationJobChangeData.MyAvatarName[0] = job.JobName;
		masterDataManager.AnimationJobChangeData.MyAvatarName[1] = avatar.JobAvatarTitle;

		//親のカメラを取得
		GameObject parentUIRootGameObject = GameObject.Find("Camera");

		//前生成物を消去
		DestroyJobChangeAvatarName();

		//生成
		jobChangeAvatarNameUI = (GameObject)Instantiate(Resources.Load("FX/UIScreen_UIAnimationJobChange"));

		//親子付け
		RsUtil.Attach(jobChangeAvatarNameUI, parentUIRootGameObject);
		jobChangeAvatarNameUI.gameObject.SetActive(true);
	}

	public void DestroyJobChangeAvatarName()
	{
		if (jobChangeAvatarNameUI != null) { GameObject.Destroy(jobChangeAvatarNameUI); }
	}
}
