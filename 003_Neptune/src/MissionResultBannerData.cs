/*
 * Row type for mission result banners, holding an image path, a link path, a description with its
 * display flag, and a lot value. MissionResultBannerMasterData keeps the rows as a serialized list
 * in a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MissionResultBannerData : response_BASE
{
    public int MissionResultBannerId;
    public int EventType;
    public string ImagePath;
    public string LinkPath;
    public string Description;
    public int DisplayDescriptionFlg;
    public int Lot;
}

[Serializable]
public class MissionResultBannerMasterData : ScriptableObject
{
    [SerializeField]
    public List<MissionResultBannerData> list = new List<MissionResultBannerData>();

}
