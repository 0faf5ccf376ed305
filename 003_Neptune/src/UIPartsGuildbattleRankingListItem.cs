using UnityEngine;

// バトル中 ＞ ギルドランキング
public class UIPartsGuildbattleRankingListItem : UIViewGuildCommonSummary
{
}
