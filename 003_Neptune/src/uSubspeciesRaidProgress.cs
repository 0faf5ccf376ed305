using System.Collections.Generic;
using Network;
using GameDataEnums;

/// <summary>
/// ハントレイド討伐進捗一覧取得
/// </summary>
public class uSubspeciesRaidProgress : APIResponseBase
{
    /// <summary>
    /// ハント進捗
    /// </summary>
    public List<uHuntRaidProgressData> raidProgress = null;
}
