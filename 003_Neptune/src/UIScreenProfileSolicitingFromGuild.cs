/*
 * Lists guild scouting offers. Init builds the footer, clears old rows and requests the
 * solicitation list from the server, then polls connectFin until the success callback has built
 * the rows before bringing the canvases in. The first three row widgets go into m_targetList,
 * which decides whether a second canvas animates after the first has faded in. ItemClick reruns
 * Init to rebuild the whole list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenProfileSolicitingFromGuild : UIScreen
{
	[SerializeField] private UICanvasWidgetBase canvas;
	[SerializeField] private UICanvasWidgetBase canvas2;
	[SerializeField] protected UITable m_tableGuildList;
	[SerializeField] protected UILabel labelNoData;
	[SerializeField] private GameObject Go_Footer;
	/// <summary>
	/// Reset to false at the start of each Init and set to true only at the end of the success
	/// callback; Init polls it every frame.
	/// </summary>
	private bool connectFin                                         = false;
	/// <summary>
	/// Holds the widgets of the first three rows at most; when it is empty, canvas2 gets no targets
	/// and is never animated in.
	/// </summary>
	private List<UIWidget> m_targetList                             = new List<UIWidget>();
	//-----------------------------------------------------------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	protected override IEnumerator Init()
	{
		UIPartsPocoSystem.Create(Go_Footer, true);

		UIPartsCommonBack back = UIPartsCommonBack.Create(this.Go_Footer);
		back.isDialog = true;

		connectFin = false;

		// Destroying the old rows keeps a repeated Init, started from ItemClick, from stacking
		// duplicate rows. Unity completes Destroy at the end of the frame, and the wait below lets
		// that happen.
		foreach (Transform child in m_tableGuildList.GetChildList())
		{
			Destroy(child.gameObject);
		}
		m_tableGuildList.Reposition();

		yield return new WaitForEndOfFrame();

		APIRequestTeamSolicitationList requestTeamSolicitationList_ = new APIRequestTeamSolicitationList();
		yield return APIAgent.Instance.Access
		(
			requestTeamSolicitationList_,
			(uTeamSolicitationList res) =>
			{
				cbSuccessForTeamSolicitationList();
			},
			(e) =>
			{ cbErrorForTeamSolicitationList(); }
		);

		TimelineManager.checkTimelineFlgDelete(TimelineManager.PAGE_ID.GUILD_TOP);

		while (!connectFin){
			yield return null;
		}

		canvas.CanvasIn();
		canvas2.ClearTargetList();
		// With zero rows, canvas2 stays out and the no-data label shown by the callback is visible
		// instead.
		if (m_targetList.Count > 0){
			canvas2.AddTargetList(0, m_targetList, null, null);
			canvas2.CanvasIn();
		}
	}

	/// <summary>
	/// 初期化完了後のイベント
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.StartCanvasAnim());
	}

	public IEnumerator StartCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		// The first fade is yielded, so canvas2 starts fading only after canvas has finished.
		if (m_targetList.Count > 0){
			RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
		}
	}

	/// <summary>
	/// TeamSolicitationList取得成功
	/// </summary>
	private void cbSuccessForTeamSolicitationList()
	{
		LogHelper.Log("cbSuccessForTeamSolicitationList");
		m_targetList.Clear();

		List<uTeamRecruitData> memberInfo = masterDataManager.Instance.UserTeamSolicitationList.teamSolicitationList;

		if (memberInfo != null && memberInfo.Count > 0) {
			this.labelNoData.gameObject.SetActive(false);
			int rowIndex = 0;
			foreach (uTeamRecruitData memberData in memberInfo) {
				UIPartsGuildListItem item = RsGUIManager.CreateUI<UIPartsGuildListItem>("UIPartsGuildListItem", this.m_tableGuildList.gameObject);
				item.transform.name = "memberItem";
				item.GuildMemberData = memberData;

				// For example, with 5 offers, rows 0 to 2 join m_targetList and rows 3 and 4 are
				// only added to the table.
				if (rowIndex < 3){
					m_targetList.Add(item.GetComponent<UIWidget>());
				}

				rowIndex++;
			}
			this.m_tableGuildList.Reposition();
		}else {
			LogHelper.Log("jdoe no data");
			this.labelNoData.gameObject.SetActive(true);
		}

		// Set only after the rows are built and repositioned, so Init resumes with m_targetList
		// complete.
		connectFin = true;
	}

	/// <summary>
	/// TeamSolicitationList取得失敗
	/// </summary>
	private void cbErrorForTeamSolicitationList()
	{
	}

	/// <summary>
	/// アイテムクリック
	/// </summary>
	public void ItemClick() {
		// Rerunning Init clears the table and fetches the list again.
		RsUtil.StartCoroutineSafe(this, this.Init());
	}

	private void OnClick_NoticeButton()
	{
        UIDialogWebView.ShowDialog($"ギルドからのスカウト", $"help/HelpView/?helpId=8&isWebViewLaunch=1&id=section18",
			                           UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);   
	}
}
