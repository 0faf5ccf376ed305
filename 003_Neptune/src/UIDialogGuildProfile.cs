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
