/*
 * Keeps a value together with its rate within ValueMin to ValueMax. Setting Value, ValueMin or
 * ValueMax recomputes the rate. With isFix01 set, the value is clamped to the range and the rate
 * to 0–1.
 */
using UnityEngine;

//! ValueMin～ValueMaxの値を0～1の割合にマッピングして扱う
public class UtilRate : MonoBehaviour
{
	[SerializeField]
	protected float _value;
	[SerializeField]
	protected float _valueMax = 1.0f;
	[SerializeField]
	protected float _valueMin = 0.0f;
	[SerializeField]
	protected float _valueRate;
	[SerializeField]
	private bool isFix01;

	public float Value {
		set {
			_value = value;

			if (isFix01)
			{
				_value = Mathf.Clamp(_value, ValueMin, ValueMax);
			}
			// Example: min 0, max 10, value 5 gives rate 0.5. Value 15 with isFix01 is clamped to
			// 10, giving rate 1.
			ValueRate = calcCurrentRate();
		}
		get {
			return _value;
		}
	}
	public float ValueMax {
		set {
			// The max is floored at 0.0001 and the min at 0.
			_valueMax = Mathf.Max(value, 0.0001f);
			ValueRate = calcCurrentRate();
		}
		get {
			return _valueMax;
		}
	}
	public float ValueMin {
		set {
			_valueMin = Mathf.Max(value, 0.0f);
			ValueRate = calcCurrentRate();
		}
		get {
			return _valueMin;
		}
	}
	public float ValueRate {
		set {
			float xx = value;
			if (isFix01)
			{
				xx = Mathf.Clamp01(xx);
			}
			// OnChangedValue runs only when the rate actually changes. Overrides must still store
			// _valueRate, because the base version is the only place it is written.
			if (_valueRate != xx)
			{
				OnChangedValue(xx);
			}
		}
		get {
			return _valueRate;
		}
	}

	protected virtual void OnChangedValue(float _x) {
		_valueRate = _x;
	}

	protected float calcCurrentRate()
	{
		return (_value - _valueMin) / (_valueMax - _valueMin);
	}
	/// <summary>
	/// Derives the value from the stored rate, so it follows direct ValueRate writes that leave
	/// _value unchanged. Example: min 2, max 6, rate 0.25 gives 3.
	/// </summary>
	protected float getCurrentValue()
	{
		return (_valueMax - _valueMin) * ValueRate + _valueMin;
	}

}
