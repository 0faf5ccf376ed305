using System;
using UnityEngine;

/// <summary>
/// サウンド管理クラス
/// </summary>
[Serializable]
public class RsSoundManager : RsSingleton<RsSoundManager>
{

}
