using System.Collections;
using UnityEngine;

/// <summary>
/// ギルドプロフィール: shows the guild whose id is in masterDataManager.guildWork.GuildData, or the
/// one set through TeamId right after the dialog is requested.
/// </summary>
public class UIDialogGuildProfile : UIDialog
{
	[SerializeField]
	private UIViewGuildCommonSummary guildCommonSummary;

	private System.Action finishCallback;

	/// <summary>
	/// ギルドTOPから開いたか
	/// </summary>
	public bool IsFromGuildTop { get; set; }

	/// <summary>
	/// チュートリアルとして開く: finishCallback (may be null) is called once the dialog is hidden.
	/// </summary>
	public void BootAsTutorial(System.Action finishCallback)
	{
		this.finishCallback = finishCallback;
	}

	protected override void OnHidden()
	{
		if (finishCallback != null)
		{
			System.Action callback = finishCallback;
			finishCallback = null;
			callback();
		}
	}

	public int TeamId
	{
		get { return masterDataManager.guildWork.GuildData.teamId; }
		set { masterDataManager.guildWork.GuildData.teamId = value; }
	}

	/// <summary>
	/// One frame passes first, so a TeamId set after ReqDialog is the one requested.
	/// </summary>
	protected override IEnumerator Init()
	{
		yield return null;
		APIRequestTeamInfoOther request = new APIRequestTeamInfoOther();
		request.teamId = TeamId;
		yield return APIAgent.Instance.Access<uTeamInfo>(request, (uTeamInfo res) =>
		{
			if (guildCommonSummary != null)
			{
				guildCommonSummary.TeamData = res.teamData;
			}
		}, (APIError e) =>
		{
		});
	}
}
