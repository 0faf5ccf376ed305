/*
 * Plays a rank-up beat for the league info bubble: sound effects at 0.1 s and 0.3 s, and a scale
 * tween that squashes Toggle_LeagueInfo vertically to 5% over 0.1–0.3 s and restores it over
 * 0.3–0.6 s.
 */
using System.Reflection;
using UnityEngine;

public class UIAnimationBattleLeague : AnimatorBase
{
	[SerializeField]
	private GameObject Toggle_LeagueInfo;
	[SerializeField]
	private bool isEntaku;

	// Animation
	[ContextMenu("StartAnimation")]
	public void StartAnimation()
	{
		// SE
		AMInvoke(PlayStagingSE, 0.1f, "item02");
		AMInvoke(PlayStagingSE, 0.3f, "rankup");

		// ChangeRankData is scheduled at 0.3, the moment the bubble is flattened.
		AMInvoke(ChangeRankData, 0.3f);

		// hukidashi
		Component comHukidashiScale = Toggle_LeagueInfo.GetComponent("Transform");
		PropertyInfo propHukidashiScale = comHukidashiScale.GetType().GetProperty("localScale");

		propHukidashiScale.SetValue(comHukidashiScale, new Vector3(1f, 1f, 1f), null);

		AMTween.PropertyTo(comHukidashiScale, AMTween.Hash(
			"delay", 0.1f,
			"time", 0.2f,
			"propertyinfo", propHukidashiScale,
			"from", new Vector3(1f, 1f, 1f),
			"to", new Vector3(1f, 0.05f, 1f),
			"easetype", "easeInCubic"
		));

		AMTween.PropertyTo(comHukidashiScale, AMTween.Hash(
			"delay", 0.3f,
			"time", 0.3f,
			"propertyinfo", propHukidashiScale,
			"from", new Vector3(1f, 0.05f, 1f),
			"to", new Vector3(1f, 1f, 1f),
			"easetype", "easeOutCubic"
		));
	}

	public void ChangeRankData()
	{
	}
}
