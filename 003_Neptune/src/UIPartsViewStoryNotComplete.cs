/*
 * Fills an unfinished-story panel with its titles and a progress value given as a whole
 * percentage. The optional label shows the number as is, and the bar gets it scaled to a fraction.
 */
using UnityEngine;

public class UIPartsViewStoryNotComplete : MonoBehaviour {

	#region SerializeField
	[SerializeField]
	private UILabel mainTitleLabel;
	[SerializeField]
	private UILabel subTitleLabel;
	[SerializeField]
	private UILabel downloadPercentLabel;
	[SerializeField]
	private UIProgressBar progressBar;
	#endregion

	public void Setup(string mainTitleText,string subTitleText,int downloadPercent) {
		mainTitleLabel.text = mainTitleText;
		subTitleLabel.text = subTitleText;
		if(downloadPercentLabel) {
			downloadPercentLabel.text = downloadPercent.ToString();
		}
		// A value of 45 becomes 0.45, and values outside 0–100 are passed through without
		// clamping.
		progressBar.value = ((float)downloadPercent)/100f;
	}
}
