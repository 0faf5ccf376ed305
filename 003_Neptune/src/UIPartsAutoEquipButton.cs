/*
 * Holds a serialized autoPriorityType and Go_Glow object for other code.
 */
using UnityEngine;

public class UIPartsAutoEquipButton : UIParts
{
	[SerializeField]
	public masterDataManager.eAutoPriorityType autoPriorityType;
	[SerializeField]
	public GameObject	Go_Glow;
}
