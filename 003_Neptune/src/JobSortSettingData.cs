/*
 * Stores a serializable job-list view setting made of four star-count flags, four type flags, a
 * sort type, and an init marker for each group. Clear turns every flag on and selects
 * JobSortType.TypeInit, and the two Sqeez checks repair a group whose flags are all off.
 */
using System;

[Serializable]
public class JobSortSettingData
{
    public bool IsSave;

    //星数フィルタ
    public bool IsStarInit;
    public bool starNone;
    public bool starOne;
    public bool starTwo;
    public bool starThree;

    //タイプフィルタ
    public bool IsTypeInit;
    public bool typeFighter;
    public bool typeMachine;
    public bool typeSpeed;
    public bool typeMagic;

    //並び順設定
    public bool IsSortInit;
    public JobSortType sortType;

    public JobSortSettingData()
    {
    }

    public void Clear()
    {
        IsStarInit = true;
        starNone = true;
        starOne = true;
        starTwo = true;
        starThree = true;
        IsTypeInit = true;
        typeFighter = true;
        typeMachine = true;
        typeSpeed = true;
        typeMagic = true;
        IsSortInit = true;
        sortType = JobSortType.TypeInit;
    }

    /// <summary>
    /// Returns false only when all four star flags are off, after switching the whole group back on
    /// and setting IsStarInit. Any other mix, including all four on, returns true and changes
    /// nothing.
    /// </summary>
    public bool IsStarSqeez()
    {
        if (!(this.starNone || this.starOne || this.starTwo || this.starThree))
        {
            this.IsStarInit = true;
            this.starNone = true;
            this.starOne = true;
            this.starTwo = true;
            this.starThree = true;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same rule as IsStarSqeez, applied to the four type flags and IsTypeInit.
    /// </summary>
    public bool IsTypeSqeez()
    {
        if (!(this.typeFighter || this.typeMachine || this.typeSpeed || this.typeMagic))
        {
            this.IsTypeInit = true;
            this.typeFighter = true;
            this.typeMachine = true;
            this.typeSpeed = true;
            this.typeMagic = true;
            return false;
        }
        return true;
    }
}
