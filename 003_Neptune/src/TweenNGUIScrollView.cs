/*
 * Extends TweenPosition so that a scroll view's panel clip offset follows the tween. While the
 * base class moves the transform, OnUpdate sets the clip offset to the negated interpolated
 * position. BeginAdd tweens by a delta and BeginSet tweens to an absolute position.
 */
using UnityEngine;

public class TweenNGUIScrollView : TweenPosition
{
	protected UIScrollView scrollView;
	protected UIPanel uiPanel;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		base.OnUpdate(factor, isFinished);
		// With from (0,0,0), to (0,100,0) and factor 0.5, v is (0,50,0), which makes the clip
		// offset (0,-50).
		Vector3 v = from * (1f - factor) + to * factor;
		// The panel is null when the scroll object has no UIPanel, and then only the position
		// moves.
		if (uiPanel) {
			uiPanel.clipOffset = -v;
		}
	}

	/// <summary>
	/// Tween this 
	/// </summary>
	static public TweenNGUIScrollView BeginAdd (UIScrollView _scroll, float _duration, Vector3 _addPos)
	{
		TweenNGUIScrollView _tween = UITweener.Begin<TweenNGUIScrollView>(_scroll.gameObject, _duration);
		// Starting from the current value makes the tween begin where the panel already sits.
		_tween.from = _tween.value;
		_tween.to = _tween.from + _addPos;
		_tween.scrollView = _scroll;
		_tween.uiPanel = _scroll.GetComponent<UIPanel>();
		return _tween;
	}

	/// <summary>
	/// Tween this 
	/// </summary>
	static public TweenPosition BeginSet(UIScrollView _scroll, float _duration, Vector3 _pos)
	{
		TweenNGUIScrollView _tween = UITweener.Begin<TweenNGUIScrollView>(_scroll.gameObject, _duration);
		_tween.from = _tween.value;
		_tween.to = _pos;
		_tween.scrollView = _scroll;
		_tween.uiPanel = _scroll.GetComponent<UIPanel>();
		return _tween;
	}
}
