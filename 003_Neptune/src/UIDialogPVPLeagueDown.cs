/*
 * Shows a league demotion. Init loads the icon for the previous rank (NewRank + 1) and then the
 * icon for the new rank. It then starts a coroutine that spawns the demotion animation under this
 * dialog, fills in its icons and rank names, and reveals the close button three seconds later.
 * NewRank must be set before Init runs.
 */
using System.Collections;
using UnityEngine;

public class UIDialogPVPLeagueDown : UIDialog
{
	[SerializeField]
	private UISprite Sprite_BG;

	[SerializeField]
	private UIButtonTween Button_Close;

	private Texture2D TextuerBeforeLeagueIcon;

	private Texture2D TextuerAfterLeagueIcon;

	public int NewRank
	{
		get;
		set;
	}

	protected override IEnumerator Init()
	{
		// Cleared first, so a load that never calls back leaves the animation's own texture in
		// place instead of an earlier icon.
		TextuerBeforeLeagueIcon = null;
		TextuerAfterLeagueIcon = null;
		yield return RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(NewRank + 1, delegate(Texture2D x)
		{
			TextuerBeforeLeagueIcon = x;
		});
		yield return RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(NewRank, delegate(Texture2D x)
		{
			TextuerAfterLeagueIcon = x;
		});
		RsUtil.StartCoroutineSafe(this, StartAnimation());
	}

	private IEnumerator StartAnimation()
	{
		BattleTowerRankData oldRankData = masterDataManager.Instance.GetBattleTowerRankData(NewRank + 1);
		BattleTowerRankData newRankData = masterDataManager.Instance.GetBattleTowerRankData(NewRank);
		UIAnimationPVPLeagueDown anim = RsGUIManager.CreateUI<UIAnimationPVPLeagueDown>("Animation/UIAnimationPVPLeagueDown"
		, base.gameObject, true);
		if (TextuerBeforeLeagueIcon != null)
		{
			anim.Texture_LeagueImageBefore.mainTexture = TextuerBeforeLeagueIcon;
		}
		if (TextuerAfterLeagueIcon != null)
		{
			anim.Texture_LeagueImageAfter.mainTexture = TextuerAfterLeagueIcon;
		}
		anim.TMPro_LeagueNameBefore.text = oldRankData.RankName;
		anim.TMPro_LeagueNameAfter.text = newRankData.RankName;
		anim.StartAnimation();
		// A fixed delay before the close button appears; it does not wait for the animation
		// itself.
		yield return new WaitForSeconds(3f);
		Button_Close.gameObject.SetActive(true);
	}
}
