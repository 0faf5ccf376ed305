/*
 * Loading indicator whose static ShowDialog and HideDialog just activate or deactivate the dialog
 * and its animation object. SetIgnoreShow and SetIgnoreHide set per-instance flags that make those
 * calls do nothing. While the object is active, Update steps the dot toggle through 0 to 3 every
 * TimeDot seconds. It also clears isIgnoreShow when no tutorial is running, and when one is
 * running it hides itself.
 */
using UnityEngine;


// ローディングダイアログ
public class UIDialogLoadingConnect : UIDialog
{
	[SerializeField]
	UIPanel panel;
	public UIPanel Panel
	{get{return panel;}}
	[SerializeField]
	UICompositeToggle Dots;
	[SerializeField]
	GameObject Anim;
	[SerializeField]
	float TimeDot = 1;
	private float timer;
	[SerializeField]
	UITexture Bg;

	private float TimeWaitAnimView;
	public static void SetIgnoreHide(bool isIgnoreHide){
		UIDialogLoadingConnect dialog = GetDialog ();
		if (dialog) {
			dialog.isIgnoreHide = isIgnoreHide;
		}
	}
	public static void SetForceHide(){
		SetIgnoreHide (false);
		// The ignore flag is cleared first, otherwise HideDialog would return without hiding.
		HideDialog (true, false);
	}
	private bool bForce;
	private bool isIgnoreHide;
	private bool isIgnoreShow;
	public static void SetIgnoreShow(bool isIgnoreShow){
		UIDialogLoadingConnect dialog = GetDialog ();
		if (dialog) {
			dialog.isIgnoreShow = isIgnoreShow;
			// The ignore-show flag only sticks while TutorialManager reports a tutorial; otherwise
			// it is reset at once.
			if(dialog.isIgnoreShow == true && false == RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				// instance=false の場合はチュートリアル明示処理用フラグがオンになったままになっているので強制的にオフ
				dialog.isIgnoreShow = false;
			}
		}
	}
	private static UIDialogLoadingConnect GetDialog(bool _anim = true)
	{
		var dialog = RsGUIManager.GetDialogWithTag<UIDialogLoadingConnect>("UIDialogLoadingConnect", _anim , null ,UIScreen.Tag.Barrier);
		if(dialog != null){
			// The depth is reapplied on every lookup, so every Show, Hide or flag change puts the
			// panel back on top.
			dialog.gameObject.GetComponent<UIPanel>().depth = 99999;	// シェーダ考慮で多めに重ねる
			return dialog;
		}
		return null;
	}

	// 表示
	public static void ShowDialog(bool _anim = true, float _waitTime = 0.0f,float _bgAlpha = 1.0f/255.0f, bool _force=false)
	{
		var dialog = GetDialog();
		if (dialog && !dialog.isIgnoreShow) {
			dialog.gameObject.SetActive(true);
			dialog.Anim.SetActive (true);
			// Full alpha is restored each time in case the panel was faded elsewhere.
			dialog.Panel.alpha = 1;
		}
	}

	// 非表示
	public static void HideDialog(bool _anim = true, bool _force = false)
	{
		var dialog = GetDialog();
		if (dialog && !dialog.isIgnoreHide) {
			dialog.gameObject.SetActive(false);
			dialog.Anim.SetActive (false);
		}
	}

	private bool isFirst = true;
	private void Update()
	{
		// Catches a dialog that was activated while showing was suppressed: inside a tutorial it
		// hides itself, and outside one it drops the flag and stays visible.
		if (this.isIgnoreShow && this.gameObject.activeInHierarchy) {
			if(false == RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				// instance=falseの場合はチュートリアル明示処理用フラグがオンになったままになっているので強制的にオフ
				this.isIgnoreShow = false;
			}
			else
			{
				this.gameObject.SetActive (false);
			}
		}
		timer += Time.deltaTime;
		// With TimeDot 1, countValue goes 0,1,2,3,0,... once per second. The timer resets to 0 and
		// does not carry over any excess.
		if (timer >= TimeDot) {
			timer = 0;
			if (Dots.countValue >= 3) {
				Dots.countValue = 0;
			} else {
				Dots.countValue += 1;
			}
		}
	}

}
