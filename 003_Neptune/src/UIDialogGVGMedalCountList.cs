/*
 * Lists the members of one guild battle team, the own team or the opposing one as chosen through
 * Boot, with the team's medal count in a header label. Init validates
 * UIScreenGuildBattle.GvgStatus, subscribes OnChanged to its change callback and starts the
 * CreateList coroutine. CreateList builds one item part per member and fades the parts in through
 * canvas2. Later status changes update the medal label and refresh the parts already created, and
 * OnTerminate removes the subscription.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGVGMedalCountList : UIDialog
{
	[SerializeField] private	UICanvasWidgetBase 				canvas;
	[SerializeField] private	UICanvasWidgetBase 				canvas2;
	
	[SerializeField] private	UILabel							medal_num;
	[SerializeField] private	UIScrollView 					Scroll_TargetList;
	[SerializeField] private	UIGrid							Grid_TargetList;

	/// <summary>
	/// Every member part created by CreateList, kept so RefreshList can refresh them in place; 12
	/// is only the initial capacity.
	/// </summary>
	private	List<UIPartsGVGMedalCountItem>		PartsRefs = new List<UIPartsGVGMedalCountItem>(12);
	/// <summary>
	/// Defaults to the own team; Boot must run before Init starts CreateList for the choice to take
	/// effect.
	/// </summary>
	private bool IsMyMember = true;

    //////////////////////////////////////////////////////////////////////
    // パブリック(から呼ばれる)
    //////////////////////////////////////////////////////////////////////
	public void Boot(bool selectMyMember)
	{
		IsMyMember = selectMyMember;
	}

	//////////////////////////////////////////////////////////////////////
	// オーバーライド
	//////////////////////////////////////////////////////////////////////
	protected override void OnStart()
	{
		base.OnStart();
		if(UIFaceGuildBattleHeader.Instance)
		{
			UIFaceGuildBattleHeader.Instance.SetFrontOf(this);
		}
	}
	    
    //////////////////////////////////////////////////////////////////////
    // オーバーライド
    //////////////////////////////////////////////////////////////////////
    protected override IEnumerator Init()
    {
		canvas.CanvasIn();
		
		GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;
		if(gvgStatus == null)
		{
			InitFailed();
			yield break;
		}

		// RefreshHeader only checks that the status holds MyStatus, so a missing own-user entry
		// fails initialization.
		if(!RefreshHeader(gvgStatus))
		{
			InitFailed();
			yield break;
		}
		
		if(UIScreenGuildBattle.GvgStatus != null)
		{
			// Removed again in OnTerminate so status changes stop reaching this dialog once it
			// ends.
			UIScreenGuildBattle.GvgStatus.OnChangedCallback += OnChanged;
		}

		// The list is built in a separate coroutine, so Init finishes before all member parts
		// exist.
		RsUtil.StartCoroutineSafe(this, CreateList(gvgStatus));
	}

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
    }
    
    protected override void OnTerminate()
    {
		if(UIScreenGuildBattle.GvgStatus != null)
		{
			UIScreenGuildBattle.GvgStatus.OnChangedCallback -= OnChanged;
		}
    }

	/// <summary>
	/// Runs on each GvgStatus change once Init has subscribed it.
	/// </summary>
	private void OnChanged(GVGStatus gvgStatus)
	{
		// ヘッダー情報
		RefreshHeader(gvgStatus);
		// リスト再生成
		RefreshList(gvgStatus);
	}

    // ヘッダー情報更新
    private bool RefreshHeader(GVGStatus gvgStatus)
    {
		if(gvgStatus == null)
		{
			return false;
		}
	
		GVGStatus.User me = gvgStatus.MyStatus;
		if(me == null)
		{
			return false;
		}

		return true;
    }

	// リスト情報生成
	private IEnumerator CreateList(GVGStatus gvgStatus)
	{
		// 単純に生成してリストに乗せる
		List<UIWidget> _targetList = new List<UIWidget>();
		// Counts the widgets in the group currently being collected for canvas2.
		int _cnt = 0;

		Dictionary<int, GVGStatus.User> users = null;
		GVGStatus.Team team = null;
		if(IsMyMember)
		{
			users = gvgStatus.MyMembers;
			team = gvgStatus.MyTeam;
		}
		else
		{
			users = gvgStatus.VsMembers;
			team = gvgStatus.VsTeam;
		}

		if(team != null)
		{
			medal_num.text = team.teamPoint.ToString();
		}
		else
		{
			medal_num.text = "0";
		}

		if(users != null)
		{
			foreach (GVGStatus.User data in users.Values)
			{
				UIPartsGVGMedalCountItem item = RsGUIManager.CreateUI<UIPartsGVGMedalCountItem>("UIPartsGVGMedalCountItem");
				// Waits one frame per created part, spreading creation over several frames.
				yield return null;	// 遊びで時間かけて生成

				item.name = string.Format("UIPartsGVGMedalCountItem-{0:D2}", _cnt);
				// Widgets are collected until the counter reaches five. The next item then hands
				// the collected group to canvas2 for a fade-in and starts a new group with itself.
				if(_cnt < 5)
				{
					_targetList.Add(item.GetComponent<UIWidget>());
					_cnt++;
				}
				else
				{
					// 5個入ってたらウィジェトリストに入れる
					canvas2.ClearTargetList(0);
					canvas2.AddTargetList(0, _targetList);
					canvas2.CanvasIn();
					RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(true));
					_targetList = new List<UIWidget>();
					_cnt = 0;
					_targetList.Add(item.GetComponent<UIWidget>());
				}


				// Each part is bound to the chosen side and to the member's user id.
				item.SetTarget(IsMyMember, data.userId);
				PartsRefs.Add(item);
			}
		}

		// 端数分のウィジェットが余っていたら格納
		if(_targetList.Count > 0)
		{
			// Flushes the last, partly filled group, which also covers teams with fewer than five
			// members.
			canvas2.ClearTargetList(0);
			canvas2.AddTargetList(0, _targetList);
			canvas2.CanvasIn();
			RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(true));
		}
	}

	// リスト情報更新
	private bool RefreshList(GVGStatus gvgStatus)
	{
		if(gvgStatus == null)
		{
			return false;
		}

		Dictionary<int, GVGStatus.User> users = null;
		GVGStatus.Team team = null;

		if(IsMyMember)
		{
			users = gvgStatus.MyMembers;
			team = gvgStatus.MyTeam;
		}
		else
		{
			users = gvgStatus.VsMembers;
			team = gvgStatus.VsTeam;
		}

		if(team != null)
		{
			medal_num.text = team.teamPoint.ToString();
		}
		else
		{
			medal_num.text = "0";
		}

		// Only the medal label and the existing parts are updated; parts are neither added nor
		// removed here when membership changes.
		if(users == null)
		{
			return false;
		}

		foreach (UIPartsGVGMedalCountItem target in PartsRefs)
		{
			target.Refresh();
		}

		return true;
	}

	private void OnClick_MyEffects()
	{
		UIDialogGVGAssistEffectSingle dialog = RsGUIManager.ReqDialog<UIDialogGVGAssistEffectSingle>("Guild/UIDialogGVGAssistEffectSingle");
		dialog.TargetUserId = UIScreenGuildBattle.GvgStatus.MyUserId;
    }
}
