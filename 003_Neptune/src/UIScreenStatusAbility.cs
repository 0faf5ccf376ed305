using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// マテリアル(アビリティ)装備画面. Its dialogs save a deck through SaveAbility.
/// </summary>
public class UIScreenStatusAbility : UIScreen
{
	/// <summary>
	/// Saves one deck: the action and support ability ids (0 for an empty slot) and its name, then
	/// reloads the abilities, the decks and the user status, so the screens read the saved deck.
	/// _success runs after the reload; _error when either call fails or the save is refused
	/// (errorListKey). _owner is the object that asks; _isInvisibleIndicator hides the
	/// connection indicator.
	/// </summary>
	public static void SaveAbility(MonoBehaviour _owner, uAbilityDeck.DECK_NUM _deckNum, AbilityData.eType _type, string _deckName, List<int> _actionIds, List<int> _supportIds, Action _success, Action _error, bool _isInvisibleIndicator)
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestSystemGetTime());

		APIRequestAbilityDeckEdit actionReq = new APIRequestAbilityDeckEdit();
		actionReq.deckList = _actionIds;
		actionReq.deckType = (int)AbilityData.eType.Action;
		actionReq.deckNum = (int)_deckNum;
		requestList.Add(actionReq);

		APIRequestAbilityDeckEdit supportReq = new APIRequestAbilityDeckEdit();
		supportReq.deckList = _supportIds;
		supportReq.deckType = (int)AbilityData.eType.Support;
		supportReq.deckNum = (int)_deckNum;
		requestList.Add(supportReq);

		if (_deckName != null)
		{
			APIRequestAbilityDeckNameEdit nameReq = new APIRequestAbilityDeckNameEdit();
			nameReq.deckType = (int)_type;
			nameReq.deckNum = (int)_deckNum;
			nameReq.deckName = _deckName;
			requestList.Add(nameReq);
		}

		APIAgent.Instance.Access<uTime>(requestList, (uTime res) =>
		{
			if (res.errorListKey != null)
			{
				LogHelper.Log("SaveAbility errorListKey : " + res.errorListKey);
				RsUtil.Call(_error);
				return;
			}
			List<APIRequestBase> reloadList = new List<APIRequestBase>();
			reloadList.Add(new APIRequestAbilityList());
			reloadList.Add(new APIRequestAbilityDeckList());
			reloadList.Add(new APIRequestUserStatus());
			APIAgent.Instance.Access<uAbilityList>(reloadList, (uAbilityList res2) =>
			{
				RsUtil.Call(_success);
			}, (APIError e2) =>
			{
				RsUtil.Call(_error);
			}, false, false, _isInvisibleIndicator);
		}, (APIError e) =>
		{
			RsUtil.Call(_error);
		}, false, false, _isInvisibleIndicator);
	}
}
