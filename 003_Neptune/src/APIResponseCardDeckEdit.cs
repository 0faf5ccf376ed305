/*
 * Rebuilds the local equip flags after a deck edit. PostProc reads the deck set list that
 * APIRequestCardDeckEditBattle.PreProc placed in masterDataManager.Parameter. From each set it
 * collects the positive card IDs in attackDeck and defenseDeck. It then sets the equip flag on
 * every user card whose ID is among them and clears the flag on all others. IDs are kept as
 * decimal strings, so both sides are compared as text.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// デッキ編集の取得結果
/// </summary>
public class APIResponseCardDeckEdit : APIResponseBase {
	public override void PostProc(string activityId)
	{
		// デッキに装備されている精霊IDの一覧
		Dictionary<string, object> equipCardIds = new Dictionary<string, object>();

		masterDataManager.Parameter.m_nCardDeckSetList.ForEach(delegate (object deckSet)
		{
			Dictionary<string, object> deckSetDict = deckSet as Dictionary<string, object>;
			CollectEquipCardIds(deckSetDict, "attackDeck", equipCardIds);
			CollectEquipCardIds(deckSetDict, "defenseDeck", equipCardIds);
		});

		// 装備フラグを付け直す
		masterDataManager.Instance.UserCardList.userCardList.ForEach(delegate (uUserCard x)
		{
			// For example, sets listing 12, 0, 34 and 34, 56 mark cards 12, 34 and 56, and card 78
			// loses the flag.
			if (equipCardIds.ContainsKey(x.userCardId.ToString())) {
				x.statusFlgs |= uUserCard.eStatusFlgs.equip;
			}
			else {
				x.statusFlgs &= ~uUserCard.eStatusFlgs.equip;
			}
		});
	}

	/// <summary>
	/// 指定デッキに含まれる精霊IDを集める
	/// </summary>
	/// <param name="deckSet">デッキセット</param>
	/// <param name="deckKey">デッキのキー</param>
	/// <param name="equipCardIds">精霊IDの格納先</param>
	private static void CollectEquipCardIds(Dictionary<string, object> deckSet, string deckKey, Dictionary<string, object> equipCardIds)
	{
		if (!deckSet.ContainsKey(deckKey)) {
			return;
		}

		Dictionary<string, object> deck = deckSet[deckKey] as Dictionary<string, object>;
		// A missing deck or list is skipped without error.
		if (deck == null || !deck.ContainsKey("userCardIdList")) {
			return;
		}

		List<object> userCardIdList = deck["userCardIdList"] as List<object>;
		if (userCardIdList == null) {
			return;
		}

		foreach (object userCardId in userCardIdList) {
			string key = Convert.ToString(userCardId);
			if ((int)userCardId > 0 && !equipCardIds.ContainsKey(key)) {
				equipCardIds.Add(key, userCardId);
			}
		}
	}
};
