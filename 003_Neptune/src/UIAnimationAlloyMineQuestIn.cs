/*
 * Coroutines that play the alloy-mine quest intro and outro. Each switches a composite toggle,
 * waits a set time, fades, and then calls an optional callback. Callers must run them with
 * StartCoroutine.
 */
using System.Collections;
using UnityEngine;

public class UIAnimationAlloyMineQuestIn : MonoBehaviour
{
	#region Serialize variables

	[SerializeField]
	private UICompositeToggle animationToggle;
	[SerializeField]
	private float waitTimeAnimationIN = 6.15f;
	[SerializeField]
	private float waitTimeAnimationOUT  = 1.3f;
	#endregion

	#region Public methods

	public IEnumerator PlayAnimationIN(System.Action callback)
	{
		animationToggle.indexValue = 0;

		// WaitForSeconds uses scaled time, so changing Time.timeScale changes the length of the
		// 6.15-second default wait.
		yield return new WaitForSeconds(waitTimeAnimationIN);

		UISupporter.FadeBlackOut(0f, null);

		if (callback != null)
		{
			callback();
		}
	}

	public IEnumerator PlayAnimationOUT(System.Action callback)
	{
		// The 0.2-second fade starts before the toggle changes, and the callback runs after
		// waitTimeAnimationOUT.
		UISupporter.FadeBlackIn(0.2f, null);
		animationToggle.indexValue = 1;

		yield return new WaitForSeconds(waitTimeAnimationOUT);

		if (callback != null)
		{
			callback();
		}	
	}
	#endregion
}
