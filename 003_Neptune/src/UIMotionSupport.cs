/*
 * Runs staggered slide, scale and fade animations for NGUI widgets and GameObjects through
 * RsiTween and iTween, returned as coroutines to a MonoBehaviour. Each list-level coroutine starts
 * one tween per item and passes the item's index, so GetWaitTime delays it by 0.1 s per position.
 * It then waits a time based on the item count before it finishes. The per-object Slide helpers
 * all funnel into four MoveFree methods, which pick the duration, the delay and the target offset.
 * Panel fading shares the panelList field between FadePanel and the tween callback, so that field
 * must be set before the tween starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class UIMotionSupport : MonoBehaviour
{
	public enum WAIT_TYPE
	{
		NORMAL,
		LONG,
		NONE,
		SUPER_LONG,
		FAST,
	};

	public enum SPEED_TYPE
	{
		NORMAL,
		SLOW,
		FAST,
		VERY_FAST,
		NO_TIME,
	};

	public enum DELAY_TYPE
	{
		NONE,
		NORMAL,
		FAST
	}

	/// <summary>
	/// Exposes the 0.25 s default slide duration, used when neither isNoTime nor a positive
	/// slideTime applies.
	/// </summary>
	protected float SlideTime { get { return SLIDE_TIME; } }
	private static readonly float SLIDE_TIME = 0.25f;

	/// <summary>
	/// Horizontal distance in local units for the full-width SlideIn and SlideOut; the distances
	/// below are the offsets for the Y, Soft, SoftLong and Frame variants.
	/// </summary>
	public static readonly float WIDTH_X = 720f; // スライドウィンドウの幅
	public static readonly float WIDTH_Y = 1216f; // スライドウィンドウの幅
	public static readonly float WIDTH_X_SOFT = 50f; // スライドウィンドウの幅
	public static readonly float WIDTH_X_SOFT_LONG = 200f; // スライドウィンドウの幅
	public static readonly float HEIGHT_Y_SOFT = 50f; // スライドウィンドウの縦幅
	public static readonly float HEIGHT_Y_FRAME = 100f; // スライドウィンドウの縦幅

	/// <summary>
	/// Static and writable, so changing it alters the SlideInYLittle distance for every caller.
	/// </summary>
	[SerializeField]
	public static float HEIGHT_LITTLE = 200f; // スライドウィンドウの縦幅

	// -------------------------------------
	// SlideOut target
	// -------------------------------------
	public IEnumerator SlideOut(List<GameObject> goList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < goList.Count; i++)
		{
			this.SlideOut(goList[i], i, toRightPage, isNoTime, slideTime);
		}
		// The wait is 0.1 s per item and does not add the slide duration. With 3 items and the
		// 0.25 s default, the coroutine resumes at 0.3 s, while the last item started at 0.2 s and
		// moves until 0.45 s.
		yield return new WaitForSeconds(GetWaitTime(goList.Count, false));
	}

	public IEnumerator SlideOut(List<UIWidget> widgetList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			this.SlideOut(widgetList[i].gameObject, i, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(widgetList.Count, false));
	}

	public IEnumerator SlideOutXSoft(List<UIWidget> widgetList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			this.SlideOutXSoft(widgetList[i].gameObject, i, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(widgetList.Count, false));
	}

	public IEnumerator SlideOutYSoftFrame(List<UIWidget> widgetList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			this.SlideOutYSoftFrame(widgetList[i].gameObject, i, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(widgetList.Count, false));
	}

	public IEnumerator SlideOutXSoftLong(List<UIWidget> widgetList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			this.SlideOutXSoftLong(widgetList[i].gameObject, i, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(widgetList.Count, false));
	}

	// -------------------------------------
	// SlideIn target
	// -------------------------------------
	public IEnumerator SlideIn(List<GameObject> goList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < goList.Count; i++)
		{
			SlideIn(goList[i], i, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(goList.Count, true));
	}

	public IEnumerator SlideIn(List<UIWidget> widgetList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			this.SlideIn(widgetList[i].gameObject, i, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(widgetList.Count, true));
	}

	public IEnumerator SlideInY(List<UIWidget> widgetList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			this.SlideInY(widgetList[i].gameObject, i, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(widgetList.Count, true));
	}

	public IEnumerator SlideInYSoft(List<UIWidget> widgetList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			// Index 0 is passed for every widget, so all of them start together with no stagger;
			// the final wait still grows by 0.1 s per widget.
			this.SlideInYSoft(widgetList[i].gameObject, 0, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(widgetList.Count, true));
	}

	public IEnumerator SlideInYSoft2(List<UIWidget> widgetList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			this.SlideInYSoft2(widgetList[i].gameObject, 0, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(widgetList.Count, true));
	}

	public IEnumerator SlideInYLittle(List<GameObject> goList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < goList.Count; i++)
		{
			this.SlideInYLittle(goList[i], i, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(goList.Count, true));
	}

	public IEnumerator SlideInXSoft(List<UIWidget> widgetList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			this.SlideInXSoft(widgetList[i].gameObject, i, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(widgetList.Count, true));
	}

	public IEnumerator SlideInXSoftLong(List<UIWidget> widgetList, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			this.SlideInXSoftLong(widgetList[i].gameObject, i, toRightPage, isNoTime, slideTime);
		}
		yield return new WaitForSeconds(GetWaitTime(widgetList.Count, true));
	}

	public IEnumerator ScaleTo(List<UIWidget> widgetList, Vector2 to, float time)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			RsiTween.ScaleTo(widgetList[i].gameObject, to, time);
		}
		// Waits only the tween duration; the tweens themselves run independently of this
		// coroutine.
		yield return new WaitForSeconds(time);
	}

	public IEnumerator ScaleTo(List<UIWidget> widgetList, float scale, float time, iTween.EaseType easeType = iTween.EaseType.easeOutExpo)
	{
		for (int i = 0; i < widgetList.Count; i++)
		{
			RsiTween.ScaleTo(widgetList[i].gameObject, scale, time, easeType);
		}
		yield return new WaitForSeconds(time);
	}

	public static void ScaleTo(GameObject obj, Vector2 toScale, float time)
	{
		// Unlike the list overloads, this calls iTween directly rather than RsiTween.
		iTween.ScaleTo(obj, toScale, time);
	}

	public void SetAlpha(List<UIWidget> widgetList, float alpha)
	{
		this.OnUpdateAlpha(widgetList, alpha);
	}

	/// <summary>
	/// Fades each widget between two alpha values after an optional initial wait. A
	/// UIWidgetAlphaUpdater is added on demand because the value tween reports each step through
	/// that component's UpdateWidgetAlpha. With a time of zero or less no tween runs, and the alpha
	/// jumps to the target after 0.1 s.
	/// </summary>
	public IEnumerator Fade(List<UIWidget> widgetList, float from, float to, float time, float waitTime = 0f
	                        , iTween.EaseType easeType = iTween.EaseType.linear, float delayTime = 0f)
	{
		if(waitTime > 0f) {
			yield return new WaitForSeconds(waitTime);
		}

		if(time <= 0f) {
			// 即フェード
		}
		else {
			if(widgetList != null) {
				foreach(UIWidget _widget in widgetList){
					// Sets the start alpha at once, so the widget does not keep its old alpha
					// during delayTime.
					_widget.alpha = from;
					var _updater = _widget.GetComponent<UIWidgetAlphaUpdater>();
					if(_updater == null) {
						_updater = _widget.gameObject.AddComponent<UIWidgetAlphaUpdater>();
					}
					RsiTween.ValueTo(_widget.gameObject,
					                 _updater.UpdateWidgetAlpha,
					                 from, to, time, easeType, delayTime);
				}
			}

			// Waits for the tween's delay plus its duration; for example, time 0.3 and delayTime
			// 0.2 resume after 0.5 s.
			yield return new WaitForSeconds(time + delayTime);
		}

		// The short extra wait and the loop below set the target alpha explicitly, rather than
		// leaving the final value to the tween's last update.
		yield return new WaitForSeconds(0.1f);
		foreach(UIWidget _widget in widgetList){
			_widget.alpha = to;
		}
	}

	public IEnumerator FadeWithSlide(List<UIWidget> widgetList, float from, float to, float time, float waitTime = 0f
	                                 , iTween.EaseType easeType = iTween.EaseType.linear
	                                 ) {
		// Each widget gets its own Fade coroutine with a delay of 0.1 s per index (0, 0.1, 0.2,
		// ...), matching the slide stagger. The method returns at once, so yielding on it does not
		// wait for the fades.
		for(int i = 0; i < widgetList.Count; i++) {
			var delayTime = GetWaitTime(i, true);
			RsUtil.StartCoroutineSafe(this,
			                Fade(new List<UIWidget>() { widgetList[i] },
			                     from, to, time, waitTime, easeType, delayTime)
			);
		}
		yield break;
	}

	public IEnumerator FadeStairs(List<UIWidget> widgetList, float from, float to, float time, float waitTime = 0f
	                              , iTween.EaseType easeType = iTween.EaseType.linear
	                              ) {
		// Works like FadeWithSlide but with a 0.05 s step, so the fourth widget starts 0.15 s
		// after waitTime; each widget name is logged as a warning.
		for(int i = 0; i < widgetList.Count; i++) {
			LogHelper.LogWarning("FadeStairs  :  " + widgetList[i].name);
			// delayTimeはずらしていく。
			var delayTime = i * 0.05f;

			RsUtil.StartCoroutineSafe(this,
			                Fade(new List<UIWidget>() { widgetList[i] },
			                     from, to, time, waitTime, easeType, delayTime)
			);
		}
		yield break;
	}

	private delegate void UpdateValueTo(float value);
	/// <summary>
	/// Sets a fixed alpha with no tween. A null list is ignored, and destroyed or missing entries
	/// fail Unity's object truth test, so they are logged and skipped.
	/// </summary>
	private void OnUpdateAlpha(List<UIWidget> widgetList, float alpha) {
		if(widgetList == null) { return; }
		foreach(UIWidget _widget in widgetList){
			if(!_widget) {
				LogHelper.Log("UIMotionSupport Widget target not found.");
				continue;
			}
			_widget.alpha = alpha;
		}
	}

	List<UIPanel> panelList = null;
	/// <summary>
	/// The list goes into the panelList field because the tween callback receives only a float. The
	/// start alpha is applied before the tween begins. After time seconds the target alpha is set
	/// directly and the field is cleared, so any later callback finds null and does nothing.
	/// </summary>
	public IEnumerator FadePanel(List<UIPanel> panelList, float from, float to, float time) {
		this.panelList = panelList;
		this.OnUpdateAlphaPanel(from);
		RsiTween.ValueTo(this.gameObject, this.OnUpdateAlphaPanel, from, to, time, iTween.EaseType.linear, 0f);
		yield return new WaitForSeconds(time);
		this.SetAlphaPanel(panelList, to);
		this.panelList = null;
	}

	private void OnUpdateAlphaPanel(float alpha) {
		if(panelList == null) { return; }
		foreach(UIPanel _panel in panelList)
		{
			_panel.alpha = alpha;
		}
	}

	public void SetAlphaPanel(List<UIPanel> panelList, float alpha) {
		foreach(UIPanel _panel in panelList)
		{
			_panel.alpha = alpha;
		}
	}

	/// <summary>
	/// Gives the stagger delay for the item at idx: 0.1 s times idx for both slide-in and
	/// slide-out, so idx 4 gives 0.4 s. The list coroutines also pass their item count here to get
	/// their final wait.
	/// </summary>
	public float GetWaitTime(int idx, bool isSlideIn = false)
	{
		if (isSlideIn)
		{
			return 0.1f * idx;
		}
		else
		{
			return 0.1f * idx;
		}
	}

	protected void SlideOut(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		SlideOutXMoveFree(gameObject, idx, toRightPage, isNoTime, slideTime, UIMotionSupport.WIDTH_X);
	}

	protected void SlideOutXSoft(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		SlideOutXMoveFree(gameObject, idx, toRightPage, isNoTime, slideTime, UIMotionSupport.WIDTH_X_SOFT);
	}

	protected void SlideOutXSoftLong(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		SlideOutXMoveFree(gameObject, idx, toRightPage, isNoTime, slideTime, UIMotionSupport.WIDTH_X_SOFT_LONG);
	}

	/// <summary>
	/// Tweens localPosition.x to x units below its current value when toRightPage is true and above
	/// it otherwise; from 0 with WIDTH_X it ends at -720. isNoTime drops the stagger and uses 0.01
	/// s, but a positive slideTime still overrides the duration.
	/// </summary>
	protected void SlideOutXMoveFree(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime,
	                                 float x, iTween.EaseType easeType = iTween.EaseType.easeInBack)
	{
		float waitTime = isNoTime ? 0f : GetWaitTime(idx);
		float time = isNoTime ? 0.01f : UIMotionSupport.SLIDE_TIME;
		if(slideTime > 0f) {
			time = slideTime;
		}
		float toX = toRightPage ? gameObject.transform.localPosition.x - x : gameObject.transform.localPosition.x + x;
		RsiTween.MoveToX(gameObject, toX, time, waitTime, easeType);
	}

	protected void SlideIn(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		SlideInXMoveFree(gameObject, idx, toRightPage, isNoTime, slideTime, UIMotionSupport.WIDTH_X);
	}

	protected void SlideInXSoft(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		SlideInXMoveFree(gameObject, idx, toRightPage, isNoTime, slideTime, UIMotionSupport.WIDTH_X_SOFT);
	}

	protected void SlideInXSoftLong(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		SlideInXMoveFree(gameObject, idx, toRightPage, isNoTime, slideTime, UIMotionSupport.WIDTH_X_SOFT_LONG);
	}

	/// <summary>
	/// Tweens from an offset back to the current x. With toRightPage the object starts x units to
	/// the right, so from 0 with WIDTH_X it appears at 720 and moves to 0. Timing follows the same
	/// rules as SlideOutXMoveFree.
	/// </summary>
	protected void SlideInXMoveFree(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime,
	                                float x, iTween.EaseType easeType = iTween.EaseType.easeInBack)
	{
		float fromX = toRightPage ? gameObject.transform.localPosition.x + x : gameObject.transform.localPosition.x - x;
		float waitTime = isNoTime ? 0f : GetWaitTime(idx, true);
		float time = isNoTime ? 0.01f : UIMotionSupport.SLIDE_TIME;
		if(slideTime > 0f) {
			time = slideTime;
		}
		RsiTween.MoveFromX(gameObject, fromX, time, waitTime, easeType);
	}

	protected void SlideInY(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		SlideInYMoveFree(gameObject, idx, toRightPage, isNoTime, slideTime, UIMotionSupport.WIDTH_Y);
	}

	protected void SlideInYSoft(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		// Replaces the default easeInBack with easeInOutCirc for this shorter vertical entrance.
		SlideInYMoveFree(gameObject, idx, toRightPage, isNoTime, slideTime, UIMotionSupport.HEIGHT_Y_SOFT, iTween.EaseType.easeInOutCirc);
	}

	protected void SlideInYSoft2(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		SlideInYMoveFree(gameObject, idx, toRightPage, isNoTime, slideTime, UIMotionSupport.HEIGHT_Y_FRAME, iTween.EaseType.easeInOutCirc);
	}

	protected void SlideInYLittle(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		SlideInYMoveFree(gameObject, idx, toRightPage, isNoTime, slideTime, UIMotionSupport.HEIGHT_LITTLE);
	}

	/// <summary>
	/// Vertical counterpart of SlideInXMoveFree; callers pass their toRightPage flag as toUp. When
	/// it is true the object starts y units above its current position, for example 50 above with
	/// HEIGHT_Y_SOFT.
	/// </summary>
	protected void SlideInYMoveFree(GameObject gameObject, int idx, bool toUp, bool isNoTime, float slideTime,
	                                float y, iTween.EaseType easeType = iTween.EaseType.easeInBack)
	{
		float fromY = toUp ? gameObject.transform.localPosition.y + y : gameObject.transform.localPosition.y - y;
		float waitTime = isNoTime ? 0f : GetWaitTime(idx, true);
		float time = isNoTime ? 0.01f : UIMotionSupport.SLIDE_TIME;
		if(slideTime > 0f) {
			time = slideTime;
		}

		RsiTween.MoveFromY(gameObject, fromY, time, waitTime, easeType);
	}
	protected void SlideOutYSoftFrame(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime = 0f)
	{
		SlideOutYMoveFree(gameObject, idx, toRightPage, isNoTime, slideTime, UIMotionSupport.HEIGHT_Y_FRAME);
	}
	/// <summary>
	/// Moves localPosition.y down by y when toRightPage is true and up otherwise, so from 0 with
	/// HEIGHT_Y_FRAME it ends at -100; timing follows the other MoveFree methods.
	/// </summary>
	protected void SlideOutYMoveFree(GameObject gameObject, int idx, bool toRightPage, bool isNoTime, float slideTime,
	                                 float y, iTween.EaseType easeType = iTween.EaseType.easeInBack)
	{
		float waitTime = isNoTime ? 0f : GetWaitTime(idx);
		float time = isNoTime ? 0.01f : UIMotionSupport.SLIDE_TIME;
		if(slideTime > 0f) {
			time = slideTime;
		}
		float toY = toRightPage ? gameObject.transform.localPosition.y - y : gameObject.transform.localPosition.y + y;
		RsiTween.MoveToY(gameObject, toY, time, waitTime, easeType);
	}
}
