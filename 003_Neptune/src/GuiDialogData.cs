/*
 * Serializable row pairing a dialog name with its integer dialog id.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GuiDialogData : response_BASE
{
	public string dialogname;
	public int dialogid;
}
