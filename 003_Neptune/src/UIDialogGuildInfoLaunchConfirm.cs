/*
 * Confirms creating a guild. Setting GuildName also writes the label, and the create button sends
 * a team-create request and a team-info request together, then moves to the masters' guide screen
 * on success.
 */
using UnityEngine;
using System.Collections;

public class UIDialogGuildInfoLaunchConfirm : UIDialog 
{
	[SerializeField] private UILabel labelGuildName;
	private string guildName;

	public string GuildName
	{
		get{
			return guildName;
		}
		set{
			// guildName is stored only together with the label text, so it stays unchanged while
			// labelGuildName is unassigned.
			if(labelGuildName)
			{
				labelGuildName.text = value;
				guildName = value;
			}
		}
	}

	protected override IEnumerator Init ()
	{
		yield break;
	}

	private void OnClick_CreateGuild()
	{
		System.Collections.Generic.List<APIRequestBase> request = new System.Collections.Generic.List<APIRequestBase>();

		APIRequestTeamCreate createReq = new APIRequestTeamCreate();
		createReq.teamName = guildName;
		// The comment is the name followed by a fixed suffix.
		createReq.teamComment = guildName + "です。";

		request.Add( createReq );
		request.Add( new APIRequestTeamInfo() );

		APIAgent.Instance.Access<uTeamInfo>(
			request,
			(res)   => {
				// ダイアログもないからメッセージとかもないだろうしこれで
				RsGUIManager.ReqScreen( "Guild/UIScreenGuildInfoMastersGuide",true,false,false,null );
			},
			(error) => {}
		);
	}
}
