/*
 * Holds the settings one marquee run reads: the texts shown in turn, the ease types and speeds for
 * scrolling each text in and out, and the pauses after each scroll. Every property is a plain
 * read/write pass-through with no checks.
 */
using System.Collections.Generic;

/// <summary>
/// マーキーパーツのパラメータ
/// </summary>
[System.Serializable]
public class MarqueeParameter
{
    //ディレイタイム
    [UnityEngine.RangeAttribute(0, 100.0f)]
    [UnityEngine.SerializeField]
    protected float displayDelayTime;

    //終了時ディレイタイム
    [UnityEngine.RangeAttribute(0, 100.0f)]
    [UnityEngine.SerializeField]
    protected float endDelayTime;

    //表示テキスト
    [UnityEngine.SerializeField]
    protected List<string> textList = new List<string>();

    //表示テキストセット
    public List<string> TextList
    {
        // The setter keeps the given list by reference, so later changes the caller makes to it
        // show up in the marquee's text loop.
        set { textList = value; }
        get { return textList; }
    }
    //イージング
    [UnityEngine.SerializeField]
    private iTween.EaseType scrollInEaseType = iTween.EaseType.linear;
    /// <summary>
    /// UIPartsMarquee replaces once and pingPong with linear before tweening and writes that
    /// replacement back here.
    /// </summary>
    public iTween.EaseType ScrollInEaseType
    {
        set { scrollInEaseType = value; }
        get { return scrollInEaseType; }
    }
    [UnityEngine.SerializeField]
    private iTween.EaseType scrollOutEaseType = iTween.EaseType.linear;
    public iTween.EaseType ScrollOutEaseType
    {
        set { scrollOutEaseType = value; }
        get { return scrollOutEaseType; }
    }
    //移動速度
    [UnityEngine.SerializeField]
    [UnityEngine.RangeAttribute(0, 3000.0f)]
    protected float inSpeed = 1500.0f;
    /// <summary>
    /// Passed to iTween as its speed value, so travel time depends on the distance moved rather
    /// than being fixed.
    /// </summary>
    public float InSpeed
    {
        set { inSpeed = value; }
        get { return inSpeed; }
    }
    [UnityEngine.RangeAttribute(0, 3000.0f)]
    [UnityEngine.SerializeField]
    protected float outSpeed = 1500.0f;
    public float OutSpeed
    {
        set { outSpeed = value; }
        get { return outSpeed; }
    }
    //ディレイタイム
    public float DisplayDelayTime
    {
        set { displayDelayTime = value; }
        get { return displayDelayTime; }
    }
    //ポーズタイム
    public float EndDelayTime
    {
        set { endDelayTime = value; }
        get { return endDelayTime; }
    }
    /// <summary>
    /// Keeps the field defaults: an empty text list, linear easing, speeds of 1500 and zero delays.
    /// </summary>
    public MarqueeParameter() { }

    public MarqueeParameter(
    List<string> textList, //表示リスト
    iTween.EaseType scrollInEaseType, //イージング 
    iTween.EaseType scrollOutEaseType, //イージング 
    float inSpeed,//移動速度
    float outSpeed,//移動速度
    float displayDelayTime,
    float endDelayTime)
    {
        this.textList = textList;
        this.scrollInEaseType = scrollInEaseType;
        this.scrollOutEaseType = scrollOutEaseType;
        this.inSpeed = inSpeed;
        this.outSpeed = outSpeed;
        this.displayDelayTime = displayDelayTime;
        this.endDelayTime = endDelayTime;
    }
}
