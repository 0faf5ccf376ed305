/*
 * Row type for NG words, holding a word, a count and a version. NgWordMasterData stores the rows
 * in a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NgWordData : response_BASE
{
    public int ExtNgwordId;
    public string Word;
    public int NgCount;
    public int Version;

    /// <summary>
    /// Adds nothing of its own and only calls the base DumpLog.
    /// </summary>
    public override void DumpLog()
    {
        base.DumpLog();
    }
}

[Serializable]
public class NgWordMasterData : UnityEngine.ScriptableObject
{
    [UnityEngine.SerializeField]
    public List<NgWordData> list = new List<NgWordData>();
}
