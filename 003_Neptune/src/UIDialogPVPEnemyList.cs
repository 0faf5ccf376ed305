using System.Collections;
using UnityEngine;


/// <summary>
/// 対戦相手一覧: the league's opponents (BT0001), one row each. A tapped row is fought (BT0101, or
/// BT0501 for a CPU), with the ranks and today's battle count before it kept for the result, and
/// the battle's screen opens; with no opponents, the server's empty message shows and the list closes.
/// </summary>
public class UIDialogPVPEnemyList : UIDialog
{
	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private UIScrollView scroll;

	protected override IEnumerator Init()
	{
		bool isEnd = false;
		APIAgent.Instance.Access<uBattleTowerUserList>(new APIRequestBattleTowerUserList(), res => isEnd = true, e => {
			isEnd = true;
			base.OnClick_BackButton();
		});
		while (!isEnd) {
			yield return null;
		}

		uBattleTowerUserList list = masterDataManager.Instance.BattleTowerUserList;
		if (list == null) {
			yield break;
		}
		if (RsUtil.IsNullOrEmpty(list.userList)) {
			UIDialogMsg.ShowDialog(string.Empty, list.emptyMessage, UIDialog.CommandType.OK, x => base.OnClick_BackButton());
			yield break;
		}

		for (int i = 0; i < list.userList.Count; i++) {
			UIPartsPVPEnemyListItem item = RsGUIManager.CreateUI<UIPartsPVPEnemyListItem>("UIPartsPVPEnemyListItem", grid.gameObject, true);
			item.name = "UIPartsPVPEnemyListItem_" + i;
			item.SetData(list.userList[i], list.isPromotionTerm != 0);
			uBattleTowerUserListData target = list.userList[i];
			EventDelegate.Add(item.buttonTween.CallbackOnClick, () => OnClick_Enemy(target));
		}
		grid.Reposition();
		scroll.ResetPosition();
	}

	private void OnClick_Enemy(uBattleTowerUserListData target)
	{
		uBattleTowerUserStatusData status = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		UIColosseum.beforeMyRank = status.rank;
		UIColosseum.beforeVsRank = target.rank;
		UIColosseum.IsPromotionBattle = status.isPromotionTerm;
		APIResponseBattleTowerDailyHistory history = masterDataManager.Instance.BattleTowerDailyHistory;
		UIColosseum.beforeTodayBattleNum = (history == null || history.TodayData == null) ? 0 : history.TodayData.result.Count;

		APIRequestBase request;
		if (target.flgCpu != 0) {
			request = new APIRequestBattleTowerCpuBattle() { targetUserId = target.userId, userRank = status.rank };
		} else {
			request = new APIRequestBattleTowerBattle() { targetUserId = target.userId, userRank = status.rank };
		}
		APIAgent.Instance.Access<uBattleTowerBattle>(request, res => {
			RsGUIManager.ReqScreen("Colosseum/Pvp/UIScreenLeagueMain");
		}, e => { });
	}
}
