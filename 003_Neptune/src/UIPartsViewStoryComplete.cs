/*
 * Writes the title, subtitle and description of a completed-story panel. The description label is
 * optional and is skipped when it is not assigned.
 */
using UnityEngine;

public class UIPartsViewStoryComplete : MonoBehaviour {

	#region SerializeField
	[SerializeField]
	private UILabel mainTitleLabel;
	[SerializeField]
	private UILabel subTitleLabel;
	[SerializeField]
	private UILabel descriptionLabel;
	#endregion

	public void Setup(string mainTitleText,string subTitleText,string descriptionText) {
		mainTitleLabel.text = mainTitleText;
		subTitleLabel.text = subTitleText;
		if(descriptionLabel) {
			descriptionLabel.text = descriptionText;
		}
	}
}
