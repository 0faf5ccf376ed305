/*
 * Drives the door transition by setting an index on a composite toggle, waiting a configured
 * number of seconds, then running an optional callback. Both door-in variants call
 * UISupporter.FadeBlackOut after their wait, while door-out calls FadeBlackIn before switching the
 * toggle.
 */
using UnityEngine;
using System.Collections;

public class UIAnimationDoorQuestIn : MonoBehaviour
{
	// ドアのアニメーション再生用トグル
	[SerializeField]
	private UICompositeToggle	animationToggle;
	// ドアインアニメーション時間
	[SerializeField]
	float	waitTimeAnimationIN = 8.15f;
	// ドア馬車なしアニメーション時間
	[SerializeField]
	float	waitTimeAnimationShortIN = 4.0f;
	// ドアアウトアニメーション時間
	[SerializeField]
	float	waitTimeAnimationOUT = 1.3f;

	/// <summary>
	/// ドア開くのを再生
	/// </summary>
	/// <param name="callback"></param>
	/// <returns></returns>
	public IEnumerator PlayAnimationIN(System.Action callback)
	{
		// Toggle indexes used here are 0 for the full door-in, 2 for the short door-in and 1 for
		// door-out.
		animationToggle.indexValue = 0;
		yield return new WaitForSeconds(waitTimeAnimationIN);
		UISupporter.FadeBlackOut();
		if (callback != null)
			callback();
	}

	public IEnumerator PlayAnimationShortIN(System.Action callback)
	{
		animationToggle.indexValue = 2;
		// The battle flag is cleared as soon as the short animation starts, before the wait.
		BattleManager.Instance.doorInShortAnimation = false;
		yield return new WaitForSeconds(waitTimeAnimationShortIN);
		UISupporter.FadeBlackOut();
		if (callback != null)
			callback();
	}

	/// <summary>
	/// ドアアウトを再生
	/// </summary>
	/// <param name="callback"></param>
	/// <returns></returns>
	public IEnumerator PlayAnimationOUT(System.Action callback)
	{
		// The fade-in starts first, so it overlaps the door-out animation instead of following it.
		UISupporter.FadeBlackIn(0.2f, null);
		animationToggle.indexValue = 1;
		yield return new WaitForSeconds(waitTimeAnimationOUT);
		if (callback != null)
			callback();
	}
}
