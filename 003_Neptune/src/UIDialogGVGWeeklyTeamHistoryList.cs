/*
 * Fetches the weekly guild-battle history from the server in Init and serves it to TableView as
 * its listener. A failed request or a null response leaves ListForTableView null, which the table
 * callbacks treat as zero rows and co_ShowAnim turns into the no-data label. Showing first fades
 * in canvas, then either rebuilds the table and fades its cells in with canvas2, or shows
 * Label_NoData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogGVGWeeklyTeamHistoryList : UIDialog, UITableViewListener
{
	[SerializeField]
	private UITableViewWrapper TableView;

	//TableView用のデータリスト
	private List<uGuildbattleWeeklyHistoryData> ListForTableView;

	[SerializeField]
	private UIViewGuildCommonSummary View_GuildSummary;

	[SerializeField]
	private UILabel Label_NoData;

	[SerializeField]
	private UILabel Label_TotalScore;


	[SerializeField]
	[Header("キャンバスアニメーション")]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvas2;

	public System.Action Callback;

	protected override IEnumerator Init()
	{

		//パラメータをリクエストしてサーバから取得する
		var request = new APIRequestGuildBattleWeeklyHistoryList();

		//現時点で取得できる対戦履歴を全部取得する
		yield return APIAgent.Instance.Access(request,
			(APIResponseGuildBattleWeeklyHistoryList res) =>
			{
				if (res != null)
				{
					// The list is stored as received, so it may still be empty; the emptiness
					// check happens in co_ShowAnim.
					this.ListForTableView = res.scheduleHistory;
				}
			},
			(APIError e) =>
			{
				//エラーでも何も表示しないだけ
			});

		//ギルドサマリ更新
		if (View_GuildSummary)
		{
			// The summary always shows the user's own team data, taken from the master data
			// manager.
			View_GuildSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
		}

		//TableView初期化
		TableView.Listener = this;

		//データなしの場合に表示する文言
		Label_NoData.gameObject.SetActive(false);

		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, co_ShowAnim());
	}

	private IEnumerator co_ShowAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

		if (ListForTableView != null && ListForTableView.Count > 0)
		{
			// The table is rebuilt from index 0 before its widget list goes to canvas2, so the
			// fade targets the cells just created.
			yield return TableView.Rebuild(0, true);
			canvas2.AddTargetList(0, TableView.GetWidgetList(), null, null);
			canvas2.CanvasIn();
			yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
		}
		else
		{
			Label_NoData.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 説明画面を開く
	/// </summary>
	private void OnClick_ButtonNotes()
	{
		var ui = RsGUIManager.ReqDialog<UIDialogGuildRankingNotes>("Guild/UIDialogGuildRankingNotes");
		ui.NotesType = UIDialogGuildRankingNotes.eNotesType.HISTORY;
	}

	//--------------------------------------------------
	// テーブル処理
	//--------------------------------------------------
	public int NumberOfCell()
	{
		if (ListForTableView == null) return 0;
		return ListForTableView.Count;
	}

	/// <summary>
	/// Returns null for any index outside 0 to Count-1; for example Count 3 and index 3 gives null.
	/// Every valid call creates a new item, which CellRemove later destroys.
	/// </summary>
	public GameObject CellForRowAtIndexPath(int index)
	{
		if (ListForTableView == null) return null;

		//指定位置のデータが有効でない場合はnull返す
		if (ListForTableView.Count <= index) return null;
		if (index < 0) return null;

		var item = RsGUIManager.CreateUI<UIPartsGVGWeeklyTeamHistoryItem>("UIPartsGVGWeeklyTeamHistoryItem", null);
		item.Boot(ListForTableView[index]);

		return item.gameObject;
	}

	public void CellRemove(int index, GameObject obj)
	{
		//Rebuildで前のが残るかもしれないので決して前に消し忘れがない様に
		//リムーブの時にはobjectをdestroyしておく。
		Destroy(obj);
	}
}
