using UnityEngine;
using System;

[Serializable]
public class AssetDownloadLocalData : response_BASE
{
}
