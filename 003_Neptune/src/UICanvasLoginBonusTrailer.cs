/*
 * Plays the trailer shown after a pickup reward. Boot stores the dialog and the reward and hides
 * the generic animation, and it must run before FadeIn, which needs rootObj. For a JOB reward,
 * FadeIn loads a bundle named from the value padded to three digits (7 becomes job007) and waits
 * for its end callback. If the bundle is missing or has no AnimatorBaseControl, it waits
 * JOB_TRAILER_TIME instead. Other rewards show their texture and name for
 * JOB_EXCEPTING_TRAILER_TIME, and every path ends with rootObj.OnClick_FinishTrailer.
 */
using System.Collections;
using UnityEngine;

public class UICanvasLoginBonusTrailer : UICanvasWidgetBase
{
	[SerializeField]
	Transform trailerParent;

	[SerializeField]
	GameObject UIAnimationObject;

	[SerializeField]
	UITexture textureOther;

	[SerializeField]
	TMPro.TextMeshPro labelOther;

	[SerializeField]
	BoxCollider Collider_Next;

	UIDialogLoginBonus rootObj;
	masterDataManager.eAssetCategory assetCategoryId;
	int assetValue;
	int assetNum;
	public void Boot(UIDialogLoginBonus rootObj, masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum)
	{
		UIAnimationObject.SetActive(false);
		this.assetCategoryId = assetCategoryId;
		this.assetValue = assetValue;
		this.assetNum = assetNum;
		this.rootObj = rootObj;
	}

	public override IEnumerator FadeIn(bool toRight = false)
	{
		gameObject.SetActive(true);
		yield return RsUtil.StartCoroutineSafe(this, base.FadeIn(toRight));

		var waitTime = 0f;
		if (assetCategoryId == masterDataManager.eAssetCategory.JOB)
		{
			var bundleName = "UIAnimationParts_LoginBonus_Trailer_job" + string.Format("{0:D3}", assetValue);
			var isDone = false;
			var isControl = false;
			yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>(bundleName, (datBundle) =>
			{
				if (datBundle != null)
				{
					var go = Instantiate(datBundle) as GameObject;
					RsUtil.Attach(go, trailerParent);
					var aniControl = go.GetComponentInChildren<AnimatorBaseControl>();
					if (aniControl != null)
					{
						isControl = true;
						aniControl.endCallback = () => { isDone = true; };
					}
				}
			});

			// isControl is read after the load coroutine finishes, so it reflects whether the load
			// callback found an AnimatorBaseControl.
			if (isControl)
			{
				while (!isDone)
				{
					yield return null;
				}

				rootObj.OnClick_FinishTrailer();
			}
			else
			{
				waitTime = rootObj.JOB_TRAILER_TIME;
				// Timed waits run under auto-play, which is ended before the finish call.
				RsSingleton<UISupporter>.Instance.StartAutoPlay();
				yield return new WaitForSeconds(waitTime);
				RsSingleton<UISupporter>.Instance.FinishAutoPlay();
				rootObj.OnClick_FinishTrailer();
			}
		}
		else
		{
			yield return RsSingleton<RsAssetManager>.Instance.LoadLoginBonusPickupItem(assetCategoryId, assetValue, assetNum, (material) =>
			 {
				 textureOther.material = material;
			 });
			labelOther.text = AssetSupport.GetAssetNameAndNum(assetCategoryId, assetValue, assetNum);
			UIAnimationObject.SetActive(true);

			waitTime = rootObj.JOB_EXCEPTING_TRAILER_TIME;
			RsSingleton<UISupporter>.Instance.StartAutoPlay();
			yield return new WaitForSeconds(waitTime);
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
			rootObj.OnClick_FinishTrailer();
		}
	}

	void OnClick_FinishTrailer()
	{
		if (rootObj)
		{
			rootObj.OnClick_FinishTrailer();
		}
	}
}
