/*
 * Animates a progress bar that fills to full once per step from a start count to an end count,
 * resetting to empty after each step, then settles at a final fill rate. BarAnim polls the waiting
 * flag each frame, and OnReachMaxValue clears that flag when each iTween fill completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent(typeof(UIProgressBar))]
public class UIRepeatBar : UIBar
{
	// バーが1週したときに呼ぶコールバック
	public System.Action<int> OnReachMaxValueCallback;

	private bool waiting;

	public UIRepeatBar()
	{
	}

	/// <summary>
	/// Sets the base range and value and shows the derived rate with no animation; call it before
	/// StartBarAnim so that _valueRate starts from the right fill.
	/// </summary>
	public void SetInitialValue(float _min, float _max, float _value) {
		_valueMin = _min;
		_valueMax = _max;
		this._value = _value;

		// VALUEの割合を計算する
		_valueRate = calcCurrentRate();

		uiProgressBar.value = _valueRate;
	}

	public void StartBarAnim(int _startParentVal, int _endParentVal, float _endRate) {
		RsUtil.StartCoroutineSafe(this, BarAnim(_startParentVal, _endParentVal, _endRate));
	}

	/// <summary>
	/// Example: start 2, end 4, end rate 0.3 and current rate 0.5. The bar fills from 0.5 to 1 in
	/// 0.4 s, calls back with 3 and resets, then fills from 0 to 1 in 0.8 s, calls back with 4 and
	/// resets, then tweens from 0 to 0.3 in 0.24 s.
	/// </summary>
	private IEnumerator BarAnim(int _startParentVal, int _endParentVal, float _endRate) {
		LogHelper.Log("BarAnim(" + _startParentVal + ", " + _endParentVal + ", " + _endRate + ") _valueRate = " + _valueRate);

		int _currentParentVal = _startParentVal;
		while(true) {
			if(_currentParentVal >= _endParentVal) {
				break;
			}
			waiting = true;
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", _valueRate,
				"to", 1.0f,
				// 0.8秒ならば丁度(_valueMaxの値が2以下ならば0.2秒以上になってしまう可能性大だが、　そのときはがんばれ)
				"time", 0.8f * ((1.0f-_valueRate)/1.0f),
				"onupdate", "SetProgressBarValue",
				"oncomplete", "OnReachMaxValue"
			));
			while(waiting) {
				yield return null;
			}
			
			++_currentParentVal;

			if(OnReachMaxValueCallback != null) {
				OnReachMaxValueCallback(_currentParentVal);
			}

			// 0.5秒待ち
			yield return new WaitForSeconds(0.5f);

			_valueRate = 0.0f;
			uiProgressBar.value = _valueRate;
		yield return null;
		}

		if(_valueRate < _endRate) {
			iTween.ValueTo(gameObject, iTween.Hash(
				"from", _valueRate,
				"to", _endRate,
				// 0.8秒ならば丁度(_valueMaxの値が2以下ならば0.2秒以上になってしまう可能性大だが、　そのときはがんばれ)
				"time", 0.8f * ((_endRate-_valueRate)/1.0f),
				"onupdate", "SetProgressBarValue"
			));
		}
	}

	private void OnReachMaxValue() {
		LogHelper.Log("OnReachMaxValue");
		waiting = false;
		// Stops every tween on this GameObject, so the finished fill is gone before the bar is
		// reset.
		iTween.Stop(gameObject);
	}

	protected override void OnChangedValue(float _x)
	{
		// nothing
	}
}
