/*
 * Shows an in-progress mission: Boot writes the name and percentage into labels and fills the
 * progress bar.
 */
using UnityEngine;

public class UIPartsMissionItemNow : MonoBehaviour
{
	/// <summary>ミッション名.</summary>
	[SerializeField]
	private UILabel missionLabel;
	/// <summary>パーセンテージのラベル.</summary>
	[SerializeField]
	private UILabel parcentLabel;
	/// <summary>プログレスバー.</summary>
	[SerializeField]
	private UIProgressBar progressBar;

	/// <summary>
	/// 構築.
	/// </summary>
	public void Boot(string missionName, int parcent)
	{
		this.missionLabel.text = missionName;
		this.parcentLabel.text = parcent.ToString();
		// Divides by a float, so 45 gives 0.45 rather than integer 0.
		this.progressBar.value = parcent / 100.0f;
	}
}
