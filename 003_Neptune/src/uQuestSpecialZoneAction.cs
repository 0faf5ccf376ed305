/*
 * Holds special-zone results: combo count, money, bp recovered, golems defeated with their
 * positions, and the stock gauge added.
 */
using System.Collections.Generic;
using UnityEngine;

public class uQuestSpecialZoneAction : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int comboCount;							// ゲット数
	public int money;
	public int recoveryBp;
	public int golemCount;							// ゴーレム倒した数
	public List<int> golemPosition;					// ゴーレム出現位置
	public int addStockGauge;
}
