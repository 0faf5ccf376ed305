/*
 * Maps an effect ID used in the data to an effect file name; EffectMasterData keeps all rows as a
 * serialized list so the table can live as a Unity asset.
 */
using UnityEngine;
using System;

[Serializable]
public class EffectData : response_BASE
{
    // TBL_effect
    public int EffectId;                // DBで指定されたEffectId

    // TBL_effect
    public string Filename;             // Effect Filename
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class EffectMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<EffectData> list = new System.Collections.Generic.List<EffectData>();
}
