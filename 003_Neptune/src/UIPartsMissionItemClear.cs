/*
 * Shows a cleared mission's name: Boot writes the given name into the serialized label.
 */
using UnityEngine;

public class UIPartsMissionItemClear : MonoBehaviour
{
	/// <summary>ミッション名.</summary>
	[SerializeField]
	private UILabel missionLabel;

	/// <summary>
	/// 構築.
	/// </summary>
	public void Boot(string missionName)
	{
		this.missionLabel.text = missionName;
	}
}
