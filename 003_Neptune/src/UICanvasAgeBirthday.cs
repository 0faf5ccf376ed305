/*
 * Birthday entry panel: both inputs use a number pad, the OK toggle is on only when the year and
 * month text are both non-empty, and the getters parse the inputs into integers for the dialog.
 */
using UnityEngine;

public class UICanvasAgeBirthday : UICanvasWidgetBase {
	[SerializeField] private UIInput				labelInputYear;
	[SerializeField] private UIInput				labelInputMonth;
	[SerializeField] private UICompositeToggle		toggleOk;

	public override void CanvasIn() {
		base.CanvasIn();
		labelInputYear.keyboardType	= UIInput.KeyboardType.NumberPad;
		labelInputMonth.keyboardType	= UIInput.KeyboardType.NumberPad;
		OnSubmitBirthday();
	}

	private void OnSubmitBirthday() {
		bool hasYear  = (labelInputYear.text  != null && labelInputYear.text  != string.Empty);
		bool hasMonth = (labelInputMonth.text != null && labelInputMonth.text != string.Empty);

		toggleOk.booleanValue = hasYear && hasMonth;
	}

	public int GetYear() {
		// int.Parse throws FormatException if the value is empty or not numeric.
		return int.Parse(labelInputYear.value);
	}

	public int GetMonth() {
		return int.Parse(labelInputMonth.value);
	}

	public string GetString() {
		return GetYear() + "年" + GetMonth() + "月"; 
	}
}
