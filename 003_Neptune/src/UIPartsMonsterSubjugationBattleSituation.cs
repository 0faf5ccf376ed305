/*
 * One row of the raid battle log. SetParam hands the log entry to its summary view, stores the
 * entry's user id, and shows either the date label or the ago label, never both. The collider is
 * turned off during the tutorial or when the user id is 0, and OnClick_Profile also ignores id 0,
 * so such rows open no profile.
 */
using UnityEngine;

//レイド戦況ヒストリーリスト内容
public class UIPartsMonsterSubjugationBattleSituation : MonoBehaviour {

	[SerializeField] private UIViewRaidBossAttackLogSummary Script_RaidAttackLogSummary;

	//N日前 ラベル
	[SerializeField] private GameObject Go_LabelAgo;
	//日付 ラベル
	[SerializeField] private GameObject Go_LabelDate;
	[SerializeField] private BoxCollider colider;

	private int profId;

	//	セットしたパラメータで表示
	public void SetParam(uRaidbossAttackLogData _userAttackLogData,bool _isEnd=false)
	{

		Script_RaidAttackLogSummary.UserAttackLogData = _userAttackLogData;
		profId = _userAttackLogData.userId;

		if(RsSingleton<TutorialManager>.Instance.IsTutorial || profId == 0)
		{
			this.colider.enabled = false;
		}

		//討伐時
		if(_isEnd == true)
		{
			//排他表示
			Go_LabelAgo.SetActive(false);
			Go_LabelDate.SetActive(true);
		}
		else
		{
			//排他表示
			Go_LabelAgo.SetActive(true);
			Go_LabelDate.SetActive(false);
		}
	}

	//プロフィール通信
	void OnClick_Profile ()
	{
		if(profId == 0)
		{
			return;
		}

		masterDataManager.profileWork.TargetUserId = profId;
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true);
	}
}
