/*
 * Computes a virtual screen size that matches the device aspect ratio, starting from the UIRoot's
 * manual size. It adjusts each dimension the root does not fit, and exposes the difference from
 * the manual size as spare space.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIVartualScreen : RsSingleton<UIVartualScreen> {

	private UIRoot uiRoot_ = null;
	public UIRoot uiRoot {
		get{
			if(!uiRoot_) { uiRoot_ = GetComponent<UIRoot>(); }
			return uiRoot_;
		}
	}


	[SerializeField]
	private int virtualWidth = 1280;

	[SerializeField]
	private int virtualHeight = 720;

	static public float verticalSpace {
		get {
			return RsSingleton<UIVartualScreen>.Instance.uiRoot.manualHeight
				- RsSingleton<UIVartualScreen>.Instance.virtualHeight;
		}
	}

	static public float horizontalSpace {
		get {
			return RsSingleton<UIVartualScreen>.Instance.uiRoot.manualWidth 
				- RsSingleton<UIVartualScreen>.Instance.virtualWidth;
		}
	}

	void Awake() {
		// 解像度が大きなかなさに合わせる。
		ReScale();
	}

	private void ReScale() {
		// With Flexible scaling or no UIRoot, the serialized virtual size is kept.
		if(!uiRoot || uiRoot.scalingStyle == UIRoot.Scaling.Flexible) { 
			return;
		}

		// 基準がわりに解像度とする
		virtualHeight = uiRoot.manualHeight;
		virtualWidth = uiRoot.manualWidth;

		// 端末の解像度比を求める。
		// 667 = 1136 * 720 / 1280
		float scale = (float)(Screen.height * virtualWidth) //1136 * 1280
			/ (float)(Screen.width * virtualHeight); // 720 * 720

		// 高さに合わせるときは、幅を調整します。
		if(!uiRoot.fitHeight) {
			virtualHeight = Mathf.CeilToInt(virtualHeight * scale);
		}

		// 幅に合わせるときは、高さを調整します。
		if(!uiRoot.fitWidth) {
			virtualWidth = Mathf.CeilToInt(virtualWidth / scale);
		}
	}
}
