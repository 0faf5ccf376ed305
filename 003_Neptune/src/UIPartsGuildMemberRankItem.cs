/*
 * Shows one guild member in the rank-ordered member list and lets their battle position be
 * switched. The new position is sent to the server, and the member data is updated locally only
 * after the request succeeds.
 */
using UnityEngine;

/// <summary>
/// ギルドページ、メンバータブ下のランク順に並ぶアイテム.
/// </summary>
public class UIPartsGuildMemberRankItem : MonoBehaviour 
{
	/// <summary>
	/// 作られたギルドの情報を表示する.
	/// </summary>
	[SerializeField]
	private UIViewGuildMemberRankItemSummary m_viewScript;

	/// <summary>
	/// バトル場所の保存.
	/// </summary>
	private int battlePosition;

	/// <summary>
	/// 戦力ランク.
	/// </summary>
	public int PowerRank
	{
		get { return this.m_viewScript.PowerRank; }
		set { this.m_viewScript.PowerRank = value; }
	}

	/// <summary>
	/// ポジション変更可能か.
	/// </summary>
	public bool CanChangePosition
	{
		get { return this.m_viewScript.CanChangePosition; }
		set { this.m_viewScript.CanChangePosition = value; }
	}

	/// <summary>
	/// メンバー情報.
	/// </summary>
	public uTeamMemberList GuildMemberData
	{
		get { return this.m_viewScript.GuildMemberData; }
		set { this.m_viewScript.GuildMemberData = value; }
	}

	/// <summary>
	/// ポジション変更した時
	/// </summary>
	private void OnClick_PositionChange()
	{
		// Flips between 1 and 2: 1 becomes 2, while 2 or any other value becomes 1.
		battlePosition = GuildMemberData.battlePosition == 1 ? 2 : 1;

		LogHelper.Log("============ OnClick_PositionChange =============");
		var request = new APIRequestTeamPositionEdit();
		request.targetUserId = GuildMemberData.userId;
		request.position = battlePosition;
		APIAgent.Instance.Access<APIResponseTeamPositionEdit>(request, res =>
		{
			this.cbSuccessForTeamPositionEdit();
		},
		e =>
		{
			// 何もしない
		});
	}

	private void cbSuccessForTeamPositionEdit()
	{
		LogHelper.Log("cbSuccessForTeamPositionEdit");
		LogHelper.Log("changed position=" + battlePosition);

		// The value is kept in a field so this success callback can write it back; on failure the
		// member data is left unchanged.
		this.GuildMemberData.battlePosition = this.battlePosition;
	}

}
