/*
 * Dialog listing the guilds the player has bookmarked. Init requests the bookmark list, and on
 * success SetList rebuilds the grid from masterDataManager.Instance.UserBookmarkGuildList; Init
 * polls m_isCompList, set by SetList or the error callback, before bringing the canvases in. The
 * first rows are collected in m_targetList so canvas2 can animate them, and canvas2 is used only
 * when that list is non-empty. Removing a bookmark sends an edit request, shows a message,
 * refetches the list and rebuilds the grid through ReloadBookmarkList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogBookmarkGuildList : UIDialog
{
	[SerializeField] private UICanvasWidgetBase canvas = null;
	[SerializeField] private UICanvasWidgetBase canvas2 = null;
	[SerializeField] private UILabel LabelNothing = null;
	[SerializeField] private UILabel LabelNum = null;
	[SerializeField] private UITable Grid = null;
	[SerializeField] private UIScrollView ScrollView = null;
	[SerializeField] private UILabel Label_NoahComment = null;
	/// <summary>
	/// Row widgets handed to canvas2 for its fade-in; SetList clears and refills it.
	/// </summary>
	private List<UIWidget> m_targetList = new List<UIWidget>();

	private int sortType = 0;
	
	/// <summary>
	/// Set to true at the end of SetList or by the request's error callback; Init waits on it.
	/// </summary>
	private bool m_isCompList = false;

	protected override IEnumerator Init()
	{
		//ただ「ブックマークしているプレイヤーはいません」というメッセージを表示するのではなく
		//“ブックマークしているギルドはいません”と表記を変えてください。
		Label_NoahComment.text = masterDataManager.Instance.MessageForKey( "BOOKMARK_GUILD_NOAH_COMMENT" );

		// Reset before the request so the wait loop below ends only for this request.
		this.m_isCompList = false;

		APIRequestUserBookMarkGuildList request = new APIRequestUserBookMarkGuildList();
		APIAgent.Instance.Access<uUserBookmarkGuildList>(request, (_res) => {
			RsUtil.StartCoroutineSafe( this, this.SetList() );
		},(_errorCode) => {
			// Let Init finish without building the list.
			this.m_isCompList = true;
		});
		while( this.m_isCompList == false) yield return null;

		//-------------------------------------

		canvas.CanvasIn();

		// With no collected rows, canvas2 is cleared and never brought in or faded.
		canvas2.ClearTargetList(0);
		if(m_targetList.Count > 0) {
			canvas2.AddTargetList(0,m_targetList);
			canvas2.CanvasIn();
		}
		yield break;
	}
	
	/// <summary>表示開始</summary>
	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, StartCanvasAnim());
	}

	//アニメーション開始
	public IEnumerator StartCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));

		// The second fade starts only after the first finishes and is not awaited.
		if(m_targetList.Count > 0) {
			RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
		}
	}

	private IEnumerator SetList()
	{
		foreach (Transform child in Grid.GetChildList())
		{
			// Each old row is moved out from under the grid before Destroy, which takes effect
			// later in the frame, so the row no longer sits among the grid's children.
			child.parent = transform.parent.parent;
			Destroy(child.gameObject);
		}
		
		yield return null;

		this.m_targetList.Clear();
		
		uUserBookmarkGuildList list = masterDataManager.Instance.UserBookmarkGuildList;
		List<uTeamRecruitData> datas = new List<uTeamRecruitData>( list.bookMarkList );
		int count = 0;
		for(int i = 0; i < datas.Count; i++) {
			// Rows with a non-zero breakFlg are skipped and not counted.
			if( datas[i].breakFlg == 0 ) {
				UIPartsGuildListItem parts = RsGUIManager.CreateUI<UIPartsGuildListItem>( "UIPartsGuildListItem", Grid.gameObject, true);
				parts.TeamData = null;
				parts.GuildMemberData = datas[i];
				count++;
				
				// The check uses the source index i, not count, so only entries at positions 0 to
				// 3 are animated; if the entry at index 1 is skipped, at most three rows are
				// animated.
				if( i < 4 ) {
					m_targetList.Add( parts.GetComponent<UIWidget>() );
				}
			}
		}
		
		//空白行
		UIWidget w = NGUITools.AddWidget<UIWidget>(Grid.gameObject, 0);
		w.width = 2;
		w.height = 70;
		
		// Layout and the scroll reset each wait a frame, so the new rows are positioned before the
		// scroll view resets to them.
		yield return null;
		Grid.Reposition();

		yield return null;
		ScrollView.ResetPosition();
		
		//テキストの表示
		if(count > 0) {
			LabelNothing.text = string.Empty;
		} else {
			LabelNothing.text = "ブックマークしているギルドはありません";
		}
		// Example: 3 shown guilds and a limit of 10 give "3/10"; rows skipped for breakFlg are not
		// counted.
		LabelNum.text = string.Empty + count + "/" + list.bookMarkLimit;

		if( count > 0 && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.SOCIAL_BOOKMARK) == true) {
			RsSingleton<TutorialManager>.Instance.SubTutorialTalk( base.gameObject,  TutorialManager.SUB_TUTORIAL_ID.SOCIAL_BOOKMARK, "TALK_SUB_SOCIAL_BOOKMARK_GUILD");
		}
		(this.m_isCompList ) = true;
	}

	/// <summary>リスト再作成</summary>
	public void ReloadBookmarkList()
	{
		RsUtil.StartCoroutineSafe( this, this.co_CreateBookmarkList() );
	}

	/// <summary>起動直後の生成</summary>
	private IEnumerator co_CreateBookmarkList()
	{
		LogHelper.Log ("dev_log @@@@@ A");

		this.m_targetList.Clear();
		yield return RsUtil.StartCoroutineSafe( this, this.SetList() );

		// Reload repeats Init's canvas2 steps and then awaits canvas2's fade-in itself.
		canvas2.ClearTargetList(0);

		yield return null;
		if(m_targetList.Count > 0) {
			canvas2.AddTargetList(0,m_targetList);
			canvas2.CanvasIn();

			yield return null;

			yield return RsUtil.StartCoroutineSafe( this, canvas2.FadeIn(false) );
		}
	}


	/// <summary>ソート選択</summary>
	private void SortChange(UICustomPopupList _v) {
		sortType = _v.valueIndex;
	}

	/// <summary>戻る</summary>
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	/// <summary>削除</summary>
	private void OnClick_PartsRemove( UIPartsGuildList _v) {
		APIRequestUserBookMarkGuildEdit request = new APIRequestUserBookMarkGuildEdit();
		// delete = 1 marks this edit as a removal of the bookmark for targetTeamId.
		request.delete = 1;
		request.targetTeamId = _v.GuildRecruitData.teamId;
		
		APIAgent.Instance.Access<APIResponseBase>(request, (res) => {
			string message = "ギルドブックマークを解除しました";
			// The list is refetched only inside the message dialog's callback.
			UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, (result) => {
				
				APIRequestUserBookMarkGuildList request2 = new APIRequestUserBookMarkGuildList();
				APIAgent.Instance.Access<uUserBookmarkGuildList>(request2, (res2) => {
					//ブックマーク変更フラグ
					masterDataManager.profileWork.isChangeStatus = true;
					//一覧の再構築
					ReloadBookmarkList();
				},(_errorCode) => {
					// Do nothing.
				});
			});
		},(_errorCode) => {
			// Do nothing.
		});
	}

	/// <summary>ヘルプ</summary>
	private void OnClick_Help()
	{
		string title = "ギルドブックマークとは";
		string url = "help/HelpView/?helpId=8&isWebViewLaunch=1&id=section11";
		UIDialogWebView.ShowDialog( title, url, UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}
}
