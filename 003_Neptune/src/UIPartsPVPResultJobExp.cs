/*
 * Shows the job experience gained after an arena or raid battle and animates the experience bar.
 * ApplyInfo fills the static parts from master data: job name, avatar icons, gained-amount texts,
 * the max-level state and a campaign multiplier. ApplyParam then waits for an optional delay and
 * animates the bar by the difference between the before and after totals. The arena ApplyParam
 * overload calls ApplyInfo itself. For raids, ApplyInfo(uRaidbossAttack) and
 * ApplyParam(uRaidbossAttack) are separate calls, and ApplyInfo must come first because it sets
 * the bar's starting experience.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// バトル結果のジョブ経験値パーツ.
/// </summary>
public class UIPartsPVPResultJobExp : MonoBehaviour {
	//ここからジョブ経験値
	[SerializeField]
	private UICompositeToggle Toggle_JLvMaxOr;	//	ジョブLvが最大値の場合に表示するコンポーネント
	[SerializeField]
	private UILabel Label_GetJExp;	//	獲得できるJExp文言
	[SerializeField]
	private UILabel Label_GetJExpGlow;	//	獲得できるJExp文言
	[SerializeField]
	private UILabel Label_GetJExpNum;	//	獲得できるJExpの数字
	[SerializeField]
	private UILabel Label_JExpMessage;	//	JExp獲得文言
	[SerializeField]
	private UITexture Texture_AvatarIcon;	//	アバターアイコン
	[SerializeField]
	private UITexture Texture_AvatarIconTall;	//	アバターアイコン
	[SerializeField]
	private UILabel Label_JobName;	//	ジョブ名
	[SerializeField]
	private UIPartsJobExpBar Parts_JobExpBar;	//	経験値ゲージのパーツ
	[SerializeField]
	private UITable Table_Header;	//	ヘッダーの敷き詰め用コンポーネント
	[SerializeField]
	private GameObject Obj_Campaign;	//	キャンペーン表示の要素
	[SerializeField]
	private UILabel Label_Campaign;	//	キャンペーン表示文言
	[SerializeField]
	private UILabel Label_JExpMax;	//	ジョブLvが最大値の場合の文言
	[SerializeField]
	private UILabel Label_JExpMaxGlow;	//	ジョブLvが最大値の場合の文言

	[SerializeField]
	private string GetJExpFormat = "JExp{0}獲得しました";

	public Coroutine ApplyParam (uBattleTowerBattle _pvpResult, float _expAnimDelay = 0) {
		uJobListData _jobdata = _pvpResult.userStatus.userData.jobData;
		// Job and avatar come from the battle's own user data here, while the raid variant uses
		// the current user job from master data.
		ApplyInfo(_jobdata.jobId, _jobdata.jobAvatarId, _pvpResult.beforeJobExp, _pvpResult.afterJobExp, 
				( masterDataManager.Instance.CampaignList != null ) && ( masterDataManager.Instance.CampaignList.IsPvpJobExpUpCampaign ));
		return ApplyParam(_pvpResult.beforeJobExp, _pvpResult.afterJobExp, _expAnimDelay);
	}

	/// <summary>
	/// Only starts the bar animation. Call ApplyInfo with the raid result beforehand so the bar
	/// starts from the right value.
	/// </summary>
	public Coroutine ApplyParam (uRaidbossAttack _raidResult, float _expAnimDelay = 0) {
		int _beforeExp = _raidResult.battleResult.beforeJExp;
		int _afterExp = _raidResult.battleResult.afterJExp;
		return ApplyParam(_beforeExp, _afterExp, _expAnimDelay);
	}

	public void ApplyInfo(uRaidbossAttack _raidResult) {
		uJobListData _jobdata = masterDataManager.Instance.UserJob;
		int _beforeExp = _raidResult.battleResult.beforeJExp;
		int _afterExp = _raidResult.battleResult.afterJExp;
		ApplyInfo(_jobdata.jobId, _jobdata.jobAvatarId, _beforeExp, _afterExp, 
				( masterDataManager.Instance.CampaignList != null ) && ( masterDataManager.Instance.CampaignList.IsRaidJobExpUpCampaign ));
	}

	/// <summary>
	/// _beforeExp and _afterExp are accumulated totals. The level at each is looked up through the
	/// job's experience type, and the gain is their difference.
	/// </summary>
	public void ApplyInfo(int _jobId, int _jobAvatarId, int _beforeExp, int _afterExp, bool _isCampaign = false) {
		JobData _jobdata = masterDataManager.Instance.GetJobData(_jobId);
		JobExperienceData _beforeJExp = masterDataManager.Instance.GetJobExperienceByAccumExp(_jobdata.ExperienceType, _beforeExp);
		JobExperienceData _afterJExp = masterDataManager.Instance.GetJobExperienceByAccumExp(_jobdata.ExperienceType, _afterExp);
		int afterLevel = _afterJExp.Level;

		//	経験値の差分
		int _plusJExp = _afterExp - _beforeExp;

		// The max-level toggle follows the level after the battle, while the texts below follow
		// the level before it. A battle that reaches the cap therefore still shows its gain.
		if (Toggle_JLvMaxOr) { Toggle_JLvMaxOr.booleanValue = afterLevel == _jobdata.MaxLevel; }

		if (Label_GetJExp) {
			if (_beforeJExp.Level == _jobdata.MaxLevel) {
				Label_GetJExp.text = "このジョブはこれ以上強化できません";
			}else if (_plusJExp > 0) {
				Label_GetJExp.text = string.Format(GetJExpFormat, _plusJExp);
			}else{
				Label_GetJExp.text = "JExp獲得なし";
			}
		}
		if (Label_GetJExpGlow) { Label_GetJExpGlow.text = Label_GetJExp.text; }
		
		//	JExp獲得 + 数字
		if (Label_GetJExpNum) {
			// The number is shown only for a positive gain on a job that was not already at max
			// level. A zero or negative difference hides it.
			if(_beforeJExp.Level != _jobdata.MaxLevel && _plusJExp > 0 ){
				Label_GetJExpNum.gameObject.SetActive(true);
				Label_GetJExpNum.text = _plusJExp.ToString();
			}else{
				Label_GetJExpNum.gameObject.SetActive(false);
			}
		}
		
		//	JExp獲得量
		if (Label_JExpMessage) {
			if (_beforeJExp.Level == _jobdata.MaxLevel) {
				Label_JExpMessage.text = "このジョブはこれ以上強化できません";
			}else if (_plusJExp > 0) {
				Label_JExpMessage.text = string.Empty;
			}else{
				Label_JExpMessage.text = "JExp獲得なし";
			}
		}
		
		//	アバター
		if (Texture_AvatarIcon) {
			// Icons load asynchronously and are assigned whenever the callback runs.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_jobAvatarId, delegate(Texture2D x) {
				Texture_AvatarIcon.mainTexture = x;		
			});
		}
		
		//	アバター
		if (Texture_AvatarIconTall) {
			RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(_jobAvatarId, delegate(Texture2D x) {
				Texture_AvatarIconTall.mainTexture = x;
			});
		}
		
		//	ジョブ名称
		if (Label_JobName) {
			Label_JobName.text = _jobdata.JobName;
		}
		
		//	経験値バー
		if (Parts_JobExpBar) {
			// Sets the bar to the pre-battle total so the later AddExp animation starts from
			// there.
			Parts_JobExpBar.SetInitData(_jobId, _beforeExp);
		}
		
		// Handled only when both max-level labels are assigned. At max level the regular gain
		// label is hidden in favour of this one.
		if(Label_JExpMax != null && Label_JExpMaxGlow != null) {
			if (_beforeJExp.Level == _jobdata.MaxLevel) {
				if (Label_GetJExp) {
					Label_GetJExp.gameObject.SetActive(false);
				}
				Label_JExpMax.text = "このジョブはこれ以上強化できません";
				Label_JExpMaxGlow.text = "このジョブはこれ以上強化できません";
				Label_JExpMax.gameObject.SetActive(true);
			}else{
				Label_JExpMax.gameObject.SetActive(false);
			}
		}
		
		//ジョブ経験値取得量UPキャンペーンの演出
		if(Obj_Campaign){
			Obj_Campaign.SetActive(false);
		}
		// A ratio of 100 means no boost. With the campaign flag set and a matching job entry, the
		// highest of the guild battle, arena and raid rates is used, whichever mode triggered the
		// call.
		int ratio = 100;
		if(_isCampaign && masterDataManager.Instance.CampaignJExp != null &&
			masterDataManager.Instance.CampaignJExp.jobPerList != null &&
			masterDataManager.Instance.CampaignJExp.jobPerList.Count > 0 ) {
			JobPerData jobPerData = masterDataManager.Instance.CampaignJExp.jobPerList.Find(x => x.jobId == _jobId);
			if(jobPerData != null ) {
				ratio = jobPerData.gvgPer;
				if (ratio < jobPerData.pvpPer) {
					ratio = jobPerData.pvpPer;
				}
				if (ratio < jobPerData.raidPer) {
					ratio = jobPerData.raidPer;
				}
			}
		}
		if(Obj_Campaign != null ) {
			if(ratio > 100) {
				Obj_Campaign.SetActive(true);
				if(Label_Campaign != null) {
					// Integer division drops the remainder: 250 shows as 2倍 and 150 as 1倍.
					Label_Campaign.text = string.Format("JExp{0:#,0}倍", ratio/100);
				}
			}else{
				Obj_Campaign.SetActive(false);
			}
		}

		//	ヘッダー敷き詰め
		if (Table_Header) {
			// Runs last so the table lays out after the label texts and active states above have
			// changed.
			Table_Header.Reposition();
		}
	}

	/// <summary>
	/// Example: 1000 before and 1250 after animate the bar by 250 once the delay has passed.
	/// Callers can yield on the returned coroutine to wait for the animation.
	/// </summary>
	public Coroutine ApplyParam (int _beforeExp, int _afterExp, float _expAnimDelay = 0) {
		// 差分
		int _plusExp = _afterExp - _beforeExp;
		return RsUtil.StartCoroutineSafe(this, DelayAddExp(_plusExp, _expAnimDelay));
	}

	private IEnumerator DelayAddExp(int _plusExp, float _delay){
		yield return new WaitForSeconds(_delay);
		// Yields the bar's AddExp so this coroutine ends when the bar animation does.
		yield return Parts_JobExpBar.AddExp(_plusExp);
	}
}
