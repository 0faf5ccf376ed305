/*
 * Describes the login response: tutorial status, user option settings and admin user info.
 * PostProc stores it as masterDataManager's UserLogin. When an admin branch name is present,
 * PostProc also switches the API root URL to that branch. IsSkipSettingDifference brings the
 * stored options in line with the locally saved skip configuration and reports whether anything
 * changed.
 */
using EventToNotification;

public class uLogin : APIResponseBase
{
	/// <summary>チュートリアルステータス</summary>
	public uLoginTutorialStatus tutorialStatus;
	/// <summary>ユーザーオプションデータ</summary>
	public uOptionData optionList;
	/// <summary>メンテナンスURLを切り替えるためのユーザ情報</summary>
	public uAdminUser adminUser;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserLogin = this;
		// Either adminUser or its appBranchName may be null; the root URL changes only when both
		// are set.
		if(adminUser != null){
			string branch = adminUser.appBranchName;
			if(branch != null)
			{
				APIAgent.Instance.ChangeBranchForApiRootUrl(branch);
			}
		}
	}

	/// <summary>
	/// SkipSettingの差分をログイン情報へ上書きする
	/// </summary>
	public bool IsSkipSettingDifference()
	{
		// Reads and writes masterDataManager.Instance.UserLogin rather than this instance, so it
		// acts on whichever login response was stored last.
		bool isDiff = false;

		uOptionData optionData = masterDataManager.Instance.UserLogin.optionList;
		SaveDataManager.SkipConfig _config = RsSingleton<SaveDataManager>.Instance.GetSkipConfig();

		// Each check maps a bool in the local config to a 0/1 option. For example, isRaid true
		// with skipViewRaid 0 counts as a difference and writes 1. Any value other than 0 or 1
		// always counts as a difference. The pairs are isColosseum→skipViewTower,
		// isDecompo→skipViewDivide, isEvolution→skipViewFusion and isLimitBreak→skipViewEvolution.
		if ((_config.isRaid && optionData.skipViewRaid != 1) || (!_config.isRaid && optionData.skipViewRaid != 0))
		{
			isDiff = true;
			masterDataManager.Instance.UserLogin.optionList.skipViewRaid = _config.isRaid ? 1 : 0;
		}
		if ((_config.isColosseum && optionData.skipViewTower != 1) || (!_config.isColosseum && optionData.skipViewTower != 0))
		{
			isDiff = true;
			masterDataManager.Instance.UserLogin.optionList.skipViewTower = _config.isColosseum ? 1 : 0;
		}
		if ((_config.isGuild && optionData.skipViewGuild != 1) || (!_config.isGuild && optionData.skipViewGuild != 0))
		{
			isDiff = true;
			masterDataManager.Instance.UserLogin.optionList.skipViewGuild = _config.isGuild ? 1 : 0;
		}
		if ((_config.isDecompo && optionData.skipViewDivide != 1) || (!_config.isDecompo && optionData.skipViewDivide != 0))
		{
			isDiff = true;
			masterDataManager.Instance.UserLogin.optionList.skipViewDivide = _config.isDecompo ? 1 : 0;
		}
		if ((_config.isEvolution && optionData.skipViewFusion != 1) || (!_config.isEvolution && optionData.skipViewFusion != 0))
		{
			isDiff = true;
			masterDataManager.Instance.UserLogin.optionList.skipViewFusion = _config.isEvolution ? 1 : 0;
		}
		if ((_config.isLimitBreak && optionData.skipViewEvolution != 1) || (!_config.isLimitBreak && optionData.skipViewEvolution != 0))
		{
			isDiff = true;
			masterDataManager.Instance.UserLogin.optionList.skipViewEvolution = _config.isLimitBreak ? 1 : 0;
		}

		// True when at least one of the six skip options was rewritten.
		return isDiff;
	}
}

public class uLoginTutorialStatus : APIResponseBase
{
	/// <summary>チュートリアルステータス</summary>
	public int statusId;
	/// <summary>早期終了フラグ 1であれば早期終了済</summary>
	public string endFlg;
	/// <summary>サブステータスID[0]</summary>
	public int subStatus;
	/// <summary>サブステータスID[1]</summary>
	public int subStatus2;
	/// <summary>再生済みトークタイトル（デバッグ用）</summary>
	public int talkStatus;
}

/// <summary>
/// Every field here is an int; only the six skipView fields are read or written in this file.
/// </summary>
public class uOptionData : APIResponseBase
{
	public int pushEvent;
	public int pushApRecover;
	public int pushGuildBattlePriorStart;
	public int pushGuildBattleStart;
	public int pushGuildBbs;
	public int pushFriend;
	public int pushGuildJoin;
	public int pushGuildAgree;
	public int pushProfile;
	public int pushStory;
	public int autoLimitBreak1;
	public int autoLimitBreak2;
	public int autoLimitBreak3;
	public int autoLimitBreak4;
	public int autoLimitBreak5;
	public int autoDivide1;
	public int autoDivide2;
	public int autoDivide3;
	public int autoDivide4;
	public int autoDivide5;
	public int autoLock4;
	public int autoLock5;
	public int autoBattle;
	public int autoRecovery;
	public int autoItemDivide;
	public int publishLibrary;
	public int userNotification;
	public int teamDestroy;
	public int skipViewRaid;
	public int skipViewTower;
	public int skipViewGuild;
	public int skipViewDivide;
	public int skipViewFusion;
	public int skipViewEvolution;
}

/// <summary>
/// メンテナンスURLを切り替えるためのユーザ情報
/// </summary>
public class uAdminUser : APIResponseBase
{
	/// <summary>
	/// テストユーザー用メンテナンスOpenCheckURLのブランチ名
	/// 通常はnull
	/// </summary>
	public string appBranchName;

	/// <summary>
	/// appBranchNameが入っている場合、該当テストバージョンで参照可能なユーザのユーザID
	/// メンテナンス情報からホワイトリストで見るとき用
	/// </summary>
	public string gameIds;
}
