/*
 * Shows a league change: SetLeague must be called before Init, which awaits the before and after
 * league icon loads one after the other and only then starts AnimController's sequence.
 */
using UnityEngine;
using System.Collections;

public class UIDialogGVGTeamResultToAce : UIDialog
{
	[SerializeField]
	private UITexture Texture_BeforeLeagueIcon;

	[SerializeField]
	private UITexture Texture_AfterLeagueIcon;

	[SerializeField]
	private AnimationTransformController AnimController;

	private int _beforeLeagueId;
	private int _afterLeagueId;

	public void SetLeague(int _before, int _after)
	{
		_beforeLeagueId = _before;
		_afterLeagueId = _after;
	}

	protected override IEnumerator Init()
	{
		yield return RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankOrgIconAsync(
			_beforeLeagueId, x => { Texture_BeforeLeagueIcon.mainTexture = x; });

		yield return RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankOrgIconAsync(
			_afterLeagueId, x => { Texture_AfterLeagueIcon.mainTexture = x; });

		AnimController.AnimationSequence();
	}
}
