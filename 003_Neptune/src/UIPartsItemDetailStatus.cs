/*
 * A detail card for one asset, shown either in gacha results or normally. BootAsGacha disables the
 * button and then either plays the in animation through BootIn or, in simple mode, re-enables the
 * button after one second. BootAsNormal enables it at once. The back button disables the button
 * and runs callBackAnimation. That method invokes the stored callback and then sets button_called,
 * which blocks later calls. When the gacha ran once and the caller passed _isPresentBox, it first
 * shows a present box alert.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIPartsItemDetailStatus : MonoBehaviour
{
	
		[SerializeField]
		UIViewAssetSummary summary;
		[SerializeField]
		GameObject _AnimControllerIn;
		[SerializeField]
		GameObject _AnimControllerOut;
		[SerializeField]
		GameObject newIconGacha;
		[SerializeField]
		GameObject touchObject;
		[SerializeField]
		UIButtonTween button;
		[SerializeField]
		private UIPartsGachaPresentBoxAlert PartsPresentBoxAlert;

		bool isPresentBox = false;


		public void BootAsGacha (Action _Callback, masterDataManager.eAssetCategory assetCategoryId, int assetValue, bool isSimpleMode = false, bool _isPresentBox = false)
		{
				isPresentBox = _isPresentBox;
				UISupporter.SetEnableButtonTween (button, false);
				touchObject.SetActive (true);
				summary.AssetCategoryId = (int)assetCategoryId;
				summary.AssetValue = assetValue;
				Callback = _Callback;
				// The new-icon marker follows the shared AnimationGachaData flag, not the asset
				// being shown.
				if (masterDataManager.AnimationGachaData.useNewIcon) {
						newIconGacha.SetActive (true);
				} else {
						newIconGacha.SetActive (false);
				}
				
				// Simple mode skips the in animation, and TouchTimer re-enables the button after
				// one second.
				if (!isSimpleMode) {
						BootIn ();
				} else {
						RsUtil.StartCoroutineSafe (this, TouchTimer (1f));
				}
		}

		IEnumerator TouchTimer (float _time = 0f)
		{
				yield return new WaitForSeconds (_time);
				UISupporter.SetEnableButtonTween (button, true);
		}

		public void BootAsNormal (Action _Callback, masterDataManager.eAssetCategory assetCategoryId, int assetValue)
		{
				touchObject.SetActive (false);
				UISupporter.SetEnableButtonTween (button, true);
				summary.AssetCategoryId = (int)assetCategoryId;
				summary.AssetValue = assetValue;
				Callback = _Callback;
				if (masterDataManager.AnimationGachaData.useNewIcon) {
						newIconGacha.SetActive (true);
				} else {
						newIconGacha.SetActive (false);
				}
		}

		/// <summary>
		/// Waits for the controller's CallBackTime so that the button becomes tappable only once
		/// the in animation has run.
		/// </summary>
		IEnumerator ControllAnimFinish (float callbackTime)
		{
				yield return new WaitForSeconds (callbackTime);
				UISupporter.SetEnableButtonTween (button, true);
		}

		/// <summary>
		/// UIPartsItemDetailStatusのTween追跡関数
		/// </summary>
		public void BootIn ()
		{
				AnimationTransformController controller = _AnimControllerIn.GetComponent<AnimationTransformController> ();
				controller.AnimationSequence ();
				UISupporter.SetEnableButtonTween (button, false);
				RsUtil.StartCoroutineSafe (this, ControllAnimFinish (controller.CallBackTime));

				//デフォは切っておく
				if (masterDataManager.AnimationGachaData.Times == 1) {
						touchObject.SetActive (true);
				} else {
						touchObject.SetActive (false);
				}
		}

		/// <summary>
		/// The out animation is started but not awaited, so Callback runs immediately.
		/// </summary>
		public void BootOut (Action Callback)
		{
				AnimationTransformController controller = _AnimControllerOut.GetComponent<AnimationTransformController> ();
				controller.AnimationSequence ();
				Callback ();
		}

		void OnClick_BackButton ()
		{
				UISupporter.SetEnableButtonTween (button, false);
				callBackAnimation ();
		}
	

		Action callback;

		/// <summary>
		/// Write-only, and both Boot methods overwrite it. button_called is never reset here, so a
		/// new callback set later will not run once one has fired.
		/// </summary>
		public Action Callback {
				set {
						callback = value;
				}
		}

		bool button_called = false;

		void callBackAnimation ()
		{
				LogHelper.Log ("GachaPresentBox : UIPartsItemDetailStatus : callBackAnimation");
				if (!button_called && callback != null) {
						LogHelper.Log ("GachaPresentBox : UIPartsItemDetailStatus : callBackAnimation : " + button_called);
						// The alert path applies only to a single-pull gacha that was started with
						// _isPresentBox.
						if (masterDataManager.AnimationGachaData.Times == 1 && isPresentBox) {
								LogHelper.Log ("GachaPresentBox : UIPartsItemDetailStatus : callBackAnimation");
								touchObject.SetActive (false);

								string message = string.Empty;
								// The message stays empty if the key is not in master data.
								SimpleMessageData _data2 = masterDataManager.Instance.GetSimpleMessageForKey ("GACHA_LIMIT_EXCEEDED_ITEM");
								if (_data2 != null) {
										message = _data2.Message;
								}
	
								PartsPresentBoxAlert.gameObject.SetActive (true);
								// Both the callback and button_called are deferred until the
								// alert's own completion callback runs.
								PartsPresentBoxAlert.Boot (message, () => {
										callback ();
										button_called = true;
								});

						} else {
								callback ();
								button_called = true;
						}
			
				}
		}
}
