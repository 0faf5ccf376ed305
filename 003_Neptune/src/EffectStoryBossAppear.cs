/*
 * Writes one given text into both the main label and the effect label of the story boss appearance
 * banner.
 */
using UnityEngine;

public class EffectStoryBossAppear : MonoBehaviour
{

	[SerializeField]
	private UILabel storyBossAppearMainLabel;

	[SerializeField]
	private UILabel storyBossAppearEffectLabel;

	public void SetStoryBossAppearText(string text)
	{
		storyBossAppearMainLabel.text = text;
		storyBossAppearEffectLabel.text = text;
	}
}
