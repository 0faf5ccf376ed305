/*
 * Serializable step settings for a gacha theme. IsBatch reports whether BatchAbPath holds anything
 * other than "0".
 */
using System;
using UnityEngine;

[System.Serializable]
public class GachaLocalStepData : response_BASE
{
    public enum MultiButtonType
    {
        Red_Blue = 0,
        Red_Only = 1,
    }
    public int GachaStepId;
	public int GachaThemeId;
	public int StepNum;
	public int StepFrom;
	public int StepTo;
    /// <summary>
    /// Holds a MultiButtonType value as an int: 0 is Red_Blue and 1 is Red_Only.
    /// </summary>
    public int multiButtonType;
	public string DialogText;
	public string BatchAbPath;
	public int DisplayData1;
	public int DisplayData2;
	public int DisplayData3;

	/// <summary>
	/// Throws NullReferenceException when BatchAbPath is null.
	/// </summary>
	public bool IsBatch() {
		return BatchAbPath.Equals("0") ? false : true;
	}
}
