/*
 * Serializable holder for one guild's record, with identity, profile text, counts, battle results,
 * schedule strings and member ids. It has no PostProc override, so it does not register itself in
 * masterDataManager.
 */
using UnityEngine;
using System;
using JsonFx.Json;
using System.Collections.Generic;

#region 実際にDLするデータ構造
/// <summary>
/// ユーザーギルドレスポンス
/// </summary>
[Serializable]
public class uUserGuild : APIResponseBase
{
    public int userId;
    public int guildId;
    public string name{ get; set;}
    public string iconPath{ get; set;}
    public string comment{ get; set;}
    public int gp{ get; set;}
    public string firstTime{ get; set;}
    public string secondTime{ get; set;}
    public int limitCount{ get; set;}
    public int nowCount{ get; set;}
    public int winCount{ get; set;}
    public int loseCount{ get; set;}
    public int drawCount{ get; set;}
    public string startData{ get; set;}
    public string endData{ get; set;}
    public string royalTime{ get; set;}
    public string battleTime { get; set; }
    public string questTime { get; set; }
    public List<int> memberIDList{ get; set;}
}

#endregion
