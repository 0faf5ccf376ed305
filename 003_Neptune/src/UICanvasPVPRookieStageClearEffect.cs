/*
 * Runs a stage-clear effect on a canvas. CanvasIn disables the button tween, clears IsFinishAnim
 * and makes the main panel nearly transparent. InitAnim then shows the panel, loads and attaches a
 * particle prefab, and after three seconds turns the buttons back on and sets IsFinishAnim.
 * Callers can poll IsFinishAnim to know when the effect is done.
 */
using System.Collections;
using UnityEngine;

public class UICanvasPVPRookieStageClearEffect : UICanvasWidgetBase
{
	/// <summary>演出用のパネル </summary>
	[SerializeField] private UIWidget Widget_Main;
	[SerializeField] private BoxCollider boxCollider;
	[SerializeField] private UIButtonTween buttonTween;

	private ParticleActivation particle;

	[HideInInspector]
	public bool IsFinishAnim;

	public void InitWidget()
	{
		Widget_Main.alpha = 0.01f;
	}

	public override void CanvasIn()
	{
		base.CanvasIn();
		UISupporter.SetEnableButtonTween(buttonTween, false);
		IsFinishAnim = false;
		InitWidget();
	}

	public IEnumerator InitAnim()
	{
		// ウィジェット描画まで待機
		yield return null;
		yield return null;

		Widget_Main.alpha = 1f;

		yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/UI/Effect_PVPRookieStageClear", x =>
		{
			GameObject obj = Instantiate(x) as GameObject;
			obj.name = "ptcl_StageClear";
			// The load callback can fire after this component has been destroyed. Unity's null
			// comparison catches that case, and the spawned object is then left unparented.
			if(this != null)
			{
				obj.transform.SetParent(transform, false);
				particle = obj.GetComponent<ParticleActivation>();
				obj.SetActive(true);
			}
		});

		// Stops before the wait and the button re-enable if the component was destroyed during the
		// asset load.
		if(this == null)
			yield break;

		yield return new WaitForSeconds(3.0f);
		
		UISupporter.SetEnableButtonTween(buttonTween, true);
		IsFinishAnim = true;
	}
}
