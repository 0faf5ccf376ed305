/*
 * Shows the league ladder split into a rookie grid and a normal grid, with the player's current
 * league marked. Init fills the marquee and notes from master messages, waits for CreateUI to
 * build and lay out the rows, then puts every canvas into its in-state. OnShown later runs
 * CanvasInit, which staggers the fade-ins and ends by starting StarAnim. CreateUI stores the row
 * matching the player's rank in _currentLeague, which StarAnim uses to centre the scroll and show
 * the current mark. Tapping a row opens the rank list dialog for that row's rank.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPLeagueList : UIDialog
{
	[SerializeField]
	private bool debug;

	[SerializeField]
	private UIGrid Grid_Normal;

	[SerializeField]
	private UIGrid Grid_Rookie;

	[SerializeField]
	private UITable Table_RookieLayout;

	[SerializeField]
	private UITable Table_NormalLayout;

	[SerializeField]
	private UITable Table_AllLayout;

	[SerializeField]
	private UIScrollView scroll;

	[SerializeField]
	private UIWidget Widget_RookieFrame;

	[SerializeField]
	private Transform Trans_Marquee;

	[Header("Top League"), SerializeField]
	private UILabel Label_TopLeagueName;

	[SerializeField]
	private UILabel Label_TopLeagueFixedNumber;

	[SerializeField]
	private UILabel Label_TopLeagueRankMaxLabel;

	[SerializeField]
	private UISprite Sprite_TopLeagueTextureWaku;

	[SerializeField]
	private UITable Table_TopLeague;

	[SerializeField]
	private UILabel Label_Notes;

	[SerializeField]
	private UILabel labelmsgMarquee;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvasFooter;

	[SerializeField]
	private UICanvasWidgetBase canvasFadeWindow;

	[SerializeField]
	private UICanvasWidgetBase canvasRookieWindow;

	[SerializeField]
	private UICanvasScrollSlider canvasNormalSlide;

	[SerializeField]
	private UICanvasScrollSlider canvasRookieSlide;

	[SerializeField]
	private List<UICompositeToggle> toggleClearList;

	private bool m_isInitialized;

	/// <summary>
	/// Row for the player's current rank, set by CreateUI. It stays null when no listed league
	/// matches; StarAnim then neither centres nor marks anything.
	/// </summary>
	private UIPartsPVPLeagueListItem _currentLeague;

	protected override IEnumerator Init()
	{
		// The rookie frame stays invisible until CreateUI restores its alpha after the last layout
		// pass.
		this.Widget_RookieFrame.alpha = 0f;
		SimpleMessageData simpleMessageForKey = masterDataManager.Instance.GetSimpleMessageForKey("MARQUEE_LEAGUE_PTREWARD");
		if (simpleMessageForKey != null)
		{
			this.labelmsgMarquee.text = simpleMessageForKey.Message;
		}
		SimpleMessageData simpleMessageForKey2 = masterDataManager.Instance.GetSimpleMessageForKey("NOTES_PVP_LEAGUE_LIST");
		if (simpleMessageForKey2 != null)
		{
			this.Label_Notes.text = simpleMessageForKey2.Message;
		}
		// Waits for the whole build, including its frame-by-frame layout passes, before the
		// canvases are switched in.
		yield return RsUtil.StartCoroutineSafe(this, this.CreateUI());
		this.canvas.CanvasIn();
		this.canvasFooter.CanvasIn();
		this.canvasNormalSlide.CanvasIn();
		this.canvasRookieSlide.CanvasIn();
		this.canvasFadeWindow.CanvasIn();
		this.canvasRookieWindow.CanvasIn();
		yield break;
	}

	private IEnumerator CanvasInit()
	{
		// Each fade is started without waiting for it to finish. The waits only space out the
		// starts: 0.3s, 0.3s, then three of 0.05s, about 0.75s before the last slide and StarAnim
		// begin.
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(true));
		yield return new WaitForSeconds(0.3f);
		RsUtil.StartCoroutineSafe(this, this.canvasFooter.FadeIn(false));
		yield return new WaitForSeconds(0.3f);
		RsUtil.StartCoroutineSafe(this, this.canvasFadeWindow.FadeIn(true));
		yield return new WaitForSeconds(0.05f);
		RsUtil.StartCoroutineSafe(this, this.canvasNormalSlide.FadeIn(true));
		yield return new WaitForSeconds(0.05f);
		RsUtil.StartCoroutineSafe(this, this.canvasRookieWindow.FadeIn(true));
		yield return new WaitForSeconds(0.05f);
		RsUtil.StartCoroutineSafe(this, this.canvasRookieSlide.FadeIn(true));
		RsUtil.StartCoroutineSafe(this, this.StarAnim());
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.CanvasInit());
	}

	private IEnumerator CreateUI()
	{
		yield return new WaitForSeconds(0.2f);
		uBattleTowerUserStatusData pvpStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData(pvpStatus.rank);
		if (rankData != null)
		{
			// Toggle i stands for rank group i+1 and is on only for groups below the player's.
			// With RankGroup 3, toggles 0 and 1 are on and the rest are off. The toggles are left
			// untouched when the player's rank has no master entry.
			for (int i = 0; i < this.toggleClearList.Count; i++)
			{
				int groupId = i + 1;
				this.toggleClearList[i].booleanValue = (groupId < rankData.RankGroup);
			}
		}
		BattleTowerRankData _topRank = masterDataManager.Instance.CurrentTopPvpLeague;
		if (_topRank != null)
		{
			// Top league labels are filled only when they are assigned.
			if (this.Label_TopLeagueName)
			{
				this.Label_TopLeagueName.text = _topRank.RankName;
			}
			if (this.Label_TopLeagueFixedNumber)
			{
				this.Label_TopLeagueFixedNumber.text = string.Format("定員:{0:#,0}人", _topRank.FixedNumber);
			}
		}
		if (this.debug)
		{
			this.Label_TopLeagueRankMaxLabel.gameObject.SetActive(false);
		}
		else
		{
			this.Label_TopLeagueRankMaxLabel.gameObject.SetActive(true);
		}
		this.Table_TopLeague.Reposition();
		// Only ranks up to the highest released rank are listed, sorted by descending
		// BattleTowerRankId. idx is the 1-based position in that order, counted across both grids.
		List<BattleTowerRankData> rankiListSorted = masterDataManager.Instance.MasterBattleRankList.FindAll((BattleTowerRankData x) => x.Rank <= masterDataManager.Instance.BattleTowerUserStatus.topReleaseRank);
		rankiListSorted.Sort((BattleTowerRankData a, BattleTowerRankData b) => b.BattleTowerRankId - a.BattleTowerRankId);
		int idx = 1;
		foreach (BattleTowerRankData item in rankiListSorted)
		{
			// Beginner leagues go into the rookie grid and all others into the normal grid. Each
			// row starts at alpha 0 and tweens to 1 over 0.1s.
			UIPartsPVPLeagueListItem _icon = RsGUIManager.CreateUI<UIPartsPVPLeagueListItem>("UIPartsPVPLeagueListItem", item.IsBeginnerLeague ? this.Grid_Rookie.gameObject : this.Grid_Normal.gameObject, true);
			_icon.SetData(item.Rank, idx, pvpStatus.rank, item.IsBeginnerLeague, this.scroll);
			_icon.parentDialog = this;
			_icon.GetComponent<UIWidget>().alpha = 0f;
			TweenAlpha.Begin(_icon.gameObject, 0.1f, 1f);
			if (item.Rank == pvpStatus.rank)
			{
				this._currentLeague = _icon;
			}
			idx++;
		}
		// Layout runs from inner to outer, one frame apart: the grids, then each section table,
		// then the outer table. Each table therefore measures children already positioned in an
		// earlier frame, and the scroll is reset only after the outer table.
		this.Grid_Normal.Reposition();
		this.Grid_Rookie.Reposition();
		yield return null;
		this.Table_RookieLayout.Reposition();
		yield return null;
		this.Table_NormalLayout.Reposition();
		yield return null;
		this.Table_AllLayout.Reposition();
		this.scroll.ResetPosition();
		yield return null;
		this.Widget_RookieFrame.alpha = 1f;
		yield break;
	}

	private IEnumerator StarAnim()
	{
		yield return new WaitForSeconds(0.5f);
		uBattleTowerUserStatusData pvpStatus = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
		// Centres on the current row only when the rank is below 20 and a current row exists. Both
		// branches then disable the scroll view's own centring.
		if (this.scroll && pvpStatus.rank < 20 && this._currentLeague != null)
		{
			UICenterOnChild center = this.Table_AllLayout.gameObject.GetComponent<UICenterOnChild>();
			center.CenterOn(this._currentLeague.transform);
			this.scroll.centerOnChild.enabled = false;
		}
		else
		{
			this.scroll.centerOnChild.enabled = false;
		}
		yield return new WaitForSeconds(0.5f);
		// After a further 0.5s the current row shows its mark, if there is one.
		if (this._currentLeague != null)
		{
			this._currentLeague.CurrentMarkActive();
		}
		yield break;
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	public void OnClick_Parts(UIPartsPVPLeagueListItem _icon)
	{
		// Opens the rank list dialog for the tapped row's rank.
		UIDialogPVPRankListDialog uidialogPVPRankListDialog = RsGUIManager.ReqDialog<UIDialogPVPRankListDialog>("Colosseum/Pvp/UIDialogPVPRankListDialog", true, null, null);
		uidialogPVPRankListDialog.SetData(_icon.Rank, false);
	}
}
