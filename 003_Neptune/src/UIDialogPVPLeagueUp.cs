/*
 * Shows a league promotion. Init loads the new rank's icon, fills in the rank name and comment,
 * and plays the attached transform animation. When the new rank equals the current top league, a
 * forefront barrier goes up and a reach-top dialog is requested one second later. When the
 * colosseum sub-tutorial is due, closing first runs its talk and only closes from the talk's
 * callback.
 */
using System.Collections;
using UnityEngine;

public class UIDialogPVPLeagueUp : UIDialog
{
	[SerializeField]
	private TMPro.TextMeshPro TMPro_LeagueName;

	[SerializeField]
	private UITexture Texture_LeagueImageBefore;

	[SerializeField]
	private UITexture Texture_LeagueImageAfter;

	[SerializeField]
	private UILabel Label_LeagueUpComment;

	[SerializeField]
	private UISprite Sprite_UnderSeat;

	public int NewRank
	{
		get;
		set;
	}

	public bool ShowUnderSeat
	{
		get;
		set;
	}

	private void StartAnimation()
	{
		// Needs an AnimationTransformController on this same GameObject.
		AnimationTransformController component = GetComponent<AnimationTransformController>();
		component.playAnimationType = AnimationTransformController.PlayAnimationType.Non;
		component.AnimationSequence();
	}

	protected override IEnumerator Init()
	{
		BattleTowerRankData newRankData = masterDataManager.Instance.GetBattleTowerRankData(NewRank);
		yield return RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(NewRank, delegate(Texture2D x)
		{
			Texture_LeagueImageAfter.mainTexture = x;
		});
		TMPro_LeagueName.text = newRankData.RankName;
		// The comment label is optional. When it is assigned, the under-seat note is appended as
		// extra lines only if ShowUnderSeat is set.
		if ((bool)Label_LeagueUpComment)
		{
			Label_LeagueUpComment.text = newRankData.RankName + "リーグに昇格しました";
			if (ShowUnderSeat)
			{
				Label_LeagueUpComment.text += "\n※定員数に達していないため\n昇格戦はありません";
			}
		}
		StartAnimation();
		if (newRankData.Rank == masterDataManager.Instance.CurrentTopPvpLeague.Rank)
		{
			// The barrier goes up at once, and the reach-top dialog follows after
			// DelayShowReachTopDialog's one-second wait.
			RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
			RsUtil.StartCoroutineSafe(this, DelayShowReachTopDialog());
		}
	}

	public override void OnClick_BackButton()
	{
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.COLOSSEUM_LEAGUE))
		{
			SubTutorialTalk();
		}
		else
		{
			base.OnClick_BackButton();
		}
	}

	private IEnumerator DelayShowReachTopDialog()
	{
		yield return new WaitForSeconds(1f);
		// The reach-top dialog receives the same NewRank this dialog was given.
		UIDialogPVPResultReachTop dialog = RsGUIManager.ReqDialog<UIDialogPVPResultReachTop>("Colosseum/Pvp/UIDialogPVPResultReachTop", true, null, null);
		dialog.NewRank = NewRank;
	}

	private void SubTutorialTalk()
	{
		// The callback clears the sub-tutorial flag and then runs the base close, so the dialog
		// stays open until the talk ends.
		RsSingleton<TutorialManager>.Instance.SubTutorialTalkColosseum("LEAGUE_UP", base.gameObject, delegate
		{
			RsSingleton<TutorialManager>.Instance.ClrSubTutorialColosseumFlag();
			base.OnClick_BackButton();
		}, string.Empty);
	}
}
