/*
 * Reports a rush-mode start: a special action id, the special-zone result, bp, money and
 * finishMode, where None, SLIME and GOLEM are 0, 1 and 2.
 */
using System;
using UnityEngine;

public class uQuestRushModeStart : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int spActionId;
	public uQuestSpecialZoneAction specialZoneAction;
	public eFinishType finishMode;					// 速攻クリア時の報酬（終了しましたメッセージ）
	public int bp;
	public int money;

	[System.Serializable]
	public enum eFinishType{
		None = 0,
		SLIME,						//▲経験値x100
		GOLEM						//▲資金x1000
	};
}
