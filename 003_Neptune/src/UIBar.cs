/*
 * Shows a rate from its base class on a sibling UIProgressBar, plus optional labels for the value,
 * minimum, maximum and percentage. While playing, a rate change animates from the old rate to the
 * new one over 0.25 seconds and calls SetProgressBarValue on every step. In the editor, OnValidate
 * writes the current values directly with no tween.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(UIProgressBar))]
public class UIBar : UtilRate
{
	
	private UIProgressBar _uiProgressBar;
	protected UIProgressBar uiProgressBar {
		get {
			if(_uiProgressBar == null) {
				_uiProgressBar = GetComponent<UIProgressBar>();
			}
			return _uiProgressBar;
		}
	}

	[SerializeField]
	private UILabel valueLabel;

	[SerializeField]
	private UILabel valueMinLabel;

	[SerializeField]
	private UILabel valueMaxLabel;

	[SerializeField]
	private UILabel valueRateLabel;
	
	protected override void OnChangedValue(float _x) {
		if(Application.isPlaying) {
			// Drops any unfinished tween; the new one then starts from the last target rate stored
			// in _valueRate, not from where the bar had got to.
			iTween.Stop(gameObject);
			SetProgressBarValue(_valueRate);
			iTween.ValueTo(gameObject, iTween.Hash("from", _valueRate, "to", _x, "time", 0.25f, "onupdate", "SetProgressBarValue"));
		}
		_valueRate = _x;
	}

	protected void SetProgressBarValue(float _x) {
		uiProgressBar.value = _x;
		if(valueLabel != null) {
			// With ValueMin 10, ValueMax 100 and rate 0.5 this shows 55, as getCurrentValue maps it.
			valueLabel.text = Mathf.RoundToInt((ValueMax - ValueMin) * _x + ValueMin).ToString();
		}
		if(valueMinLabel != null) {
			valueMinLabel.text = ((int)ValueMin).ToString();
		}
		if(valueMaxLabel != null) {
			valueMaxLabel.text = ((int)ValueMax).ToString();
		}
		if(valueRateLabel != null) {
			// P0 gives a whole percent, so 0.456 shows as 46 percent in the current culture's
			// format.
			valueRateLabel.text = _x.ToString("P0");
		}
	}

	void OnValidate () {
		uiProgressBar.value = ValueRate;
		if(valueLabel != null) {
			valueLabel.text = Mathf.RoundToInt(Value).ToString();
		}
		if(valueMinLabel != null) {
			valueMinLabel.text = ((int)ValueMin).ToString();
		}
		if(valueMaxLabel != null) {
			valueMaxLabel.text = ((int)ValueMax).ToString();
		}
		if(valueRateLabel != null) {
			valueRateLabel.text = ValueRate.ToString("P0");
		}
	}
}
