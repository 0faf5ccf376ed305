/*
 * Shows a story clear reward image for an NPC. Init waits until the image loaded by Boot has been
 * applied, and only then brings the canvas in. OnShown starts the canvas fade-in.
 */
using UnityEngine;
using System.Collections;

public class UIDialogStoryClearRewardInfo : UIDialog
{
	[SerializeField] UITexture texture;
	[SerializeField] UICanvasWidgetBase canvas;
	bool isFinish = false;

	protected override IEnumerator Init ()
	{
		// Waits each frame until the callback of Boot's load sets isFinish, so Init does not
		// finish before Boot's image arrives.
		while (!isFinish) {			
			yield return null;
		}

		canvas.CanvasIn ();
		yield break;
	}

	protected override void OnShown ()
	{
		RsUtil.StartCoroutineSafe (this, canvas.FadeIn (false));
	}

	public void Boot (int npcId)
	{
		RsSingleton<RsAssetManager>.Instance.LoadStoryRewardImage(UIStory.GetAssetSymbol(npcId), x => {
			texture.material = x;
			isFinish = true;
		});
	}
}
