/*
 * Serializable row pairing a screen name with its integer screen id.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GuiScreenData : response_BASE
{
	public string screenname;
	public int screenid;
}
