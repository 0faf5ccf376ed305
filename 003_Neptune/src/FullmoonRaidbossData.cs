/*
 * Serializable row pairing a full-moon id with a raid boss id and a lot value.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FullmoonRaidbossData : response_BASE
{
	public int FullmoonRaidbossId;
	public int FullmoonId;
	public int RaidbossId;
	public int Lot;
}
