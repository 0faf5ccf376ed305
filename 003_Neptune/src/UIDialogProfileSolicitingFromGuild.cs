/*
 * Lists the guild scout offers held in masterDataManager.Instance.UserTeamSolicitationList, with
 * one UIPartsGuildListItem row per offer. Init destroys the old rows, waits for the end of the
 * frame, and builds new rows from the cached list. The first three rows become the animation
 * targets of canvas2. Each row gets a reference back to this dialog and ItemClick, which fades
 * out, reruns Init and replays the fade-in. ReloadScoutList rebuilds only the rows and canvas2.
 * ReloadScoutInfo batches the scout list, the team info for TargetTeamId and the user status into
 * one request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogProfileSolicitingFromGuild : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvas2;

	[SerializeField]
	protected UITable m_tableGuildList;	//! ギルドリスト

	[SerializeField]
	protected UILabel labelNoData;		//! なし

	/// <summary>
	/// Sent as teamId in ReloadScoutInfo.
	/// </summary>
	public int TargetTeamId;			//ギルドＩＤ

	/// <summary>
	/// Set true at the end of cbSuccessForTeamSolicitationList. Because that runs synchronously,
	/// the wait loops in Init and co_ReloadScoutList exit on their first check.
	/// </summary>
	private bool m_isInitialized = false;

	private bool m_isAPISuccess = false;
	
	/// <summary>
	/// Holds the widgets of the first three rows at most; it is empty when there are no offers, and
	/// then canvas2 is not animated.
	/// </summary>
	private List<UIWidget> m_targetList = new List<UIWidget>();

	[SerializeField]
	GameObject Go_Footer;
	
	protected override IEnumerator Init()
	{
		m_isInitialized = false;

		foreach( Transform child in m_tableGuildList.GetChildList() ){
			// Object.Destroy takes effect later in the frame, so the method waits for the end of
			// the frame before building the new rows.
			GameObject.Destroy(child.gameObject);
		}
		m_tableGuildList.Reposition();
		yield return new WaitForEndOfFrame();
		
		// Builds rows from data already held in masterDataManager; no request is made here.
		cbSuccessForTeamSolicitationList();

		//MyPage内タイムラインフラグを落とす
		TimelineManager.checkTimelineFlgDelete(TimelineManager.PAGE_ID.GUILD_TOP);

		while(!m_isInitialized)
		{
			yield return null;
		}

		canvas.CanvasIn();

		// Cleared on every run so that reruns through co_Reload do not keep targets from rows that
		// were destroyed.
		canvas2.ClearTargetList(0, true);

		if(m_targetList.Count > 0)
		{
			canvas2.AddTargetList(0, m_targetList);
			canvas2.CanvasIn();
		}

		yield return null;
	}
	
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartCanvasAnim());
	}
	
	public IEnumerator StartCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		
		if(m_targetList.Count > 0)
		{
			RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
		}
	}

	public IEnumerator ReloadScoutInfo()
	{
		m_isAPISuccess = false;
		List<APIRequestBase> requestList = new List<APIRequestBase>();		
		requestList.Add(new APIRequestTeamSolicitationList());

		
		//! ギルドIDからギルド情報を取得
		APIRequestTeamInfoOther _request = new APIRequestTeamInfoOther();
		_request.teamId = TargetTeamId;
		// Sends 1 when guildWork.IsVisitLeave is set, otherwise 0.
		_request.visit = (masterDataManager.guildWork.IsVisitLeave) ? 1 : 0;
		requestList.Add(_request);		
				
		requestList.Add(new APIRequestUserStatus());
		yield return APIAgent.Instance.Access<uTeamSolicitationList>(requestList, 
			delegate (uTeamSolicitationList res)
			{	//! Success
				// m_isAPISuccess becomes true only here; it stays false when the call fails.
				m_isAPISuccess = true;
			},
			delegate (APIError e)
			{	//! Error
			});
	}

	private void cbSuccessForTeamSolicitationList()
	{

		LogHelper.Log("cbSuccessForTeamSolicitationList");
		
		m_targetList.Clear();
		
		//! ギルド勧誘情報取得
		List<uTeamRecruitData> list = masterDataManager.Instance.UserTeamSolicitationList.teamSolicitationList;
		// A null or empty list shows the "no data" label and leaves m_targetList empty.
		if(list != null && list.Count > 0)
		{ 
			labelNoData.gameObject.SetActive(false);
			int index = 0;
			foreach(uTeamRecruitData item in list)
			{
				UIPartsGuildListItem guildListItem = RsGUIManager.CreateUI<UIPartsGuildListItem>("UIPartsGuildListItem", m_tableGuildList.gameObject, true);
				guildListItem.name = "memberItem";
				guildListItem.GuildMemberData = item;
				guildListItem.ProfileSolicitingFromGuild = this;
				// Rows call ItemClick back, which reloads the whole dialog.
				guildListItem.BootAsSolicitingFromGuild(ItemClick);
				
				// Only rows at index 0 to 2 are animated; for example, five offers give three
				// targets.
				if(index < 3)
				{
					m_targetList.Add(guildListItem.GetComponent<UIWidget>());
				}
				index++;
			}
			m_tableGuildList.Reposition();			
		}
		else
		{
			LogHelper.Log("zaltenia no data");
			labelNoData.gameObject.SetActive(true);
		}

		m_isInitialized = true;
	}
	
	private void cbErrorForTeamSolicitationList()
	{
	}

	public void ItemClick()
	{
		RsUtil.StartCoroutineSafe(this, co_Reload());

	}

	private IEnumerator co_Reload()
	{
		// Repeats the opening sequence: fade the main canvas out, rebuild through Init, then fade
		// in as OnShown does.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		yield return RsUtil.StartCoroutineSafe(this, Init());
		yield return RsUtil.StartCoroutineSafe(this, StartCanvasAnim());
	}

	public void ReloadScoutList()
	{
		RsUtil.StartCoroutineSafe(this, co_ReloadScoutList());
	}
	
	private IEnumerator co_ReloadScoutList()
	{
		// Unlike co_Reload, only canvas2 fades out; the main canvas stays visible.
		yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeOut(false, false));

		foreach( Transform child in m_tableGuildList.GetChildList() ){
			GameObject.Destroy(child.gameObject);
		}
		m_tableGuildList.Reposition();
		yield return new WaitForEndOfFrame();

		m_isInitialized = false;
		cbSuccessForTeamSolicitationList();
		
		while(!m_isInitialized)
		{
			yield return null;
		}

		canvas2.ClearTargetList(0, true);

		if(m_targetList.Count > 0)
		{
			canvas2.AddTargetList(0, m_targetList);
			canvas2.CanvasIn();
			// Waits one frame between CanvasIn and the fade-in.
			yield return null;
			yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
		}
	}
	//注釈ボタン
	void OnClick_NoticeButton()
	{
		// Opens the help page for scouts in a web-view dialog with an OK button.
		UIDialogWebView.ShowDialog("ギルドからのスカウト",
		                           "help/HelpView/?helpId=8&isWebViewLaunch=1&id=section18",
		                           UIDialog.CommandType.OK, 
		                           null, 
		                           UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}
}
