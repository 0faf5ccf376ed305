using UnityEngine;

/// <summary>
/// levelUpFlg is an int flag, and level is the level after the quest.
/// </summary>
public class uQuestMiniGameEnd : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int levelUpFlg;							//（番号）		レベルアップフラグ	
	public int level;								//（番号）		クエスト後レベル		
}
