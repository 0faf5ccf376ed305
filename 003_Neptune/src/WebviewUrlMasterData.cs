/*
 * Unity asset holding the webview URL rows; the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ウェブビューURLマスター.
/// </summary>
[Serializable]	// serializableをつけないとインスペクタ上で表示されない
public class WebviewUrlMasterData : ScriptableObject
{
    [SerializeField]
    public List<WebviewUrlData> list = new List<WebviewUrlData>();
}
