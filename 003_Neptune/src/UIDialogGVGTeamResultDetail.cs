/*
 * Shows one team's guild-battle result taken from GvgResult: the team name, three MVP slots and a
 * member table split into front rows (position 1) and rear rows (position 2). Refresh reads
 * IsEnemy to choose VsTeamResult or MyTeamResult, so GvgResult must be set before Init runs. The
 * two click handlers flip IsEnemy and rerun Refresh on the same dialog. Init waits for the first
 * Refresh to finish before CanvasIn, and OnShown then starts the fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogGVGTeamResultDetail : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private GameObject Obj_RearFooter;

	[SerializeField]
	private UILabel Label_TeamName;

	[SerializeField]
	private UIPartsGVGTeamResultMvpItem Parts_AttackMvp;

	[SerializeField]
	private UIPartsGVGTeamResultMvpItem Parts_RevengeMvp;

	[SerializeField]
	private UIPartsGVGTeamResultMvpItem Parts_SupportMvp;

	[SerializeField]
	private UIScrollView Scroll_List;

	[SerializeField]
	private UITable Table_MemberList;

	public uGuildbattleHistoryDetail GvgResult
	{
		get;
		set;
	}

	public bool IsEnemy
	{
		get;
		set;
	}

	protected override IEnumerator Init()
	{
		yield return RsUtil.StartCoroutineSafe(this, Refresh());
		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	private void OnClick_MyTeamDetail()
	{
		IsEnemy = false;
		RsUtil.StartCoroutineSafe(this, Refresh());
	}

	private void OnClick_VsTeamDetail()
	{
		IsEnemy = true;
		RsUtil.StartCoroutineSafe(this, Refresh());
	}

	private IEnumerator Refresh()
	{
		var _detail = GvgResult;
		var targetTeamResult = IsEnemy ? _detail.VsTeamResult : _detail.MyTeamResult;

		// A missing result for the chosen side leaves every widget as it was, including member
		// rows from an earlier refresh.
		if (targetTeamResult == null) yield break;

		if (Label_TeamName)
		{
			Label_TeamName.text = targetTeamResult.TeamName;
		}
		Parts_AttackMvp.SetData(targetTeamResult.AttackMvp, IsEnemy);
		Parts_RevengeMvp.SetData(targetTeamResult.RevengeMvp, IsEnemy);
		Parts_SupportMvp.SetData(targetTeamResult.SupportMvp, IsEnemy);

		// Clears the previous rows but keeps Obj_RearFooter, only hiding it, because the same
		// footer object is reused as the divider above the rear rows.
		foreach(var child in Table_MemberList.GetChildList())
		{
			if (child.gameObject == Obj_RearFooter)
			{
				Obj_RearFooter.SetActive(false);
				continue;
			}
			Destroy(child.gameObject);
		}
		// Unity's Destroy takes effect at the end of the frame, so waiting one frame keeps the old
		// rows out of the later Reposition.
		yield return null;

		if(targetTeamResult.teamStatus.memberList != null)
		{
			var _frontList = targetTeamResult.teamStatus.memberList.FindAll(x=>x.position == 1);
			// Front rows sort by frontRanking ascending, with revengeRanking breaking ties; for
			// example (front 2, revenge 1) comes before (front 2, revenge 3).
			_frontList.Sort((x, y)=>
			{
				if(x.frontRanking != y.frontRanking)
				{
					return x.frontRanking - y.frontRanking;
				}
				if(x.revengeRanking != y.revengeRanking)
				{
					return x.revengeRanking - y.revengeRanking;
				}
				return 0;
			});

			var _rearList = targetTeamResult.teamStatus.memberList.FindAll(x=>x.position == 2);
			_rearList.Sort((x, y)=>
			{
				if(x.supportRanking != y.supportRanking)
				{
					return x.supportRanking - y.supportRanking;
				}
				return 0;
			});

			if(_frontList.Count > 0)
			{
				foreach(var member in _frontList)
				{
					var _item = RsGUIManager.CreateUI<UIPartsGVGTeamResultMember>("UIPartsGVGTeamResultMember", Table_MemberList.gameObject);
					_item.SetData(member);
				}
			}

			if(_rearList.Count > 0)
			{
				Obj_RearFooter.SetActive(true);
				// The footer is shown and moved to the last child only when rear members exist, so
				// it sits after the front rows already created.
				Obj_RearFooter.transform.parent = Table_MemberList.transform;
				Obj_RearFooter.transform.SetAsLastSibling();
				foreach(var member in _rearList)
				{
					var _item = RsGUIManager.CreateUI<UIPartsGVGTeamResultMember>("UIPartsGVGTeamResultMemberRear", Table_MemberList.gameObject);
					_item.SetData(member);
				}
			}
		}
		// Runs even when memberList is null, so a cleared table still lays out and the scroll
		// returns to its start.
		Table_MemberList.Reposition();
		Scroll_List.ResetPosition();
	}
}
