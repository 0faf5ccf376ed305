/*
 * Shows the player's own guild status panel from the shared master data manager. SetLayout fills
 * the member summary, the position label, the entry toggle and the stay-bonus data, and it must
 * run before the click handlers, which read memberInfo and isCanChangePos. The position button
 * flips the player's front/back battle position with one API call and redraws the label when the
 * response arrives.
 */
using UnityEngine;

public class UIPartsGuildMyStatus : MonoBehaviour
{
	[SerializeField] private UILabel labelRequestPosition;
	[SerializeField] private UICompactToggle toggleCanEntry;
	[SerializeField] private UIPartsPVPStayBonus partsPVPStayBonus;
	[SerializeField] private UITable tableEffect;
	[SerializeField] private UILabel labelAlertMsg;
	[SerializeField] private UIWidget widgetTableListObj;

	/// <summary>
	/// False while a guild battle is matched or running; SetLayout sets it and the position request
	/// checks it.
	/// </summary>
	private bool isCanChangePos = true;
	/// <summary>
	/// True while a position-edit request is in flight; only that request's success callback clears
	/// it, so any tap in between is ignored.
	/// </summary>
	private bool isAccess = false;
	private int battlePosition = 0;
	private uTeamMemberList memberInfo;
	private uGuildbattleEntryInfo _entry;

	public UIViewGuildMemberCommonSummary viewGuildCommonMemberSummary;

	public UIButtonTween buttonInfoBattleStatus;

	// 初期配置
	public void SetLayout( int _v = 0 )
	{
		// 自身の情報取得
		uTeamMemberList myData = masterDataManager.Instance.UserTeamInfo.memberList.Find( x => x.userId == masterDataManager.Instance.UserStatus.playerInfo.userId );
		viewGuildCommonMemberSummary.GuildMemberData = myData;

		// ボタンの配置
		uGuildbattleEntryInfo entry =  masterDataManager.Instance.UserGuildbattleEntryInfo;
		
		// Example: with GbSequence IN_PROCESS the toggle shows active and position changes are
		// refused; any other sequence allows them again.
		if ( entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING ||  entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS )
		{
			isCanChangePos = false;
			toggleCanEntry.actived = true;
		}
		else
		{
			isCanChangePos = true;
			toggleCanEntry.actived = false;
		}

		// label に適切なメッセージを入れる.
		uTeamInfo teamInfo = masterDataManager.Instance.UserTeamInfo;

		if ( teamInfo != null ) {
			memberInfo = masterDataManager.Instance.GetUserTeamInfo( masterDataManager.Instance.UserStatus.playerInfo.userId );
		}

		// Position 1 selects the first label text; every other value, including 0, selects the
		// second.
		if ( memberInfo.battlePosition == 1 ) {
			labelRequestPosition.text = "前列希望";
		} else {
			labelRequestPosition.text = "後列希望";
		}

		// 連勝ボーナスデータ取得
		if ( partsPVPStayBonus ) {
			
			// Rank 1 is the fallback when the tower status or its inner status is null, so a bonus
			// row is still looked up.
			int rank = 1;
			if ( masterDataManager.Instance.BattleTowerUserStatus != null &&
			     masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus != null ) {
				rank = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus.rank;
			}
			partsPVPStayBonus.Data = masterDataManager.Instance.GetBattleTowerRankData( rank );
		}
	}

	void OnClick_CoinPark()
	{
		RsGUIManager.ReqScreen( "Town/UIScreenCoinExchangeTop", true, false, false, null );
	}

	void OnClick_CangeFormation()
	{
		RsGUIManager.ReqScreen( "Guild/UIScreenGuildNextFormation", true, false, false, null );
	}

	void OnClick_SortBtn()
	{
	}

	void OnClick_RequestPosition()
	{
		if ( !isAccess && isCanChangePos ) {
			isAccess = true;
			// Requests the opposite position: a current 1 sends 2, and any other current value
			// sends 1.
			battlePosition = memberInfo.battlePosition == 1 ? 2 : 1;
			APIRequestTeamPositionEdit request = new APIRequestTeamPositionEdit();
			request.targetUserId = memberInfo.userId;
			request.position = battlePosition;
			APIAgent.Instance.Access<APIResponseTeamPositionEdit>(request,
			                                                      res => 
			                                      {
			                                      
				// The label follows whatever GetUserTeamInfo returns after the response, not the
				// value that was sent.
				memberInfo = masterDataManager.Instance.GetUserTeamInfo( masterDataManager.Instance.UserStatus.playerInfo.userId );
				battlePosition = memberInfo.battlePosition == 1 ? 2 : 1;
				
				if ( memberInfo.battlePosition == 1 ) {
					labelRequestPosition.text = "前列希望";
				} else {
					labelRequestPosition.text = "後列希望";
				}

				isAccess = false;
			}, e => {
			}, null, false, false, false, false, -1, -1, 0f, false);
		}
	}
}
