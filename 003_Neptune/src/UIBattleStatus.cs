/*
 * On Awake, puts three bars on a 0–100 scale, with experience and progress empty and AP full.
 */
using UnityEngine;

public class UIBattleStatus : MonoBehaviour
{
	[SerializeField]
	public UIBar barExp;

	[SerializeField]
	public UIBar barAP;

	[SerializeField]
	public UIBar barProgress;

	private void Awake()
	{
		barExp.ValueMax = 100f;
		barExp.Value = 0f;

		barAP.ValueMax = 100f;
		barAP.Value = 100f;

		barProgress.ValueMax = 100f;
		barProgress.Value = 0f;
	}
}
