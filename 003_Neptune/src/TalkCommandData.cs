/*
 * One row of a talk script: a group id, a command kind and up to eight string arguments.
 */
using System;

/// <summary>
/// トークコマンドマスター.
/// </summary>
[Serializable]
public class TalkCommandData : response_BASE
{
    public string groupId;
    public TalkCommand.TYPE commandType;
    public string arg1;
    public string arg2;
    public string arg3;
    public string arg4;
    public string arg5;
    public string arg6;
    public string arg7;
    public string arg8;
}
