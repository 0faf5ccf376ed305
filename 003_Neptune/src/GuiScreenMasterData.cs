/*
 * Unity asset holding the serialized list of GuiScreenData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GuiScreenMasterData : ScriptableObject {
	[SerializeField]
	public List<GuiScreenData> list = new List<GuiScreenData>();
}
