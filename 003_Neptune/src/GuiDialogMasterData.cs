/*
 * Unity asset holding the serialized list of GuiDialogData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GuiDialogMasterData : ScriptableObject {
	[SerializeField]
	public List<GuiDialogData> list = new List<GuiDialogData>();
}
