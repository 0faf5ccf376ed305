/*
 * Shows the league promotion panel. CanvasIn sets Widget_Main to alpha 0.01, so the panel is laid
 * out but nearly invisible until a caller runs AfterAnim. AfterAnim locks the touch button and
 * loads the NewRank icon asynchronously. It then fills the league name and comment, makes the
 * widget fully visible and plays the attached AnimationTransformController sequence. When NewRank
 * is the current top league, it also waits one second behind a forefront barrier and requests the
 * reach-top dialog before the button is re-enabled.
 */
using System;
using System.Collections;
using UnityEngine;


public class UICanvasPVPLeagueUp : UICanvasWidgetBase
{
	[SerializeField]
	private UIWidget Widget_Main;
	//リーグ名
	[SerializeField]
	private UILabel TMPro_LeagueName;
	[SerializeField]
	private UITexture Texture_LeagueImageBefore;
	[SerializeField]
	private UITexture Texture_LeagueImageAfter;
	[SerializeField]
	private UILabel Label_LeagueUpComment;
	[SerializeField]
	private UISprite Sprite_UnderSeat;
	[SerializeField]
	private UIButtonTween buttonTouch;

	public int NewRank { get; set; }

	public bool ShowUnderSeat { get; set; }

	public Action Callback;
	bool isBoot = false;

	public IEnumerator AfterAnim()
	{
		UISupporter.SetEnableButtonTweenShowHide(buttonTouch, false);

		// NewRank must exist in master data, because newRankData is read without a null check.
		BattleTowerRankData newRankData = masterDataManager.Instance.GetBattleTowerRankData(NewRank);
		yield return RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(NewRank, delegate(Texture2D x) {
			Texture_LeagueImageAfter.mainTexture = x;
		});
		TMPro_LeagueName.text = newRankData.RankName;
		if (Label_LeagueUpComment) {
			Label_LeagueUpComment.text = newRankData.RankName + "リーグに昇格しました";
			if (ShowUnderSeat) {
				// The under-seat note is appended only when ShowUnderSeat is set, and only if the
				// comment label exists.
				Label_LeagueUpComment.text += "\n※定員数に達していないため\n昇格戦はありません";
			}
		}
		// One frame passes between setting the labels and raising alpha to 1.
		yield return null;
		Widget_Main.alpha = 1;
		yield return RsUtil.StartCoroutineSafe(this, StartAnimation());

		// Reaching the top league adds a second delayed step, so the touch button stays disabled
		// until the dialog has been requested.
		if (newRankData.Rank == masterDataManager.Instance.CurrentTopPvpLeague.Rank) {
			RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
			yield return RsUtil.StartCoroutineSafe(this, DelayShowReachTopDialog());
		}

		UISupporter.SetEnableButtonTweenShowHide(buttonTouch, true);
	}

	private IEnumerator StartAnimation()
	{
		AnimationTransformController Anim = GetComponent<AnimationTransformController>();
		Anim.playAnimationType = AnimationTransformController.PlayAnimationType.Non;
		Anim.AnimationSequence();
		yield return new WaitForSeconds(Anim.Time);
	}

	public void InitWidget()
	{
		// Kept just above zero; AfterAnim later raises it to 1.
		Widget_Main.alpha = 0.01f;
	}
		
	public override void CanvasIn()
	{
		base.CanvasIn();
		InitWidget();
	}

	IEnumerator DelayShowReachTopDialog()
	{
		yield return new WaitForSeconds(1f);
		UIDialogPVPResultReachTop dialog = RsGUIManager.ReqDialog<UIDialogPVPResultReachTop>("Colosseum/Pvp/UIDialogPVPResultReachTop", true, null);
		dialog.NewRank = NewRank;
	}
}
