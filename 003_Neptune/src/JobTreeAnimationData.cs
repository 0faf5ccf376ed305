/*
 * Holds inspector-editable data for a job tree animation. It keeps upper, lower and current rows
 * of job IDs and avatar IDs, a current job name, one display state per upper and lower entry, and
 * a single state for the current job. The three properties read and write the same public fields
 * without any checks.
 */
using System;
using UnityEngine;

[System.Serializable]
public class JobTreeAnimationData
{
    public enum JobStateType
    {
        Hyde,
        NotOpen,
        Open,
        Master,
    }

    public int UpperJobAvatarNum = 3;

    public int LowerJobAvatarNum = 3;

    public int[] UpperJobIDs;
    public int[] LowerJobIDs;
    public int[] CurrentJobIDs;

    public int[] UpperAvatarIDs;
    public int[] LowerAvatarIDs;
    public int[] CurrentAvatarIDs;

    public string CurrentJobNameText = "ファイター";

    public JobStateType[] upperRankStates;
    public JobStateType[] lowerRankStates;
    public JobStateType currentRankState;

    /// <summary>
    /// The getter returns the stored array itself, so edits made through it also change
    /// upperRankStates.
    /// </summary>
    public JobStateType[] UpperRankStates
    {
        get { return this.upperRankStates; }
        set { this.upperRankStates = value; }
    }

    public JobStateType[] LowerRankStates
    {
        get { return this.lowerRankStates; }
        set { this.lowerRankStates = value; }
    }

    public JobStateType CurrentRankState
    {
        get { return currentRankState; }
        set { currentRankState = value; }
    }
}
