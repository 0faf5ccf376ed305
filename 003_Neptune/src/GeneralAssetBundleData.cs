/*
 * Serializable row mapping a general asset bundle key to a bundle name, with start and end times
 * as strings.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GeneralAssetBundleData : response_BASE
{
	public string GeneralAssetbundleKey;
	public string AssetbundleName;
	public string StartTime;
	public string EndTime;
	public int Version;
}
