/*
 * Shows the guild role list: Init fetches marquee text, then loads team info, guild battle entry
 * info and the role list in one batch, and either fails (no guild) or builds one row per role.
 * Rows are built by a coroutine that sets m_isInitialized once the table and scroll view have
 * settled, and Init and ReloadRoleList wait on that flag. After the dialog is shown, the first
 * canvas fades in, then the second canvas fades while the marquee starts. Each row calls back into
 * SetRoleMember, which clears the table and refetches the role list before rebuilding.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

//==============================
//ギルド役職一覧ダイアログ.
//==============================
public class UIDialogGuildPostList : UIDialog
{
	//====================================
	//UIDialog継承メソッド.
	//====================================
	//--------------------------------------
	//初期化.
	//--------------------------------------
	[SerializeField]
	private UICanvasWidgetBase canvas = null;
	[SerializeField]
	private UICanvasWidgetBase canvas2 = null;

	[SerializeField] private UITable uiTable = null;
	[SerializeField] private UIScrollView scrollView = null;
	[SerializeField] private UIScrollStringFont marquee = null;
    /// <summary>
    /// Widgets of the rows built last time, handed to canvas2 so its fade-in also covers the rows.
    /// </summary>
    List<UIWidget> m_targetList = new List<UIWidget>();
    /// <summary>
    /// Set true by IESuccessTeamRoleAction only after its layout frames; polled by Init and
    /// ReloadRoleList.
    /// </summary>
    bool m_isInitialized = false;
    /// <summary>
    /// Only the success callback of ReloadTeamInfo sets this true.
    /// </summary>
    bool m_isAPISuccess = false;
    bool m_isNoError = false;

    /// <summary>
    /// Stays null if the marquee request fails; StartMarquee then skips the marquee.
    /// </summary>
    List<string> messageList;
	
	protected override IEnumerator Init()
	{
        m_isInitialized = false;
        
        // マーキー受信処理
        APIRequestUserMarquee requestUserMarquee = new APIRequestUserMarquee();
        // The marquee error callback does nothing, so the dialog still opens without marquee text.
        requestUserMarquee.SetCategory(APIRequestUserMarquee.CATEGORY.GUILD_POSITION);
        yield return APIAgent.Instance.AccessHidden<APIResponseUserMarquee>(requestUserMarquee, 
			(res) =>
			{				
				messageList = res.MarqueeTextList;
			},
			(e) =>
			{
			});

        yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());
        if (m_isAPISuccess)
        {
            // True means the player has no guild and the return-home message is already shown, so
            // init stops here.
            if (CheckOwnStatus())
            {
                InitFailed();
                yield break;
            }
            SuccessTeamRoleAction();
        }
        else
        {
            InitFailed();
            yield break;
        }

        // Waits for the row-building coroutine started by SuccessTeamRoleAction.
        while (! m_isInitialized)
            yield return null;

        canvas.CanvasIn();
        // The rows are registered under index 0 before CanvasIn so they take part in canvas2's
        // fade-in.
        canvas2.AddTargetList(0, m_targetList);
        canvas2.CanvasIn();
        yield break;
	}

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    IEnumerator StartInitAnim()
    {
        // The second canvas and the marquee wait for the first canvas to finish fading; canvas2's
        // own fade is not awaited.
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
        RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());

        // マーキー開始
        StartMarquee();
    }

    private void StartMarquee()
    {
        if (!marquee || messageList.IsNullOrEmpty())
        {
            return;
        }

        marquee.SetTextList(messageList);
        marquee.ResetPosition();
        marquee.ReStart();
    }

    private bool CheckOwnStatus()
    {
        // When returning to my page, the membership check is skipped and reports no problem.
        if (masterDataManager.guildWork.IsBackMypage)
        {
            return false;
        }
        LogHelper.Log("dev_log @@@@@ CheckOwnStatus");
        int a_teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
        uTeamInfo column = masterDataManager.Instance.UserTeamInfo;
        uTeamInfoSimple simple =  masterDataManager.Instance.UserTeamInfoSimple;
        uTeamDataSimple team = simple != null ? simple.teamData : null;
        int info_teamId = team != null ? team.teamId : 0;
        // Any missing piece counts as not being in a guild: a zero player team id, no team info,
        // or no simple team data or id.
        if(a_teamId == 0 || column == null || info_teamId == 0)
        {
            string message = "ギルドに所属していません\nホーム画面へ戻ります";
            // The OK button sends the player to the my page screen.
            Action<int>  act = (x) =>
             {
                 UISupporter.ReqScreenMyPage();
            
            };
            UIDialogMsg.ShowDialog(string.Empty, message, CommandType.OK, act, false, UIScreen.Tag.Impotant);
            return true;
        }
        return false;

    }
    public IEnumerator ReloadTeamInfo()
    {
        // Reset first so that a failed batch leaves the flag false for the caller to check.
        m_isAPISuccess = false;

        List<APIRequestBase> requestList = new List<APIRequestBase>();
        requestList.Add(new APIRequestTeamInfo());
        requestList.Add(new APIRequestGuildBattleEntryInfo());
        requestList.Add(new APIRequestTeamRoleList());

        yield return APIAgent.Instance.Access<uTeamInfo>(
            requestList,
          //正常終了の場合に実行する処理
          (res) =>
          {
              m_isAPISuccess = true;
          },
          //エラーの場合に実行する処理
          (e) =>
          {
          }
          );
    }
    public IEnumerator ReloadRoleList(bool _isRefresh = false)
    {
        yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());
        // With the default _isRefresh of false, only the data is reloaded and the rows are left as
        // they are.
        if (m_isAPISuccess && _isRefresh)
        {
            m_isInitialized = false;
            // Old rows are destroyed before new ones are created so they do not pile up.
            foreach (Transform t in uiTable.transform)
                GameObject.Destroy(t.gameObject);
            SuccessTeamRoleAction();
            while (!m_isInitialized)
                yield return null;
        }
        yield break;
    }

    void SuccessTeamRoleAction()
    {
        RsUtil.StartCoroutineSafe(this, IESuccessTeamRoleAction());
    }
    IEnumerator IESuccessTeamRoleAction()
    {
        uTeamRoleList teamRoleList = masterDataManager.Instance.UserTeamRoleList;

        // Sorts the shared role list in place by ascending teamRoleId, so for example ids 3, 1, 2
        // become rows 1, 2, 3.
        teamRoleList.teamRoleList = teamRoleList.teamRoleList.Select(x => new { x }).OrderBy(x => x.x.teamRoleId).Select(x => x.x).ToList();
        m_targetList.Clear();
        foreach (uTeamRoleListData teamRoleListData in teamRoleList.teamRoleList)
        {
            UIPartsGuildPostList guildPostListObj = RsGUIManager.CreateUI<UIPartsGuildPostList>("UIPartsGuildPostList", uiTable.gameObject);
            guildPostListObj.RoleUserData = teamRoleListData;
            // A row invokes this callback to ask the dialog for a full row refresh.
            guildPostListObj.Callback = SetRoleMember;
            guildPostListObj.GuildPostList = this;
            // フェードインをスキップしないようにWidget追加
            m_targetList.Add(guildPostListObj.GetComponent<UIWidget>());
        }
        // Asks the table to lay out the new rows on its next update.
        uiTable.repositionNow = true;


        //メンバー役職に対し順番におこなうと、そのまま進行してしまうので今回はこのままの順次実行
        yield return null;//2回スリープを挟む(挟まないとスクロールバーの高さが更新直前に行われてしまい）ビューがずれる対策
        scrollView.ResetPosition();//スクロールポジションは一度必ずリセットする
        yield return null;
        // Signals the waiting Init or ReloadRoleList that the rows are ready.
        m_isInitialized = true;
    }
    /// <summary>
    /// Fetches the role list again: on success the rows are rebuilt, and on error this method calls
    /// itself again.
    /// </summary>
    void ErrorTeamRoleAction()
    {
        APIRequestTeamRoleList teamRoleListRequest = new APIRequestTeamRoleList();

        APIAgent.Instance.Access<uTeamRoleList>(teamRoleListRequest,
          //正常終了の場合に実行する処理
          (res) =>
          {
              SuccessTeamRoleAction();
          },
          //エラーの場合に実行する処理
          (e) =>
          {
              ErrorTeamRoleAction();
          }
          );
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }
    /// <summary>
    /// Waits for the first canvas to fade out before using the base back-button close.
    /// </summary>
    IEnumerator FadeOut()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut());
        base.OnClick_BackButton();
    }


    /// <summary>
    /// Clears the rows at once; they are rebuilt only after the role list request answers, through
    /// ErrorTeamRoleAction on failure.
    /// </summary>
    public void SetRoleMember()
    {
        foreach (Transform t in uiTable.transform)
            GameObject.Destroy(t.gameObject);

        APIRequestTeamRoleList teamRoleListRequest = new APIRequestTeamRoleList();

        APIAgent.Instance.Access<uTeamRoleList>(teamRoleListRequest,
          //正常終了の場合に実行する処理
          (res) =>
          {
              SuccessTeamRoleAction();
          },
          //エラーの場合に実行する処理
          (e) =>
          {
              ErrorTeamRoleAction();
          }
          );
    }
}
