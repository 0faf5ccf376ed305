/*
 * Shows a guild's trophies in a table, one item part per trophy, and shows a no-data object when
 * the list is empty. Init works out whether the shown guild is the user's own, copies that guild's
 * trophy list and builds the parts through co_CreateParts. It then registers their widgets on the
 * second canvas, which OnShown fades in. Rebuilds go through CreateParts, which clears the table
 * and the canvas targets before co_CreateParts runs again; the sort dialog, the rank popup and
 * ReloadTrophyList all use this path. Item parts stay active only when a guild master or
 * sub-master views their own guild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildTrophyList : UIDialog
{
    [SerializeField]
    private UICanvasWidgetBase canvas;
    [SerializeField]
    private UICanvasWidgetBase canvas2;

    [SerializeField]
    private UITable table;

    [SerializeField]
    public UIGrid uiGrid;

    [SerializeField]
    protected GameObject m_objNoData;

    [SerializeField]
    protected UILabel labelTotalGetTrophy;



    [SerializeField]
    protected UILabel labelAllTrophyNumAll;
    [SerializeField]
    protected UILabel labelGetTrophyNumAll;

    [SerializeField]
    private UICompositeToggle Toggle_SortBtn = null;

    [NonSerialized]
    public UIScreenGuildTop uiScreenGuildTop;
    [NonSerialized]
    public UIDialogGuildProfile uiDialogGuildProfile;

    [SerializeField]
    protected UIViewGuildCommonSummary viewGuildCommonSummary;
    /// <summary>
    /// Last popup index applied. OnValueChange_Custom acts only when a new index differs from it,
    /// and co_CreateParts filters the own guild's list by it.
    /// </summary>
    public int sortId = 0;

    /// <summary>
    /// Invoked by OnClick_BackButton after the dialog closes; SetTrophy closes without invoking it.
    /// </summary>
    public System.Action Callback;

    private List<uTrophyList> trophyList;
    private bool isMyGuild;
    /// <summary>
    /// Widgets of the built parts, handed to canvas2 for its animation. It stays null until
    /// co_CreateParts first runs, which then replaces it with a new list on each build.
    /// </summary>
    private List<UIWidget> m_targetList = null;

    /// <summary>
    /// Cleared before a build and set by co_CreateParts when it ends; ReloadTrophyList polls it to
    /// wait for a rebuild.
    /// </summary>
    private bool m_isInitialized = false;	// 初期化完了フラグ
    private bool m_isAPISuccess = false;	// API成功フラグ

	// Use this for initialization
    protected override IEnumerator Init()
    {
		// 初期化完了フラグを初期化
		m_isInitialized = false;

        TimelineManager.checkTimelineFlgDelete(TimelineManager.PAGE_ID.GUILD_TROPHY);

        //Open
        canvas.CanvasIn();
        // Clears the stored sort settings before co_CreateParts reads
        // TrophySortSettingData.sortType, so a sort picked in an earlier opening is not applied
        // here.
        masterDataManager.guildWork.TrophySortSettingData.Clear();

        //トロフィー
        if (masterDataManager.Instance.UserTeamInfo.teamData != null && masterDataManager.guildWork.GuildData.teamId == masterDataManager.Instance.UserTeamInfo.teamData.teamId)
        {
            // Own guild when the user has a team whose id equals the shown guild's id. The new
            // List is a copy, so filtering trophyList leaves the team info's list untouched.
            trophyList = new List<uTrophyList>(masterDataManager.Instance.UserTeamInfo.teamTrophyList);
            isMyGuild = true;

            viewGuildCommonSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
        }
        else
        {
            // Another guild: the list comes from the guild being viewed in guildWork.TeamInfo.
            trophyList = new List<uTrophyList>(masterDataManager.guildWork.TeamInfo.teamTrophyList);
            isMyGuild = false;

            viewGuildCommonSummary.TeamData = masterDataManager.guildWork.TeamInfo.teamData;
        }

        // Parts are built only when the copied list has entries; otherwise m_targetList is not
        // created here and the sort toggle below ends up off.
        if (trophyList.Count > 0)
        {
            m_objNoData.SetActive(false);
            yield return RsUtil.StartCoroutineSafe(this, co_CreateParts());
        }
        else
        {
            m_objNoData.SetActive(true);
        }

        // For the own guild co_CreateParts has replaced trophyList with the squeezed list filtered
        // by sortId, so the count shown is that list's. With sortId 0, that is every trophy the
        // squeeze returns.
        labelTotalGetTrophy.text = string.Format("{0}", trophyList.Count);

        if(labelGetTrophyNumAll != null)
        {
            labelGetTrophyNumAll.text = string.Format("{0}", trophyList.Count);
        }

        //ソートトグルの更新
        bool _isSort = true;
        // co_CreateParts always adds at least the trailing slot, so a non-empty list means parts
        // were built; only then are targets registered and the sort toggle turned on.
        if (m_targetList != null)
        {
            if (m_targetList.Count > 0)
            {
                canvas2.AddTargetList(0, m_targetList);
                canvas2.CanvasIn();
            }
            else
            {
                _isSort = false;
            }
        }
        else
        {
            _isSort = false;
        }

        if (Toggle_SortBtn != null)
        {
            Toggle_SortBtn.booleanValue = _isSort;
        }

        yield break;
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));

        // Same condition as in Init, so canvas2 fades only when it was given targets.
        if (m_targetList != null && m_targetList.Count > 0)
        {
            RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
        }
    }

    /// <summary>
    /// Plain entry point for a rebuild, usable as a delegate by the sort dialog, by Invoke and by
    /// ReloadTrophyList.
    /// </summary>
    private void CreateParts()
    {
        RsUtil.StartCoroutineSafe(this, co_ResetParts());
    }

    private IEnumerator co_ResetParts()
    {
        // Targets are cleared before the old parts are destroyed, so canvas2 does not keep widgets
        // that are about to go away.
        canvas2.ClearTargetList(0, true);

        foreach (Transform childTransform in table.GetChildList())
        {
            // Unity destroys these objects at the end of the frame, not at once.
            Destroy(childTransform.gameObject);
        }

        yield return RsUtil.StartCoroutineSafe(this, co_CreateParts());

        // m_targetList now holds the freshly built widgets, which replace the cleared targets.
        canvas2.AddTargetList(0, m_targetList);
        canvas2.CanvasIn();

        yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
    }

    private IEnumerator co_CreateParts()
    {
        // A fresh list per build, so widgets of destroyed parts are never carried over.
        m_targetList = new List<UIWidget>();

        // Only the own guild re-queries here. Another guild keeps the list from Init or from
        // OnValueChange_Custom.
        if (isMyGuild)
        {
            // The rank filter's pick stays: sortId 1-4 is the rank category, Platina to Bronze.
            trophyList = masterDataManager.Instance.GetSqueezeTeamTrophyList(masterDataManager.guildWork.TrophySortSettingData.sortType).FindAll(x => sortId == 0 || x.rankCategory == sortId);
        }
        
        int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;
        // True only when the user is master or sub-master and the guild shown is their own; a
        // master viewing another guild still gets inactive items.
        bool isGuildMaster = false;
        if (_userTeamInfo.IsUserGuildMaster(_userId) || _userTeamInfo.IsUserSubGuildMaster(_userId))
        {
            if(isMyGuild)
            {
                isGuildMaster = true;
            }            
        }

        // Checked again because the re-queried list may be empty even when Init's copy was not.
        if(trophyList.Count>0)
        {
            m_objNoData.SetActive(false);
        }
        else
        {
            m_objNoData.SetActive(true);
        }

        foreach (var teamInfoTrophy in trophyList)
        {
            UIPartsGuildTrophyItem guildTrophyItemObj = RsGUIManager.CreateUI<UIPartsGuildTrophyItem>("UIPartsGuildTrophyItem", table.gameObject);
            guildTrophyItemObj.TrophyList = teamInfoTrophy;
            // Each item's action closes this dialog and fires Callback through OnClick_BackButton.
            guildTrophyItemObj.CallBack = OnClick_BackButton;

            guildTrophyItemObj.GuildTrophyList = this;
            // One frame per item after its data is bound, before it may be deactivated and before
            // its widget is registered.
            yield return null;

            if (!isGuildMaster)
            {
                guildTrophyItemObj.SetDeactive();
            }

            m_targetList.Add(guildTrophyItemObj.GetComponent<UIWidget>());
        }
        //最後の枠
        UIPartsGuildTrophyItem _temp = RsGUIManager.CreateUI<UIPartsGuildTrophyItem>("UIPartsGuildTrophyItem", table.gameObject);
        // The trailing slot gets no trophy data, callback or deactivation, and alpha 0 keeps it
        // invisible while it still takes a place in the table and the target list.
        _temp.SetListAlpha(0.0f);
        m_targetList.Add(_temp.GetComponent<UIWidget>());

        yield return null;
        // NGUI's UITable repositions on its next update when this flag is set; the frames before
        // and after let the new children exist first and the layout settle.
        table.repositionNow = true;
        yield return null;

		// 初期化完了フラグを立てる.
		m_isInitialized = true;

        yield break;
    }


	/// <summary>
	/// チームのトロフィー情報の取得に失敗した場合を考慮してチーム情報を更新する
	/// </summary>
	/// <returns></returns>
	public IEnumerator ReloadTeamInfo()
	{
		// Reset first, so a failed call leaves it false; only the success callback sets it.
		m_isAPISuccess = false;

		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestTeamInfo());
		requestList.Add(new APIRequestUserStatus());

		yield return APIAgent.Instance.Access<uTeamInfo>(requestList, (uTeamInfo res) =>
		{
			// チーム情報更新に成功したフラグを立てる.
			m_isAPISuccess = true;
		}, (e) =>
		{
		});

		yield break;
	}

    /// <summary>
    /// トロフィーリストを再読み込み
    /// </summary>
    public IEnumerator ReloadTrophyList(bool _isRefresh = false)
    {
		// チーム情報をAPIから再取得.
		yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());

		// Without a successful reload or without _isRefresh, the parts are left as they are.
		if(m_isAPISuccess && _isRefresh)
		{
			// 一度再生成させる.
			m_isInitialized = false;
			CreateParts();

			// co_CreateParts sets the flag when it ends, inside co_ResetParts, before canvas2's
			// targets are re-added and faded in, so this wait does not cover the fade.
			while (!m_isInitialized)
			{
				yield return null;
			}
		}

		yield break;
    }

    public override void OnClick_BackButton()
    {
        // Closes first, then runs Callback when one is set.
        base.OnClick_BackButton();

        if (Callback != null)
        {
            Callback();
        }
    }
    
    public void SetTrophy()
    {
        // Closes through the base class only, so Callback is not invoked on this path.
        base.OnClick_BackButton();

        if (uiScreenGuildTop)
        {
        }

        if (uiDialogGuildProfile)
        {
        }
    }
    /// <summary>
    /// トロフィーソート
    /// </summary>
    private void OnClick_TrophySort()
    {
        // After the sort dialog confirms, CreateParts rebuilds; for the own guild the new sortType
        // is read in co_CreateParts.
        var dialog = RsGUIManager.ReqDialog<UIDialogGuildTrophySort>("Guild/UIDialogGuildTrophySort");
        dialog.CallBack = CreateParts;
    }

    private bool isFirstSort = true;
    private void OnValueChange_Custom(UICustomPopupList _v)
    {
        // Does nothing when the index is unchanged or the guild has no trophies; a filter that
        // matched none leaves the others open. Index 0 shows all trophies, and 1–4 show Platina,
        // Gold, Silver and Bronze, of the guild that Init showed.
        List<uTrophyList> teamTrophyList = isMyGuild ? masterDataManager.Instance.UserTeamInfo.teamTrophyList : masterDataManager.guildWork.TeamInfo.teamTrophyList;
        // teamTrophyList is the team info's own list, not a copy; trophyList is refilled from it.
        if (sortId != _v.valueIndex && teamTrophyList.Count > 0)
        {
            trophyList.Clear();
            switch (_v.valueIndex)
            {
                case 0:
                    trophyList = new List<uTrophyList>(teamTrophyList);
                    break;
                case 1:
                    teamTrophyList.ForEach(x =>
                    {
                        // Rank comes from the master trophy data looked up by trophyId; for
                        // example index 3 keeps only trophies whose RankCategory is Silver.
                        if (masterDataManager.Instance.GetTrophyData(x.trophyId).RankCategory == TrophyData.eRankCategory.Platina)
                        {
                            trophyList.Add(x);
                        }
                    });
                    break;
                case 2:
                    teamTrophyList.ForEach(x =>
                    {
                        if (masterDataManager.Instance.GetTrophyData(x.trophyId).RankCategory == TrophyData.eRankCategory.Gold)
                        {
                            trophyList.Add(x);
                        }
                    });
                    break;
                case 3:
                    teamTrophyList.ForEach(x =>
                    {
                        if (masterDataManager.Instance.GetTrophyData(x.trophyId).RankCategory == TrophyData.eRankCategory.Silver)
                        {
                            trophyList.Add(x);
                        }
                    });
                    break;
                case 4:
                    teamTrophyList.ForEach(x =>
                    {
                        if (masterDataManager.Instance.GetTrophyData(x.trophyId).RankCategory == TrophyData.eRankCategory.Bronze)
                        {
                            trophyList.Add(x);
                        }
                    });
                    break;
            }
            // Stored before the rebuild so co_CreateParts filters by the new value.
            sortId = _v.valueIndex;
            uiGrid.RemoveChild(uiGrid.transform);
            foreach (Transform tf in uiGrid.transform)
            {
                Destroy(tf.gameObject);
            }
            // Invoke finds the method by its name string, so renaming CreateParts breaks this
            // call; the rebuild starts 0.4 seconds later.
            Invoke("CreateParts", 0.4f);
        }
        else
        {
            // Also logged when the index is unchanged, not only when there are no trophies.
            LogHelper.Log("=======trophy count 0");
        }

        if (isFirstSort)
        {
            isFirstSort = false;
        }
    }
}
