/*
 * Shows one pending join request and lets the user approve or refuse it. Each button first asks
 * for confirmation in a yes/no dialog. It then sends a join decision batched with a team info
 * request. On success a message dialog appears, and mCallBack runs when that dialog is closed with
 * OK.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIPartsGuildMemberJoin : MonoBehaviour 
{
	[SerializeField]
	protected UIViewGuildMemItemSummary m_summary;

	public uJoinRequestMember JoinMember
	{
		get { return m_summary.JoinMemberData; }
		set
		{
			// A null assignment is ignored, so the summary keeps the previous applicant.
			if ( value != null ) { m_summary.JoinMemberData = value; }
		}
	}
	
	// <summary>
	// 加入申請拒否
	// </summary>
	public void OnClick_Refuse()
	{
		LogHelper.Log("OnClick_Refuse");
		UIDialogMsg.ShowDialog(string.Empty, "ユーザー" + JoinMember.userData.nickname + "の\n加入申請を拒否しますか？", UIDialog.CommandType.YesNo,
		                       x =>
		                       {
			if(x == RsCommandValue.OK)
			{
				// 断る
				List<APIRequestBase> request = new List<APIRequestBase> ();
				
				APIRequestTeamJoinDecision TeamJoinDecision = new APIRequestTeamJoinDecision ();
				TeamJoinDecision.userId = new List<int> { JoinMember.userData.userId };
				// decide is 2 for a refusal here and 1 for an approval in OnClick_ApplyOK; the
				// team info request rides in the same call after it.
				TeamJoinDecision.decide = 2;
				request.Add (TeamJoinDecision);
				
				request.Add (new APIRequestTeamInfo ());
				
				APIAgent.Instance.Access<APIResponseBase> (request,
				                                           res =>
				                                           {
					cbSuccessForJoinDecision();
				},
				                                           error =>
				                                           {
					cbErrorForJoinDecision();
				}
				);	
			}
		});
	}
	
	void cbSuccessForJoinDecision()
	{
		LogHelper.Log("cbSuccessForJoinDecision");
		UIDialogMsg.ShowDialog(string.Empty, "申請を拒否しました", UIDialog.CommandType.OK,
		                       x =>
		                       {
			if(x == RsCommandValue.OK)
			{
				// mCallBack must be assigned before this dialog closes, because invoking a null
				// delegate throws.
				mCallBack.Invoke();
			}
		});
	}
	void cbErrorForJoinDecision()
	{
	
	}

	public void OnClick_ApplyOK()
	{
		LogHelper.Log("OnClick_ApplyOK");
		UIDialogMsg.ShowDialog(string.Empty, "ユーザー" + JoinMember.userData.nickname + "の\n加入申請を承認しますか？", UIDialog.CommandType.YesNo,
		                       x =>
		                       {
			if(x == RsCommandValue.OK)
			{
				List<APIRequestBase> request = new List<APIRequestBase>();
				
				APIRequestTeamJoinDecision TeamJoinDecision = new APIRequestTeamJoinDecision();
				TeamJoinDecision.userId = new List<int> { JoinMember.userData.userId };
				TeamJoinDecision.decide = 1;
				request.Add(TeamJoinDecision);
				
				request.Add(new APIRequestTeamInfo());
				
				APIAgent.Instance.Access<APIResponseBase>(request,
				res =>
				{
					cbSuccessForJoinDecisionOK();
				},
				error =>
				{
					cbErrorForJoinDecisionOK();
				});
			}
		});
	}

	void cbSuccessForJoinDecisionOK()
	{
		LogHelper.Log("cbSuccessForJoinDecision");
		// Reads the nickname from the summary again when the response arrives, so JoinMember must
		// still hold the same applicant at that point.
		UIDialogMsg.ShowDialog(string.Empty, "加入申請を承認しました\n" + JoinMember.userData.nickname + "がギルドに加わりました", UIDialog.CommandType.OK,
		x =>
		{
			if(x == RsCommandValue.OK)
			{
				mCallBack.Invoke();
			}
		});
	}
	void cbErrorForJoinDecisionOK()
	{
		
	}

	public delegate void ItemClick();

	/// <summary>
	/// Invoked after a successful approval or refusal, once its message dialog is closed with OK.
	/// </summary>
	public ItemClick mCallBack;
}
