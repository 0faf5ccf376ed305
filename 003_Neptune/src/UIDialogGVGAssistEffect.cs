/*
 * Shows guild battle bonuses for the player's team and the assist effects of the player and front
 * members. Init reads UIScreenGuildBattle.GvgStatus and stops with InitFailed if the status, own
 * user or own team is missing. It then fills the overdrive and chain sections, sets up the
 * player's effect parts and fills member rows. When few members are shown, it shrinks the layout
 * before CanvasIn. OnShown fades the canvas in, and the two tabs flip one toggle between the self
 * and members views.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIDialogGVGAssistEffect : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UIWidget Widget_ScrollSize;

	[Header("Team Effect")]
	[SerializeField]
	private UICompositeToggle Toggle_OverDrive;

	[SerializeField]
	private UILabel Label_OverDriveBonus;

	[SerializeField]
	private UIPartsCountDownTimer OverDriveTimer;

	[SerializeField]
	private UICompositeToggle Toggle_Chain;

	[SerializeField]
	private UILabel Label_ChainBonus;

	[SerializeField]
	private TextMeshPro Label_ChainLevel;

	[Header("Toggle")]
	[SerializeField]
	private UICompositeToggle Toggle_SelfOrMembers;

	[Header("User Effect")]
	[SerializeField]
	private UIPartsGVGAssistEffect SelfEffectParts;

	[SerializeField]
	private UISprite Sprite_SelfEffectBg;

	[Header("Members")]
	[SerializeField]
	private List<UIPartsGVGAssistEffectMemberItem> MemberItemList;

	[SerializeField]
	private UISprite Sprite_MembersBg;

	/// <summary>
	/// Init never reads this property; the player's own effect comes from MyStatus.
	/// </summary>
	public int TargetUserId { get; set; }

	protected override IEnumerator Init()
	{
		GVGStatus gvgStatus = UIScreenGuildBattle.GvgStatus;
		if (gvgStatus == null)
		{
			InitFailed();
			yield break;
		}
		GVGStatus.User targetUser = gvgStatus.MyStatus;
		if (targetUser == null)
		{
			InitFailed();
			yield break;
		}
		// The team is read again from UIScreenGuildBattle.GvgStatus, not from the local gvgStatus.
		GVGStatus.Team targetTeam = UIScreenGuildBattle.GvgStatus.MyTeam;
		if (targetTeam == null)
		{
			InitFailed();
			yield break;
		}
		if (targetTeam.InOverDrive)
		{
			Toggle_OverDrive.booleanValue = true;
			Label_OverDriveBonus.text = "勲章数＋1";
			OverDriveTimer.SetEndTime(targetTeam.OverDriveLimit);
			// Turns off the overdrive section when the countdown ends while the dialog is open.
			OverDriveTimer.CountdownFinishCallback = delegate
			{
				Toggle_OverDrive.booleanValue = false;
			};
		}
		else
		{
			Toggle_OverDrive.booleanValue = false;
		}
		// The chain section depends only on ChainBonusWin; a team with only a lose bonus shows it
		// turned off.
		if (targetTeam.ChainBonusWin > 0)
		{
			Toggle_Chain.booleanValue = true;
			Label_ChainBonus.text = $"獲得勲章数 勝利時＋{targetTeam.ChainBonusWin} 敗北時＋{targetTeam.ChainBonusLose}";
			Label_ChainLevel.text = $"チェインボーナス Lv.{targetTeam.ChainLevel}";
		}
		else
		{
			Toggle_Chain.booleanValue = false;
		}
		SelfEffectParts.TargetUserId = targetUser.userId;
		SelfEffectParts.Init();
		List<GVGStatus.User> _members = new List<GVGStatus.User>();
		// Keeps only front members, in the dictionary's enumeration order.
		foreach (KeyValuePair<int, GVGStatus.User> _user in gvgStatus.MyMembers)
		{
			if (_user.Value.IsFront)
			{
				_members.Add(_user.Value);
			}
		}
		// Extra row slots are hidden; members beyond MemberItemList.Count are not shown.
		for (int i = 0; i < MemberItemList.Count; i++)
		{
			if (i < _members.Count)
			{
				MemberItemList[i].gameObject.SetActive(true);
				MemberItemList[i].SetData(_members[i]);
			}
			else
			{
				MemberItemList[i].gameObject.SetActive(false);
			}
		}
		// With eight or fewer front members, each of the three widgets shrinks by 170 from its
		// current height, so running Init again would shrink them again.
		if (_members.Count <= 8)
		{
			Sprite_SelfEffectBg.height -= 170;
			Sprite_MembersBg.height -= 170;
			Widget_ScrollSize.height -= 170;
		}
		yield return null;
		// Waits one frame first, then adjusts the layout before the canvas comes in.
		yield return UILayoutOrder.StartAdjustLayoutCoroutine(base.gameObject);
		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	private void OnClick_SelfTab()
	{
		Toggle_SelfOrMembers.booleanValue = false;
	}

	private void OnClick_MembersTab()
	{
		Toggle_SelfOrMembers.booleanValue = true;
	}
}
