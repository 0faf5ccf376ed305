/*
 * Shows a dialog for picking which guild member receives the role chosen in
 * masterDataManager.guildWork.CurrentSelectChangeRoleData. Init fills the header text, decides
 * which role to hide from the current user's own role, builds one UIPartsGuildPostMember row per
 * eligible member through co_CreateParts, and waits on m_isInitialized before running the canvas
 * transitions. Sort handlers reorder teamMemberList and rebuild the rows one frame later through
 * Delay. ReloadMemberList fetches team data again and rebuilds only when the request succeeded and
 * a refresh was asked for. Each row gets this dialog and OnClick_BackButton as its callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIDialogGuildAppointMember : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvas2;

	[SerializeField]
	private global::UITable uiTable;

	[SerializeField]
	private global::UIScrollView scrollView;

	[SerializeField]
	private UIScrollStringFont marqueeObject;

	[SerializeField]
	private UILabel labelMainMsg;

	/// <summary>
	/// Set to false before every rebuild and to true at the end of co_CreateParts; Init polls it so
	/// the canvases only animate once the rows exist.
	/// </summary>
	private bool m_isInitialized;

	[SerializeField]
	protected GameObject m_objNoData;

	public int SettingTeamRoleId;

	public int sortId;

	private List<uTeamMemberList> teamMemberList;

	public Action Callback;

	private bool m_isAPISuccess;

	private int m_userId;

	/// <summary>
	/// Role id to leave out of the list, or -1 for none; derived in Init from the current user's
	/// own role.
	/// </summary>
	private int m_targetRoleId;

	/// <summary>
	/// Row widgets from the latest build, handed to canvas2 in Init; the trailing spacer widget is
	/// not added here.
	/// </summary>
	private List<UIWidget> m_targetList = new List<UIWidget>();

	protected override IEnumerator Init()
	{
		this.m_isInitialized = false;
		this.m_userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		SimpleMessageData simpleMessageForKey = masterDataManager.Instance.GetSimpleMessageForKey("MARQUEE_GUILD_ROLE");
		if (simpleMessageForKey != null && this.marqueeObject != null)
		{
			this.marqueeObject.text = simpleMessageForKey.Message;
			this.marqueeObject.ReStart();
		}
		string message = masterDataManager.guildWork.CurrentSelectChangeRoleData.Name;
		message = string.Format("[ffcc00]{0}[ffffff]を任命するメンバーを選んでください", message);
		this.labelMainMsg.text = message;
		this.teamMemberList = masterDataManager.Instance.UserTeamInfo.memberList;
		// Example: if the current user's teamRoleId is 2, m_targetRoleId becomes 3 and members
		// with role 3 are skipped; for role 3 it is the reverse; any other role leaves -1 and
		// nothing extra is skipped.
		this.m_targetRoleId = -1;
		foreach (uTeamMemberList current in this.teamMemberList)
		{
			if (current.userId == this.m_userId)
			{
				if (current.teamRoleId == 2)
				{
					this.m_targetRoleId = 3;
				}
				else if (current.teamRoleId == 3)
				{
					this.m_targetRoleId = 2;
				}
			}
		}
		// Waits one frame before building the rows.
		yield return null;
		this.CreateParts();
		while (!this.m_isInitialized)
		{
			yield return null;
		}
		this.canvas.CanvasIn();
		LogHelper.Log(new object[]
		{
			"dev_log @@@@@ m_targetList.Count : " + this.m_targetList.Count
		});
		this.canvas2.AddTargetList(0, this.m_targetList, null, null);
		this.canvas2.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
		RsUtil.StartCoroutineSafe(this, this.canvas2.FadeIn(false));
		yield break;
	}

	public IEnumerator ReloadTeamInfo()
	{
		// Reset first, so a failed request leaves it false and ReloadMemberList skips the rebuild.
		this.m_isAPISuccess = false;
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestTeamInfo());
		requestList.Add(new APIRequestGuildBattleEntryInfo());
		requestList.Add(new APIRequestTeamRoleList());
		yield return APIAgent.Instance.Access<uTeamInfo>(requestList, delegate(uTeamInfo res)
		{
			this.m_isAPISuccess = true;
		}, delegate(APIError e)
		{
		}, false, false, false, false, -1, -1, 0f, false);
		yield break;
	}

	public IEnumerator ReloadMemberList(bool _isRefresh = false)
	{
		yield return RsUtil.StartCoroutineSafe(this, this.ReloadTeamInfo());
		// Without _isRefresh the data is fetched again but the rows are left as they are.
		if (this.m_isAPISuccess && _isRefresh)
		{
			this.m_isInitialized = false;
			this.teamMemberList = masterDataManager.Instance.UserTeamInfo.memberList;
			this.CreateParts();
		}
		yield break;
	}

	private void CreateParts()
	{
		RsUtil.StartCoroutineSafe(this, this.co_CreateParts());
	}

	private IEnumerator co_CreateParts()
	{
		foreach (Transform current in this.uiTable.GetChildList())
		{
			// Destroy only takes effect at the end of the frame, so each child is first moved out
			// of the table so it no longer shows up among the table's children when the table is
			// laid out.
			current.parent = base.transform.parent.parent;
			UnityEngine.Object.Destroy(current.gameObject);
		}
		yield return null;
		this.m_targetList.Clear();
		foreach (uTeamMemberList current2 in this.teamMemberList)
		{
			// Members with teamRoleId 1 are never listed.
			if (current2.teamRoleId != 1)
			{
				if (this.m_targetRoleId != -1 && current2.teamRoleId == this.m_targetRoleId)
				{
					continue;
				}
				UIPartsGuildPostMember uIPartsGuildPostMember = RsGUIManager.CreateUI<UIPartsGuildPostMember>("UIPartsGuildPostMember", this.uiTable.gameObject, true);
				uIPartsGuildPostMember.SettingTeamRoleId = masterDataManager.guildWork.CurrentSelectChangeRoleData.TeamRoleId;
				uIPartsGuildPostMember.GuildMemberData = current2;
				uIPartsGuildPostMember.CallBack = new Action(this.OnClick_BackButton);
				uIPartsGuildPostMember.GuildAppointMember = this;
				this.m_targetList.Add(uIPartsGuildPostMember.GetComponent<UIWidget>());
			}
		}
		// Adds a 2 by 170 spacer widget after the rows; it is not counted in m_targetList, so the
		// no-data object still depends only on the member rows.
		UIWidget uIWidget = NGUITools.AddWidget<UIWidget>(this.uiTable.gameObject, 0);
		uIWidget.width = 2;
		uIWidget.height = 170;
		if (this.m_targetList.Count > 0)
		{
			this.m_objNoData.SetActive(false);
		}
		else
		{
			this.m_objNoData.SetActive(true);
		}
		this.uiTable.Reposition();
		// Waits a frame after Reposition before resetting the scroll view.
		yield return null;
		this.scrollView.ResetPosition();
		yield return null;
		this.m_isInitialized = true;
		yield break;
	}

	public override void OnClick_BackButton()
	{
		if (this.Callback != null)
		{
			this.Callback();
			// Cleared after the call so a second back press does not run the callback again.
			this.Callback = null;
		}
		base.OnClick_BackButton();
	}

	public void OnClick_SortBtn()
	{
		int sortIndex = UIPopupList.current.items.IndexOf(UIPopupList.current.value);
		LogHelper.Log(new object[]
		{
			"sortIndex = " + sortIndex
		});
		// Index 0 leaves the current order and does not rebuild the rows.
		if (sortIndex == 0)
		{
			return;
		}
		if (sortIndex == 1)
		{
			// OrderByDescending is stable, so members with equal values keep their previous
			// relative order; the same holds for every sort below.
			this.teamMemberList = (from x in this.teamMemberList
			select new
			{
				x
			} into x
			orderby x.x.totalStatus descending
			select x into x
			select x.x).ToList<uTeamMemberList>();
		}
		else if (sortIndex == 2)
		{
			this.teamMemberList = (from x in this.teamMemberList
			select new
			{
				x
			} into x
			orderby x.x.createTime descending
			select x into x
			select x.x).ToList<uTeamMemberList>();
		}
		else if (sortIndex == 3)
		{
			this.teamMemberList = (from x in this.teamMemberList
			select new
			{
				x
			} into x
			orderby x.x.userData.loginTime descending
			select x into x
			select x.x).ToList<uTeamMemberList>();
		}
		RsUtil.StartCoroutineSafe(this, this.Delay());
	}

	public void SetRoleMember()
	{
		// Closes the dialog only when SettingTeamRoleId is not 1; otherwise it stays open.
		if (this.SettingTeamRoleId != 1)
		{
			base.OnClick_BackButton();
		}
	}

	private void OnValueChange_Custom(UICustomPopupList _v)
	{
		// Choosing the option that is already selected does nothing; sortId is updated only after
		// a new order has been applied.
		if (this.sortId != _v.valueIndex)
		{
			switch (_v.valueIndex)
			{
			case 0:
				this.teamMemberList = (from x in this.teamMemberList
				select new
				{
					x
				} into x
				orderby x.x.userData.level descending
				select x into x
				select x.x).ToList<uTeamMemberList>();
				break;
			case 1:
				this.teamMemberList = (from x in this.teamMemberList
				select new
				{
					x
				} into x
				orderby x.x.totalStatus descending
				select x into x
				select x.x).ToList<uTeamMemberList>();
				break;
			case 2:
				this.teamMemberList = (from x in this.teamMemberList
				select new
				{
					x
				} into x
				orderby x.x.battleTowerStatus.rank descending
				select x into x
				select x.x).ToList<uTeamMemberList>();
				break;
			case 3:
				this.teamMemberList = (from x in this.teamMemberList
				select new
				{
					x
				} into x
				orderby x.x.createTime descending
				select x into x
				select x.x).ToList<uTeamMemberList>();
				break;
			}
			RsUtil.StartCoroutineSafe(this, this.Delay());
			this.sortId = _v.valueIndex;
		}
	}

	private IEnumerator Delay()
	{
		// Waits one frame so the rebuild runs outside the current UI event.
		yield return null;
		this.CreateParts();
		yield break;
	}
}
