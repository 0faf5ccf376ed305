using UnityEngine;

/// <summary>
/// UIPartsGuildList
/// </summary>
public class UIPartsGuildList : MonoBehaviour 
{
	/// <summary>
	/// 表示するビューサマリ.
	/// </summary>
	[SerializeField]
	private UIViewGuildCommonSummary viewGuildCommonSummary;

	/// <summary>
	/// ドラッグで消すオブジェクト.
	/// </summary>
	public UIButtonTween buttonRemove;

	/// <summary>
	/// ウィジェット.
	/// </summary>
	public UIWidget widgetThis;

	/// <summary>
	/// 退出するか？（行ったことあるギルドか）.
	/// </summary>
	public bool isVisitLeave = true;
	
	/// <summary>
	/// チームリクルート.
	/// </summary>
	public uTeamRecruitData GuildRecruitData
	{
		get { return this.viewGuildCommonSummary.TeamRecruitData; }
		set { this.viewGuildCommonSummary.TeamRecruitData = value; }
	}
	
	/// <summary>
	/// 閲覧履歴用.
	/// </summary>
	public void SetHistorySet()
	{
		LogHelper.Log("======setHistory");
		// ドラッグで消すオブジェクトのサイズを追加.
		this.widgetThis.height = 0xF0;
		// History rows cannot be removed by dragging, and opening one does not count as a leave.
		this.buttonRemove.gameObject.SetActive(false);
		this.isVisitLeave = false;
	}
	
	/// <summary>
	/// ギルド詳細開く.
	/// </summary>
	private void OnClick_Item()
	{
		// This writes into the shared guild work state that the profile dialog reads. It must be
		// set before ReqDialog is called.
		masterDataManager.guildWork.IsVisitLeave = this.isVisitLeave;
		masterDataManager.guildWork.GuildData.teamId = this.GuildRecruitData.teamId;
		RsGUIManager.ReqDialog("Guild/UIDialogGuildProfile", true);
	}
}
